/*
 * Shows the application settings and writes them back to LocalDB.AppSettings. The constructor
 * copies the stored values into the controls, and the FormClosing handler copies them back, also
 * passing the stream quality to MainWindow.gWMPWrapper. Clicking a row in the language grid
 * applies that language at once through MainWindow.TranSystem and retranslates the form. All seven
 * hotkey actions share one selector, skHotKey. Checking an action's radio button loads that
 * action's stored key into the selector, and unchecking it stores the selector's key back. Closing
 * therefore unchecks every button so the action being edited gets saved.
 */
using System;
using System.Windows.Forms;

namespace Radio_Stream_Player
{
    public partial class Settings : Form
    {
        // Holds a local string list of languages
        private string[] gTranslationLanguageList;

        /// <summary>
        /// Constructor
        /// </summary>
        public Settings()
        {
            // Controls must exist before anything below touches them. TranslateForm then replaces
            // the designer's English texts with strings in the current language.
            InitializeComponent();
            LoadListBoxLanguageList();
            TranslateForm();

            // this will fetch the contents of the local db object
            nuTopXCount.Value = LocalDB.AppSettings.TopXCount;
            
            // If the stored quality matches none of the three cases, no button is checked. The
            // closing handler then keeps the stored value unchanged.
            switch (LocalDB.AppSettings.PreferedStreamQuality)
            {
                case RSP_Shared.Lists.ePrefedStationQuality.High: rbBestPosible.Checked = true; break;
                case RSP_Shared.Lists.ePrefedStationQuality.Medium: rbMedium.Checked = true; break;
                case RSP_Shared.Lists.ePrefedStationQuality.Low: rbLowest.Checked = true;  break;
            }

            cbShowDesktopForm.Checked = LocalDB.AppSettings.ShowDesktopForm;
            cbStartMinimized.Checked = LocalDB.AppSettings.StartMinimized;
            cbLargeVolumeSlider.Checked = LocalDB.AppSettings.LargeVolumeSlider;
            cbEnableHotKeys.Checked = LocalDB.AppSettings.GlobalHotkeys;
            
            // Without the FormClosing subscription, nothing edited on this form would be written
            // back to LocalDB.AppSettings.
            dgLangList.MouseUp += new MouseEventHandler(dgLangList_MouseUp);
            FormClosing += new FormClosingEventHandler(Settings_FormClosing);
        }

        /// <summary>
        /// Runs on any mouse release over the grid, not only on a row. So it must work out for
        /// itself which row, if any, was hit.
        /// </summary>
        private void dgLangList_MouseUp(object sender, MouseEventArgs e)
        {
            // With no language rows there is nothing to pick, so it returns before hit-testing.
            if (dgLangList.Rows.Count == 0)
            {
                return;
            }

            DataGridView.HitTestInfo hit = dgLangList.HitTest(e.X, e.Y);
            int rIndex = hit.RowIndex;
            // HitTest reports row -1 when the click lands outside any row, such as the empty area
            // below the last language.
            if (rIndex == -1)
            {
                return;
            }

            // selected a language, get the translation

            DataGridViewRow row = dgLangList.Rows[rIndex];
            // Column 0 holds the language name exactly as LoadListBoxLanguageList added it, which
            // is the value SetLanguage expects.
            string sLang = (string)row.Cells[0].Value;

            // now set the new language
            MainWindow.TranSystem.SetLanguage(sLang);

            // if the translation is incomplete, prompt user to request help translating
            if (MainWindow.TranSystem.IncompleteTranslation &&
                MessageBox.Show(
                "The translations you have selected are incomplete, this means you will see " +
                "you some text shown in English. If you want to read more about this or are willing to help translate " + 
                "the missing items click yes",
                "Incomplete translation",
                MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // load the webpage
                SolreRen.UtilityClasses.UtilFunctions.StartWebPage("http://www.vendor.example/node/169");
            }

            // Runs whether or not the user chose to open the page, so every label switches to the
            // newly set language while the form stays open.
            TranslateForm();
        }

        /// <summary>
        /// Called when form is closeing
        /// </summary>
        private void Settings_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Save
            LocalDB.AppSettings.TopXCount = (int)nuTopXCount.Value;
            // These flags are copied unconditionally, so closing the form in any way saves
            // whatever the check boxes show.
            LocalDB.AppSettings.ShowDesktopForm = cbShowDesktopForm.Checked;
            LocalDB.AppSettings.StartMinimized = cbStartMinimized.Checked;
            LocalDB.AppSettings.LargeVolumeSlider = cbLargeVolumeSlider.Checked;
            
            // Only one branch can match because the three buttons form one radio group on the
            // form. If none is checked, the stored quality is left as it was.
            if (rbBestPosible.Checked)
            {
                LocalDB.AppSettings.PreferedStreamQuality = RSP_Shared.Lists.ePrefedStationQuality.High;
            }
            else if (rbMedium.Checked)
            {
                LocalDB.AppSettings.PreferedStreamQuality = RSP_Shared.Lists.ePrefedStationQuality.Medium;
            }
            else if (rbLowest.Checked)
            {
                LocalDB.AppSettings.PreferedStreamQuality = RSP_Shared.Lists.ePrefedStationQuality.Low;
            }

            // Passes the stored value to the live player wrapper, so the chosen quality applies
            // without a restart. An unchanged value is also sent again.
            MainWindow.gWMPWrapper.PreferedStreamQuality = LocalDB.AppSettings.PreferedStreamQuality;

            //// global hotkeys
            LocalDB.AppSettings.GlobalHotkeys = cbEnableHotKeys.Checked;
            //An action's hot key is saved when its button is unchecked, the checked one's too
            rbMute.Checked = false;
            // Setting an already unchecked button to false raises no CheckedChanged event. Among
            // these assignments, only the one checked button fires its handler, which stores the
            // selector's current key in its slot.
            rbStop.Checked = false;
            rbVolumeUp.Checked = false;
            rbVolumeDwn.Checked = false;
            rbPlayerTop1.Checked = false;
            rbPlayerTop2.Checked = false;
            rbPlayerTop3.Checked = false;
        }

