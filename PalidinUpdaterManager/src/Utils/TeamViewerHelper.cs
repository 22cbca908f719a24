/*
 * Asks the API whether a unit may use the remote-support tool and logs the answer, and removes
 * that tool by ending its process and deleting its file from a fixed install path.
 */
using PalidinResources.DB;
using PalidinResources.Utils;
using System;
using System.IO;

namespace PalidinUpdaterManager.Utils
{
    /// <summary>
    /// Remote-support tool (TeamViewer QuickSupport, one file in the install folder).
    /// </summary>
    public static class TeamViewerHelper
    {
        public static bool TeamViewerChecker(ApiDataAccess api, Guid unitId, LogWriter writer)
        {
            bool allowed = api.CheckIfTeamViewerIsAllowed(unitId);
            writer.LogWrite($"[TeamViewerChecker] [UnitId: {unitId}] Allowed: {allowed}");
            return allowed;
        }

        public static void UninstallTeamViewer(LogWriter writer)
        {
            DownloaderHelper.ExecuteCommand("taskkill /F /IM TeamViewerQS.exe");
            // The process is ended first because Windows will not delete the file of an executable
            // that is still running. A missing file raises no error here, but a missing folder
            // does.
            File.Delete(@"C:\Program Files (x86)\FraudFighter\PALIDIN\TeamViewerQS.exe");
            writer.LogWrite("[UninstallTeamViewer] TeamViewerQS removed");
        }
    }
}
