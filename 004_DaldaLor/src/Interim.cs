// INTERIM, until Program.Main joins the build (issue 8): delete this file then.
namespace DaldaLor
{
    internal static partial class Program
    {
        private static void Main() { }
    }
}
namespace DaldaLor.Presenters { }
namespace DaldaLor.Forms { }