        /// <summary>
        /// Translate form
        /// </summary>
        private void TranslateForm()
        {
            // Each key is looked up in the language last set on MainWindow.TranSystem, so calling
            // this again after SetLanguage relabels the whole form.
            this.Text = MainWindow.TranSystem.GetTranslation("Settings");
            lSelectLanguage.Text = MainWindow.TranSystem.GetTranslation("SelectYourLanguage");
            lStreamQuality.Text = MainWindow.TranSystem.GetTranslation("PreferedStreamQuality");
            
            rbBestPosible.Text = MainWindow.TranSystem.GetTranslation("StreamQualityBest");
            rbMedium.Text = MainWindow.TranSystem.GetTranslation("StreamQualityMedium");
            rbLowest.Text = MainWindow.TranSystem.GetTranslation("StreamQualityLow");
           
            cbShowDesktopForm.Text = MainWindow.TranSystem.GetTranslation("ShowDesktopFormWhenMinimized");
            cbStartMinimized.Text = MainWindow.TranSystem.GetTranslation("StartMinmized");

            lHowManyTopX.Text = MainWindow.TranSystem.GetTranslation("TopXCount");

            cbLargeVolumeSlider.Text = MainWindow.TranSystem.GetTranslation("LargeVolumeSlider");

            llTransHelp.Text = MainWindow.TranSystem.GetTranslation("MissingLanguageTranslation");

            cbEnableHotKeys.Text = MainWindow.TranSystem.GetTranslation("EnableGlobalHotkeys");
            llGlobalHotkeysLearnMore.Text = MainWindow.TranSystem.GetTranslation("LearnMore");
            rbMute.Text = MainWindow.TranSystem.GetTranslation("Mute");
            rbStop.Text = MainWindow.TranSystem.GetTranslation("Stop");
            rbVolumeUp.Text = MainWindow.TranSystem.GetTranslation("IncVolume");
            rbVolumeDwn.Text = MainWindow.TranSystem.GetTranslation("DecVolume");
            // The PlayTopX string carries a "##" placeholder that is filled per button. For
            // example, "Play Top ## Station" becomes "Play Top #1 Station".
            rbPlayerTop1.Text = MainWindow.TranSystem.GetTranslation("PlayTopX").Replace("##", "#1");
            rbPlayerTop2.Text = MainWindow.TranSystem.GetTranslation("PlayTopX").Replace("##", "#2");
            rbPlayerTop3.Text = MainWindow.TranSystem.GetTranslation("PlayTopX").Replace("##", "#3");

        }

        /// <summary>
        /// Loads the language combobox with the language translations
        /// </summary>
        private void LoadListBoxLanguageList()
        {
            // Grid rows follow the order of this list. Column 0 gets the language name and column
            // 1 its credits.
            gTranslationLanguageList = MainWindow.TranSystem.GetLanguageList();
            string sCurrentLanguage = MainWindow.TranSystem.GetCurrentLanguage();
            for (int i = 0; i < gTranslationLanguageList.Length; i++)
            {
                // load the datagridview
                dgLangList.Rows.Add(new object[] {gTranslationLanguageList[i], MainWindow.TranSystem.GetLanguageCredits(gTranslationLanguageList[i])});

                // Uses an exact string comparison. If the current language name is not in the
                // list, no row is preselected.
                if (sCurrentLanguage == gTranslationLanguageList[i])
                {
                    // if its the active language select it
                    dgLangList.Rows[dgLangList.Rows.Count - 1].Selected = true;
                }
            }
        }

