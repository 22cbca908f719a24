// INTERIM, until MainForm2.cs and Program.Main join the build (issues 6 and 8): delete this file then.
namespace DaldaLor
{
    public partial class MainForm2
    {
        public static string SamplesPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "Palidin\\Samples");
        public static string TransRepPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "Palidin\\Reports");
        public static string TransRepPathCensored = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "Palidin\\ReportsRedacted");
    }

    internal static partial class Program
    {
        private static void Main() { }
    }
}
namespace DaldaLor.Presenters { }
namespace DaldaLor.Forms { }
