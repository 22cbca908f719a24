/*
 * Deletes fixed sets of executables and Start Menu shortcuts when they are found on disk, logging
 * what it removes, and reports whether the process runs in the Windows Administrator role. The two
 * removal methods do not depend on each other and can be called in any order. Each one touches
 * only hard-coded absolute paths under Program Files and ProgramData.
 */
using PalidinResources.Utils;
using System;
using System.IO;
using System.Security.Principal;

namespace PalidinMiddleWare.Utils
{
    public static class ExtensionHelper
    {
        /// <summary>
        /// The executable's existence gates both deletions, and the shortcut is removed first.
        /// There is no try/catch here, so any I/O or access error reaches the caller.
        /// </summary>
        public static void RevealIdChecker()
        {
            if (File.Exists(revealIDpath))
            {
                LogWriter writer = new LogWriter("[Log] RevealID found");
                File.Delete(revealIdShortcutPath);
                File.Delete(revealIDpath);
                writer.LogWrite("[Log] RevealID deleted");
            }
        }

        private static string revealIDpath = @"C:\Program Files\Acuant\AssureID\bin\RevealID.exe";
        private static string revealIdShortcutPath = @"C:\ProgramData\Microsoft\Windows\Start Menu\Programs\AssureID\Applications\Reveal ID.lnk";
        /// <summary>
        /// The shortcut folder check and the two executable checks are independent. Any exception
        /// stops the remaining deletions and is passed to a new LogWriter with its message. Nothing
        /// is rethrown.
        /// </summary>
        public static void RemoveVeridocsApps()
        {
            try
            {
                if (Directory.Exists(@"C:\ProgramData\Microsoft\Windows\Start Menu\Programs\Document Engine"))
                {
                    LogWriter writer = new LogWriter("[Log] Document Engine folder found");
                    File.Delete(@"C:\\ProgramData\\Microsoft\\Windows\\Start Menu\\Programs\\Document Engine\\TrueAuthentication Demo App.lnk");
                    File.Delete(@"C:\\ProgramData\\Microsoft\\Windows\\Start Menu\\Programs\\Document Engine\\TrueAuthentication View.lnk");

                    writer.LogWrite("[Log] TrueAuthentication Demo App/View Deleted");
                }

                string demoPath = @"C:\Program Files (x86)\Document Engine\TrueAuthenticationDemoApp\TrueAuthenticationDemoApp.exe";
                if (File.Exists(demoPath))
                {
                    File.Delete(demoPath);
                }

                string viewPath = @"C:\Program Files (x86)\Document Engine\TrueAuthenticationView\TrueAuthenticationView.exe";
                if (File.Exists(viewPath))
                {
                    File.Delete(viewPath);
                }
            }
            catch (Exception ex)
            {
                LogWriter writer = new LogWriter("[Log] Error while trying to delete veeridocs TrueAuthentication Demo App and View: " + ex.Message);
            }
        }

        //This function tells us if middleware is running as an admin
        public static bool IsAdministrator()
        {
            // Under UAC, a member of the Administrators group running without elevation gets false
            // here, because the check uses the current token.
            return (new WindowsPrincipal(WindowsIdentity.GetCurrent()))
                    .IsInRole(WindowsBuiltInRole.Administrator);
        }
    }
}
