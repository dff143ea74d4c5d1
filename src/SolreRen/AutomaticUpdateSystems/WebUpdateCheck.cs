/*
 * Checks for a newer application version by downloading a colon-separated text file from a list of
 * server URLs, trying them in order. StartUpdateCheck starts the first download. HttpDownloader
 * then calls back into cbOnDownloadCompelete on success, or into cbOnTransferError on failure,
 * which moves on to the next URL. gLastUpdateUrlIndex carries the position in the URL list across
 * those callbacks. On success the stable and beta versions in the file are compared with
 * CurrentVersionNumber and the beta skip threshold, and exactly one UpdateCheckDone status is
 * passed to the callback. UpdateURLs, CurrentVersionNumber and the callback must be set before
 * starting, because every outcome invokes the callback directly.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SolreRen.UtilityClasses;

namespace SolreRen.AutomaticUpdateSystems
{
    /// <summary>
    /// This is the updateprogram helper class, that will grant you the ability to securely and robustly call the updateprogram
    /// </summary>
    public class WebUpdateCheck : IDisposable
    {
        /// <summary>
        /// Single delegate behind both the eDoneWithCheck event and the cbDoneWithCheck property,
        /// so assigning through the property replaces any handlers added through the event.
        /// </summary>
        private DoneWithCheck gDoneWithCheck;

        public event DoneWithCheck eDoneWithCheck
        {
            add { gDoneWithCheck += value; }
            remove { gDoneWithCheck -= value; }
        }

        /// <summary>
        /// Each finished check reports exactly one of these values, either after parsing a
        /// downloaded file or after every URL has failed.
        /// </summary>
        public enum UpdateCheckDone { NewExeUpdate, NewBetaExeUpdate, NoUpdates, ErrorCheckForUpdate};
        public delegate void DoneWithCheck(UpdateCheckDone CurStatus, WebUpdateCheck iWebUpdateCheck);

        private delegate void UpdateTick();
        private delegate void ProgressUpdate(int NewValue);
        private string gName;
        private bool gForcedUpdateCheck;


        /// <summary>
        /// Index of the next URL to try. StartDownload increments it after issuing each request, so
        /// after a failure it already points at the following entry; it is set back to 0 when every
        /// URL has failed.
        /// </summary>
        private int gLastUpdateUrlIndex;
        private HttpDownloader gWebDownloader;
        private WebTextFileParser gWebTextFileParser;

        private string[] gUpdateURLs;

        /// <summary>
        /// Both URLs are overwritten with the values read from each downloaded file, whatever was
        /// assigned before.
        /// </summary>
        private string gReleaseUpdateURL;
        private string gBetaUpdateURL;

        private ExVersion gCurrentVersionNumber;
        private ExVersion gBetaSkipVersion;

        //these are relvent if the state is newupdate:
        private ExVersion gNewStableVersion;
        private ExVersion gNewBetaVersion;


        public WebUpdateCheck()
        {
            gLastUpdateUrlIndex = 0;
            // The default threshold is low enough that any beta newer than the current version
            // passes the beta comparison until a caller raises SkipBetaBellow.
            gBetaSkipVersion = new ExVersion(new System.Version("0.0.0.1"), false);
        }

        /// <summary>
        /// The Release/Normal (sorry!) update page url
        /// </summary>
        public string ReleaseUpdateURL
        {
            get { return gReleaseUpdateURL; }
            set { gReleaseUpdateURL = value; }
        }

        /// <summary>
        /// The Beta update page url
        /// </summary>
        public string BetaUpdateURL
        {
            get { return gBetaUpdateURL; }
            set { gBetaUpdateURL = value; }
        }

        /// <summary>
        /// Gets/Sets whether or not to forcefully check for updates. Should only be used at the end of a successful update of the Updater.
        /// </summary>
        public bool IsForcedUpdateCheck
        {
            get { return gForcedUpdateCheck; }
            set { gForcedUpdateCheck = value; }
        }

        

        /// <summary>
        /// The current version of our Application
        /// </summary>
        public ExVersion CurrentVersionNumber
        {
            get { return gCurrentVersionNumber; }
            set { gCurrentVersionNumber = value; }
        }

        /// <summary>
        /// Gets/Sets the Name of the app
        /// </summary>
        public string Name
        {
            get { return gName; }
            set { gName = value; }
        }


        /// <summary>
        /// Gets/Sets the List of possible URLs for the update
        /// </summary>
        public string[] UpdateURLs
        {
            get { return gUpdateURLs; }
            set { gUpdateURLs = value; }
        }

        /// <summary>
        /// A beta is reported only when its version is strictly greater than this value and also
        /// greater than the current version.
        /// </summary>
        public ExVersion SkipBetaBellow
        {
            get { return gBetaSkipVersion; }
            set { gBetaSkipVersion = value; }
        }

        /// <summary>
        /// Gets the version number of the Beta version. DO NOT call this before the DoneWithCheck has been called with UpdateStatus - NewUpdate!
        /// </summary>
        public ExVersion NewBetaVersion { get { return gNewBetaVersion; } }

        /// <summary>
        /// Gets the version number of the new version. DO NOT call this before the DoneWithCheck has been called with UpdateStatus - NewUpdate!
        /// </summary>
        public ExVersion NewStableVersion { get { return gNewStableVersion; } }


        /// <summary>
        /// Exposes the same delegate as the event; the check results are delivered only through
        /// this field.
        /// </summary>
        public DoneWithCheck cbDoneWithCheck
        {
            get { return gDoneWithCheck; }
            set { gDoneWithCheck = value; }
        }


        /// <summary>
        /// Used to retrive one of the items off of the update website that are not standard. Heavy risk if the website changes.
        /// </summary>
        /// <param name="ItemName"></param>
        /// <returns></returns>
        public string GetExtraItemString(string ItemName)
        {
            // Reads from the parser built by the most recent successful download, and returns null
            // when no line carries that exact name.
            return gWebTextFileParser.GetItemString(ItemName);
        }

        public void Dispose()
        {
            if (gWebDownloader != null)
                gWebDownloader.Dispose();
        }

        /// <summary>
        /// Call this function alone, to begin the check for update.
        /// </summary>
        public void StartUpdateCheck()
        {
            // Every check starts with the first URL, a successful one leaves the index where it ended
            gLastUpdateUrlIndex = 0;
            StartDownload();
        }

        /// <summary>
        /// parses the downloaded update file and reports whether a new version is available.
        /// </summary>
        private void cbOnDownloadCompelete(int ClientID)
        {
            byte[] Content = gWebDownloader.DownloadedContent;
            gWebTextFileParser = new WebTextFileParser(System.Text.Encoding.UTF8.GetString(Content, 0, Content.Length), ':');

            string NewStableVersion = gWebTextFileParser.GetItemString("Program Version");
            string NewBetaVersion = gWebTextFileParser.GetItemString("Beta Program Version");
            // These URLs are stored before validation, so they change even when the check then
            // ends with an error.
            gReleaseUpdateURL = gWebTextFileParser.GetItemString("Normal URL");
            gBetaUpdateURL = gWebTextFileParser.GetItemString("Beta URL");

            //stop if we have errors includeing a new version number
            if (!UtilFunctions.IsValidVersionNumber(NewStableVersion) || !UtilFunctions.IsValidVersionNumber(NewBetaVersion))
            {
                // If either version string fails validation, the check ends with an error before
                // any ExVersion is built.
                cbDoneWithCheck(UpdateCheckDone.ErrorCheckForUpdate, this);
                return;
            }

            // The stable version is tested first. For example, with current 1.0, stable 1.1 and
            // beta 1.2 the result is NewExeUpdate. The beta is reported only when the stable
            // version is not newer and the beta exceeds both the current version and the skip
            // threshold.
            this.gNewStableVersion = new ExVersion(NewStableVersion, false);
            this.gNewBetaVersion = new ExVersion(NewBetaVersion, true);


            //test if new version is a valid number and compare it with our own
            if (gNewStableVersion > gCurrentVersionNumber)
                cbDoneWithCheck(UpdateCheckDone.NewExeUpdate, this);
            else if ((gNewBetaVersion > gCurrentVersionNumber) && (gNewBetaVersion > gBetaSkipVersion) )
                cbDoneWithCheck(UpdateCheckDone.NewBetaExeUpdate, this);
            else
                cbDoneWithCheck(UpdateCheckDone.NoUpdates, this);
        }

        /// <summary>
        /// restarts download with the next url
        /// </summary>
        private void OnDownloadError()
        {
            // Because StartDownload has already advanced the index, a value below Length means an
            // untried URL remains. With three URLs, the index is 3 after the third failure, so the
            // error branch runs.
            if (gLastUpdateUrlIndex < gUpdateURLs.Length)
            {
                StartDownload();
                return;
            }

            //all failed, continue 
            gLastUpdateUrlIndex = 0;
            cbDoneWithCheck(UpdateCheckDone.ErrorCheckForUpdate, this);

        }

        /// <summary>
        /// Method sets up the download, and gWebDownloader if nesseary. Then downloads the webpage 
        /// </summary>
        private void StartDownload()
        {
            // The downloader is created once, wired to both callbacks, and reused for every later
            // URL and check.
            if (gWebDownloader == null)
            {
                gWebDownloader = new HttpDownloader();
                gWebDownloader.cbOnDoneWorking = new HttpDownloader.dOnDoneWorking(cbOnDownloadCompelete);
                gWebDownloader.cbOnError = new HttpDownloader.dOnError(cbOnTransferError);
            }

            Random rnd = new Random();
            // A random number is appended as a query string so that each request URL differs,
            // which stops caches from serving an older copy of the file.
            string newURL = gUpdateURLs[gLastUpdateUrlIndex] + '?' + rnd.Next(int.MinValue, int.MaxValue).ToString();
            gWebDownloader.Download(newURL);
            // The index is advanced after the request is issued, so OnDownloadError's bound test
            // counts this URL as used.
            gLastUpdateUrlIndex++;
        }


        private void cbUpdateProgress(int ClientID, long BytesRead, long TotalBytes)
        {
        }

        /// <summary>
        /// Every download error type is handled the same way, by moving on to the next URL.
        /// </summary>
        private void cbOnTransferError(int ClientID, HttpDownloader.eDownloadStatus ErrorType)
        {
            OnDownloadError();
        }

    }
}
