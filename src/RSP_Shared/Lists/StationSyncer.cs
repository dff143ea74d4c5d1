/*
 * Uploads the caller's station and tag lists to a server over a DTClient connection and reports
 * each step to a single status callback. StartListSync stores the lists and connects, and
 * OnConnect sends a pipe-joined login. OnRecievedData then runs a small state machine keyed on
 * gCurrentSyncStatus: it sends the exported list after "LoginOk" and finishes on the server's
 * reply. SetSyncStatus is the only place that records the status, so the state machine advances
 * only through it, and it goes silent once Dispose has run.
 */
using System;
using DataTransfer.Client;

namespace RSP_Shared.Lists
{
    public class StationSyncer : IDisposable
    {
        /// <summary>
        /// ErrorDetails is empty for every status other than Error.
        /// </summary>
        public delegate void SyncStatus(eSyncerStatus NewStatus, string ErrorDetails);
                
        public enum eSyncerStatus
        {
            Error,
            OldClient,
            Connecting,
            Connected,
            Disconnected,
            SendingFulllist,
            ListSentWaitingForReply,
            Done
        };

        public enum eSyncType
        {
            SendFullList
        };

        private const int DefaultListenPort = 4805;
        private DTClient gDTClient;
        private string gServerIP;
        private bool gDisposing;
        /// <summary>
        /// Both cbSyncStatus and the private eSyncStatus event use this one delegate. It must be
        /// set before any status is raised, because every notification invokes it directly.
        /// </summary>
        private SyncStatus gSyncStatusCallback;

        private eSyncType gCurrentSyncType;
        private eSyncerStatus gCurrentSyncStatus;

        private string gRSPVersion;
        private string gHardwareHash;
        private string gSubmiterName;
        private string gSubmiterURL;

        private RadioStations gOrgStationList;
        private TagsList gOrgTagList;

        /// <summary>
        /// Assigning a value replaces every handler added through eSyncStatus, since both share the
        /// same field.
        /// </summary>
        public SyncStatus cbSyncStatus
        {
            set { this.gSyncStatusCallback = value; }
            get { return this.gSyncStatusCallback; }
        }

        private event SyncStatus eSyncStatus
        {
            add
            {
                this.gSyncStatusCallback += value;
            }
            remove
            {
                this.gSyncStatusCallback -= value;
            }
        }

        #region Pulblic Functions
        public StationSyncer(string ClientVersionDll, string HardwareHash, string SubmiterName, string SubmiterURL)
        {
            gDTClient = new DTClient();
            gDTClient.cbOnConnect = new DTClient.OnConnectDisconnect(this.OnConnect);
            gDTClient.cbDataRecived = new DTClient.DataRecived(this.OnRecievedData);
            gDTClient.cbOnError = new DTClient.OnError(this.OnTransferError);
            gDTClient.cbOnDisconnect = new DTClient.OnConnectDisconnect(this.OnDisconnect);
            gRSPVersion = ClientVersionDll;
            gHardwareHash = HardwareHash;
            gSubmiterName = SubmiterName;
            gSubmiterURL = SubmiterURL;

            gServerIP = "errorreport.example";
        }

        /// <summary>
        /// The lists are exported only after the server answers "LoginOk", not during this call, so
        /// whatever they hold at that point is what gets sent.
        /// </summary>
        public void StartListSync(ref RadioStations OrgStationList, ref TagsList OrgTagList, eSyncType SyncType)
        {
            this.gCurrentSyncType = SyncType;
            this.gOrgStationList = OrgStationList;
            this.gOrgTagList = OrgTagList;

            SetSyncStatus(eSyncerStatus.Connecting, "");
            gDTClient.Connect(gServerIP, DefaultListenPort);
        }

        public void Dispose()
        {
            // Set before closing, so any status change routed through SetSyncStatus during or
            // after the close is dropped.
            gDisposing = true;
            gDTClient.CloseConnection();
        }
        #endregion

        #region Private Functions
        private void OnConnect()
        {
            // The status stays Connecting until the login reply. That is why OnRecievedData reads
            // the first message as the login answer, and why OnDisconnect reports a drop before it
            // as "Connecting failed".
            SetSyncStatus(eSyncerStatus.Connecting, "");
            // The login message holds the version, hardware hash, submitter name and submitter
            // URL, joined by '|' in that order.
            gDTClient.SendString("Login|"+gRSPVersion+"|"+gHardwareHash+"|"+gSubmiterName+"|"+gSubmiterURL);
        }

