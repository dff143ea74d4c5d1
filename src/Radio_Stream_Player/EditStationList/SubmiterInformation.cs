/*
 * Lets the user attach an optional name and website to a station list upload, then sends the full
 * local station and tag lists through a StationSyncer. The constructor derives a SHA-256 machine
 * hash and pre-fills the boxes from saved settings. A Share click validates both fields against
 * the blacklist, saves non-empty values to settings, disables Share and starts the sync. The
 * syncer's status callbacks update the status label, and the form closes on Done or re-enables
 * Share on Error.
 */
using System;
using System.Windows.Forms;

using RSP_Shared.Lists;
using Radio_Stream_Player.Utils;
using System.Text;
using System.Security.Cryptography;

namespace Radio_Stream_Player.EditStationList
{
    public partial class SubmiterInformation : Form
    {
        /// <summary>
        /// Fragments that StringContainsBadChars rejects anywhere in the text; the padded words
        /// match only with a space on both sides, so "a select b" is caught but "select b" is not.
        /// </summary>
        static string[] gSqlBlackList = new string[] {
            "--" ,
            ";--",
            ";",
            "/*",
            "*/",
            "@@" ,
            " char "," nchar " ," varchar "," nvarchar "," alter "," begin "," cast ",
            " create "," cursor ", " declare "," delete "," drop "," end "," exec "," execute ",
            " fetch "," insert "," kill "," open "," select "," sys "," sysobjects ",
            " syscolumns "," table "," update "
        };

        /// <summary>
        /// Holds the syncer for the current upload; each Share click after an error creates a new
        /// one.
        /// </summary>
        private StationSyncer gStationSyncer;

        public SubmiterInformation()
        {
            InitializeComponent();

            // The hash must exist before Share is used, because HardwareHash reads it from the
            // read-only box.
            BuildHardwareHash();

            // Only non-empty saved values are copied, so the boxes keep their designer default
            // otherwise.
            if (!string.IsNullOrEmpty(LocalDB.AppSettings.StationSubmitName))
            {
                tbSubmiterName.Text = LocalDB.AppSettings.StationSubmitName;
            }

            if (!string.IsNullOrEmpty(LocalDB.AppSettings.StationSubmitURL))
            {
                tbSubmiterURL.Text = LocalDB.AppSettings.StationSubmitURL;
            }

        }

        /// <summary>
        /// These read the live box contents at call time, so bSave_Click passes whatever is shown
        /// when Share is pressed.
        /// </summary>
        public string SubmiterName { get { return tbSubmiterName.Text;}}
        public string SubmiterURL { get { return tbSubmiterURL.Text;}}
        public string HardwareHash { get { return tbHardwareHash.Text; } }

        private void BuildHardwareHash()
        {
            Utils.GetInfoHardwareInfo lGetInfo = new GetInfoHardwareInfo();
            StringBuilder HWIDBuilder = new StringBuilder();
            // Appends the three hardware query results in a fixed order, CPU, network adapters,
            // then volume C, so one machine always produces the same input.
            HWIDBuilder.Append(lGetInfo.GetCPUId());
            HWIDBuilder.Append(lGetInfo.GetMACAddress());
            HWIDBuilder.Append(lGetInfo.GetVolumeSerial("C"));

            SHA256Managed lHash256 = new SHA256Managed();

            byte[] HWIDBytes = Encoding.UTF8.GetBytes(HWIDBuilder.ToString());
            byte[] Hash256bit = lHash256.ComputeHash(HWIDBytes);

            // The 32-byte digest is decoded as UTF-8 text and stored in the box that HardwareHash
            // exposes to the syncer.
            tbHardwareHash.Text = System.Text.Encoding.UTF8.GetString(Hash256bit);
        }
        
        public static bool StringContainsBadChars(string TextToCheck)
        {

            for (int i = 0; i < TextToCheck.Length; i++)
            {
                switch (TextToCheck[i])
                {
                    case '>':
                    case '<':
                    case '|':
                    case '#':
                    case ',':
                        return true;
                }
            }

            // String.Contains is ordinal and case-sensitive, so " select " matches but " Select "
            // does not.
            for (int i = 0; i < SubmiterInformation.gSqlBlackList.Length; i++)
            {
                if (TextToCheck.Contains(gSqlBlackList[i]))
                {
                    return true;
                }
            }

            return false;
        }

