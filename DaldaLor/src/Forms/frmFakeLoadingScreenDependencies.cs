namespace DaldaLor.Forms
{
    /// <summary>
    /// The wait window shown while the updater installs new dependencies.
    /// </summary>
    public class frmFakeLoadingScreenDependencies : frmFakeLoadingScreen
    {
        public frmFakeLoadingScreenDependencies()
        {
            ChangeLoadingScreenText("Updating PALIDIN dependencies...");
        }
    }
}
