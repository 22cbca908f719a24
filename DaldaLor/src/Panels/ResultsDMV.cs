/*
 * Shows driver-licence verification results as a column of status panels inside the scrollable
 * content panel. Both setters walk EnterpriseInfo.DMVModels, read every property of each profile's
 * DriverLicenseVerificationResult by reflection, turn the property name into a readable label and
 * add one panel per reported check. SetResults works from the string form of each value and shows
 * only the "False" ones. SetResultsOld also shows passed checks, next to a value taken from the
 * profile. The hasResults flag makes SetResults run its work at most once per control.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using NLog;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.UI;
using DaldaLor.Code.DataAccess;
using System.Linq;
using DaldaLor.Code;
using DaldaLor.Code.DocEngines;
using System;
using System.Net.Http;
using System.Reflection;
using DaldaLor.Code.Entities;
using System.Text.RegularExpressions;

namespace DaldaLor.Panels
{
    public partial class ResultsDMV : UserControl
    {
        protected static Logger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Alerts fetched from the engine in SetResultsOld, without passed ones unless
        /// showPassAuthInDetails is true.
        /// </summary>
        private IEnumerable<PalidinAlert> result_alerts;
        /// <summary>
        /// Set to true by SetResults once it has processed a profile, so that any later call
        /// returns at once and adds no second set of panels.
        /// </summary>
        private bool hasResults;
        public ResultsDMV()
        {
            InitializeComponent();
        }

        public void SetResultsOld(bool showPassAuthInDetails)
        {
            result_alerts = Program.ENGINE.GetDocumentAlerts(showPassAuthInDetails);

            using (this.BeginSuspendlock())
            {
                if (!showPassAuthInDetails)
                {
                    // Where only re-binds the query, so the engine's list itself is left as it
                    // was.
                    result_alerts = result_alerts.Where(f => f.Result != PalidinAuthResult.Passed);
                }

                var getProfiles = EnterpriseInfo.DMVModels;
                if (getProfiles != null)
                {

                    foreach (var profile in getProfiles)
                    {
                        IEnumerable<DMV_Profiles> attributes = profile.Profiles;

                        foreach (var dmvProfile in attributes)
                        {
                            var properties = dmvProfile.DriverLicenseVerificationResult.GetType().GetProperties();
                            var dmvProperties = dmvProfile.GetType().GetProperties().ToList();

                            // Properties are read in reverse of the order reflection returns them,
                            // and panels are added in that order.
                            foreach (var property in properties.Reverse())
                            {
                                try
                                {
                                    var value = property.GetValue(dmvProfile.DriverLicenseVerificationResult);
                                    // Pairs a result property with the first profile property
                                    // whose lower-cased name appears inside the result property's
                                    // lower-cased name, e.g. result "firstNameMatch" pairs with
                                    // profile "FirstName".
                                    var matchName = dmvProperties.FirstOrDefault(p => property.Name.ToLower().Contains(p.Name.ToLower()));
                                    if (matchName != null)
                                    {
                                        var nameValue = matchName.GetValue(dmvProfile);
                                        if (nameValue != null && value != null)
                                        {
                                            // Only boolean results get a panel; a null on either
                                            // side, or a non-boolean value, adds nothing. The
                                            // regex puts a space before each capital that follows
                                            // a lowercase letter or starts a word, so
                                            // "FirstNameMatch" becomes "First Name Match".
                                            if (value.Equals(false))
                                            {
                                                this.pnlContentContainer.Controls.Add(CreateAuthenticationPanel("Failed", Regex.Replace((char.ToUpper(property.Name[0])+property.Name.Substring(1)), @"((?<=[a-z])[A-Z]|[A-Z](?=[a-z]))", " $1").Trim(), PalidinAuthResult.Failed, nameValue.ToString()));
                                            }
                                            else if (value.Equals(true))
                                            {
                                                this.pnlContentContainer.Controls.Add(CreateAuthenticationPanel("Passed", Regex.Replace((char.ToUpper(property.Name[0]) + property.Name.Substring(1)), @"((?<=[a-z])[A-Z]|[A-Z](?=[a-z]))", " $1").Trim(), PalidinAuthResult.Passed, nameValue.ToString()));
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A property that throws on read is logged to the console and
                                    // skipped, so the other checks are still shown.
                                    Console.WriteLine(ex.Message);
                                }
                            }
                        }
                    }
                }
            }
        }

        public void SetResults(bool showPassAuthInDetails)
        {
            using (this.BeginSuspendlock())
            {
                // Returns early when panels were already built or the engine holds no document.
                if(hasResults ||  !Program.ENGINE.HasDocument())
                {
                    return;
                }
                List<DMVProfilesDisplayModel> displayValues = new List<DMVProfilesDisplayModel>();

                var getProfiles = EnterpriseInfo.DMVModels;
                if (getProfiles != null)
                {

                    foreach (var profile in getProfiles)
                    {
                        IEnumerable<DMV_Profiles> attributes = profile.Profiles;

                        foreach (var dmvProfile in attributes)
                        {
                            var properties = dmvProfile.DriverLicenseVerificationResult.GetType().GetProperties();

                            foreach (var property in properties.Reverse())
                            {
                                try
                                {
                                    // ToString of a boolean result gives "True" or "False", and
                                    // the loop below compares against those strings; null values
                                    // are left out of the list.
                                    var profileResult = property.GetValue(dmvProfile.DriverLicenseVerificationResult)?.ToString();
                                    if (profileResult != null)
                                    {
                                        string profileName = ProcessStringSngle(property.Name);
                                        // ProcessStringSngle splits on capitals, so "ZIPCodeMatch"
                                        // becomes "Z I P Code"; this rejoins the letters to give
                                        // "ZIP Code".
                                        if (profileName.Contains("Z I P"))
                                        {
                                            profileName = profileName.Replace("Z I P", "ZIP");
                                        }
                                        DMVProfilesDisplayModel _displayModel = new DMVProfilesDisplayModel() {ProfileName = profileName, ProfileResult = profileResult };
                                        displayValues.Add(_displayModel);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine(ex.Message);

                                }
                            }
                            foreach (var r in displayValues)
                            {
                                // Only failed checks get a panel here, with an empty value column.
                                if (r.ProfileResult.Equals("False"))
                                {
                                    this.pnlContentContainer.Controls.Add(CreateAuthenticationPanel("Failed", Regex.Replace(r.ProfileName, @"((?<=[a-z])[A-Z]|[A-Z](?=[a-z]))", " $1").Trim(), PalidinAuthResult.Failed, ""));
                                }
                            }
                            hasResults = true;
                            Console.WriteLine(displayValues);
                        }
                    }
                }
            }

        }

        private RadPanel CreateAuthenticationPanel(string statusResult, string propertyName, PalidinAuthResult authenticationResult, string properyValuePrint)
        {
            // The factory picks the panel colour from the result, and the base panel must contain
            // a table named "__UVTable"; First throws InvalidOperationException if it is not
            // found.
            RadPanel pnlMicroprint = ResultsPanelFactory.CreateBaseContentPanel("", 3, statusResult, ResultsPanelFactory.MapStatusColor(authenticationResult));

            TableLayoutPanel ipTable = (TableLayoutPanel)pnlMicroprint.Controls.Find("__UVTable", false).First();
            ResultsPanelFactory.AddPrimaryValue(propertyName, ipTable);
            // The value is indented with leading spaces so that it sits under the label.
            ResultsPanelFactory.AddContentValueDMV(pnlMicroprint, " ", "         " + properyValuePrint, 1);

            //toggling AutoSize off and on again forces the panel to re-measure its size
            pnlMicroprint.AutoSize = false;
            pnlMicroprint.AutoSize = true;

            return pnlMicroprint;
        }

        /// <summary>
        /// Applies the same trailing-"Match" removal and capital-word split as ProcessStringSngle
        /// to each item.
        /// </summary>
        public static List<string> ProcessStrings(List<string> input)
        {
            return input.Select(item =>
            {
                var words = Regex.Matches(item.EndsWith("Match") ? item.Substring(0, item.Length - "Match".Length) : item, @"[A-Z][a-z]*")
                                 .Cast<Match>()
                                 .Select(m => m.Value);

                return string.Join(" ", words);
            }).ToList();
        }
        /// <summary>
        /// Keeps only runs of one capital plus the lowercase letters after it, so digits and any
        /// lowercase start are dropped: "AddressLine1Match" gives "Address Line", and "firstName"
        /// gives "Name".
        /// </summary>
        public static string ProcessStringSngle(string input)
        {
            // Drop a trailing "Match" from the input if it exists
            var words = Regex.Matches(input.EndsWith("Match") ? input.Substring(0, input.Length - "Match".Length) : input, @"[A-Z][a-z]*")
                             .Cast<Match>()
                             .Select(m => m.Value);

            return string.Join(" ", words);

        }
    }
}
