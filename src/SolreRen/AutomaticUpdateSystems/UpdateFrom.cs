/*
 * A dialog that tells the user an update exists and lets them get it, skip this version or cancel.
 * The caller sets the texts, versions and UpdateURL before showing it, then reads SkipUpdate after
 * it closes. Only the skip button sets that flag, while getting the update starts UpdateURL and
 * ends the application.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace SolreRen.AutomaticUpdateSystems
{
    public partial class UpdateFrom : Form
    {
        private bool gSkipUpdate;
        private String gUpdateURL;

        public UpdateFrom()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only the setter is overridden, so every assignment gets the prefix, including the
        /// "Update found" set in InitializeComponent, which shows as "Update found for - Update
        /// found".
        /// </summary>
        public override string Text
        {
            set
            {
                base.Text = "Update found for - " + value;
            }
        }

        public string UpdateText
        {
            get
            {
                return tbUpdateText.Text;
            }
            set
            {
                tbUpdateText.Text = value;
            }
        }

        public ExVersion NewVersion
        {
            set
            {
                lNewVersion.Text = "New version: " + value;
            }
        }

        public ExVersion CurrentVersion
        {
            set
            {
                lCurrentVersion.Text = "Current version: " + value;
            }
        }

        /// <summary>
        /// Hiding the skip button is the only way shown here to keep the user from setting
        /// SkipUpdate.
        /// </summary>
        public bool SkipUpdatePosible
        {
            get
            {
                return bSkipUpdate.Visible;
            }
            set
            {
                bSkipUpdate.Visible = value;
            }
        }

        public bool SkipUpdate
        {
            get
            {
                return gSkipUpdate;
            }
            set
            {
                gSkipUpdate = value;
            }
        }

        public String UpdateURL
        {
            get
            {
                return gUpdateURL;
            }
            set
            {
                gUpdateURL = value;
            }
        }

        private void bGetUpdate_Click(object sender, EventArgs e)
        {
            Process.Start(gUpdateURL);
            // Exits the whole application, not just this dialog, right after starting UpdateURL.
            Application.Exit();
        }

        private void bSkipUpdate_Click(object sender, EventArgs e)
        {
            gSkipUpdate = true;
            this.Close();
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void llReadAboutUpdate_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(gUpdateURL);
        }
    }
}
