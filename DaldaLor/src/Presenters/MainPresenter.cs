/*
 * Coordinates the main window's back-end work: registering and validating the unit against the
 * middleware REST service, writing and purging transaction history on background workers, saving
 * engine samples and PDF transaction reports, setting the Windows startup value, and judging DMV
 * verification results. Most data comes from static holders such as SettingsManager,
 * EnterpriseInfo, TenantDetailsManager and LicenseSettings, so methods here read values that other
 * methods set. For example, bWxact_DoWork clears the cached DMV models that DMVApiCall later
 * reuses or refetches. Failures are logged both locally and through the dataDog logger. Depending
 * on the method, a failure is then returned as false or as message text, or thrown as
 * EnterpriseValidationException or ApplicationException. Building the presenter with a form also
 * starts a background loop that keeps storing documents.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using NLog;
using RestSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Windows.Forms;
using DaldaLor.Code;
using DaldaLor.Code.DataAccess;
using DaldaLor.Code.DocEngines;
using DaldaLor.Code.Documents;
using DaldaLor.Code.Entities;
using DaldaLor.Code.Enterprise;
using DaldaLor.Code.Enums;
using DaldaLor.Code.RestModels;
using DaldaLor.Utils;
using static PalidinResources.Utils.KeyStrings;

namespace DaldaLor.Presenters
{
    /// <summary>
    /// Presenter for the main form. It owns three background workers and a remote logger, and reads
    /// everything else from static settings and managers.
    /// </summary>
    public class MainPresenter : BasePresenter
    {
        private readonly BackgroundWorker bWDbMgmt;
        /// <summary>
        /// Runs the history insert in bWxact_DoWork, started by DoTransactionHistorySave with a
        /// HistoryLevel argument. A BackgroundWorker accepts only one run at a time; RunWorkerAsync
        /// throws InvalidOperationException while it is busy.
        /// </summary>
        BackgroundWorker bWxact;
        /// <summary>
        /// Runs the purge in bWDataMgmt_DoWork. Its argument must be a Tuple&lt;int,
        /// EnumRangeType&gt; to match the cast there.
        /// </summary>
        BackgroundWorker bWDataMgmt;

        /// <summary>
        /// Set only by the form constructor and null after the parameterless one.
        /// RegisterZENVILIXUnit calls GetTenantId on it in the BASE path, so that path needs the
        /// form constructor.
        /// </summary>
        public MainForm2 MainForm2Var;

        /// <summary>
        /// Remote logger shared by all methods here. Each message is formatted with a bracketed
        /// level, method name, unit id and machine name.
        /// </summary>
        DataDogLogger dataDog = new DataDogLogger("ZENVILIX-Desktop");

        /// <summary>
        /// Wires both workers to their handlers before any public method can start them. It then
        /// starts the DBChecker loop and only afterwards stores the form reference, which the loop
        /// does not read.
        /// </summary>
        public MainPresenter(MainForm2 mainForm2)
        {
            bWxact = new BackgroundWorker();
            bWxact.DoWork += new DoWorkEventHandler(bWxact_DoWork);
            bWxact.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bWxact_RunWorkerCompleted);

            bWDataMgmt = new BackgroundWorker();
            bWDataMgmt.DoWork += new DoWorkEventHandler(bWDataMgmt_DoWork);
            bWDataMgmt.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bWDataMgmt_RunWorkerCompleted);

            bWDbMgmt = new BackgroundWorker();
            bWDbMgmt.DoWork += new DoWorkEventHandler(bWxact_DoWork);

            // Each presenter built with this constructor starts its own loop, and the loop has no
            // exit condition.
            DBChecker();

            MainForm2Var = mainForm2;
        }

        /// <summary>
        /// Same worker wiring without a form and without starting the DBChecker loop.
        /// </summary>
        public MainPresenter()
        {
            bWxact = new BackgroundWorker();
            bWxact.DoWork += new DoWorkEventHandler(bWxact_DoWork);
            bWxact.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bWxact_RunWorkerCompleted);

            bWDataMgmt = new BackgroundWorker();
            bWDataMgmt.DoWork += new DoWorkEventHandler(bWDataMgmt_DoWork);
            bWDataMgmt.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bWDataMgmt_RunWorkerCompleted);
        }

        /// <summary>
        /// Calls UVDBMgr.StoreDocuments over and over on a thread-pool task. The first call runs at
        /// once. After a true result the next call follows immediately; after false the loop waits
        /// 100 ms first. Example: results true, true, false give sleeps of 0, 0 and then 100 ms
        /// before the fourth call.
        /// </summary>
        private void DBChecker()
        {
            Task.Run(() =>
            {
                var sleepTime = 0;
                while (true)
                {
                    System.Threading.Thread.Sleep(sleepTime);
                    var response = UVDBMgr.StoreDocuments();
                    if (response == true)
                    {
                        sleepTime = 0;
                    }
                    else
                    {
                        sleepTime = 100;
                    }
                }
            });
        }

        /// <summary>
        /// Hides all but the last four characters before a license key is logged. Null or empty
        /// input comes back unchanged, and four or fewer characters give just "****". An
        /// eight-character key "ABCD1234" becomes "****1234".
        /// </summary>
        private static string MaskKey(string key)
        {
            if (string.IsNullOrEmpty(key)) return key;
            if (key.Length <= 4) return "****";
            return "****" + key.Substring(key.Length - 4);
        }

        /// <summary>
        /// Counts the transaction in TOPSETTINGS, saves the settings, and only then queues the
        /// history insert. Because the save comes first, the count stays incremented even when
        /// RunWorkerAsync throws because an earlier insert is still running.
        /// </summary>
        public void DoTransactionHistorySave()
        {
            try
            {
                // Incremented on every call, including calls whose insert later fails inside the
                // worker.
                SettingsManager.TOPSETTINGS.TransactionCount = SettingsManager.TOPSETTINGS.TransactionCount + 1;
                UVSettingMgr.Save(SettingsManager.TOPSETTINGS);

                // The history level comes from SETTINGS while the counter lives in TOPSETTINGS;
                // bWxact_DoWork casts this argument back to HistoryLevel.
                bWxact.RunWorkerAsync(SettingsManager.SETTINGS.TransactionHistorySaveLevel);
            }
            catch (Exception exc)
            {
                Logger.Error(exc, "Error writing transaction to history database : " + exc.Message);
                dataDog.LogInfo(string.Format("[INFO] [DoTransactionHistorySave] [UnitId: {0}] [MachineName: {1}] Error writing transaction to history database : {2}.", LicenseSettings.GlobalUnitId, Environment.MachineName, exc.Message));
            }
        }

        /// <summary>
        /// Does nothing unless DoHistoryPurge is on. A null TransactionHistoryRange becomes 0
        /// through GetValueOrDefault. Both values travel in one tuple because RunWorkerAsync takes
        /// a single argument.
        /// </summary>
        public void PurgeHistoryData()
        {
            if (SettingsManager.SETTINGS.DoHistoryPurge == false) return;

            try
            {
                bWDataMgmt.RunWorkerAsync(new Tuple<int, EnumRangeType>(SettingsManager.SETTINGS.TransactionHistoryRange.GetValueOrDefault(), SettingsManager.SETTINGS.TransactionHistoryRangeType));
            }
            catch (Exception exc)
            {
                // Only errors raised while starting the worker land here, such as a purge still in
                // progress. Errors inside the purge reach bWDataMgmt_RunWorkerCompleted instead.
                Logger.Error(exc, "Error purging transaction history database : " + exc.Message);
                dataDog.LogInfo(string.Format("[INFO] [PurgeHistoryData] [UnitId: {0}] [MachineName: {1}] Error purging transaction history database : {2}.", LicenseSettings.GlobalUnitId, Environment.MachineName, exc.Message));
            }
        }

        /// <summary>
        /// Registers this machine as a unit only when no unit key is stored; with a key present it
        /// returns true at once. For a non-admin user, a non-BASE edition throws
        /// EnterpriseValidationAccessException, while BASE logs what is missing and returns true.
        /// An admin posts the tenant id and machine name to the middleware. An OK reply stores the
        /// returned unit id and saves the tenant details. Any other status returns false, and a
        /// transport failure throws unless the edition is BASE.
        /// </summary>
        public bool RegisterZENVILIXUnit()
        {
            if (QUATAVOUtility.GetZENVILIXUnitKey() == Guid.Empty)
            {
                // May be null. The BASE checks below test for that, and when the request cannot
                // reach the service a null client takes the non-BASE branch.
                var zenvilixClient = TenantDetailsManager.GetPALIDINTenantDetails();
                string acuantLicenseKey = null;
                string machinename = GetThisMachineName();

                if (zenvilixClient != null && zenvilixClient.Edition == BASE_EDITION)
                {
                    // For the BASE edition only, the doc engine key is fetched and passed to the
                    // form's GetTenantId, which runs before every TenantId read below. For other
                    // editions acuantLicenseKey stays null.
                    acuantLicenseKey = Program.ENGINE.GetDocEngineKey(acuantLicenseKey, zenvilixClient, Logger, machinename, Program.ENGINE.EngineType.ToString());
                    MainForm2Var.GetTenantId(acuantLicenseKey, Program.ENGINE.ToString());

                    // Written on every pass through the BASE branch, with the tenant id as it
                    // stands after GetTenantId.
                    Logger.Log(LogLevel.Error, $"Error trying to retrieve TenandID from license key" +
                    $" - TenantID: {TenantDetailsManager.TenantId.GetValueOrDefault()}" +
                    $" - Acuant License Key {MaskKey(acuantLicenseKey)}" +
                    $" - Machine: {machinename} ");

                    dataDog.LogError(string.Format("[ERROR] [RegisterZENVILIXUnit] [UnitId: {0}] [MachineName: {1}]Error trying to retrieve TenandID from license key.", LicenseSettings.GlobalUnitId, Environment.MachineName));
                }

                // Logged before the admin check, so it appears even when registration stops for
                // missing rights.
                Logger.Info("Unit Key is empty, registering Unit.");
                // Without an elevated admin the registration request is never sent.
                if (!QUATAVOUtility.IsCurrentUserElevatedAdmin)
                {
                    // zenvilixClient is dereferenced here with no null check, unlike the checks
                    // above.
                    if (zenvilixClient.Edition != BASE_EDITION)
                    {
                        Logger.Info($"RegisterZENVILIXUnit - Unit Key empty and user has insufficient rights to continue. Throwing  EnterpriseValidationAccessException('Must run as ADMIN on installation')");
                        dataDog.LogInfo(string.Format("[INFO] [RegisterZENVILIXUnit] [UnitId: {0}] [MachineName: {1}] Unit Key empty and user has insufficient rights to continue. Throwing  EnterpriseValidationAccessException('Must run as ADMIN on installation')", LicenseSettings.GlobalUnitId, Environment.MachineName));
                        throw new EnterpriseValidationAccessException("Must run as ADMIN on installation");
                    }
                    else
                    {
                        // The three branches log which of tenant id and license key are missing. A
                        // non-empty tenant id with an empty key matches none of them and logs
                        // nothing.
                        if (TenantDetailsManager.TenantId.GetValueOrDefault() != Guid.Empty && !string.IsNullOrEmpty(acuantLicenseKey))
                        {
                            Logger.Log(LogLevel.Warn, $"Not able to register BASE edition, UNIT not running with admin privileges. With TenantID: {TenantDetailsManager.TenantId.GetValueOrDefault()}, Acuant License Key {MaskKey(acuantLicenseKey)} in machine: {machinename} ");
                            dataDog.LogWarning(string.Format("[WARN] [RegisterZENVILIXUnit] [UnitId: {0}] [MachineName: {1}] [TenantID: {2}] [License Key: {3}] Not able to register BASE edition, UNIT not running with admin privileges.", LicenseSettings.GlobalUnitId, Environment.MachineName, TenantDetailsManager.TenantId.GetValueOrDefault(), MaskKey(acuantLicenseKey)));
                        }
                        else
                        if (TenantDetailsManager.TenantId.GetValueOrDefault() == Guid.Empty && !string.IsNullOrEmpty(acuantLicenseKey))
                        {
                            Logger.Log(LogLevel.Warn, $"Not able to register BASE edition, UNIT not running with admin privileges. No TenantID available, Acuant License Key {MaskKey(acuantLicenseKey)} in machine: {machinename} ");
                            dataDog.LogWarning(string.Format("[WARN] [RegisterZENVILIXUnit] [UnitId: {0}] [MachineName: {1}] [TenantID: {2}] [License Key: {3}] Not able to register BASE edition, UNIT not running with admin privileges. No TenantID available.", LicenseSettings.GlobalUnitId, Environment.MachineName, TenantDetailsManager.TenantId.GetValueOrDefault(), MaskKey(acuantLicenseKey)));
                        }
                        else
                        if (TenantDetailsManager.TenantId.GetValueOrDefault() == Guid.Empty && string.IsNullOrEmpty(acuantLicenseKey))
                        {
                            Logger.Log(LogLevel.Warn, $"Not able to register BASE edition, UNIT not running with admin privileges. No TenantID or Acuant License Key available in machine: {machinename}");
                            dataDog.LogWarning(string.Format("[WARN] [RegisterZENVILIXUnit] [UnitId: {0}] [MachineName: {1}] [TenantID: {2}] [License Key: {3}] Not able to register BASE edition, UNIT not running with admin privileges. No TenantID or Acuant License Key available.", LicenseSettings.GlobalUnitId, Environment.MachineName, TenantDetailsManager.TenantId.GetValueOrDefault(), MaskKey(acuantLicenseKey)));
                        }
                    }
                    // Returning true leaves the unit key empty, so a later call takes this path
                    // again.
                    return true;
                }

                // Call License service
                var request = new RestRequest($"{MIDDLEWAREROUTE}/api/units/register/{TenantDetailsManager.TenantId.GetValueOrDefault()}/{machinename}", RestSharp.Method.Post);

                // The route uses Guid.Empty as the tenant id when none is known. The typed call
                // deserializes the body into ZenvilixUnit.
                RestResponse<ZenvilixUnit> response = FFDataAPIService.SendFFAPIRequest<ZenvilixUnit>(request);

                // A ResponseStatus other than Completed means no HTTP response arrived, as with a
                // network error or timeout. RestSharp reports that separately from HTTP status
                // codes.
                if (response.ResponseStatus != ResponseStatus.Completed)
                {
                    // A BASE client only logs and returns true. Any other client, including a null
                    // one, logs and throws.
                    if (zenvilixClient != null && zenvilixClient.Edition == BASE_EDITION)
                    {
                        if (TenantDetailsManager.TenantId.GetValueOrDefault() != Guid.Empty && !string.IsNullOrEmpty(acuantLicenseKey))
                        {
                            Logger.Log(LogLevel.Error, $"Not able to register BASE edition with portal. With TenantID: {TenantDetailsManager.TenantId.GetValueOrDefault()}, Acuant License Key {MaskKey(acuantLicenseKey)} in machine: {machinename} ");
                            dataDog.LogError(string.Format("[ERROR] [RegisterZENVILIXUnit] [UnitId: {0}] [MachineName: {1}] [TenantID: {2}] [License Key: {3}] Not able to register BASE edition with portal.", LicenseSettings.GlobalUnitId, Environment.MachineName, TenantDetailsManager.TenantId.GetValueOrDefault(), MaskKey(acuantLicenseKey)));
                        }
                        else
                        if (TenantDetailsManager.TenantId.GetValueOrDefault() == Guid.Empty && !string.IsNullOrEmpty(acuantLicenseKey))
                        {
                            Logger.Log(LogLevel.Error, $"Not able to register BASE edition with portal. No TenantID available, Acuant License Key {MaskKey(acuantLicenseKey)} in machine: {machinename} ");
                            dataDog.LogError(string.Format("[ERROR] [RegisterZENVILIXUnit] [UnitId: {0}] [MachineName: {1}] [TenantID: {2}] [License Key: {3}] Not able to register BASE edition with portal. No TenantID available.", LicenseSettings.GlobalUnitId, Environment.MachineName, TenantDetailsManager.TenantId.GetValueOrDefault(), MaskKey(acuantLicenseKey)));
                        }
                        else
                        if (TenantDetailsManager.TenantId.GetValueOrDefault() == Guid.Empty && string.IsNullOrEmpty(acuantLicenseKey))
                        {
                            Logger.Log(LogLevel.Error, $"Not able to register BASE edition with portal. No TenantID or Acuant License Key available in machine: {machinename}");
                            dataDog.LogError(string.Format("[ERROR] [RegisterZENVILIXUnit] [UnitId: {0}] [MachineName: {1}] [TenantID: {2}] [License Key: {3}] Not able to register BASE edition with portal. No TenantID or Acuant License Key available in machine.", LicenseSettings.GlobalUnitId, Environment.MachineName, TenantDetailsManager.TenantId.GetValueOrDefault(), MaskKey(acuantLicenseKey)));
                        }
                    }
                    else
                    {
                        Logger.Log(LogLevel.Error, response.ErrorException, $"Cannot access ZENVILIX License Service: {response.ErrorMessage}");
                        dataDog.LogError(string.Format("[ERROR] [RegisterZENVILIXUnit] [UnitId: {0}] [MachineName: {1}] [TenantID: {2}] [License Key: {3}] Cannot access ZENVILIX License Service: {4}.", LicenseSettings.GlobalUnitId, Environment.MachineName, TenantDetailsManager.TenantId.GetValueOrDefault(), MaskKey(acuantLicenseKey), response.ErrorMessage));
                        throw new EnterpriseValidationException($"Cannot access ZENVILIX License Service: {response.ErrorMessage}", response.ErrorException);
                    }
                    return true;
                }

                // Only status 200 counts as success; any other status, 201 included, goes to the
                // failure branch and returns false.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // A missing Id in the reply stores Guid.Empty as the unit id.
                    LicenseSettings.GlobalUnitId = response.Data.Id.GetValueOrDefault();
                    // Tenant details are saved only after a successful registration.
                    TenantDetailsManager.SavePALIDINTenantDetails(zenvilixClient, Logger);
                    return true;
                }
                else
                {
                    Logger.Log(LogLevel.Error, $"Unit Subscription Registration request failed: {response.StatusDescription} - {response.Content}");
                    dataDog.LogError(string.Format("[ERROR] [RegisterZENVILIXUnit] [UnitId: {0}] [MachineName: {1}] Unit Subscription Registration request failed: {2} - {3}.", QUATAVOUtility.GetZENVILIXUnitKey(), Environment.MachineName, response.StatusDescription, response.Content));
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Asks the middleware whether this unit is licensed for the tenant on this machine. An
        /// empty tenant id returns false without a request. An OK reply copies DMVCheckEnabled into
        /// EnterpriseInfo and returns true, and any other status returns false. All exceptions are
        /// rethrown as EnterpriseValidationException.
        /// </summary>
        public bool ValidateEnterpriseRegistration()
        {
            try
            {
                string machinename = GetThisMachineName();

                Guid unitKey = QUATAVOUtility.GetZENVILIXUnitKey();
                Guid tenantId = TenantDetailsManager.TenantId.GetValueOrDefault();

                Logger.Info("Machine Name: " + machinename);
                Logger.Info("Unit Key: " + unitKey);
                Logger.Info("Tenant ID: " + tenantId);

                // Only the tenant id is checked. An empty unit key still goes into the route.
                if (tenantId == Guid.Empty)
                {
                    Logger.Error($"Error Validating Enterprise Registration, tenantID: {tenantId}");
                    dataDog.LogError(string.Format("[ERROR] [ValidateEnterpriseRegistration] [UnitId: {0}] [MachineName: {1}] Error Validating Enterprise Registration, tenantID: {2}.", QUATAVOUtility.GetZENVILIXUnitKey(), Environment.MachineName, tenantId));
                    return false;
                }

                var request = new RestRequest($"{MIDDLEWAREROUTE}/api/units/{unitKey}/lic/{tenantId}/{machinename}", RestSharp.Method.Get);

                RestResponse response = FFDataAPIService.SendFFAPIRequest(request);

                // No HTTP response arrived. The exception thrown here is caught below and wrapped
                // again, so the caller sees it nested inside a second
                // EnterpriseValidationException.
                if (response.ResponseStatus != ResponseStatus.Completed)
                {
                    Logger.Error("Cannot access ZENVILIX License Service: " + response.ErrorMessage);
                    dataDog.LogError(string.Format("[ERROR] [ValidateEnterpriseRegistration] [UnitId: {0}] [MachineName: {1}] Cannot access ZENVILIX License Service: {2}.", QUATAVOUtility.GetZENVILIXUnitKey(), Environment.MachineName, response.ErrorMessage));
                    throw new EnterpriseValidationException("Cannot access ZENVILIX License Service: " + response.ErrorMessage, response.ErrorException);
                }
                // The body is parsed with Json.NET rather than through a typed RestSharp response,
                // and only DMVCheckEnabled is kept from it.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var responseJson = JsonConvert.DeserializeObject<UnitLicenseResponseModel>(response.Content);
                    EnterpriseInfo.DMVCheckEnabled = responseJson.DMVCheckEnabled;
                    return true;
                }
                else
                {
                    Logger.Error("Unit Subscription Validation failed " + response.StatusDescription + " - " + response.Content);
                    dataDog.LogError(string.Format("[ERROR] [ValidateEnterpriseRegistration] [UnitId: {0}] [MachineName: {1}] Unit Subscription Validation failed {2} - {3}.", QUATAVOUtility.GetZENVILIXUnitKey(), Environment.MachineName, response.StatusDescription, response.Content));
                    return false;
                }

            }
            catch (Exception exc)
            {
                Logger.Error(exc, "Error during Unit Subscription Validation " + exc.Message);
                dataDog.LogError(string.Format("[ERROR] [ValidateEnterpriseRegistration] [UnitId: {0}] [MachineName: {1}] Error during Unit Subscription Validation {2}.", QUATAVOUtility.GetZENVILIXUnitKey(), Environment.MachineName, exc.Message));
                throw new EnterpriseValidationException("Error during Unit Subscription Validation " + exc.Message, exc);
            }
        }

        /// <summary>
        /// Returns true only when fileEdition is blank and no unit key exists; nothing is sent in
        /// that case. A blank edition with a unit key calls the relicense endpoint and returns
        /// false. If that reply names a non-empty tenant, the stored tenant details are repaired
        /// first. A non-blank edition returns false with no request. Any failure shows a message
        /// box and is rethrown as ApplicationException.
        /// </summary>
        public bool RepairUnitEnterpriseRegistration(string fileEdition)
        {
            bool fileIsBASE = false;
            bool unitKeyIsZero = false;

            try
            {
                Guid unitKey = QUATAVOUtility.GetZENVILIXUnitKey();
                // The two conditions exclude each other, so at most one flag is set. With both
                // left false no request is made.
                if (string.IsNullOrWhiteSpace(fileEdition) && unitKey == Guid.Empty)
                {
                    fileIsBASE = false;
                    unitKeyIsZero = true;
                }
                if ((string.IsNullOrWhiteSpace(fileEdition) && unitKey != Guid.Empty))
                {
                    fileIsBASE = true;
                    unitKeyIsZero = false;
                }

                if (fileIsBASE)
                {
                    string machinename = GetThisMachineName();
                    var request = new RestRequest($"{MIDDLEWAREROUTE}/api/units/{unitKey}/relicense/{machinename}", RestSharp.Method.Get);

                    RestResponse response = FFDataAPIService.SendFFAPIRequest(request);

                    // A transport failure throws here and goes to the catch below like any other
                    // error.
                    if (response.ResponseStatus != ResponseStatus.Completed)
                        throw new EnterpriseValidationException("Cannot access ZENVILIX License Service: " + response.ErrorMessage, response.ErrorException);

                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        var responseJson = JsonConvert.DeserializeObject<LicenseRepairResponse>(response.Content);
                        // An empty tenant id in the reply leaves the stored details untouched but
                        // still counts as success.
                        if (responseJson.TenantId != Guid.Empty)
                            TenantDetailsManager.RepairEEPALIDINTenantDetails(responseJson.TenantId);
                    }
                    else
                    {
                        Logger.Error("Unit License Update failed " + response.StatusDescription + " - " + response.Content);
                        throw new EnterpriseValidationException("Unit License Update failed " + response.StatusDescription + " - " + response.Content);
                    }
                }
            }
            catch (Exception exc)
            {
                // Every exception from above, EnterpriseValidationException included, is wrapped
                // again here. The modal message box blocks until the user dismisses it, and only
                // then does the caller receive the ApplicationException.
                Logger.Error(exc, "Unit License Update failed");
                MessageBox.Show("There has been an error while processing your license. Please contact Customer Support", "License Update", MessageBoxButtons.OK);
                throw new ApplicationException("Unit License Update failed", exc);
            }
            return unitKeyIsZero;
        }

        /// <summary>
        /// Single source for the machine name used in routes and log messages.
        /// </summary>
        private string GetThisMachineName()
        {
            return Environment.MachineName;
        }

        #region Background workers

        /// <summary>
        /// Clears the previous transaction's EnterpriseInfo state, including the cached DMV models,
        /// and calls DisposeTransaction. It marks the AAMVA result as skipped and then inserts the
        /// history record at the level passed in. Because DMVModels is cleared here, a later
        /// DMVApiCall given a document id fetches fresh results.
        /// </summary>
        private void bWxact_DoWork(object sender, DoWorkEventArgs e)
        {
            EnterpriseInfo.DMVModels = null;
            EnterpriseInfo.ZenvilixDocumentId = null;
            EnterpriseInfo.ZenvilixStateId = null;
            EnterpriseInfo.Dmv_transaction = null;
            EnterpriseInfo.DisposeTransaction();
            EnterpriseInfo.AAMVAScanResult = Code.DocEngines.PalidinAuthResult.Skipped;

            // Throws InvalidCastException if the argument is not a HistoryLevel; that error
            // reaches bWxact_RunWorkerCompleted through e.Error.
            HistoryLevel hl = (HistoryLevel)e.Argument;

            // The insert runs on a further task that DoWork waits for, so e.Result is set before
            // completion is reported, and exceptions from InsertTransaction reach e.Error in
            // bWxact_RunWorkerCompleted.
            var task = Task.Factory.StartNew(() =>
           {
               e.Result = Program.ENGINE.InsertTransaction(hl, SettingsManager.SETTINGS.HistoryFields, Program.CustomFieldAnswers);
           });
            task.GetAwaiter().GetResult();
        }

        /// <summary>
        /// Runs after the insert. Success is silent and e.Result is not read. On error,
        /// EnterpriseValidationException and ApplicationException messages are shown as they are,
        /// and any other exception is shown behind a history-database prefix.
        /// </summary>
        private void bWxact_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            string resText = string.Empty;
            if (e.Error != null)
            {
                Logger.Error(e.Error, "Error writing transaction to history database : " + e.Error.Message);

                if (e.Error is EnterpriseValidationException)
                {
                    resText = e.Error.Message;
                }
                else if (e.Error is ApplicationException)
                {
                    resText = e.Error.Message;
                }
                else
                {
                    resText = " There was an error writing transaction to history database : " + e.Error.Message + ". ";
                }

                MessageBox.Show(resText, "Error", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Unpacks the tuple built by PurgeHistoryData and stores the purge count as the worker
        /// result.
        /// </summary>
        private void bWDataMgmt_DoWork(object sender, DoWorkEventArgs e)
        {
            var purgeArgs = (Tuple<int, EnumRangeType>)e.Argument;
            e.Result = UVDBMgr.PurgeTransactionData(purgeArgs.Item1, purgeArgs.Item2);
        }

        /// <summary>
        /// Shows purge failures in a message box. On success it logs the count; the cast unboxes
        /// e.Result and throws unless PurgeTransactionData returned an int.
        /// </summary>
        private void bWDataMgmt_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            string resText = string.Empty;

            if (e.Error != null)
            {
                Logger.Error(e.Error, "Error purging transaction history database : " + e.Error.Message);
                MessageBox.Show(" There was an error purging transaction history database : " + e.Error.Message + ". ", "Error", MessageBoxButtons.OK);
            }
            else
            {
                Logger.Info(string.Format("{0} transactions purged by system.", (int)e.Result));
            }
        }

        #endregion

        /// <summary>
        /// Saves the current engine sample to the sample folder and records it as a "Sample"
        /// document. A blank selectedName is replaced by a name from the report naming settings,
        /// ending ".sample" for the sentinel engine and ".vpk" otherwise. The sentinel engine
        /// writes through a stream opened here, while veridocs writes the file itself from the
        /// path. Outcomes come back as message text rather than exceptions.
        /// </summary>
        public string SaveSample(string selectedName)
        {
            string resText = string.Empty;
            FileInfo fileInfo = null;
            try
            {
                // Any failure in the save is caught by the inner handler and returned as text. The
                // outer handler therefore only sees an exception raised while that handler runs.
                try
                {
                    string sampleFileName = selectedName;
                    if (string.IsNullOrWhiteSpace(selectedName))
                    {
                        if (Program.ENGINE.GetEngineName() == "sentinel")
                        {
                            sampleFileName = SettingsManager.SETTINGS.ReportNamingElements.ApplyNamingConvention(".sample");

                        }
                        else
                        {
                            sampleFileName = SettingsManager.SETTINGS.ReportNamingElements.ApplyNamingConvention(".vpk");
                        }
                    }
                    fileInfo = FileName.PrepareDirectoryAndFilename(SettingsManager.TOPSETTINGS.SampleSaveToPath, sampleFileName);

                    if (Program.ENGINE.GetEngineName() == "sentinel")
                    {
                        // FileMode.Create overwrites an existing file, and FileShare.None keeps
                        // other handles out while the engine writes. The stream is closed before
                        // the document record is inserted.
                        using (var stream = new FileStream(fileInfo.FullName, FileMode.Create, FileAccess.Write, FileShare.None))
                        {
                            Program.ENGINE.SaveSample(stream);
                        }
                    }

                    // Neither save call runs for an engine name other than sentinel or veridocs.
                    if (Program.ENGINE.GetEngineName() == "veridocs")
                    {
                        Program.ENGINE.SaveSampleManual(fileInfo.FullName);
                    }

                    // The record is inserted only after the engine call returns, so a failed save
                    // leaves no "Sample" record.
                    SavedDocuments savedDocuments = new SavedDocuments { Path = fileInfo.FullName, CreationDate = DateTime.Now, DocType = "Sample" };

                    var pda = new PurgeDataAcces();
                    pda.InsertDocument(savedDocuments);

                    return "Sample saved " + fileInfo.FullName + ". ";
                }
                catch (Exception exc)
                {
                    resText = "Could not save sample: " + exc.Message + " ";
                    Logger.Error(exc, resText);
                    return resText;
                }
            }
            catch (Exception exc)
            {
                resText = $"Multiple errors saving Sample to {fileInfo.FullName}: {resText}; {exc.Message};";
                MessageBox.Show(resText, "Sampling Error", MessageBoxButtons.OK);
            }
            return resText;
        }

        /// <summary>
        /// Writes a PDF to the report folder, or to overrideFilePath when that is non-empty, and
        /// records it as a "TransactionReport" document. The path is prepared from the settings
        /// folder first even when an override follows. The result is the saved path on success or
        /// an error message on failure.
        /// </summary>
        public string doPDFSave(Telerik.Windows.Documents.Fixed.Model.RadFixedDocument pdf, string calculatedReportFileName, string overrideFilePath, bool doNotSuffix)
        {
            try
            {
                var reportPath = FileName.PrepareDirectoryAndFilename(SettingsManager.TOPSETTINGS.ReportSaveToPath, calculatedReportFileName, doNotSuffix).FullName;

                if (!string.IsNullOrEmpty(overrideFilePath)) reportPath = overrideFilePath;

                // File.Create truncates an existing file, so no trailing bytes from an older,
                // longer file remain.
                using (var fs = System.IO.File.Create(reportPath))
                {
                    var f = new Telerik.Windows.Documents.Fixed.FormatProviders.Pdf.PdfFormatProvider();

                    // Encryption needs both the flag and a non-empty password. If either is
                    // missing, the PDF is exported without a user password.
                    if (SettingsManager.SETTINGS.UseEncryptedPDF == true && !string.IsNullOrEmpty(SettingsManager.SETTINGS.PdfPassword))
                    {
                        var pdfExportSettings = new Telerik.Windows.Documents.Fixed.FormatProviders.Pdf.Export.PdfExportSettings()
                        {
                            IsEncrypted = true,
                            UserPassword = SettingsManager.SETTINGS.PdfPassword,
                            ComplianceLevel = Telerik.Windows.Documents.Fixed.FormatProviders.Pdf.Export.PdfComplianceLevel.None,
                        };
                        f.ExportSettings = pdfExportSettings;
                    }

                    // The record is inserted before Export, so it exists even if the export then
                    // throws.
                    var reportSavedDoc = new SavedDocuments { Path = reportPath, CreationDate = DateTime.Now, DocType = "TransactionReport" };
                    var pda = new PurgeDataAcces();
                    pda.InsertDocument(reportSavedDoc);

                    f.Export(pdf, fs);

                    fs.Close();
                }

                return reportPath;
            }
            catch (Exception exc)
            {
                var resText = "Could not save transaction report: " + exc.Message + ". ";
                Logger.Error(exc, resText);
                return resText;
            }
        }

        /// <summary>
        /// Same steps as doPDFSave, but with the censored report folder and the
        /// "TransactionReportCensored" document type; the same encryption rule applies.
        /// </summary>
        public string doPDFSaveCensored(Telerik.Windows.Documents.Fixed.Model.RadFixedDocument pdf, string calculatedReportFileName, string overrideFilePath, bool doNotSuffix)
        {
            try
            {
                var reportPath = FileName.PrepareDirectoryAndFilename(SettingsManager.TOPSETTINGS.ReportSaveToPathCensored, calculatedReportFileName, doNotSuffix).FullName;

                if (!string.IsNullOrEmpty(overrideFilePath)) reportPath = overrideFilePath;

                using (var fs = System.IO.File.Create(reportPath))
                {
                    var f = new Telerik.Windows.Documents.Fixed.FormatProviders.Pdf.PdfFormatProvider();

                    if (SettingsManager.SETTINGS.UseEncryptedPDF == true && !string.IsNullOrEmpty(SettingsManager.SETTINGS.PdfPassword))
                    {
                        var pdfExportSettings = new Telerik.Windows.Documents.Fixed.FormatProviders.Pdf.Export.PdfExportSettings()
                        {
                            IsEncrypted = true,
                            UserPassword = SettingsManager.SETTINGS.PdfPassword,
                            ComplianceLevel = Telerik.Windows.Documents.Fixed.FormatProviders.Pdf.Export.PdfComplianceLevel.None,
                        };
                        f.ExportSettings = pdfExportSettings;
                    }

                    var reportSavedDoc = new SavedDocuments { Path = reportPath, CreationDate = DateTime.Now, DocType = "TransactionReportCensored" };
                    var pda = new PurgeDataAcces();
                    pda.InsertDocument(reportSavedDoc);

                    f.Export(pdf, fs);

                    fs.Close();
                }

                return reportPath;
            }
            catch (Exception exc)
            {
                var resText = "Could not save censored transaction report: " + exc.Message + ". ";
                Logger.Error(exc, resText);
                return resText;
            }
        }
        #region Reports

        /// <summary>
        /// Builds and saves the full transaction report. A generated report name replaces the
        /// fallback name whenever CalculatedReportFileName can be read without throwing; a
        /// non-empty overrideFileName is used as given.
        /// </summary>
        public string SaveXactReport(string overrideFilePath = "", string overrideFileName = "")
        {
            // The report is disposed when the using block ends, after the PDF is written or an
            // error message is built.
            using (var report = new TransactionReport())
            {
                try
                {
                    // A null PDF returns "Could not generate PDF" without saving anything.
                    var pdfProvider = report.GeneratePDF();

                    if (pdfProvider != null)
                    {
                        var reportFilename = overrideFileName;
                        if (string.IsNullOrWhiteSpace(reportFilename))
                        {
                            reportFilename = $"TransactionReport_{DateTime.Now:MM_dd_yyyy}.pdf";
                        }
                        try
                        {
                            // Reading CalculatedReportFileName may throw. The dated fallback then
                            // stays: "TransactionReport_", the date in MM_dd_yyyy form, and
                            // ".pdf".
                            if (string.IsNullOrWhiteSpace(overrideFileName)) reportFilename = report.CalculatedReportFileName;
                        }
                        catch (Exception)
                        {
                            Logger.Info("Need Report naming convention.");
                        }

                        var reportsaveLocation = doPDFSave(pdfProvider, reportFilename, overrideFilePath, false);

                        // Clean up
                        pdfProvider = null;

                        return "Report saved " + reportsaveLocation + ". ";
                    }
                    return "Could not generate PDF";
                }
                catch (Exception exc)
                {
                    var resText = "Could not save transaction report: " + exc.Message + ". ";
                    Logger.Error(exc, resText);
                    return resText;
                }
            }
        }

        /// <summary>
        /// Redacted counterpart of SaveXactReport. The same naming precedence applies.
        /// </summary>
        public string SaveXactReportCensored(string overrideFilePath = "", string overrideFileName = "")
        {
            // Uses the censored report and GeneratePDFCensored, with the fallback name
            // "TransactionReportRedacted_" plus the date, and saves through doPDFSaveCensored.
            using (var report = new TransactionReportCensored())
            {
                try
                {
                    var pdfProvider = report.GeneratePDFCensored();

                    if (pdfProvider != null)
                    {
                        var reportFilename = overrideFileName;
                        if (string.IsNullOrWhiteSpace(reportFilename))
                        {
                            reportFilename = $"TransactionReportRedacted_{DateTime.Now:MM_dd_yyyy}.pdf";
                        }
                        try
                        {
                            if (string.IsNullOrWhiteSpace(overrideFileName)) reportFilename = report.CalculatedReportFileNameCensored;
                        }
                        catch (Exception)
                        {
                            Logger.Info("Need Report naming convention.");
                        }

                        var reportSaveLocation = doPDFSaveCensored(pdfProvider, reportFilename, overrideFilePath, false);

                        // Clean up
                        pdfProvider = null;

                        return "Redacted Report saved " + reportSaveLocation + ". ";
                    }
                    return "Could not generate PDF Redacted";
                }
                catch (Exception exc)
                {
                    var resText = "Could not save Redacted transaction report: " + exc.Message + ". ";
                    Logger.Error(exc, resText);
                    return resText;
                }
            }
        }

        #endregion

        /// <summary>
        /// Adds or removes the "ZENVILIX" Run value under several machine-wide keys so the app starts
        /// at logon. Writing under HKLM needs elevation; OpenSubKey then throws, and the method
        /// logs a warning and returns false. Keys that do not exist are opened as null and skipped.
        /// </summary>
        public bool SetWindowsStartup(bool setToStart)
        {
            // Stays false unless every key open and value change below finishes without an
            // exception.
            bool res = false;
            try
            {
                // Opening with writable set to true is what demands rights under HKLM. A missing
                // key returns null rather than throwing.
                RegistryKey rk = Registry.LocalMachine.OpenSubKey("SOFTWARE\\WOW6432Node\\Microsoft\\Windows\\CurrentVersion\\Run", true);
                RegistryKey rk1 = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true);

                RegistryKey rkSo =
                    Registry.LocalMachine.OpenSubKey(
                        "SOFTWARE\\WowAA32Node\\Microsoft\\Windows\\CurrentVersion\\Run", true);
                RegistryKey rk2 = Registry.CurrentUser.OpenSubKey("SOFTWARE\\WOW6432Node\\Microsoft\\Windows\\CurrentVersion\\Run", true);

                if (setToStart == true)
                {
                    // The value stores the path of the running executable.
                    if (rk != null)
                        rk.SetValue("ZENVILIX", Application.ExecutablePath);
                    if (rk1 != null)
                        rk1.SetValue("ZENVILIX", Application.ExecutablePath);
                    if (rkSo != null)
                        rkSo.SetValue("ZENVILIX", Application.ExecutablePath);
                }
                else
                {
                    // DeleteValue with throwOnMissingValue false ignores an absent value. The
                    // current-user key rk2 is cleared in this branch too.
                    if (rk != null)
                        rk.DeleteValue("ZENVILIX", false);
                    if (rk1 != null)
                        rk1.DeleteValue("ZENVILIX", false);
                    if (rkSo != null)
                        rkSo.DeleteValue("ZENVILIX", false);
                    if (rk2 != null)
                        rk2.DeleteValue("ZENVILIX", false);
                }

                res = true;
            }
            catch (Exception exc)
            {
                Logger.Warn(exc, "Cannot set startup registry key.");
            }

            return res;
        }

        /// <summary>
        /// Reports whether the DMV verification passed. Models are fetched only when a document id
        /// is given and none are cached; otherwise models cached by an earlier call are reused. It
        /// returns false when there are no models, or on the first non-null result property equal
        /// to false outside the three name exact-match properties, and true otherwise. Example:
        /// PersonFirstNameExactMatch false with every other flag true or null gives true.
        /// </summary>
        public bool DMVApiCall(string documentId = "")
        {

            if (!string.IsNullOrEmpty(documentId) && EnterpriseInfo.DMVModels == null)
            {
                // The document id is passed together with the current Dmv_transaction from
                // EnterpriseInfo.
                var dmv_serivce = new Code.DataAccess.DMV_Service("");
                EnterpriseInfo.DMVModels = dmv_serivce.ValidateId(documentId, EnterpriseInfo.Dmv_transaction);
            }

            if (EnterpriseInfo.DMVModels != null)
            {
                foreach (var item in EnterpriseInfo.DMVModels)
                {
                    foreach (var profile in item.Profiles)
                    {
                        // FNameConverter runs on each profile before its flags are checked.
                        profile.FNameConverter();
                        // Reflection walks every public property of the verification result, so a
                        // boolean property added there joins the check without further changes.
                        foreach (var propertyInfo in profile.DriverLicenseVerificationResult.GetType().GetProperties())
                        {
                            try
                            {
                                // Equals(false) matches only a boxed bool false, so properties of
                                // other types never fail the check.
                                if (propertyInfo.GetValue(profile.DriverLicenseVerificationResult, null) != null &&
                                    propertyInfo.Name != nameof(DMV_DriverLicenseVerificationResult.PersonLastNameExactMatch) &&
                                    propertyInfo.Name != nameof(DMV_DriverLicenseVerificationResult.PersonMiddleNameExactMatch) &&
                                    propertyInfo.Name != nameof(DMV_DriverLicenseVerificationResult.PersonFirstNameExactMatch) &&
                                    propertyInfo.GetValue(profile.DriverLicenseVerificationResult, null).Equals(false))
                                {
                                    return false;
                                }
                            }
                            catch (Exception ex)
                            {
                                // A property whose getter throws is logged and skipped; it does
                                // not decide the outcome.
                                Logger.Warn(ex.Message);
                                dataDog.LogWarning(string.Format("[WARN] [DMVApiCall] [UnitId: {0}] [MachineName: {1}] Error on DMV call: {2}.", QUATAVOUtility.GetZENVILIXUnitKey(), Environment.MachineName, ex.Message));
                            }
                        }
                    }
                }

                return true;
            }
            return false;
        }
    }
}