        private void bSave_Click(object sender, EventArgs e)
        {
            string MessageTitle;
            string MessageContent;

            // Both fields are checked before anything is saved, so a rejected entry changes no
            // settings.
            if(StringContainsBadChars(tbSubmiterName.Text) || StringContainsBadChars(tbSubmiterURL.Text))
            {
                MessageTitle = "Information contains bad chars";
                MessageContent = "The information you have entered contains black listed symbols or words";
                MessageBox.Show(MessageContent,MessageTitle);
                return;
            }

            // An empty box leaves the previously saved name in settings rather than clearing it.
            if (!string.IsNullOrEmpty(tbSubmiterName.Text))
            {
                LocalDB.AppSettings.StationSubmitName = tbSubmiterName.Text;
            }

            if (!string.IsNullOrEmpty(tbSubmiterURL.Text))
            {
                LocalDB.AppSettings.StationSubmitURL = tbSubmiterURL.Text;
            }
            
            // Share stays disabled while the sync runs; only the Error status enables it again,
            // and Done closes the form.
            bShare.Enabled = false;
            
            // Shows a status immediately, because the first callback may arrive later.
            lSyncStatus.Text = MainWindow.TranSystem.GetTranslation("SyncConnecting");
            lSyncStatus.Visible = true;

            string AppVersionString = new SolreRen.AutomaticUpdateSystems.ExVersion(System.Reflection.Assembly.GetExecutingAssembly().GetName().Version, false).ToString();

            // The app version, the hash, the name and the URL are passed to the syncer as it is
            // created.
            gStationSyncer = new StationSyncer(AppVersionString, HardwareHash,SubmiterName,SubmiterURL);
            // Subscribes before StartListSync so that no early status is missed.
            gStationSyncer.cbSyncStatus += cbLogSyncerStatusUpdate;
            // Passes the shared LocalDB lists by reference and asks for the whole list to be sent.
            gStationSyncer.StartListSync(ref LocalDB.StationList, ref LocalDB.TagList, StationSyncer.eSyncType.SendFullList);
        }
        
        /// <summary>
        /// Maps each syncer status to a translated label text and drives closing or re-enabling of
        /// the form.
        /// </summary>
        private void cbLogSyncerStatusUpdate(StationSyncer.eSyncerStatus NewStatus, string ErrorDetails)
        {
            // The syncer may report from another thread; Invoke re-enters this method on the UI
            // thread with the same two arguments and waits for it to finish.
            if (this.InvokeRequired)
            {
                StationSyncer.SyncStatus d = new StationSyncer.SyncStatus(cbLogSyncerStatusUpdate);
                object[] o = new object[2];
                o[0] = NewStatus;
                o[1] = ErrorDetails;

                this.Invoke(d, o);
                return;
            }

            switch (NewStatus)
            {
                case StationSyncer.eSyncerStatus.Connecting:
                    lSyncStatus.Text = MainWindow.TranSystem.GetTranslation("SyncConnecting");
                    break;
                case StationSyncer.eSyncerStatus.Connected:
                    lSyncStatus.Text = MainWindow.TranSystem.GetTranslation("SyncConnected");
                    break;
                case StationSyncer.eSyncerStatus.Disconnected:
                    lSyncStatus.Text = MainWindow.TranSystem.GetTranslation("SyncDisconnect");
                    break;
                case StationSyncer.eSyncerStatus.Done:
                    lSyncStatus.Text = MainWindow.TranSystem.GetTranslation("SyncDone");
                    // Closing on Done ends the dialog with no further action from the user.
                    Close();
                    break;
                case StationSyncer.eSyncerStatus.Error:
                    // The syncer's error details are appended after the translated text, for
                    // example "<SyncError> - timeout".
                    lSyncStatus.Text = MainWindow.TranSystem.GetTranslation("SyncError") + " - " + ErrorDetails;
                    bShare.Enabled = true;
                    break;
                // These statuses leave the current label text unchanged.
                case StationSyncer.eSyncerStatus.OldClient:
                case StationSyncer.eSyncerStatus.ListSentWaitingForReply:
                    break;
                case StationSyncer.eSyncerStatus.SendingFulllist:
                    lSyncStatus.Text = MainWindow.TranSystem.GetTranslation("SyncSendingFullList");
                    break;
                // Any status not listed above throws, so a new eSyncerStatus value needs a case
                // here.
                default:
                    throw new Exception("cbLogSyncerStatusUpdate does not support " + NewStatus.ToString());
            }
        }
    }
}
