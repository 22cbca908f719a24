// Stand-in for Telerik's zip extension (Telerik.WinControls.Zip.Extensions), over System.IO.Compression.
namespace Telerik.WinControls.Zip.Extensions
{
    public static class ZipFile
    {
        public static void CreateFromDirectory(string sourceDirectoryName, string destinationArchiveFileName)
        {
            System.IO.Compression.ZipFile.CreateFromDirectory(sourceDirectoryName, destinationArchiveFileName);
        }
    }
}
