/*
 * Fills a results panel after a document scan and keeps it in step with results that arrive later.
 * SetResults reads the overridden authentication result from the shared engine, fills the
 * attention grid and the biographic labels, and disables menu items according to settings.
 * WaitForFlowResult hides the actions button and disables the host form's result pages, then polls
 * on a background task for a document id posted into EnterpriseInfo. When an id appears, it
 * fetches the flow steps and alert cards for that id, marshals back to the UI thread to fill
 * FlowGrid and AttentionDmvGrid, and turns the UI back on. Static state in EnterpriseInfo,
 * RuleOverrideResultAlerts and SettingsManager carries results between this control, the presenter
 * and the report code. The menu handlers save or print the full and redacted reports and samples,
 * and record each saved file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using AssureTec.AssureID.SDK.TransactionDocument;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using DaldaLor.Code;
using DaldaLor.Code.DataAccess;
using DaldaLor.Code.DocEngines;
using DaldaLor.Code.Entities;
using DaldaLor.Code.Enums;
using DaldaLor.Code.NewModels;
using DaldaLor.Presenters;
using DaldaLor.Utils;
using Telerik.WinControls.UI;
using System.Threading.Tasks;
using NLog;
using RestSharp;
using LogManager = NLog.LogManager;
using RestSharp.Authenticators;
using DaldaLor.Code.Documents;
using Telerik.Windows.Documents.Fixed;
using Telerik.Windows.Documents.Fixed.FormatProviders.Pdf;

namespace DaldaLor.Panels
{
    public partial class ResultsGeneral : UserControl
    {
        /// <summary>
        /// Overridden authentication result taken from the engine in SetResults.
        /// ShowAttentionPanel, the flow request and the local fallback step all read it, so it must
        /// be set before any of them runs.
        /// </summary>
        private RuleOverrideResult RESULTS;
        /// <summary>
        /// Taken from the top-level MainForm2 in SetResults. The menu handlers and the flow
        /// delegate call through it, so they depend on SetResults having run first.
        /// </summary>
        private MainPresenter presenter;
        /// <summary>
        /// Outcome of the on-demand DMV call in MnuDMVCall_Click. SetResultIndicatorsDMV reads it
        /// to choose between the passed and failed icons.
        /// </summary>
        private bool dmvResult;
        private Code.NewModels.WorkFlowResultResponseModel flowResult;
        /// <summary>
        /// Assigned only by the constructor that takes MainForm2, using the "file" logger.
        /// </summary>
        NLog.Logger logger { get; set; }

        /// <summary>
        /// Second logger, created per instance with a fixed source name. Only WaitForFlowResultOld
        /// writes to it.
        /// </summary>
        DataDogLogger dataDog = new DataDogLogger("PALIDIN-Desktop");

        /// <summary>
        /// Builds the controls only. MainFrom2 and logger stay null, and WaitForFlowResult
        /// dereferences MainFrom2, so SetResults needs an instance built by the other constructor.
        /// </summary>
        public ResultsGeneral()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Host form. The polling routines disable and re-enable its result pages, and they call
        /// its report-saving methods.
        /// </summary>
        private MainForm2 MainFrom2;

        /// <summary>
        /// Keeps the host form so the background polling can toggle its result pages and trigger
        /// report saving.
        /// </summary>
        public ResultsGeneral(MainForm2 mainForm2)
        {
            InitializeComponent();
            this.MainFrom2 = mainForm2;
            logger = NLog.LogManager.GetLogger("file");
        }

        /// <summary>
        /// Entry point after a scan. The flow polling starts first and returns at once. When
        /// SetResults runs on the UI thread, the flow delegate is marshalled onto that thread and
        /// so can only run after SetResults returns. That ordering guarantees ShowAttentionPanel
        /// has already seeded the global alert list that ShowAttentionPanelFlow appends to.
        /// </summary>
        public void SetResults()
        {
            // LoadingScreen covers the whole biographic panel and was brought to the front in
            // InitializeComponent. Raising LoadingGif keeps the animation above that cover until
            // the flow results hide both.
            LoadingGif.BringToFront();
            // Must be fetched before ShowAttentionPanel and before the background task reads
            // RESULTS for the flow request and the local fallback step.
            RESULTS = Program.ENGINE.GetOverriddenResult();

            //Method to attempt to get flow related data while background tasks run smoothly
            WaitForFlowResult();

            // The cast throws if the top-level window is any other form type.
            presenter = ((MainForm2)this.TopLevelControl).Presenter;

            // Seeds AttentionDmvGrid and RuleOverrideResultAlerts.AlertResultsList from the local
            // doc-auth attentions.
            ShowAttentionPanel();

            ShowBiographicsPanel();


            // Passes false at this point. The flow delegate and MnuDMVCall_Click later pass true
            // once DMV data is available.
            var bDMVPass = false;

            presenter.MainForm2Var.ChangeAAMVABtnVisibility(bDMVPass);

            // These checks only ever disable menu items and never re-enable them. When a flag is
            // true, the item keeps its default enabled state.
            if (DaldaLor.Utils.SettingsManager.SETTINGS.EnableSampleCollection == false)
            {
                mnuSaveSample.Enabled = false;
            }

            // One flag governs both saving and printing the full report.
            if (DaldaLor.Utils.SettingsManager.SETTINGS.EnableReportCollection == false)
            {
                mnuSaveReport.Enabled = false;
                mnuPrintReport.Enabled = false;
            }

            // One flag governs both saving and printing the redacted report.
            if (DaldaLor.Utils.SettingsManager.SETTINGS.EnableReportCollectionCensored == false)
            {
                mnuSaveReportCensored.Enabled = false;
                mnuPrintReportCensored.Enabled = false;
            }

            // The alert fires only when the expiration date has passed and the counter equals
            // exactly 24. After the alert, the counter resets to 0, and the increment below raises
            // it to 1. Example: with the license expired and the counter at 23, no alert shows and
            // the counter becomes 24. On the next call the alert shows and the counter ends at 1,
            // so an expired license alerts once every 24 calls.
            if ((LicenseSettings.AcuantLicenseKeyExpirationDateGlobal < DateTime.Now) && (Utils.LicenseSettings.AcuantLicenseKeyScanCounter == 24))
            {

                string message = "Your License has EXPIRED. Please contact Solteto at: 1 (800) 555-0100 to renew your license.";
                string title = "Alert";
                MessageBoxButtons buttons = MessageBoxButtons.OK;
                var result = MessageBox.Show(message, title, buttons);

                // Reset here so the unconditional increment below restarts the count at 1.
                LicenseSettings.AcuantLicenseKeyScanCounter = 0;
            }

            // Counts every call to SetResults, whether or not the license has expired.
            ++LicenseSettings.AcuantLicenseKeyScanCounter;

        }

        /// <summary>
        /// Runs only for enterprise tenants with the DMV check enabled. It polls up to 60 times at
        /// 350 ms intervals, about 21 seconds in all, until both the document id and the state id
        /// are set. It then shows dMVCheckBtn when the state is not in the DMV list and hides it
        /// when the state is. If the ids never arrive, the button keeps its hidden default.
        /// </summary>
        private void WaitForDocument()
        {
            if (DaldaLor.Utils.TenantDetailsManager.IsEnterprise && Code.DataAccess.EnterpriseInfo.DMVCheckEnabled)
            {
                Task.Run(() =>
                {
                    for (int i = 0; i < 60; i++)
                    {
                        System.Threading.Thread.Sleep(350);
                        // The check is only against null, so an empty string counts as present.
                        if (DaldaLor.Code.DataAccess.EnterpriseInfo.ZenvilixDocumentId != null && DaldaLor.Code.DataAccess.EnterpriseInfo.ZenvilixStateId != null)
                        {
                            try
                            {
                                // The button belongs to the UI thread, so the change is
                                // marshalled. Invoke throws if the handle is gone, and the catch
                                // below logs that case.
                                this.Invoke(new MethodInvoker(delegate
                                {
                                    if (CheckStateDMVAvailability(DaldaLor.Code.DataAccess.EnterpriseInfo.ZenvilixStateId))
                                    {
                                        dMVCheckBtn.Visible = false;
                                    }
                                    else
                                    {
                                        dMVCheckBtn.Visible = true;
                                    }
                                }));
                            }
                            catch (Exception ex)
                            {
                                LogManager.GetCurrentClassLogger().Warn("There was an error trying to update DMV availability:" + ex.Message);
                            }
                            // Stops after the first attempt, whether the invoke succeeded or
                            // threw.
                            break;
                        }
                    }
                });
            }
        }



        /// <summary>
        /// Polling routine with the same outline as WaitForFlowResult. Here the pool thread blocks
        /// with Thread.Sleep, both loggers record progress, UI updates use a raw Invoke, and a DMV
        /// step with no DMV data and no DMV alert card gains a synthetic attention alert.
        /// </summary>
        private void WaitForFlowResultOld()
        {
            // Hides the actions and the status, and disables every result page on the host form,
            // until flow results or the timeout re-enable them.
            radSplitButton1.Visible = false;
            lblStatus.Visible = false;
            MainFrom2.pvpResultsAuthentication.Enabled = false;
            MainFrom2.pvpResultsReport.Enabled = false;
            MainFrom2.pvpResultsReportCensored.Enabled = false;
            MainFrom2.pvpResultsChip.Enabled = false;
            MainFrom2.pvpResultsImages.Enabled = false;
            MainFrom2.pvpResultsBiographic.Enabled = false;
            MainFrom2.pvpResultsDMV.Enabled = false;

            Task.Run(() =>
            {
                int i = 0;
                // Number of 350 ms polls: 70 polls, about 24.5 seconds, for enterprise tenants
                // saving detailed history.
                int timer = 70;

                if (!(TenantDetailsManager.IsEnterprise && SettingsManager.SETTINGS.TransactionHistorySaveLevel == HistoryLevel.Detailed))
                {
                    logger.Info($"[WaitForFlowResult] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [IsEnterprise: {TenantDetailsManager.IsEnterprise}] Base edition, defaulting to Doc Auth.");
                    dataDog.LogInfo($"[WaitForFlowResult] [unitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [IsEnterprise: {TenantDetailsManager.IsEnterprise}] Base edition, defaulting to Doc Auth.");
                    // Every other configuration waits 15 × 350 ms, about 5.25 seconds.
                    timer = 15;
                }

                while (i < timer)
                {
                    System.Threading.Thread.Sleep(350);
                    // An empty or null id means the document has not been posted yet, so the loop
                    // sleeps again.
                    if (!string.IsNullOrEmpty(DaldaLor.Code.DataAccess.EnterpriseInfo.ZenvilixDocumentId))
                    {
                        // Skips an id that was already processed. Showing results again for the
                        // same document therefore waits out the full timer and falls through to
                        // the final block.
                        if (DaldaLor.Code.DataAccess.EnterpriseInfo.ZenvilixDocumentId != DaldaLor.Code.DataAccess.EnterpriseInfo.LastProcessedDocumentId)
                        {
                            // The id is marked as processed before fetching, so a failed fetch is
                            // not retried on the next poll.
                            DaldaLor.Code.DataAccess.EnterpriseInfo.LastProcessedDocumentId = DaldaLor.Code.DataAccess.EnterpriseInfo.ZenvilixDocumentId;

                            // Guid.Parse requires the stored id to be in GUID format.
                            Guid documentId = Guid.Parse(DaldaLor.Code.DataAccess.EnterpriseInfo.ZenvilixDocumentId);
                            try
                            {
                                // Elapsed time uses integer seconds. For example, i = 10 gives 10
                                // × 350 / 1000 = 3.
                                logger.Info($"[WaitForFlowResult] [DocumentId 2: {documentId}] [UnitId: {DaldaLor.Code.QUATAVOUtility.GetZENVILIXUnitKey()}] Doc ID found. Time: {i*350/1000}.");
                                dataDog.LogInfo($"[WaitForFlowResult] [DocumentId : {documentId}] [UnitId: {DaldaLor.Code.QUATAVOUtility.GetZENVILIXUnitKey()}] Doc ID found. Time: {i * 350 / 1000}.");
                                // Both the fetch and the grid filling run inside this delegate on
                                // the UI thread, so the UI is blocked for the duration of the
                                // remote calls.
                                this.Invoke(new MethodInvoker(delegate
                                {
                                    Code.NewModels.WorkFlowResultResponseModel flowResult = new DocumentFlowResultDataAccess("").FlowDocResult(DaldaLor.Code.QUATAVOUtility.GetZENVILIXUnitKey(), documentId, RESULTS);
                                    Code.NewModels.FlowAlertCardResponseModel authlist = new DocumentFlowResultDataAccess("").GetAuthResultList(documentId);

                                    // Null-safe test for any step whose name contains "DMV".
                                    bool hasDmvStep = flowResult.StepList.Any(step =>
                                        step?.StepName?.Contains("DMV") == true);
                                    // DMV data is requested only when the flow has a DMV step and
                                    // the scanned state is in the supported list.
                                    bool dmvAvailable = CheckStateDMVAvailability(DaldaLor.Code.DataAccess.EnterpriseInfo.ZenvilixStateId);

                                    logger.Info( $"[WaitForFlowResult] [DocumentId : {documentId}] [UnitId: {DaldaLor.Code.QUATAVOUtility.GetZENVILIXUnitKey()}] [hasDmvStep:{hasDmvStep}] [dmvAvailable:{dmvAvailable}:{DaldaLor.Code.DataAccess.EnterpriseInfo.ZenvilixStateId}] DMV results");
                                    

                                    if (hasDmvStep && dmvAvailable)
                                    {
                                        // Stored globally so the reprinted report and
                                        // ShowAttentionPanelDMV can read it.
                                        DaldaLor.Code.DataAccess.EnterpriseInfo.DMVModels = new DocumentFlowResultDataAccess("").GetDmvResultsFlow(documentId);
                                        if (DaldaLor.Code.DataAccess.EnterpriseInfo.DMVModels != null)
                                        {
                                            logger.Info($"[WaitForFlowResult] [DocumentId : {documentId}] [UnitId: {DaldaLor.Code.QUATAVOUtility.GetZENVILIXUnitKey()}] DmvStep found, proceeding to dmv results.");
                                            dataDog.LogInfo($"[WaitForFlowResult] [DocumentId : {documentId}] [UnitId: {DaldaLor.Code.QUATAVOUtility.GetZENVILIXUnitKey()}] DmvStep found, proceeding to dmv results.");
                                           
                                            var dmvPass = true;
                                            presenter.MainForm2Var.ChangeAAMVABtnVisibility(dmvPass);
                                            // If several steps match, the last DMV step's result
                                            // wins.
                                            foreach (var step in flowResult.StepList)
                                            {
                                                if (step != null && step.StepName != null && step.StepName.Contains("DMV"))
                                                {
                                                    // Converts the flow enum to the local enum by
                                                    // underlying value, so the two enums must keep
                                                    // matching numbers.
                                                    DaldaLor.Code.DataAccess.EnterpriseInfo.AAMVAScanResult = (PalidinAuthResult)step.StepResult;
                                                }

                                            }
                                            logger.Info($"[WaitForFlowResult] [DocumentId : {documentId}] [UnitId: {DaldaLor.Code.QUATAVOUtility.GetZENVILIXUnitKey()}] Dmv result: {DaldaLor.Code.DataAccess.EnterpriseInfo.AAMVAScanResult}.");
                                            dataDog.LogInfo($"[WaitForFlowResult] [DocumentId : {documentId}] [UnitId: {DaldaLor.Code.QUATAVOUtility.GetZENVILIXUnitKey()}] Dmv result: {DaldaLor.Code.DataAccess.EnterpriseInfo.AAMVAScanResult}.");
                                            Code.Documents.TransactionReport doc = new Code.Documents.TransactionReport();
                                            // Regenerates the report so that it includes the DMV
                                            // result just stored.
                                            presenter.MainForm2Var.RePrintPDF();
                                        }
                                        else if (!authlist.AlertList.Any(alert => alert.Source == "DMV")) 
                                        {
                                            // Add a DMV result manually if a dmv step exists in the flow but not an Alert Card.
                                            authlist.AlertList.Add(new AlertCardFlowResponseModel
                                            {
                                                AlertName = "There is a problem getting the DMV information; Please make sure you are providing the Document Number in the Data Management Setting.",
                                                AlertResult = AuthenticationResult.Attention,
                                                Source = "DMV"
                                            });
                                        }
                                    }
                                    // Fills the flow and alert grids and sets the overall icon
                                    // from the flow verdict.
                                    ShowAttentionPanelFlow(flowResult, authlist);
                                    LoadingScreen.Visible = false;
                                    LoadingGif.Visible = false;
                                    radSplitButton1.Visible = true;
                                    lblStatus.Visible = true;
                                    MainFrom2.pvpResultsAuthentication.Enabled = true;
                                    MainFrom2.pvpResultsReport.Enabled = true;
                                    MainFrom2.pvpResultsReportCensored.Enabled = true;
                                    MainFrom2.pvpResultsChip.Enabled = true;
                                    MainFrom2.pvpResultsImages.Enabled = true;
                                    MainFrom2.pvpResultsBiographic.Enabled = true;
                                    MainFrom2.pvpResultsDMV.Enabled = true;
                                }));
                            }
                            catch (Exception ex) { LogManager.GetCurrentClassLogger().Warn(":" + ex.Message); }
                            // Leaves the loop after the first new document, even if the delegate
                            // threw.
                            break;
                        }
                    }
                    ++i;
                }

                // Always runs after the loop, whether a document was processed or the timer ran
                // out.
                this.Invoke(new MethodInvoker(delegate ()
                {
                    if (string.IsNullOrEmpty(DaldaLor.Code.DataAccess.EnterpriseInfo.ZenvilixDocumentId))
                    {
                        // If DA didn't get document and FlowGrid has no rows (no results from the backend)
                        if (FlowGrid.Rows.Count == 0)
                        {
                            // Fallback used when no document id ever arrived. It builds a single
                            // "Doc Auth." step from the local overridden result, converted by enum
                            // value, so the grid still shows a verdict.
                            var flowResult = new Code.NewModels.WorkFlowResultResponseModel
                            {
                                StepList = new List<StepResultResponseModel> { new StepResultResponseModel { StepResult = (AuthenticationResult)RESULTS.OverrideResult, StepName = "Doc Auth." } },
                                WorkFlowResult = (AuthenticationResult)RESULTS.OverrideResult
                            };
                            var authlist = new Code.NewModels.FlowAlertCardResponseModel
                            {
                                AlertList = new List<AlertCardFlowResponseModel>()
                            };
                            ShowAttentionPanelFlow(flowResult, authlist);
                        }
                    }

                    // Hides the loading cover if the flow delegate did not already hide it.
                    if (LoadingScreen.Visible == true)
                    {
                        LoadingScreen.Visible = false;
                        LoadingGif.Visible = false;
                    }

                    if (!radSplitButton1.Visible)
                    {
                        radSplitButton1.Visible = true;
                        lblStatus.Visible = true;
                    }

                    // Re-enabling is repeated here so the pages come back on timeout or after an
                    // exception in the delegate.
                    MainFrom2.pvpResultsAuthentication.Enabled = true;
                    MainFrom2.pvpResultsReport.Enabled = true;
                    MainFrom2.pvpResultsReportCensored.Enabled = true;
                    MainFrom2.pvpResultsChip.Enabled = true;
                    MainFrom2.pvpResultsImages.Enabled = true;
                    MainFrom2.pvpResultsBiographic.Enabled = true;
                    MainFrom2.pvpResultsDMV.Enabled = true;
                }));

                try
                {
                    // Runs on the background thread after the UI is restored. A missing
                    // transaction date becomes default(DateTime). Failures are only logged.
                    MainFrom2.DoWorkReport(Program.ENGINE.GetFieldValueDate(Program.ENGINE.UVFields.TransactionDate).GetValueOrDefault(),
                      Program.ENGINE.GetOverriddenResult().OverrideResult,
                      DaldaLor.Utils.SettingsManager.SETTINGS.ReportAutoCollect,
                      DaldaLor.Utils.SettingsManager.SETTINGS.ReportFilters);
                }
                catch (Exception ex)
                {
                    logger.Warn($"[WaitForFlowResult] [UnitId: {DaldaLor.Code.QUATAVOUtility.GetZENVILIXUnitKey()}] Unable to save report: [{ex.Message}]. ");
                    dataDog.LogWarning($"[WaitForFlowResult] [UnitId: {DaldaLor.Code.QUATAVOUtility.GetZENVILIXUnitKey()}] Unable to save report: [{ex.Message}].");
                }
                try
                {
                    // Same automatic save for the redacted report, using its own auto-collect
                    // setting.
                    MainFrom2.DoWorkReportCensored(Program.ENGINE.GetFieldValueDate(Program.ENGINE.UVFields.TransactionDate).GetValueOrDefault(),
                      Program.ENGINE.GetOverriddenResult().OverrideResult,
                      DaldaLor.Utils.SettingsManager.SETTINGS.ReportAutoCollectCensored,
                      DaldaLor.Utils.SettingsManager.SETTINGS.ReportFilters);
                }
                catch (Exception ex)
                {
                    logger.Warn($"[WaitForFlowResult] [UnitId: {DaldaLor.Code.QUATAVOUtility.GetZENVILIXUnitKey()}] [DocumentId {DaldaLor.Code.DataAccess.EnterpriseInfo.ZenvilixDocumentId}] Unable to save redacted report: [{ex.Message}]. ");
                    dataDog.LogWarning($"[WaitForFlowResult] [UnitId: {DaldaLor.Code.QUATAVOUtility.GetZENVILIXUnitKey()}] [DocumentId {DaldaLor.Code.DataAccess.EnterpriseInfo.ZenvilixDocumentId}] Unable to save redacted report: [{ex.Message}].");
                }

            });

        }

        /// <summary>
        /// Polls for the flow result of the current document and fills the panel when it arrives,
        /// or falls back to the local result on timeout. The delay is awaited rather than slept. UI
        /// work goes through SafeInvoke, and the loop stops if the control is disposed.
        /// </summary>
        private void WaitForFlowResult()
        {
            // Blocks actions and result pages until flow results or the timeout re-enable them.
            radSplitButton1.Visible = false;
            lblStatus.Visible = false;
            MainFrom2.pvpResultsAuthentication.Enabled = false;
            MainFrom2.pvpResultsReport.Enabled = false;
            MainFrom2.pvpResultsReportCensored.Enabled = false;
            MainFrom2.pvpResultsChip.Enabled = false;
            MainFrom2.pvpResultsImages.Enabled = false;
            MainFrom2.pvpResultsBiographic.Enabled = false;
            MainFrom2.pvpResultsDMV.Enabled = false;

            Task.Run(async () =>
            {
                // Waits up to 10 seconds for a window handle so that Invoke can marshal. If the
                // handle never appears, or the control is disposed, the task ends without touching
                // the UI or saving reports.
                if (!await WaitForHandleAsync(this)) return;

                int i = 0;
                // 70 polls of 350 ms, about 24.5 seconds, for enterprise tenants with detailed
                // history.
                int timer = 70;

                if (!(TenantDetailsManager.IsEnterprise && SettingsManager.SETTINGS.TransactionHistorySaveLevel == HistoryLevel.Detailed))
                {
                    // 15 polls, about 5.25 seconds, for every other configuration.
                    timer = 15;
                }

                while (i < timer)
                {
                    // Checked on every poll so that a closed panel ends the task instead of
                    // invoking on a dead control.
                    if (this.IsDisposed) return;
                    await Task.Delay(350);
                    if (!string.IsNullOrEmpty(DaldaLor.Code.DataAccess.EnterpriseInfo.ZenvilixDocumentId))
                    {
                        // Ignores an id that was already handled, so showing the same document
                        // again waits out the timer.
                        if (DaldaLor.Code.DataAccess.EnterpriseInfo.ZenvilixDocumentId != DaldaLor.Code.DataAccess.EnterpriseInfo.LastProcessedDocumentId)
                        {
                            // The id is recorded before the fetch, so a failure is not retried on
                            // later polls.
                            DaldaLor.Code.DataAccess.EnterpriseInfo.LastProcessedDocumentId = DaldaLor.Code.DataAccess.EnterpriseInfo.ZenvilixDocumentId;

                            Guid documentId = Guid.Parse(DaldaLor.Code.DataAccess.EnterpriseInfo.ZenvilixDocumentId);
                            // Runs on the UI thread and blocks this task until it finishes. The
                            // remote fetch therefore happens on the UI thread.
                            SafeInvoke(() =>
                            {
                                // The try sits inside the delegate, so fetch or grid errors are
                                // logged rather than thrown back through Invoke into the polling
                                // task.
                                try
                                {
                                    Code.NewModels.WorkFlowResultResponseModel flowResult = new DocumentFlowResultDataAccess("").FlowDocResult(DaldaLor.Code.QUATAVOUtility.GetZENVILIXUnitKey(), documentId, RESULTS);
                                    Code.NewModels.FlowAlertCardResponseModel authlist = new DocumentFlowResultDataAccess("").GetAuthResultList(documentId);

                                    // True when any non-null step's name contains "DMV".
                                    bool hasDmvStep = flowResult.StepList.Any(step => step != null && step.StepName != null && step.StepName.Contains("DMV") );
                                    // The state id is checked against the fixed list of states
                                    // with DMV support.
                                    bool dmvAvailable = CheckStateDMVAvailability(DaldaLor.Code.DataAccess.EnterpriseInfo.ZenvilixStateId);

                                    if (hasDmvStep && dmvAvailable)
                                    {
                                        // Kept in EnterpriseInfo for the report reprint and the
                                        // DMV panel.
                                        DaldaLor.Code.DataAccess.EnterpriseInfo.DMVModels = new DocumentFlowResultDataAccess("").GetDmvResultsFlow(documentId);
                                        if (DaldaLor.Code.DataAccess.EnterpriseInfo.DMVModels != null)
                                        {

                                            var dmvPass = true;
                                            presenter.MainForm2Var.ChangeAAMVABtnVisibility(dmvPass);
                                            // The last DMV step's result wins when there are
                                            // several. The cast relies on the two enums sharing
                                            // underlying values.
                                            foreach (var step in flowResult.StepList)
                                            {
                                                if (step != null && step.StepName != null && step.StepName.Contains("DMV"))
                                                {
                                                    DaldaLor.Code.DataAccess.EnterpriseInfo.AAMVAScanResult = (PalidinAuthResult)step.StepResult;
                                                }

                                            }

                                            Code.Documents.TransactionReport doc = new Code.Documents.TransactionReport();
                                            // Rebuilds the report with the DMV result now stored
                                            // globally.
                                            presenter.MainForm2Var.RePrintPDF();
                                        }
                                    }

                                    // Fills the grids and the overall indicator from the flow
                                    // verdict, then lifts the loading cover and restores the UI.
                                    ShowAttentionPanelFlow(flowResult, authlist);
                                    LoadingScreen.Visible = false;
                                    LoadingGif.Visible = false;
                                    radSplitButton1.Visible = true;
                                    lblStatus.Visible = true;
                                    MainFrom2.pvpResultsAuthentication.Enabled = true;
                                    MainFrom2.pvpResultsReport.Enabled = true;
                                    MainFrom2.pvpResultsReportCensored.Enabled = true;
                                    MainFrom2.pvpResultsChip.Enabled = true;
                                    MainFrom2.pvpResultsImages.Enabled = true;
                                    MainFrom2.pvpResultsBiographic.Enabled = true;
                                    MainFrom2.pvpResultsDMV.Enabled = true;
                                }
                                catch (Exception ex)
                                {
                                    logger.Warn(ex.Message);

                                }
                            });
                            // Only the first new document is handled, even if the delegate logged
                            // an error.
                            break;
                        }
                    }
                    ++i;
                }

                // Always runs after the loop, to restore the UI on success, on timeout or after an
                // error.
                SafeInvoke(() =>
                {
                    if (string.IsNullOrEmpty(DaldaLor.Code.DataAccess.EnterpriseInfo.ZenvilixDocumentId))
                    {
                        // If DA didn't get document and FlowGrid has no rows (no results from the backend)
                        if (FlowGrid.Rows.Count == 0)
                        {
                            // Used when no document id arrived and the grid is still empty. It
                            // adds one "Doc Auth." step built from the local overridden result.
                            var flowResult = new Code.NewModels.WorkFlowResultResponseModel
                            {
                                StepList = new List<StepResultResponseModel> { new StepResultResponseModel { StepResult = (AuthenticationResult)RESULTS.OverrideResult, StepName = "Doc Auth." } },
                                WorkFlowResult = (AuthenticationResult)RESULTS.OverrideResult
                            };
                            var authlist = new Code.NewModels.FlowAlertCardResponseModel
                            {
                                AlertList = new List<AlertCardFlowResponseModel>()
                            };
                            ShowAttentionPanelFlow(flowResult, authlist);
                        }
                    }

                    // Hides the loading cover in case the flow delegate never ran.
                    if (LoadingScreen.Visible == true)
                    {
                        LoadingScreen.Visible = false;
                        LoadingGif.Visible = false;
                    }

                    if (!radSplitButton1.Visible)
                    {
                        radSplitButton1.Visible = true;
                        lblStatus.Visible = true;
                    }

                    // Re-enabled unconditionally so a timeout still leaves the result pages
                    // usable.
                    MainFrom2.pvpResultsAuthentication.Enabled = true;
                    MainFrom2.pvpResultsReport.Enabled = true;
                    MainFrom2.pvpResultsReportCensored.Enabled = true;
                    MainFrom2.pvpResultsChip.Enabled = true;
                    MainFrom2.pvpResultsImages.Enabled = true;
                    MainFrom2.pvpResultsBiographic.Enabled = true;
                    MainFrom2.pvpResultsDMV.Enabled = true;
                });

                try
                {
                    // Automatic save of the full report, run after the UI is restored. A missing
                    // transaction date becomes default(DateTime). Exceptions are swallowed, so a
                    // failed save leaves no trace here.
                    MainFrom2.DoWorkReport(Program.ENGINE.GetFieldValueDate(Program.ENGINE.UVFields.TransactionDate).GetValueOrDefault(),
                      Program.ENGINE.GetOverriddenResult().OverrideResult,
                      DaldaLor.Utils.SettingsManager.SETTINGS.ReportAutoCollect,
                      DaldaLor.Utils.SettingsManager.SETTINGS.ReportFilters);
                }
                catch { }

                try
                {
                    // Automatic save of the redacted report under its own auto-collect setting.
                    // Errors are swallowed as well.
                    MainFrom2.DoWorkReportCensored(Program.ENGINE.GetFieldValueDate(Program.ENGINE.UVFields.TransactionDate).GetValueOrDefault(),
                      Program.ENGINE.GetOverriddenResult().OverrideResult,
                      DaldaLor.Utils.SettingsManager.SETTINGS.ReportAutoCollectCensored,
                      DaldaLor.Utils.SettingsManager.SETTINGS.ReportFilters);
                }
                catch { }
            });
        }

        /// <summary>
        /// Returns true only for an exact, case-sensitive match in the fixed list. For example,
        /// "TX" gives true, "tx" gives false, and null gives false.
        /// </summary>
        bool CheckStateDMVAvailability(string state)
        {
            string[] states = { "WA", "OR", "ID", "MT", "WY", "VA", "ND", "SD", "WI", "NC", "MI", "ME", "VT", "DC", "MA", "RI", "CT", "FL", "NJ", "DE", "OH", "MD", "KY", "TN", "MS", "IN", "GA", "MO", "AR", "IE", "SD", "NE", "KS", "TX", "CO", "NM", "IL", "HI", "AZ", "NV", "OK", "MA", "NH", "WV", "AL", "SC", "IA" };
            if (states.Contains(state))
            {
                return true;
            }
            else
            {
                return false;
            }


        }

        /// <summary>
        /// Turns each local override attention into one "Doc Auth" row in AttentionDmvGrid and one
        /// alert model. With no attentions, it writes a single passed row.
        /// </summary>
        private void ShowAttentionPanel()
        {
            var alertList = new List<AlertsResultModel>();

            // An empty attention list still produces one row, so the grid and the report never
            // start out blank.
            if (RESULTS.OVERRIDE_ATTENTIONS.Any())
            {
                foreach (var attentionInstance in RESULTS.OVERRIDE_ATTENTIONS)
                {

                    // Row columns match the grid's Step, Description and Result columns.
                    string[] row = { "Doc Auth", attentionInstance.Description, attentionInstance.Result.ToString() };
                    AttentionDmvGrid.Rows.Add(row);

                    var alertModel = new AlertsResultModel
                    {
                        AlertType = "Doc Auth",
                        Description = attentionInstance.Description,
                        Result = attentionInstance.Result.ToString()
                    };
                    alertList.Add(alertModel);   
                }
            }
            else
            {
                string[] row = { "Doc Auth", "No attentions found.", "Passed" };
                AttentionDmvGrid.Rows.Add(row);

                var alertModel = new AlertsResultModel
                {
                    AlertType = "Doc Auth",
                    Description = "No attentions found.",
                    Result = "Passed"
                };
                alertList.Add(alertModel);
            }
            // Replaces rather than appends to the global list, so alerts from a previous scan are
            // dropped here. ShowAttentionPanelFlow later merges flow alerts into this list.
            RuleOverrideResultAlerts.AlertResultsList = alertList;
        }


        /// <summary>
        /// Lists DMV failures by reflection. Every public property of each profile's verification
        /// result whose value equals boolean false becomes a "Failed - ..." row.
        /// </summary>
        private void ShowAttentionPanelDMV()
        {
            // Sets the DMV icon and global scan result from dmvResult before the rows are built.
            SetResultIndicatorsDMV();
            List<DMVModel> dmvModels = DaldaLor.Code.DataAccess.EnterpriseInfo.DMVModels;
            // Null models leave the grid empty apart from the indicator.
            if (dmvModels != null)
            {
                foreach (DMVModel dmv in dmvModels)
                {
                    foreach (DMV_Profiles profile in dmv.Profiles)
                    {
                        // Reflection picks up every public property, so adding a boolean field to
                        // the verification result adds a possible row with no code change here.
                        PropertyInfo[] properties = profile.DriverLicenseVerificationResult.GetType().GetProperties();
                        // Counts failures per profile, to decide whether the placeholder row is
                        // needed.
                        int counter = 0;
                        foreach (PropertyInfo property in properties)
                        {
                            try
                            {
                                // Null values and non-boolean values never equal false, so they
                                // are skipped. A nullable boolean set to false does count.
                                var value = property.GetValue(profile.DriverLicenseVerificationResult, null);
                                if (value != null && value.Equals(false))
                                {
                                    // The first letter is capitalized, then a space is put before
                                    // each word start. For example, "birthDateMatch" becomes
                                    // "BirthDateMatch", then "Birth Date Match", and the row reads
                                    // "Failed - Birth Date Match".
                                    gridAttentionMessagesDMV.Rows.Add("Failed - " + Regex.Replace(char.ToUpper(property.Name[0]) + property.Name.Substring(1), "((?<=[a-z])[A-Z]|[A-Z](?=[a-z]))", " $1").Trim());
                                    counter += 1;
                                }

                            }
                            catch (Exception ex)
                            {
                                // A property that throws is logged and skipped, so the rest of the
                                // profile is still listed.
                                LogManager.GetCurrentClassLogger().Warn("There was an exception displaying information for the DMV panel - " + ex.Message);

                            }

                        }
                        // Each profile with no false property gets its own placeholder row.
                        if (counter == 0)
                        {
                            gridAttentionMessagesDMV.Rows.Add("No attention items found.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows the flow verdict icon and fills FlowGrid with one row per step, holding the step
        /// name and its result. Each alert card is added to AttentionDmvGrid and merged into the
        /// global alert list used for reports.
        /// </summary>
        private void ShowAttentionPanelFlow(Code.NewModels.WorkFlowResultResponseModel flowResult, Code.NewModels.FlowAlertCardResponseModel authlist)
        {
            SetResultIndicatorsFlow(flowResult);

            // With no steps, a single placeholder row fills only the first column.
            if (flowResult.StepList.Any())
            {
                foreach (var step in flowResult.StepList)
                {
                    string[] row = { step.StepName, step.StepResult.ToString() };
                    FlowGrid.Rows.Add(row);
                }
            }
            else
            {
                FlowGrid.Rows.Add("No attention items found.");
            }

            // Alerts are added to the grid even when their text duplicates a doc-auth attention.
            // Only the global list is de-duplicated.
            if (authlist.AlertList.Any())
            {
                // This is the same list object that ShowAttentionPanel stored, so items are added
                // to it in place.
                var authDescriptions = RuleOverrideResultAlerts.AlertResultsList;
                foreach (var attn in authlist.AlertList)
                {
                    string[] row = { attn.Source, attn.AlertName, attn.AlertResult.ToString() };
                    AttentionDmvGrid.Rows.Add(row);

                    // Matching is on description text, ignoring case. An alert whose text already
                    // appears is not added to the global list a second time.
                    if (!authDescriptions.Any(x => x.Description != null && x.Description.Equals(attn.AlertName, StringComparison.OrdinalIgnoreCase)))
                    {
                        authDescriptions.Add(new AlertsResultModel
                        {
                            AlertType = attn.Source,
                            Description = attn.AlertName,
                            Result = attn.AlertResult.ToString()
                        });
                    }
                }
                RuleOverrideResultAlerts.AlertResultsList = authDescriptions;
            }
            // Builds the list from the alert cards alone when nothing seeded it. With no alert
            // cards, this leaves an empty list rather than null.
            if (RuleOverrideResultAlerts.AlertResultsList == null)
            {
                List<AlertsResultModel> list = new List<AlertsResultModel>();

                foreach (var item in authlist.AlertList)
                {
                    AlertsResultModel alertsResultModel = new AlertsResultModel
                    {
                        AlertType = item.Source,
                        Description = item.AlertName,
                        Result = item.AlertResult.ToString()
                    };
                    list.Add(alertsResultModel);
                }
                RuleOverrideResultAlerts.AlertResultsList = list;
            }


        }
        /// <summary>
        /// Maps the local overridden result to exactly one visible icon and a status caption. The
        /// four icons sit at the same location, so they overlap. Unknown, Skipped and Caution all
        /// show the unknown icon. Any other value leaves the current icons and caption untouched.
        /// </summary>
        private void SetResultIndicators()
        {
            switch (RESULTS.OverrideResult)
            {
                case PalidinAuthResult.Unknown:
                case PalidinAuthResult.Skipped:
                case PalidinAuthResult.Caution:
                    this.imgAttention.Visible = false;
                    this.imgFailed.Visible = false;
                    this.imgPassed.Visible = false;
                    this.imgUnknown.Visible = true;
                    this.lblStatus.Text = "Result: Unknown Document";
                    break;

                case PalidinAuthResult.Passed:
                    this.imgAttention.Visible = false;
                    this.imgFailed.Visible = false;
                    this.imgPassed.Visible = true;
                    this.imgUnknown.Visible = false;
                    this.lblStatus.Text = "Result: Passed";
                    break;

                case PalidinAuthResult.Failed:
                    this.imgAttention.Visible = false;
                    this.imgFailed.Visible = true;
                    this.imgPassed.Visible = false;
                    this.imgUnknown.Visible = false;
                    this.lblStatus.Text = "Result: Failed";
                    break;

                case PalidinAuthResult.Attention:
                    this.lblStatus.Text = "Result: Attention";
                    this.imgAttention.Visible = true;
                    this.imgFailed.Visible = false;
                    this.imgPassed.Visible = false;
                    this.imgUnknown.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// Same mapping as SetResultIndicators but driven by the flow verdict. Caution, Skipped and
        /// Unknown share the unknown icon. Unlisted values leave the display unchanged.
        /// </summary>
        private void SetResultIndicatorsFlow(Code.NewModels.WorkFlowResultResponseModel flowResult)
        {
            switch (flowResult.WorkFlowResult)
            {
                case AuthenticationResult.Caution:
                case AuthenticationResult.Skipped:
                case AuthenticationResult.Unknown:
                    this.imgAttention.Visible = false;
                    this.imgFailed.Visible = false;
                    this.imgPassed.Visible = false;
                    this.imgUnknown.Visible = true;
                    this.lblStatus.Text = "Result: Unknown Document";
                    break;

                case AuthenticationResult.Passed:
                    this.imgAttention.Visible = false;
                    this.imgFailed.Visible = false;
                    this.imgPassed.Visible = true;
                    this.imgUnknown.Visible = false;
                    this.lblStatus.Text = "Result: Passed";
                    break;

                case AuthenticationResult.Failed:
                    this.imgAttention.Visible = false;
                    this.imgFailed.Visible = true;
                    this.imgPassed.Visible = false;
                    this.imgUnknown.Visible = false;
                    this.lblStatus.Text = "Result: Failed";
                    break;

                case AuthenticationResult.Attention:
                    this.lblStatus.Text = "Result: Attention";
                    this.imgAttention.Visible = true;
                    this.imgFailed.Visible = false;
                    this.imgPassed.Visible = false;
                    this.imgUnknown.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// Shows the passed or failed DMV icon and caption, and writes the matching value into the
        /// global scan result that the report reads. There are only two outcomes, so a false or
        /// unset dmvResult counts as failed.
        /// </summary>
        private void SetResultIndicatorsDMV()
        {
            if (dmvResult == true)
            {
                this.imgFailedDMV.Visible = false;
                this.imgPassedDMV.Visible = true;
                this.lblStatusDMV.Text = "DMV Result: Passed";
                DaldaLor.Code.DataAccess.EnterpriseInfo.AAMVAScanResult = PalidinAuthResult.Passed;
            }
            else
            {

                this.imgFailedDMV.Visible = true;
                this.imgPassedDMV.Visible = false;
                this.lblStatusDMV.Text = "DMV Result: Failed";
                DaldaLor.Code.DataAccess.EnterpriseInfo.AAMVAScanResult = PalidinAuthResult.Failed;
            }

        }

        /// <summary>
        /// Fills the biographic labels through F and picks the front image and portrait from the
        /// engine, after waiting for the engine's images to be released.
        /// </summary>
        private void ShowBiographicsPanel()
        {

            this.lblDocumentType.Text = Program.ENGINE.GetFullDocumentTypeString();
            this.lblDocLocator.Text = "Document Locator# " + RESULTS.DocumentLocator;
            //MASSIVE FIX, THE IMAGES ARRAY KEPT BEING NULL, THIS MEANS THAT THE IMAGES HADN'T LOADED YET, MAKING THE NEXT METHOD CALL CRITICAL TO ME...
            System.Threading.Thread.Sleep(250);

            List<BasicImage> images;

            // Waits while another part of the app holds the images. It runs at most 51 × 50 ms,
            // about 2.55 seconds, and then reads the images anyway. The wait blocks the calling
            // thread.
            if (DaldaLor.Utils.SettingsManager.ImagesInUse)
            {
                for (short i = 0; i <= 50; i++)
                {
                    if (DaldaLor.Utils.SettingsManager.ImagesInUse == false) break;
                    Thread.Sleep(50);
                }
            }

            // Read after the wait, so the list reflects images loaded in the meantime.
            images = Program.ENGINE.GetAllDocumentImages(true);

            // Each label is shown or hidden as a whole field according to the display-field flags.
            F(this.lblFullName, EnumUVFields.Fullname, Program.ENGINE.GetFieldValue(Program.ENGINE.UVFields.FullName));

            DateTime? dob = Program.ENGINE.GetFieldValueDate(Program.ENGINE.UVFields.DateOfBirth);
            // Birth date and age share the DateOfBirth flag, so they appear or hide together. A
            // missing date blanks both.
            if (dob != null)
            {
                F(this.lblBirthDate, EnumUVFields.DateOfBirth, ((DateTime)dob).ToShortDateString());
                F(this.lblAge, EnumUVFields.DateOfBirth, String.Format("{0} years", ((DateTime)dob).Age()));
            }
            else
            {
                F(this.lblBirthDate, EnumUVFields.DateOfBirth, String.Empty);
                F(this.lblAge, EnumUVFields.DateOfBirth, String.Empty);
            }

            DateTime? exd = Program.ENGINE.GetFieldValueDate(Program.ENGINE.UVFields.ExpirationDate);
            if (exd != null)
            {
                F(this.lblDateExpired, EnumUVFields.ExpirationDate, ((DateTime)exd).ToString("d"));
            }
            else
            {
                F(this.lblDateExpired, EnumUVFields.ExpirationDate, String.Empty);
            }
            // A date equal to or before now counts as expired. For example, a card that expired
            // yesterday shows a red "Expired:" caption and date. Otherwise the caption reads
            // "Expires:".
            if (exd != null && exd <= DateTime.Now)
            {
                this.lblDateExpired.ForeColor = Color.Red;
                this.lblExDateCaption.ForeColor = Color.Red;
                this.lblExDateCaption.Text = "Expired:";
            }
            else
            {
                this.lblExDateCaption.Text = "Expires:";
            }


            // A missing issue date passes null through the null-conditional call, which leaves the
            // label text null.
            F(this.lblDateIssued, EnumUVFields.IssueDate, Program.ENGINE.GetFieldValueDate(Program.ENGINE.UVFields.IssueDate)?.ToShortDateString());
            F(this.lblGender, EnumUVFields.Sex, Program.ENGINE.GetFieldValue(Program.ENGINE.UVFields.Sex));
            F(this.lblDocNumber, EnumUVFields.DocumentNumber, Program.ENGINE.GetFieldValue(Program.ENGINE.UVFields.DocumentNumber));

            // Shares the DocumentNumber flag with lblDocNumber, so the two number fields show or
            // hide together.
            F(this.lblIdentNumber, EnumUVFields.DocumentNumber, Program.ENGINE.GetFieldValue(Program.ENGINE.UVFields.DocumentClassCodeDD));//Identification number (DAQ) - TT

            F(this.lblHair, EnumUVFields.HairAndEye, Program.ENGINE.GetFieldValue(Program.ENGINE.UVFields.HairColor));
            F(this.lblEyes, EnumUVFields.HairAndEye, Program.ENGINE.GetFieldValue(Program.ENGINE.UVFields.EyeColor));
            F(this.lblHeight, EnumUVFields.HeightAndWeight, Program.ENGINE.GetFieldValue(Program.ENGINE.UVFields.Height));
            F(this.lblWeight, EnumUVFields.HeightAndWeight, Program.ENGINE.GetFieldValue(Program.ENGINE.UVFields.Weight));

            // The second address line is always passed as empty.
            F(this.lblFullAddress, EnumUVFields.Address,
                QUATAVOUtility.FormatAddressWithNewLines(
                    Program.ENGINE.GetFieldValue(Program.ENGINE.UVFields.AddressLine1),
                    String.Empty,
                    Program.ENGINE.GetFieldValue(Program.ENGINE.UVFields.AddressCity),
                    Program.ENGINE.GetFieldValue(Program.ENGINE.UVFields.AddressState),
                    Program.ENGINE.GetFieldValue(Program.ENGINE.UVFields.AddressPostalCode),
                    Program.ENGINE.GetFieldValue(Program.ENGINE.UVFields.AddressCountry)));


            // With no images at all, both picture boxes keep their current state.
            if (images.Count > 0)
            {
                picPicture1.Name = "image";
                // Takes the first front-side image under white light. If none matches, picPicture1
                // is left as it was.
                BasicImage selectedImage = images.FirstOrDefault(i => i.Lighting == "White" && i.Side == "Front");
                if (selectedImage != null)
                {
                    if (SettingsManager.SETTINGS.SelectedDisplayFields.HasFlag(EnumUVFields.IDFrontImage) == true)
                    {
                        picPicture1.Visible = true;
                        picPicture1.Image = selectedImage.Bmp;
                        picPicture1.SizeMode = PictureBoxSizeMode.Zoom;
                    }
                    else
                    {
                        picPicture1.Visible = false;
                    }
                }

                picPicture2.Name = "image";
                // The portrait is found by the exact image name "Photo". A missing portrait leaves
                // picPicture2 unchanged.
                BasicImage portrait = images.FirstOrDefault(f => f.Name == "Photo");
                if (portrait != null)
                {
                    if (SettingsManager.SETTINGS.SelectedDisplayFields.HasFlag(EnumUVFields.PortraitImage) == true)
                    {
                        picPicture2.Visible = true;
                        picPicture2.Image = portrait.Bmp;
                        picPicture2.SizeMode = PictureBoxSizeMode.Zoom;
                    }
                    else 
                    {
                        picPicture2.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Shows or hides one field by its display flag. Toggling the label's parent panel lets
        /// flowLayoutPanel1 close the gap left by a hidden field. Labels that share a flag
        /// therefore share visibility.
        /// </summary>
        private void F(RadLabel l, EnumUVFields f, string val)
        {
            if (SettingsManager.SETTINGS.SelectedDisplayFields.HasFlag(f))
            {
                // Makes the parent visible again, but does not reset a label that an earlier call
                // hid. A label hidden once stays hidden while its panel shows.
                l.Parent.Visible = true;
                l.Text = val;
                // Applies the shared rounded shape to the label each time it is filled.
                QUATAVOUtility.Deco_TransRounded(l, this.roundRectShape1);
            }
            else
            {
                l.Parent.Visible = false;
                l.Visible = false;
            }
        }

        /// <summary>
        /// Proposes a file name derived from the report, then opens a save dialog in the report
        /// folder. On OK, the presenter writes the file and returns a message. The path is recorded
        /// in the saved-documents store before the message is shown. Cancelling writes nothing.
        /// </summary>
        private void MnuSaveReport_Click(object sender, EventArgs e)
        {
            using (TransactionReport report = new TransactionReport())
            {
                string nameOfFile = report.CalculatedReportFileName;
                var saveDialog = this.PrepareSaveDialog(SaveToType.TransactionReport);
                // Only the name part is used. The folder comes from InitialDirectory, which
                // PrepareSaveDialog set.
                saveDialog.FileName = FileName.PrepareDirectoryAndFilename(SettingsManager.TOPSETTINGS.ReportSaveToPath, nameOfFile).Name;
                saveDialog.Filter = "PDF files (*.pdf)|*.pdf|All files (*.*)|*.*";
                if (saveDialog.ShowDialog() == DialogResult.OK)
                {
                    // The second argument is always passed as an empty string.
                    string retValue = presenter.SaveXactReport(saveDialog.FileName, "");
                    SavedDocuments savedDocuments = new Code.Entities.SavedDocuments
                    {
                        Path = saveDialog.FileName,
                        CreationDate = DateTime.Now,
                        DocType = "TransactionReport"
                    };

                    // Records the saved path with its type and time, so it can be found later
                    // through the purge store.
                    PurgeDataAcces purge = new PurgeDataAcces();
                    purge.InsertDocument(savedDocuments);
                    MessageBox.Show(retValue, "Transaction Report", MessageBoxButtons.OK);
                }
            }
        }

        /// <summary>
        /// Same flow as the full report, using the redacted report's name, folder and save call,
        /// and recording the file under the redacted type.
        /// </summary>
        private void MnuSaveReportCensored_Click(object sender, EventArgs e)
        {
            using (Code.Documents.TransactionReportCensored report = new Code.Documents.TransactionReportCensored())
            {
                string nameOfFile = report.CalculatedReportFileNameCensored;
                var saveDialog = this.PrepareSaveDialog(SaveToType.TransactionReportCensored);
                saveDialog.FileName = FileName.PrepareDirectoryAndFilename(SettingsManager.TOPSETTINGS.ReportSaveToPathCensored, nameOfFile).Name;
                saveDialog.Filter = "PDF files (*.pdf)|*.pdf|All files (*.*)|*.*";
                if (saveDialog.ShowDialog() == DialogResult.OK)
                {
                    string retValue = presenter.SaveXactReportCensored(saveDialog.FileName, "");
                    SavedDocuments savedDocuments = new Code.Entities.SavedDocuments
                    {
                        Path = saveDialog.FileName,
                        CreationDate = DateTime.Now,
                        DocType = "TransactionReportCensored"
                    };

                    PurgeDataAcces purge = new PurgeDataAcces();
                    purge.InsertDocument(savedDocuments);
                    MessageBox.Show(retValue, "Transaction Report Redacted", MessageBoxButtons.OK);
                }
            }
        }

        /// <summary>
        /// Builds the report PDF in memory, loads it into an off-screen viewer, and prints it
        /// through a print document with zero margins. When GeneratePDF returns null, nothing is
        /// printed and no message appears.
        /// </summary>
        private void MnuPrintReport_Click(object sender, EventArgs e)
        {
            using (MemoryStream ms = new MemoryStream())
            {

                using (Code.Documents.TransactionReport report = new Code.Documents.TransactionReport())
                {
                    RadPrintDocument printDocument = new RadPrintDocument();

                    RadPdfViewer radPdfViewer1 = new RadPdfViewer();

                    Telerik.Windows.Documents.Fixed.Model.RadFixedDocument document = report.GeneratePDF();

                    if (document != null)
                    {

                        PdfFormatProvider formatProvider = new PdfFormatProvider();
                        // Export fills the memory stream, which stays open in the enclosing using
                        // block while the viewer loads and prints from it.
                        formatProvider.Export(document, ms);
                        radPdfViewer1.LoadDocument(ms);
                        try
                        {
                            // If computing the report name throws, the job is named with today's
                            // date in yyyy-MM-dd form.
                            printDocument.DocumentName = report.CalculatedReportFileName;
                        }
                        catch (Exception) { printDocument.DocumentName = $"TransactionReport_{DateTime.Now:yyyy-MM-dd}.pdf"; }
                        printDocument.DefaultPageSettings.Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
                        printDocument.AssociatedObject = radPdfViewer1;
                        radPdfViewer1.Print(true, printDocument);
                    }
                }
            }
        }

        /// <summary>
        /// Same print path as MnuPrintReport_Click, using the redacted PDF and file name.
        /// </summary>
        private void MnuPrintReportCensored_Click(object sender, EventArgs e)
        {
            using (MemoryStream ms = new MemoryStream())
            {

                using (Code.Documents.TransactionReportCensored report = new Code.Documents.TransactionReportCensored())
                {
                    RadPrintDocument printDocument = new RadPrintDocument();

                    RadPdfViewer radPdfViewer1 = new RadPdfViewer();

                    Telerik.Windows.Documents.Fixed.Model.RadFixedDocument document = report.GeneratePDFCensored();

                    if (document != null)
                    {

                        PdfFormatProvider formatProvider = new PdfFormatProvider();
                        formatProvider.Export(document, ms);
                        radPdfViewer1.LoadDocument(ms);
                        try
                        {
                            // If the redacted name throws, the job is named with today's date in
                            // yyyy-MM-dd form.
                            printDocument.DocumentName = report.CalculatedReportFileNameCensored;
                        }
                        catch (Exception) { printDocument.DocumentName = $"TransactionReportCensored_{DateTime.Now:yyyy-MM-dd}.pdf"; }
                        printDocument.DefaultPageSettings.Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
                        printDocument.AssociatedObject = radPdfViewer1;
                        radPdfViewer1.Print(true, printDocument);
                    }
                }
            }
        }

        /// <summary>
        /// Runs the DMV check synchronously on the UI thread for the current document id. It fills
        /// the DMV grid and icons, then enables the AAMVA button whatever the outcome, disables
        /// itself so the check runs once per panel, and reprints the report.
        /// </summary>
        private void MnuDMVCall_Click(object sender, EventArgs e)
        {
            DMVLabel.Visible = false;
            DMVLoadingLabel.Visible = true;
            panelResultsDMV.Visible = true;
            lblStatusDMV.Visible = true;
            // Blocks until the presenter's DMV call returns. Its result drives the DMV icons and
            // the global scan result.
            dmvResult = presenter.DMVApiCall(DaldaLor.Code.DataAccess.EnterpriseInfo.ZenvilixDocumentId);
            ShowAttentionPanelDMV();
            DMVLabel.Visible = true;

            var dmvPass = true;

            presenter.MainForm2Var.ChangeAAMVABtnVisibility(dmvPass);//It enables the AAMVA Button if the access is allowed.
            // Prevents a second DMV call for the same results.
            dMVCheckBtn.Enabled = false;
            Code.Documents.TransactionReport doc = new Code.Documents.TransactionReport();
            presenter.MainForm2Var.RePrintPDF();
            DMVLoadingLabel.Visible = false;
        }

        /// <summary>
        /// Chooses the sample format by engine name: ".sample" for "sentinel" and ".vpk" for every
        /// other engine. The file name comes from the report naming elements. On OK, the
        /// presenter's message is shown before the saved path is recorded.
        /// </summary>
        private void MnuSaveSample_Click(object sender, EventArgs e)
        {
            string nameOfFile = "";
            var saveDialog = this.PrepareSaveDialog(SaveToType.SampleFile);
            if (Program.ENGINE.GetEngineName() == "sentinel")
            {
                nameOfFile = DocumentSettingsBehaviors.ApplyNamingConvention(DaldaLor.Utils.SettingsManager.SETTINGS.ReportNamingElements, ".sample");
                saveDialog.FileName = FileName.PrepareDirectoryAndFilename(SettingsManager.TOPSETTINGS.SampleSaveToPath, nameOfFile).Name;
                saveDialog.Filter = "Emulator SAMPLE files (*.sample)|*.sample";
            }
            else
            {
                nameOfFile = DocumentSettingsBehaviors.ApplyNamingConvention(DaldaLor.Utils.SettingsManager.SETTINGS.ReportNamingElements, ".vpk");
                saveDialog.FileName = FileName.PrepareDirectoryAndFilename(SettingsManager.TOPSETTINGS.SampleSaveToPath, nameOfFile).Name;
                saveDialog.Filter = "Emulator SAMPLE files (*.vpk)|*.vpk";
            }
            if (saveDialog.ShowDialog() == DialogResult.OK)
            {
                MessageBox.Show(presenter.SaveSample(saveDialog.FileName), "Transaction Sample", MessageBoxButtons.OK);
                SavedDocuments savedDocuments = new Code.Entities.SavedDocuments
                {
                    Path = saveDialog.FileName,
                    CreationDate = DateTime.Now,
                    DocType = "Sample"
                };

                PurgeDataAcces purge = new PurgeDataAcces();
                purge.InsertDocument(savedDocuments);
            }
        }

        /// <summary>
        /// Resets the reporting path and sample path, to be used if the customer installed PALIDIN-DLX on a portable drive and the path persisted.
        /// </summary>
        /// <param name="rType">Report or sample.</param>
        /// <returns>A populated a SavingFileDialog, with path changes if necessary.</returns>
        private SaveFileDialog PrepareSaveDialog(SaveToType rType)
        {
            // For samples and both report kinds, an empty stored folder is replaced by the user's
            // Documents folder plus that type's subfolder, which is stored back into the settings
            // and saved. Any other type starts in Documents. The subfolder is appended with no
            // separator added, so each SystemFolders entry needs its own leading separator.
            SaveFileDialog saveDialog = new SaveFileDialog();

            // Default start folder, used for any type not handled below.
            string initialDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal); ;


            if (rType == SaveToType.SampleFile)
            {
                if (String.IsNullOrEmpty(SettingsManager.TOPSETTINGS.SampleSaveToPath))
                {
                    initialDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + UVGlobals.SystemFolders[rType];
                    SettingsManager.TOPSETTINGS.SampleSaveToPath = initialDir;
                    UVSettingMgr.Save(SettingsManager.SETTINGS);
                }
                else
                {
                    initialDir = SettingsManager.TOPSETTINGS.SampleSaveToPath;
                }
            }
            else if (rType == SaveToType.TransactionReport)
            {
                if (String.IsNullOrEmpty(SettingsManager.TOPSETTINGS.ReportSaveToPath))
                {
                    initialDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + UVGlobals.SystemFolders[rType];
                    SettingsManager.TOPSETTINGS.ReportSaveToPath = initialDir;
                    UVSettingMgr.Save(SettingsManager.SETTINGS);
                }
                else
                {
                    initialDir = SettingsManager.TOPSETTINGS.ReportSaveToPath;
                }
            }
            else if (rType == SaveToType.TransactionReportCensored)
            {
                if (String.IsNullOrEmpty(SettingsManager.TOPSETTINGS.ReportSaveToPathCensored))
                {
                    initialDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + UVGlobals.SystemFolders[rType];
                    SettingsManager.TOPSETTINGS.ReportSaveToPathCensored = initialDir;
                    UVSettingMgr.Save(SettingsManager.SETTINGS);
                }
                else
                {
                    initialDir = SettingsManager.TOPSETTINGS.ReportSaveToPathCensored;
                }
            }

            // The dialog is returned unshown. Callers set its file name and filter before calling
            // ShowDialog.
            saveDialog.InitialDirectory = initialDir;
            return saveDialog;
        }

        /// <summary>
        /// Polls every 50 ms until the control has a window handle. It returns false if the control
        /// is disposed, or after 200 polls once 10000 ms have been waited. If the handle already
        /// exists, it returns true at once.
        /// </summary>
        private async Task<bool> WaitForHandleAsync(Control control, int timeoutMs = 10000)
        {
            int waited = 0;
            while (!control.IsHandleCreated)
            {
                if (control.IsDisposed) return false; // abort if disposed
                await Task.Delay(50);
                waited += 50;
                if (waited >= timeoutMs) return false; // abort if too long
            }
            return true;
        }

        /// <summary>
        /// Runs an action on the UI thread. It drops the action silently when the control is
        /// disposed or has no handle. Invoke is synchronous, so the calling task waits for the
        /// action to finish, and exceptions thrown by the action reach the caller.
        /// </summary>
        private void SafeInvoke(Action action)
        {
            if (IsDisposed) return;
            if (!IsHandleCreated) return;

            if (InvokeRequired)
                Invoke(action);
            else
                action();
        }

    }
}