        private void OnDisconnect()
        {
            // A disconnect in any later state, including after Done or Error, raises no status.
            if (gCurrentSyncStatus == eSyncerStatus.Connecting)
            {
                SetSyncStatus(eSyncerStatus.Error, "Connecting failed");
            }         
        }

        private void OnTransferError(DataTransfer.Constants.stErrorDetail TheError)
        {
            // The raw error code and extra text go straight to the callback, ahead of the
            // gDisposing check. The callback therefore hears Error twice: once here and once with
            // the readable message from the switch below.
            gSyncStatusCallback.Invoke(eSyncerStatus.Error, TheError.Details.ToString() + " - " + TheError.ExtraInformation );

            switch (TheError.Details)
            {
                case DataTransfer.Constants.eErrorDetails.ConnectionClosed:
                case DataTransfer.Constants.eErrorDetails.TimeOut:
                case DataTransfer.Constants.eErrorDetails.ConnectionRefused:
                    SetSyncStatus(eSyncerStatus.Error, "The connection to the server was closed unexpectedly, perhaps there are connection problems between you and the server. It could also be you have the wrong password setup");
                    break;
                case DataTransfer.Constants.eErrorDetails.MessageError:
                    SetSyncStatus(eSyncerStatus.Error, "There was a communication error with the server, most likely client and server are running different versions of the software");
                    break;
                case DataTransfer.Constants.eErrorDetails.NotAllCallbacksSetup:
                    SetSyncStatus(eSyncerStatus.Error, "Not all callbacks are setup, this basically means your application is broke. Update it");
                    break;
                default:
                    SetSyncStatus(eSyncerStatus.Error, TheError.ExtraInformation);
                    break;
            }
        }

        private void OnRecievedData(byte[] RecData)
        {
            string Response = gDTClient.GetStringFromBytes(RecData);

            // Messages are interpreted by the current status. A message arriving in any status
            // other than Connecting or ListSentWaitingForReply is ignored.
            switch (this.gCurrentSyncStatus)
            {
                case eSyncerStatus.Connecting:
                    if (Response == "LoginOldClient")
                    {
                        SetSyncStatus(eSyncerStatus.OldClient, "");
                        // OldClient and unknown replies break out here, so no list is sent. Only
                        // "LoginOk" falls through to the upload step below.
                        break;
                    }
                    else if (Response == "LoginOk")
                    {
                        SetSyncStatus(eSyncerStatus.Connected, "");
                    }
                    else
                    {
                        SetSyncStatus(eSyncerStatus.Error, "Unkown message sent from server");
                        break;
                    }

                    // Within this one call the status moves from Connected to SendingFulllist to
                    // ListSentWaitingForReply. The last step is what lets the next message be read
                    // as the upload answer.
                    if (gCurrentSyncType == eSyncType.SendFullList)
                    {
                        StationExportImporter NewExporter = new StationExportImporter();
                        SetSyncStatus(eSyncerStatus.SendingFulllist, "");

                        string StationString = NewExporter.ExportCurrentList(true, false, ref gOrgStationList, ref gOrgTagList);
                        gDTClient.SendString("SendingFullList|" + StationString);

                        SetSyncStatus(eSyncerStatus.ListSentWaitingForReply, "");
                    }
                    break;
                case eSyncerStatus.ListSentWaitingForReply:
                    // Any reply other than exactly "allok" counts as failure, with no detail text.
                    if (Response == "allok")
                    {
                        SetSyncStatus(eSyncerStatus.Done, "");
                    }
                    else
                    {
                        SetSyncStatus(eSyncerStatus.Error, "");
                    }
                    // The connection is closed after the answer either way. OnDisconnect then
                    // stays silent because the status is no longer Connecting.
                    gDTClient.CloseConnection();
                    break;
            }
        }

        private void SetSyncStatus(eSyncerStatus NewSyncStatus, string Details)
        {
            // After Dispose, neither the stored status nor the callback changes, which also
            // freezes the state machine.
            if (this.gDisposing == true)
            {
                return;
            }

            this.gCurrentSyncStatus = NewSyncStatus;
            gSyncStatusCallback.Invoke(NewSyncStatus, Details);
        }

        #endregion Private Functions
    }
}