        private void llTransHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The translations page opens only when the user answers Yes. No is simply ignored.
            if (MessageBox.Show("Thank you for offering to to help to translate or fix a current translation, " +
                    "if you click yes the vendor.example webpage will be open where you can use the feedback form " +
                    "to submit your offer and you will get a reply",
                    "Open vendor.example webpage",
                    MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                SolreRen.UtilityClasses.UtilFunctions.StartWebPage("http://www.vendor.example/Site/Translations");
            }
        }

        ////// hotkey setups


        private void rbMute_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking means the user moved to another action or the form is closing, so the
            // selector's key becomes the stored mute hotkey. Checking loads the stored key so it
            // can be edited. This relies on the old button's handler saving before the new
            // button's handler overwrites the selector.
            if (!rbMute.Checked)
            {
                LocalDB.AppSettings.HotKeyMute = skHotKey.SelectedHotKey;
            }
            else
            {
                skHotKey.SelectedHotKey = LocalDB.AppSettings.HotKeyMute;
            }
        }

        /// <summary>
        /// Same save-on-uncheck and load-on-check exchange as the mute handler, using the stop
        /// hotkey slot.
        /// </summary>
        private void rbStop_CheckedChanged(object sender, EventArgs e)
        {
            if (!rbStop.Checked)
            {
                LocalDB.AppSettings.HotKeyStop = skHotKey.SelectedHotKey;
            }
            else
            {
                skHotKey.SelectedHotKey = LocalDB.AppSettings.HotKeyStop;
            }
        }

        /// <summary>
        /// Same exchange, using the volume-up hotkey slot.
        /// </summary>
        private void rbVolumeUp_CheckedChanged(object sender, EventArgs e)
        {
            if (!rbVolumeUp.Checked)
            {
                LocalDB.AppSettings.HotKeyVolumeUp = skHotKey.SelectedHotKey;
            }
            else
            { 
                skHotKey.SelectedHotKey = LocalDB.AppSettings.HotKeyVolumeUp; 
            }
        }

        /// <summary>
        /// Same exchange, using the volume-down hotkey slot.
        /// </summary>
        private void rbVolumeDwn_CheckedChanged(object sender, EventArgs e)
        {
            if (!rbVolumeDwn.Checked)
            {
                LocalDB.AppSettings.HotKeyVolumeDwn = skHotKey.SelectedHotKey;
            }
            else
            {
                skHotKey.SelectedHotKey = LocalDB.AppSettings.HotKeyVolumeDwn;
            }
        }

        /// <summary>
        /// Same exchange for the first top-list station. Only stations one to three have hotkeys,
        /// whatever nuTopXCount is set to.
        /// </summary>
        private void rbPlayerTop1_CheckedChanged(object sender, EventArgs e)
        {
            if (!rbPlayerTop1.Checked)
            {
                LocalDB.AppSettings.HotKeyPlayTopX1 = skHotKey.SelectedHotKey;
            }
            else
            {
                skHotKey.SelectedHotKey = LocalDB.AppSettings.HotKeyPlayTopX1;
            }
        }

        /// <summary>
        /// Same exchange for the second top-list station.
        /// </summary>
        private void rbPlayerTop2_CheckedChanged(object sender, EventArgs e)
        {
            if (!rbPlayerTop2.Checked)
            {
                LocalDB.AppSettings.HotKeyPlayTopX2 = skHotKey.SelectedHotKey;
            }
            else
            {
                skHotKey.SelectedHotKey = LocalDB.AppSettings.HotKeyPlayTopX2;
            }
        }

        /// <summary>
        /// Same exchange for the third top-list station.
        /// </summary>
        private void rbPlayerTop3_CheckedChanged(object sender, EventArgs e)
        {
            if (!rbPlayerTop3.Checked)
            {
                LocalDB.AppSettings.HotKeyPlayTopX3 = skHotKey.SelectedHotKey;
            }
            else
            {
                skHotKey.SelectedHotKey = LocalDB.AppSettings.HotKeyPlayTopX3;
            }
        }

        private void llGlobalHotkeysLearnMore_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Unlike the translation link, this opens the documentation page at once, with no
            // confirmation prompt.
            SolreRen.UtilityClasses.UtilFunctions.StartWebPage("http://www.vendor.example/RadioStreamPlayer/Documentation/GlobalHotkeys");
        }
    }
}
