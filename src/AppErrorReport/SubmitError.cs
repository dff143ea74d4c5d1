/*
 * Collects exception reports as files in an ErrorReports subfolder of the host's data folder and
 * sends them to a fixed server. AddExeception writes one report file per exception.
 * SendErrorReport or BackgroundCheckForOldFiles loads every *.erf2 file from that folder into one
 * SimpleXML document, then either shows a dialog whose callbacks preview, annotate or submit it,
 * or submits it at once. Submission is asynchronous: a DTClient connects, the connect callback
 * sends the whole document, the receive callback reads one reply and closes the connection, and
 * the disconnect callback deletes the sent files and may exit the application.
 * HostApplicationDataFolder must be set before reports are added or loaded, because every path is
 * built from it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;

using DataTransfer;
using DataTransfer.Client;

namespace AppErrorReport
{
    /// <summary>
    /// Inherits Constants so that stErrorDetail and eErrorDetails can be used here without
    /// qualification.
    /// </summary>
    public class SubmitError : Constants
    {
        public const string gServerIP = "errorreport.example";
        private const int gServerPort = 4501;

        /// <summary>
        /// Created anew for each submission; the callbacks below use it to send the report and to
        /// close the connection.
        /// </summary>
        private DTClient gDTClient;

        private bool gCloseAppWhenDone;
        /// <summary>
        /// Set only by cbClientOnRecive when the reply is recognised, and reset to false at the
        /// start of each submission; cbClientOnDisconnect deletes the sent files only when it is
        /// true.
        /// </summary>
        private bool gSendtReportsAllOk = false;
        /// <summary>
        /// True once the report folder has been scanned into gSXMLErrorReports, so SendErrorReport
        /// does not load it a second time; AddExeception clears it so a newly saved file gets
        /// picked up.
        /// </summary>
        private bool gHasDoneBackgroundCheck;
        private string gUpdateURL;
        private string gHostAppDataFolder;
        private string gApplicationName;
        private string gApplicationVersion;

        /// <summary>
        /// All valid reports from the folder, merged into one document; the dialog edits this
        /// document and it is what goes to the server.
        /// </summary>
        private SimpleXML gSXMLErrorReports;
        /// <summary>
        /// Paths found by the last scan; only these files are deleted after a successful send.
        /// </summary>
        private string[] gLoadedReportFiles;
        private eReturnUpdateType gUpdateType;

        internal delegate void BoolCB(bool WasSuccefull);
        /// <summary>
        /// Raised with false from the error callback, and with true whenever any reply arrives,
        /// including a reply that is not recognised.
        /// </summary>
        internal event BoolCB gOnSubmitCompletion;

        public SubmitError()
        {
            gHasDoneBackgroundCheck = false;
        }

        public string HostApplicationDataFolder
        {
            set
            {
                // The setter also creates the ErrorReports subfolder, so later saves into it do
                // not fail for a missing directory.
                gHostAppDataFolder = value;
                string ErrorReportFolder = gHostAppDataFolder + @"\ErrorReports";
                if (!Directory.Exists(ErrorReportFolder))
                {
                    Directory.CreateDirectory(ErrorReportFolder);
                }
            }
            get{
                return gHostAppDataFolder;
            }
        }

        /// <summary>
        /// After errors have been submittet the application will be closed.
        /// </summary>
        public bool CloseApplicationWhenDone
        {
            set { gCloseAppWhenDone = value; }
            get { return gCloseAppWhenDone; }
        }

        public string UpdateURL
        {
            get { return gUpdateURL; }
            set { gUpdateURL = value; }
        }

        public eReturnUpdateType UpdateType
        {
            get { return gUpdateType;  }
            set { gUpdateType = value; }
        }

        public string ApplicationName
        {
            get { return gApplicationName;  }
            set { gApplicationName = value; }
        }

        public string ApplicationVersion
        {
            get { return gApplicationVersion;  }
            set { gApplicationVersion = value; }
        }

        internal BoolCB cbDoneWithSubmition
        {
            get { return gOnSubmitCompletion; }
            set { gOnSubmitCompletion = value; }
        }

        /// <summary>
        /// Scans the folder and submits without a dialog only if at least one valid report was
        /// loaded; SendErrorReport then skips its own scan because the flag is already set.
        /// </summary>
        public void BackgroundCheckForOldFiles()
        {
            bool foundOldFiles = InternalBackgroundCheckForOldFiles();
            if (foundOldFiles)
            {
                SendErrorReport(false);
            }
        }

        public void AddExeception(Exception Ex, string ExtraInformation)
        {
            AddExeception(Ex, ExtraInformation, "None specified");
        }

        /// <summary>
        /// The two-argument overload passes "None specified" as the culture. The method records the
        /// outer exception text and the application name and version, then writes the report to its
        /// own file.
        /// </summary>
        public void AddExeception(Exception Ex, string ExtraInformation, string CultureOfMachine)
        {
            stErrorReport ER = new stErrorReport();
            ER.ApplicationName = gApplicationName;
            ER.ApplicationVersion = gApplicationVersion;
            ER.DateOfError = DateTime.Now.ToString();
            ER.ExtraInformation = ExtraInformation;
            ER.CultureOfMachine = CultureOfMachine;

            ER.Execption = Ex.ToString();
            // Inner exceptions are also stored one per entry, to a depth of at most five: for a
            // chain of seven nested exceptions only the first five inner ones are kept, and when
            // there are none InnerExecption is left unset.
            int Level = 0;
            Exception InnerEx = Ex.InnerException;
            List<string> Innerexes = new List<string>();
            while (! (InnerEx == null) && (Level < 5))
            {
                Innerexes.Add(InnerEx.ToString());

                InnerEx = InnerEx.InnerException;
                Level++;
            }
            if (Innerexes.Count != 0)
            {
                ER.InnerExecption = new string[Innerexes.Count];
                for (int i = 0; i < Innerexes.Count; i++)
                {
                    ER.InnerExecption[i] = Innerexes[i];
                }
            }
            string Folder = gHostAppDataFolder + @"\ErrorReports";
            // Each exception gets its own randomly named file, so earlier unsent reports stay on
            // disk until a successful send deletes them.
            string FullPath = AppErrorReportFile.GetRandomErrorReportFileName(Folder);
            AppErrorReportFile.SaveFile(FullPath, ER);
            //The reports loaded so far lack this one, SendErrorReport loads them all again
            gSXMLErrorReports = null;
            gHasDoneBackgroundCheck = false;
        }

        /// <summary>
        /// With ShowGUI the dialog is modal, so the application exits only after the dialog closes.
        /// Without it, submission starts and this method returns before the server replies.
        /// </summary>
        public void SendErrorReport(bool ShowGUI)
        {
            if (!gHasDoneBackgroundCheck)
            {
                InternalBackgroundCheckForOldFiles();
            }

            if (ShowGUI)
            {
                VisualReportError vRE = new VisualReportError(this);
                vRE.Text = "Report Error in: " + gApplicationName;
                vRE.cbOnSubmitError = SubmitErrorReports;
                vRE.cbOnShowError = cbShowExecptionData;
                vRE.cbOnExtraInfo = cbOnExtraInfo;
                vRE.ShowDialog();
                if (gCloseAppWhenDone)
                {
                    KillApp();
                }
            }
            else
            {
                SubmitErrorReports();
            }
        }

        /// <summary>
        /// Appends the user's text to the ExtraInformation of every loaded report, not only the
        /// newest. A missing value counts as empty, so such a report ends up holding only the line
        /// the user typed.
        /// </summary>
        private void cbOnExtraInfo(string ExtraInfo)
        {
            for (int i = 0; i < gSXMLErrorReports.Count; i++)
            {
                string Infomation = gSXMLErrorReports.GetItemString(i, "ExtraInformation");
                if (string.IsNullOrEmpty(Infomation))
                {
                    Infomation = "";
                }

                Infomation += "\nInfo provided by end user:" + ExtraInfo;
                gSXMLErrorReports.SetItemString(i, "ExtraInformation", Infomation);
            }
        }

        /// <summary>
        /// Rebuilds the report structs from the current document, so text added through
        /// cbOnExtraInfo appears too, and lists each non-empty field in a message box, with one
        /// InnerExecption line per stored inner exception.
        /// </summary>
        private void cbShowExecptionData()
        {
            stErrorReport[] ErrorReports = AppErrorReportFile.GetErrorReportsFromSXML(ref gSXMLErrorReports);

            StringBuilder FinalMessage = new StringBuilder();
            for (int i = 0; i < ErrorReports.Length; i++)
            {
                FinalMessage.Append("\n");
                FinalMessage.Append("ApplicationName: " + ErrorReports[i].ApplicationName + "\n");
                FinalMessage.Append("ApplicationVersion: " + ErrorReports[i].ApplicationVersion + "\n");
                if (!(ErrorReports[i].CultureOfMachine == null) && (ErrorReports[i].CultureOfMachine.Length > 0))
                {
                    FinalMessage.Append("CultureOfMachine: " + ErrorReports[i].CultureOfMachine + "\n");
                }
                if (!(ErrorReports[i].DateOfError == null) && (ErrorReports[i].DateOfError.Length > 0))
                {
                    FinalMessage.Append("DateOfError: " + ErrorReports[i].DateOfError + "\n");
                }

                if (!(ErrorReports[i].Execption == null) && (ErrorReports[i].Execption.Length > 0))
                {
                    FinalMessage.Append("Execption: " + ErrorReports[i].Execption + "\n");
                }
                if (!(ErrorReports[i].InnerExecption == null) && (ErrorReports[i].InnerExecption.Length > 0))
                {
                    foreach (string Item in ErrorReports[i].InnerExecption)
                    {
                        FinalMessage.Append("InnerExecption: " + Item + "\n");
                    }
                }
                if (!(ErrorReports[i].ExtraInformation == null) && (ErrorReports[i].ExtraInformation.Length > 0))
                {
                    FinalMessage.Append("ExtraInformation: " + ErrorReports[i].ExtraInformation + "\n");
                }
            }
            System.Windows.Forms.MessageBox.Show(FinalMessage.ToString(), "Data being submitted");
        }

        /// <summary>
        /// Replaces any earlier client and registers all four callbacks before Connect, because the
        /// client calls them once the connection opens, fails or closes.
        /// </summary>
        private void SubmitErrorReports()
        {
         
            gDTClient = new DTClient();
            gDTClient.cbDataRecived = cbClientOnRecive;
            gDTClient.cbOnConnect = cbClientOnConnect;
            gDTClient.cbOnDisconnect = cbClientOnDisconnect;
            gDTClient.cbOnError = cbClientOnError;
            gSendtReportsAllOk = false;

            gDTClient.Connect(gServerIP, gServerPort);
        }

        /// <summary>
        /// Every error detail is treated the same: the switch takes no action, and the completion
        /// callback is told the submission failed. The report files stay on disk for a later send.
        /// </summary>
        private void cbClientOnError(stErrorDetail TheError)
        {
            switch (TheError.Details)
            {
                case eErrorDetails.UnknownError:
                    break;
                case eErrorDetails.MessageError:
                    break;
                case eErrorDetails.ConnectionClosed:
                    break;
                case eErrorDetails.NotAllCallbacksSetup:
                    break;
                case eErrorDetails.TimeOut:
                    break;
                case eErrorDetails.ClientToSlow:
                    break;
                case eErrorDetails.PortAlreadyInUse:
                    break;
                case eErrorDetails.NicIndexNotValid:
                    break;
                case eErrorDetails.NotValidClientID:
                    break;
                case eErrorDetails.ClientIdleToLong:
                    break;
                case eErrorDetails.ConnectionRefused:
                    break;
                default:
                    break;
            }

            if (!(gOnSubmitCompletion == null))
            {
                gOnSubmitCompletion(false);
            }
        }

        /// <summary>
        /// Sends the whole loaded document as one string. When both name and version are set they
        /// go in front as NewCrash2:name:version:document; otherwise the shorter NewCrash:document
        /// form is used.
        /// </summary>
        private void cbClientOnConnect()
        {
            string Message = gSXMLErrorReports.ToString();
               
            if (!IsStringEmty(ApplicationName) && !IsStringEmty(ApplicationVersion))
            {
                gDTClient.SendString("NewCrash2:" + ApplicationName + ":" + ApplicationVersion + ":"+  Message);
            }
            else
            {
                gDTClient.SendString("NewCrash:" + Message);
            }
            
        }

        /// <summary>
        /// Deletion waits until disconnect, so files are removed only after cbClientOnRecive has
        /// marked the reply as an acceptance.
        /// </summary>
        private void cbClientOnDisconnect()
        {
            if (gSendtReportsAllOk)
            {
                DeleteOldReports();
            }

            if (gCloseAppWhenDone)
            {
                KillApp();
            }
        }

        /// <summary>
        /// Reads a single reply, then closes the connection, which leads to cbClientOnDisconnect.
        /// "allok" and replies starting with AppUpdate or AppInfo count as accepted. For the last
        /// two, the text after the prefix and colon becomes UpdateURL: "AppInfo:abc" gives "abc"
        /// with InformationUpdate, while an empty remainder gives NoUpdate. Any other reply sets
        /// NoUpdate and leaves the files for a later send.
        /// </summary>
        private void cbClientOnRecive(byte[] pData)
        {
            string Response = gDTClient.GetStringFromBytes(pData);
            if (Response.Equals("allok"))
            {
                gSendtReportsAllOk = true;
            }
            else if (Response.StartsWith("AppUpdate"))
            {
                gUpdateURL = Response.Remove(0, "AppUpdate:".Length);
                gUpdateType = eReturnUpdateType.ApplicationUpdate;
                gSendtReportsAllOk = true;
                if ((gUpdateURL == null) || (gUpdateURL.Length == 0))
                {
                    gUpdateType = eReturnUpdateType.NoUpdate;
                }
            }
            else if (Response.StartsWith("AppInfo"))
            {
                gUpdateURL = Response.Remove(0, "AppInfo:".Length);
                gUpdateType = eReturnUpdateType.InformationUpdate;
                gSendtReportsAllOk = true;
                if ((gUpdateURL == null) || (gUpdateURL.Length == 0))
                {
                    gUpdateType = eReturnUpdateType.NoUpdate;
                }
            }
            else
            {
                gUpdateType = eReturnUpdateType.NoUpdate;
            }

            if (!(gOnSubmitCompletion == null))
            {
                gOnSubmitCompletion(true);
            }

            gDTClient.CloseConnection();
        }

        /// <summary>
        /// Returns true only if at least one file held a report that passed IsValidErrorReport. The
        /// flag is set first, so a missing or empty folder still counts as checked. Reports are
        /// appended to any document already loaded, which is why AddExeception sets that document
        /// to null before the next scan.
        /// </summary>
        private bool InternalBackgroundCheckForOldFiles()
        {
            gHasDoneBackgroundCheck = true;

            string Folder = gHostAppDataFolder + @"\ErrorReports";
            if (!Directory.Exists(Folder))
            {
                return false;
            }

            string[] FileNames = System.IO.Directory.GetFiles(Folder, "*.erf2");
            if ((FileNames == null) || (FileNames.Length == 0))
            {
                return false;
            }

            if (gSXMLErrorReports == null)
            {
                gSXMLErrorReports = new SimpleXML();
            }
            // Every matching file is remembered, including files whose reports were all invalid,
            // so a successful send deletes those as well.
            gLoadedReportFiles = FileNames;
            foreach (string File in FileNames)
            {
                stErrorReport[] ErrorReports = AppErrorReportFile.LoadFile(File);
                for (int i = 0; i < ErrorReports.Length; i++)
                {
                    if (AppErrorReportFile.IsValidErrorReport(ErrorReports[i]))
                    {
                        AppErrorReportFile.AddErrorReportToSXML(ref gSXMLErrorReports, ErrorReports[i]);
                    }
                }
            }

            if (gSXMLErrorReports.Count == 0)
            {
                return false;
            }

            return true;
        }

        private void KillApp()
        {
            Application.Exit();
        }


        private void DeleteOldReports()
        {
            string Folder = gHostAppDataFolder + @"\ErrorReports";   
            if (!Directory.Exists(Folder))
            {
                return;
            }

            //Only the files that were loaded and sent, a report saved since then waits for the next send
            string[] FileNames = gLoadedReportFiles;
            if ((FileNames == null) || (FileNames.Length == 0))
            {
                return;
            }

            // A file that cannot be deleted is skipped without notice, and it will be loaded and
            // sent again next time.
            foreach (string File in FileNames)
            {
                try
                {
                    System.IO.File.Delete(File);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// True for null or zero length, the same test as string.IsNullOrEmpty.
        /// </summary>
        private bool IsStringEmty(string Text)
        {
            if (Text == null)
            {
                return true;
            }
            if (Text.Length == 0)
            {
                return true;
            }
            return false;
        }
    }
}
