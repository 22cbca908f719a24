/*
 * Binds a settings panel to the shared SettingsManager.SETTINGS object so the user can choose how
 * much transaction history is kept, which fields it records, and whether and over what range
 * history is purged. Load first copies the stored values into the controls and only then attaches
 * the change handlers, so that copying writes nothing back. Each handler edits SETTINGS in place
 * and then persists the whole object through UVSettingMgr.Save. Choosing the count-only or basic
 * level, or unchecking the name, age or front-image field, while a redacted-report option is on
 * asks for confirmation. Declining puts the controls back; accepting switches both redacted-report
 * options off. Public methods let other code force the front-image, name and age fields on and ask
 * whether each is effectively off.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data;
using DaldaLor.Code;
using DaldaLor.Code.DocEngines;
using DaldaLor.Code.Enums;
using DaldaLor.Utils;

namespace DaldaLor.Panels
{
    public partial class SettingsDataManagement : UserControl
    {
        /// <summary>
        /// Container for designer-created components, released in Dispose when it is not null.
        /// </summary>
        private IContainer components;
        private RadLabel radLabel4;
        private PictureBox pictureBox1;
        private ToolTip toolTip1;
        private RadGroupBox grpReportExpired;
        private RadRadioButton radAdvanced;
        private RadRadioButton radBasic;
        private RadRadioButton radCountOnly;
        private RadLabel radLabel9;
        private RadDropDownList ddlHistoryRangeType;
        private RadSpinEditor spinClearHistory;
        private RadLabel radLabel10;
        private RadToggleSwitch tglDoHistoryPurges;
        private RadLabel radLabel2;
        /// <summary>
        /// Auto-delete group, hidden together with radLabel5 for enterprise tenants; the level
        /// handlers enable it for Basic and Detailed and disable it for Count.
        /// </summary>
        private RadGroupBox pnlAutoDelete;
        private RadLabel radLabel5;
        /// <summary>
        /// Holds the per-field checkboxes. It is enabled only while the level is Detailed, so
        /// fields can be picked only at that level.
        /// </summary>
        private TableLayoutPanel tableLayoutPanel1;
        private RadLabel radLabel14;
        private RadCheckBox chkNationalityResult;
        private RadLabel radLabel13;
        private RadCheckBox chkHairEyeResult;
        private RadLabel radLabel12;
        private RadCheckBox chkHeightWeightResult;
        private RadLabel radLabel11;
        private RadCheckBox chkDocNumberResult;
        private RadCheckBox chkAddressResult;
        /// <summary>
        /// Its click handler inverts each field checkbox rather than checking them all.
        /// </summary>
        private RadLabel lblSelectAll;
        private RadCheckBox chkSexResult;
        private RadLabel radLabel1;
        private RadCheckBox chkExDateResult;
        private RadCheckBox chkFullNameResult;
        private RadCheckBox chkAgeResult;
        private RadLabel radLabel3;
        private RadLabel radLabel6;
        private RadLabel radLabel15;
        private RadLabel radLabel16;
        private RadLabel radLabel17;
        private RadPanel radPanel1;
        private RadLabel radLabel7;
        private RadLabel lblPortrait;
        private RadLabel lblFront;
        private RadLabel lblOtherImg;
        private RadCheckBox chkOtherImagesResult;
        private RadCheckBox chkFrontImageResult;
        private RadCheckBox chkPortraitImageResult;
        /// <summary>
        /// Set while a declined level change puts the radio buttons back. The radio handlers raised
        /// by that rollback see it and skip their confirmation prompt, so the user is not asked a
        /// second time.
        /// </summary>
        private bool restoringLevel;

        public SettingsDataManagement() { InitializeComponent(); }

        /// <summary>
        /// Copies SETTINGS into the controls without saving anything. It runs before Load attaches
        /// the change handlers, so these assignments raise no saves and no prompts.
        /// </summary>
        private void PopulateGeneralPanel()
        {
            // Without settings the controls keep their designer values. Load then attaches no
            // handlers.
            if (SettingsManager.SETTINGS == null)
            {
                return;
            }

            // A null history range shows as 0 on the spinner.
            spinClearHistory.Value = SettingsManager.SETTINGS.TransactionHistoryRange.GetValueOrDefault();
            ddlHistoryRangeType.DisplayMember = "Value";
            ddlHistoryRangeType.ValueMember = "Id";
            // Builds one Id/Value pair per EnumRangeType member, with Id as its integer value and
            // Value as its name. Because ValueMember is Id, SelectedValue later returns that
            // integer.
            ddlHistoryRangeType.DataSource = Enum.GetValues(typeof(EnumRangeType)).Cast<EnumRangeType>().Select(v => new IdValuePair<int, string>((int)v, v.ToString())).ToList();
            // Uses the stored enum's integer value as a list index. Enum.GetValues lists members
            // by value, so index and value agree when the members are numbered 0, 1, 2 in order: a
            // stored 2 then selects the third entry.
            ddlHistoryRangeType.SelectedIndex = (int)SettingsManager.SETTINGS.TransactionHistoryRangeType;
            tglDoHistoryPurges.Value = SettingsManager.SETTINGS.DoHistoryPurge;
            // Each checkbox mirrors one bit of the HistoryFields flag set; HasFlag is true only
            // when every bit of the given value is set.
            chkAddressResult.Checked = SettingsManager.SETTINGS.HistoryFields.HasFlag(EnumUVFields.Address);
            chkAgeResult.Checked = SettingsManager.SETTINGS.HistoryFields.HasFlag(EnumUVFields.DateOfBirth);
            chkDocNumberResult.Checked = SettingsManager.SETTINGS.HistoryFields.HasFlag(EnumUVFields.DocumentNumber);
            chkExDateResult.Checked = SettingsManager.SETTINGS.HistoryFields.HasFlag(EnumUVFields.ExpirationDate);
            chkFullNameResult.Checked = SettingsManager.SETTINGS.HistoryFields.HasFlag(EnumUVFields.Fullname);
            chkHairEyeResult.Checked = SettingsManager.SETTINGS.HistoryFields.HasFlag(EnumUVFields.HairAndEye);
            chkHeightWeightResult.Checked = SettingsManager.SETTINGS.HistoryFields.HasFlag(EnumUVFields.HeightAndWeight);
            chkNationalityResult.Checked = SettingsManager.SETTINGS.HistoryFields.HasFlag(EnumUVFields.NationalityAndBirthPlace);
            chkSexResult.Checked = SettingsManager.SETTINGS.HistoryFields.HasFlag(EnumUVFields.Sex);
            chkPortraitImageResult.Checked = SettingsManager.SETTINGS.HistoryFields.HasFlag(EnumUVFields.PortraitImage);
            chkFrontImageResult.Checked = SettingsManager.SETTINGS.HistoryFields.HasFlag(EnumUVFields.IDFrontImage);
            chkOtherImagesResult.Checked = SettingsManager.SETTINGS.HistoryFields.HasFlag(EnumUVFields.OtherImages);
            // Shows the stored level on the three radio buttons, and only Detailed enables the
            // field grid. A level outside these three cases leaves the buttons and the grid as
            // designed.
            switch (SettingsManager.SETTINGS.TransactionHistorySaveLevel)
            {
                case HistoryLevel.Count:
                    radCountOnly.ToggleState = ToggleState.On;
                    radBasic.ToggleState = ToggleState.Off;
                    radAdvanced.ToggleState = ToggleState.Off;
                    tableLayoutPanel1.Enabled = false;
                    break;
                case HistoryLevel.Basic:
                    radCountOnly.ToggleState = ToggleState.Off;
                    radBasic.ToggleState = ToggleState.On;
                    radAdvanced.ToggleState = ToggleState.Off;
                    tableLayoutPanel1.Enabled = false;
                    break;
                case HistoryLevel.Detailed:
                    radCountOnly.ToggleState = ToggleState.Off;
                    radBasic.ToggleState = ToggleState.Off;
                    radAdvanced.ToggleState = ToggleState.On;
                    tableLayoutPanel1.Enabled = true;
                    break;
            }

            // Enterprise tenants see the image field checkboxes and no auto-delete group, and
            // other tenants see the reverse. The hidden checkboxes still receive their stored flag
            // values above.
            if (TenantDetailsManager.IsEnterprise)
            {
                radLabel5.Visible = false;
                pnlAutoDelete.Visible = false;
                chkPortraitImageResult.Visible = true;
                chkFrontImageResult.Visible = true;
                chkOtherImagesResult.Visible = true;
                lblPortrait.Visible = true;
                lblFront.Visible = true;
                lblOtherImg.Visible = true;
            }
            else
            {
                radLabel5.Visible = true;
                pnlAutoDelete.Visible = true;
                chkPortraitImageResult.Visible = false;
                chkFrontImageResult.Visible = false;
                chkOtherImagesResult.Visible = false;
                lblPortrait.Visible = false;
                lblFront.Visible = false;
                lblOtherImg.Visible = false;
            }
        }
        /// <summary>
        /// Population must come first so its assignments raise no handlers. The second null check
        /// is needed because every handler attached below dereferences SETTINGS.
        /// </summary>
        private void SettingsGeneral_Load(object sender, EventArgs e)
        {
            PopulateGeneralPanel();
            if (SettingsManager.SETTINGS == null)
            {
                return;
            }
            ddlHistoryRangeType.SelectedIndexChanged += DdlHistoryRangeType_SelectedIndexChanged;
            radBasic.ToggleStateChanged += RadBasic_ToggleStateChanged;
            radCountOnly.ToggleStateChanged += RadCountOnly_ToggleStateChanged;
            radAdvanced.ToggleStateChanged += RadAdvanced_ToggleStateChanged; 
            spinClearHistory.ValueChanged += SpinClearHistory_ValueChanged;
            tglDoHistoryPurges.ValueChanged += TglDoHistoryPurges_ValueChanged;
            // Full name, age and front image each get two handlers, which run in the order
            // attached. The plain flag update runs first, then the Click handler updates the flag
            // again and may prompt about redacted reports, so each change of these boxes saves
            // settings at least twice.
            chkFullNameResult.ToggleStateChanged += ChkFullName_ToggleStateChanged;
            chkFullNameResult.ToggleStateChanged += ClickNameCB;
            chkAgeResult.ToggleStateChanged += ChkAge_ToggleStateChanged;
            chkAgeResult.ToggleStateChanged += ClickAgeCB;
            chkExDateResult.ToggleStateChanged += ChkExDate_ToggleStateChanged;
            chkSexResult.ToggleStateChanged += ChkSex_ToggleStateChanged;
            chkAddressResult.ToggleStateChanged += ChkAddress_ToggleStateChanged;
            chkDocNumberResult.ToggleStateChanged += ChkDocNumber_ToggleStateChanged;
            chkHeightWeightResult.ToggleStateChanged += ChkHeightWeight_ToggleStateChanged;
            chkHairEyeResult.ToggleStateChanged += ChkHairEye_ToggleStateChanged;
            chkNationalityResult.ToggleStateChanged += ChkNationality_ToggleStateChanged;
            chkPortraitImageResult.ToggleStateChanged += ChkPortraitImage_ToggleStateChanged;  
            chkFrontImageResult.ToggleStateChanged += ChkFrontImage_ToggleStateChanged;
            chkFrontImageResult.ToggleStateChanged += ClickFrontImage;
            chkOtherImagesResult.ToggleStateChanged += ChkOtherImage_ToggleStateChanged;
        }

        /// <summary>
        /// Inverts every field checkbox instead of checking them all: with Address on and Age off,
        /// one click leaves Address off and Age on. Each flip raises that box's own handler and its
        /// own save, and boxes hidden for non-enterprise tenants flip too. Unchecking name, age or
        /// front image here can raise a redacted-report prompt.
        /// </summary>
        private void LblSelectAll_Click(object sender, EventArgs e)
        {
            chkAddressResult.Checked = !chkAddressResult.Checked; ;
            chkAgeResult.Checked = !chkAgeResult.Checked;
            chkDocNumberResult.Checked = !chkDocNumberResult.Checked;
            chkExDateResult.Checked = !chkExDateResult.Checked;
            chkFullNameResult.Checked = !chkFullNameResult.Checked;
            chkHairEyeResult.Checked = !chkHairEyeResult.Checked;
            chkHeightWeightResult.Checked = !chkHeightWeightResult.Checked;
            chkNationalityResult.Checked = !chkNationalityResult.Checked;
            chkSexResult.Checked = !chkSexResult.Checked;
            chkPortraitImageResult.Checked = !chkPortraitImageResult.Checked;
            chkFrontImageResult.Checked = !chkFrontImageResult.Checked;
            chkOtherImagesResult.Checked = !chkOtherImagesResult.Checked;          
        }

        /// <summary>
        /// One handler per checkbox, each mapping its box to one EnumUVFields value. The event
        /// arguments are never read; UpdateFlagResult takes the box's current Checked state.
        /// </summary>
        private void ChkFullName_ToggleStateChanged(object sender, StateChangedEventArgs args){UpdateFlagResult((RadCheckBox)sender, EnumUVFields.Fullname);}
        private void ChkAge_ToggleStateChanged(object sender, StateChangedEventArgs args){UpdateFlagResult((RadCheckBox)sender, EnumUVFields.DateOfBirth);}
        private void ChkExDate_ToggleStateChanged(object sender, StateChangedEventArgs args){UpdateFlagResult((RadCheckBox)sender, EnumUVFields.ExpirationDate);}
        private void ChkSex_ToggleStateChanged(object sender, StateChangedEventArgs args){UpdateFlagResult((RadCheckBox)sender, EnumUVFields.Sex);}
        private void ChkAddress_ToggleStateChanged(object sender, StateChangedEventArgs args){UpdateFlagResult((RadCheckBox)sender, EnumUVFields.Address);}
        private void ChkDocNumber_ToggleStateChanged(object sender, StateChangedEventArgs args){UpdateFlagResult((RadCheckBox)sender, EnumUVFields.DocumentNumber);}
        private void ChkHeightWeight_ToggleStateChanged(object sender, StateChangedEventArgs args){UpdateFlagResult((RadCheckBox)sender, EnumUVFields.HeightAndWeight);}
        private void ChkHairEye_ToggleStateChanged(object sender, StateChangedEventArgs args){UpdateFlagResult((RadCheckBox)sender, EnumUVFields.HairAndEye);}
        private void ChkNationality_ToggleStateChanged(object sender, StateChangedEventArgs args){UpdateFlagResult((RadCheckBox)sender, EnumUVFields.NationalityAndBirthPlace);}
        private void ChkPortraitImage_ToggleStateChanged(object sender, StateChangedEventArgs args){UpdateFlagResult((RadCheckBox)sender, EnumUVFields.PortraitImage);}
        private void ChkFrontImage_ToggleStateChanged(object sender, StateChangedEventArgs args){UpdateFlagResult((RadCheckBox)sender, EnumUVFields.IDFrontImage);}
        private void ChkOtherImage_ToggleStateChanged(object sender, StateChangedEventArgs args){UpdateFlagResult((RadCheckBox)sender, EnumUVFields.OtherImages);}
        
        /// <summary>
        /// Sets or clears the given bits from the checkbox state, then saves the whole settings
        /// object at once. For example, with HistoryFields holding Sex and Address, unchecking Sex
        /// ANDs with the complement of Sex, which removes only Sex and leaves Address. Setting a
        /// bit that is already set, or clearing one that is absent, changes nothing but still
        /// saves.
        /// </summary>
        private void UpdateFlagResult(RadCheckBox sender, EnumUVFields field)
        {
            if (sender.Checked)
            {
                SettingsManager.SETTINGS.HistoryFields |= field;
            }
            else
            {
                SettingsManager.SETTINGS.HistoryFields &= ~field;
            }

            UVSettingMgr.Save(SettingsManager.SETTINGS, true);
        }

        /// <summary>
        /// Acts only on the On event; the Off event from the radio button being deselected is
        /// ignored. The new level is saved before any prompt, so a declined change has to roll it
        /// back.
        /// </summary>
        private void RadCountOnly_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            // Any exception in the steps below, such as a cast failure or a failed save, is caught
            // and discarded without a message. Whatever was already changed stays in place.
            try
            {
                RadRadioButton rbtn = (RadRadioButton)sender;
                if (args.ToggleState == ToggleState.On)
                {
                    // Kept so that a declined change can restore the previous radio selection.
                    HistoryLevel oldLevel = SettingsManager.SETTINGS.TransactionHistorySaveLevel;
                    SettingsManager.SETTINGS.TransactionHistorySaveLevel = HistoryLevel.Count;
                    UVSettingMgr.Save(SettingsManager.SETTINGS, true);
                    pnlAutoDelete.Enabled = false;
                    tableLayoutPanel1.Enabled = false;

                    // restoringLevel is true when this handler runs because another handler's
                    // rollback is turning this button back on, so no second prompt appears.
                    if (!restoringLevel && (SettingsManager.SETTINGS.EnableReportCollectionCensored || SettingsManager.SETTINGS.ReportAutoCollectCensored))
                    {
                        if (MessageBox.Show("Changing the setting will disable the redacted Reports. Do you want to continue?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                        {
                            // Turning the old level's button back on raises that button's handler,
                            // which stores and saves the old level; the flag stops that handler
                            // from prompting. For example, from Basic, choosing Count and
                            // answering No sets radBasic On, RadBasic_ToggleStateChanged stores
                            // Basic, and the Off event for radCountOnly is ignored.
                            restoringLevel = true;
                            if (oldLevel == HistoryLevel.Basic)
                            {
                                this.radCountOnly.ToggleState = ToggleState.Off;
                                this.radBasic.ToggleState = ToggleState.On;
                                this.radAdvanced.ToggleState = ToggleState.Off;
                            }
                            else if (oldLevel == HistoryLevel.Detailed)
                            {
                                this.radCountOnly.ToggleState = ToggleState.Off;
                                this.radBasic.ToggleState = ToggleState.Off;
                                this.radAdvanced.ToggleState = ToggleState.On;
                            }
                            else if (oldLevel == HistoryLevel.Count)
                            {
                                this.radCountOnly.ToggleState = ToggleState.On;
                                this.radBasic.ToggleState = ToggleState.Off;
                                this.radAdvanced.ToggleState = ToggleState.Off;
                            }
                            restoringLevel = false;
                            // Saves again after the rollback, so the stored level matches the
                            // restored buttons.
                            UVSettingMgr.Save(SettingsManager.SETTINGS, true);
                        }
                        else
                        {
                            // Accepting keeps the new level, turns off both redacted-report
                            // options and saves.
                            SettingsManager.SETTINGS.ReportAutoCollectCensored = false;
                            SettingsManager.SETTINGS.EnableReportCollectionCensored = false;
                            UVSettingMgr.Save(SettingsManager.SETTINGS, true);
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Follows the same flow as the count-only handler, except that Basic enables the
        /// auto-delete group. The field grid stays disabled here as well, and exceptions are
        /// discarded the same way.
        /// </summary>
        private void RadBasic_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            try
            {
                RadRadioButton rbtn = (RadRadioButton)sender;

                if (args.ToggleState == ToggleState.On)
                {
                    HistoryLevel oldLevel = SettingsManager.SETTINGS.TransactionHistorySaveLevel;
                    SettingsManager.SETTINGS.TransactionHistorySaveLevel = HistoryLevel.Basic;
                    UVSettingMgr.Save(SettingsManager.SETTINGS, true);
                    pnlAutoDelete.Enabled = true;
                    tableLayoutPanel1.Enabled = false;

                    // As in the count-only handler, the prompt is skipped during a rollback. If
                    // the old level was Detailed and the answer is No, radAdvanced goes back On,
                    // and its handler stores Detailed and re-enables the field grid.
                    if (!restoringLevel && (SettingsManager.SETTINGS.EnableReportCollectionCensored || SettingsManager.SETTINGS.ReportAutoCollectCensored))
                    {
                        if (MessageBox.Show("Changing the setting will disable the redacted Reports. Do you want to continue?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                        {
                            restoringLevel = true;
                            if (oldLevel == HistoryLevel.Basic)
                            {
                                this.radCountOnly.ToggleState = ToggleState.Off;
                                this.radBasic.ToggleState = ToggleState.On;
                                this.radAdvanced.ToggleState = ToggleState.Off;
                            }
                            else if (oldLevel == HistoryLevel.Detailed)
                            {
                                this.radCountOnly.ToggleState = ToggleState.Off;
                                this.radBasic.ToggleState = ToggleState.Off;
                                this.radAdvanced.ToggleState = ToggleState.On;
                            }
                            else if (oldLevel == HistoryLevel.Count)
                            {
                                this.radCountOnly.ToggleState = ToggleState.On;
                                this.radBasic.ToggleState = ToggleState.Off;
                                this.radAdvanced.ToggleState = ToggleState.Off;
                            }
                            restoringLevel = false;
                            UVSettingMgr.Save(SettingsManager.SETTINGS, true);
                        }
                        else
                        {
                            SettingsManager.SETTINGS.ReportAutoCollectCensored = false;
                            SettingsManager.SETTINGS.EnableReportCollectionCensored = false;
                            UVSettingMgr.Save(SettingsManager.SETTINGS, true);
                        }
                    }
                }
            }

            catch (Exception) { }
    }

        /// <summary>
        /// Detailed raises no prompt. It stores and saves the level and enables both the
        /// auto-delete group and the field grid. restoringLevel is not read here, so a rollback to
        /// Detailed takes this same path.
        /// </summary>
        private void RadAdvanced_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            try
            {
                if (args.ToggleState == ToggleState.On)
                {
                    SettingsManager.SETTINGS.TransactionHistorySaveLevel = HistoryLevel.Detailed;
                    UVSettingMgr.Save(SettingsManager.SETTINGS, true);
                    pnlAutoDelete.Enabled = true;
                    tableLayoutPanel1.Enabled = true;
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Stores the spinner value as a whole number: the decimal Value is truncated toward zero,
        /// so 3.7 would be stored as 3. It saves on every change.
        /// </summary>
        private void SpinClearHistory_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                SettingsManager.SETTINGS.TransactionHistoryRange = (int)spinClearHistory.Value;
                UVSettingMgr.Save(SettingsManager.SETTINGS, true);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// SelectedValue holds the Id of the bound pair, which is the enum's integer value and is
        /// unboxed straight to EnumRangeType. A null selection throws, and the exception is
        /// discarded, leaving the stored range type unchanged.
        /// </summary>
        private void DdlHistoryRangeType_SelectedIndexChanged(object sender, PositionChangedEventArgs e)
        {
            try
            {
                SettingsManager.SETTINGS.TransactionHistoryRangeType = (EnumRangeType)ddlHistoryRangeType.SelectedValue;
                UVSettingMgr.Save(SettingsManager.SETTINGS, true);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// The range spinner and the range-type list are usable only while purging is on. This
        /// handler has no try/catch, so an exception from the save reaches the caller.
        /// </summary>
        private void TglDoHistoryPurges_ValueChanged(object sender, System.EventArgs e)
        {
            this.spinClearHistory.Enabled = this.tglDoHistoryPurges.Value;
            this.ddlHistoryRangeType.Enabled = this.tglDoHistoryPurges.Value;
            SettingsManager.SETTINGS.DoHistoryPurge = this.tglDoHistoryPurges.Value;
            UVSettingMgr.Save(SettingsManager.SETTINGS, true);
        }

        /// <summary>
        /// Forces the Detailed level with the front image, full name and age fields on. Setting
        /// ToggleState raises the attached handlers only when a box's state actually changes, so
        /// the direct calls below set the bits and save even when a box was already on. The level
        /// is changed in memory and stored by those saves; the radio buttons are not updated here.
        /// </summary>
        public void TurnOnFrontImageResult()
        {
            SettingsManager.SETTINGS.TransactionHistorySaveLevel = HistoryLevel.Detailed;
            this.chkFrontImageResult.ToggleState = ToggleState.On;
            this.chkFullNameResult.ToggleState = ToggleState.On;
            this.chkAgeResult.ToggleState = ToggleState.On;
            // These arguments are built but never used, because the plain handlers read only the
            // box's Checked state. The direct calls skip the Click handlers, and switching a box
            // on raises no prompt anyway.
            StateChangedEventArgs stateChangedEventArgs = new StateChangedEventArgs(chkFrontImageResult.ToggleState);
            ChkFrontImage_ToggleStateChanged(chkFrontImageResult, stateChangedEventArgs);
            StateChangedEventArgs stateChangedEventArgs2 = new StateChangedEventArgs(chkFullNameResult.ToggleState);
            ChkFullName_ToggleStateChanged(chkFullNameResult, stateChangedEventArgs2);
            StateChangedEventArgs stateChangedEventArgs3 = new StateChangedEventArgs(chkAgeResult.ToggleState);
            ChkAge_ToggleStateChanged(chkAgeResult, stateChangedEventArgs3);
        }

        /// <summary>
        /// Treats the front image as off when the level is Basic or Count, whatever the flag says,
        /// or when the IDFrontImage bit is clear. It returns false only when the bit is set and the
        /// level is neither Basic nor Count, for example Detailed with the bit set.
        /// </summary>
        public bool IsChkFrontImageResultOff()
        {

            bool flag = (SettingsManager.SETTINGS.HistoryFields & EnumUVFields.IDFrontImage) != 0;
            HistoryLevel transactionHistorySaveLevel = SettingsManager.SETTINGS.TransactionHistorySaveLevel;
            bool state = false;
            if (transactionHistorySaveLevel == HistoryLevel.Basic)
            {
                state = true;
            }
            else if (transactionHistorySaveLevel == HistoryLevel.Count)
            {
                state = true;
            }
            if (state || !flag)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Applies the same test to the Fullname bit alone; the FirstName and LastName bits kept by
        /// ClickNameCB are not checked.
        /// </summary>
        public bool IsNameOff()
        {
            bool flag = (SettingsManager.SETTINGS.HistoryFields & EnumUVFields.Fullname) != 0;
            HistoryLevel transactionHistorySaveLevel = SettingsManager.SETTINGS.TransactionHistorySaveLevel;
            bool state = false;
            if (transactionHistorySaveLevel == HistoryLevel.Basic)
            {
                state = true;
            }
            else if (transactionHistorySaveLevel == HistoryLevel.Count)
            {
                state = true;
            }
            if (state || !flag)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Applies the same test to the DateOfBirth bit, so at Count level it returns true even
        /// when the bit is set.
        /// </summary>
        public bool IsAgeOff()
        {
            bool flag = (SettingsManager.SETTINGS.HistoryFields & EnumUVFields.DateOfBirth) != 0;
            HistoryLevel transactionHistorySaveLevel = SettingsManager.SETTINGS.TransactionHistorySaveLevel;
            bool state = false;
            if (transactionHistorySaveLevel == HistoryLevel.Basic)
            {
                state = true;
            }
            else if (transactionHistorySaveLevel == HistoryLevel.Count)
            {
                state = true;
            }
            if (state || !flag)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Second handler on the front-image box. It repeats the flag update already done by the
        /// first handler, then prompts only when the box was switched off while a redacted-report
        /// option is on.
        /// </summary>
        private void ClickFrontImage(object sender, StateChangedEventArgs args)
        {
            UpdateFlagResult((RadCheckBox)sender, EnumUVFields.IDFrontImage);
            if (SettingsManager.SETTINGS.ReportAutoCollectCensored || SettingsManager.SETTINGS.EnableReportCollectionCensored)
            {
                if (args.ToggleState == ToggleState.Off)
                {
                    if (System.Windows.Forms.MessageBox.Show("Changing the setting will disable the redacted Reports.Do you want to continue?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                    {
                        // Answering No turns the box back on, which raises both handlers again
                        // with On, so this handler does not prompt again. The direct call below
                        // then sets and saves the bit once more.
                        this.chkFrontImageResult.ToggleState = ToggleState.On;
                        ToggleState obj = ToggleState.On;
                        StateChangedEventArgs stateChangedEventArgs = new StateChangedEventArgs(obj);
                        ChkFrontImage_ToggleStateChanged(chkFrontImageResult, stateChangedEventArgs);
                    }
                    else
                    {
                        // Answering Yes leaves the box off and clears both redacted-report
                        // options.
                        SettingsManager.SETTINGS.ReportAutoCollectCensored = false;
                        SettingsManager.SETTINGS.EnableReportCollectionCensored = false;
                        UVSettingMgr.Save(SettingsManager.SETTINGS, true);
                    }
                }
            }
        }

        /// <summary>
        /// Besides the Fullname bit kept by the other handler, the full-name box also drives the
        /// LastName and FirstName bits, so all three follow this one checkbox.
        /// </summary>
        private void ClickNameCB(object sender, StateChangedEventArgs args)
        {
            UpdateFlagResult((RadCheckBox)sender, EnumUVFields.LastName);
            UpdateFlagResult((RadCheckBox)sender, EnumUVFields.FirstName);
            if (SettingsManager.SETTINGS.ReportAutoCollectCensored || SettingsManager.SETTINGS.EnableReportCollectionCensored)
            {
                if (args.ToggleState == ToggleState.Off)
                {
                    if (System.Windows.Forms.MessageBox.Show("Changing the setting will disable the redacted Reports.Do you want to continue?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                    {
                        // Turning the box back on raises both handlers again, which restores all
                        // three name bits; the direct call then reapplies Fullname.
                        this.chkFullNameResult.ToggleState = ToggleState.On;
                        ToggleState obj = ToggleState.On;
                        StateChangedEventArgs stateChangedEventArgs = new StateChangedEventArgs(obj);
                        ChkFullName_ToggleStateChanged(chkFullNameResult, stateChangedEventArgs);
                    }
                    else
                    {
                        SettingsManager.SETTINGS.ReportAutoCollectCensored = false;
                        SettingsManager.SETTINGS.EnableReportCollectionCensored = false;
                        UVSettingMgr.Save(SettingsManager.SETTINGS, true);
                    }
                }
            }
        }

        /// <summary>
        /// Repeats the DateOfBirth update from the first age handler, then uses the same prompt and
        /// rollback as the front-image handler.
        /// </summary>
        private void ClickAgeCB(object sender, StateChangedEventArgs args)
        {
            UpdateFlagResult((RadCheckBox)sender, EnumUVFields.DateOfBirth);
            if (SettingsManager.SETTINGS.ReportAutoCollectCensored || SettingsManager.SETTINGS.EnableReportCollectionCensored)
            {
                if (args.ToggleState == ToggleState.Off)
                {
                    if (System.Windows.Forms.MessageBox.Show("Changing the setting will disable the redacted Reports.Do you want to continue?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                    {
                        this.chkAgeResult.ToggleState = ToggleState.On;
                        ToggleState obj = ToggleState.On;
                        StateChangedEventArgs stateChangedEventArgs = new StateChangedEventArgs(obj);
                        ChkAge_ToggleStateChanged(chkAgeResult, stateChangedEventArgs);
                    }
                    else
                    {
                        SettingsManager.SETTINGS.ReportAutoCollectCensored = false;
                        SettingsManager.SETTINGS.EnableReportCollectionCensored = false;
                        UVSettingMgr.Save(SettingsManager.SETTINGS, true);
                    }
                }
            }
        }

        /// <summary>
        /// Releases the designer components only on an explicit dispose, then lets the base control
        /// dispose its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
