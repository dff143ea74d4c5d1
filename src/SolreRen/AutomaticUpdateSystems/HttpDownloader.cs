/*
 * Downloads one HTTP resource at a time on a background thread, either into a byte array or into a
 * local file, and reports the outcome through delegates the caller sets. Download or DownloadFile
 * resets the shared fields, records the target and starts DownloadWorker, which connects, picks a
 * buffering strategy from the reported content length and reads in blocks of up to BufferSize
 * bytes. The worker ends by calling FireErrorCB with an eDownloadStatus, or by setting
 * SuccesfullDownloaded and calling the done delegate, each passing ClientID so one handler can
 * serve several downloaders. Stop and Dispose only set flags that the worker reads at the top of
 * each block, and while the status is Disposing no callback is raised.
 */
using System;
using System.IO;
using System.Threading;
using System.Net;

namespace SolreRen.AutomaticUpdateSystems
{
    public class HttpDownloader : IDisposable
    {
        // VARIABLES & CONSTANTS
        const int BufferSize = 2048;

        /// <summary>
        /// Outcome codes held in DownloadStatus and passed to the error delegate; NoErrors is set
        /// when a download starts, SuccesfullDownloaded only when the worker finishes, and
        /// Disposing by Dispose, after which resets keep it.
        /// </summary>
        public enum eDownloadStatus
        {
            SuccesfullDownloaded,
            NoErrors,
            UnkownError,
            FileNotThere, // 404
            FailedToGetFileStream,
            FailedToReadFromRemoteSite,
            FailedToWriteToLocalFile,
            Disposing
        }

        private int gClientID;
        /// <summary>
        /// Result of a memory download, or the fixed-size buffer of a small file download; a new
        /// array is made per download and it is set to null on reset or stop.
        /// </summary>
        private byte[] gDownloadedContent;
        private string gLocalFile;
        private string gRemoteURL;
        private bool gDownloadToMemory;
        /// <summary>
        /// Polled by the worker at the start of each read block; set by Stop, and by
        /// ClearGlobalVariables only while the status is Disposing.
        /// </summary>
        private bool gStopDownload;
        private bool gIsWorking;
        private bool gSkipDownloadCache;
        private eDownloadStatus gDownloadStatus;
        private Thread gWorkerThread;
        /// <summary>
        /// When true the worker appends each block to gBuffer and copies it into gDownloadedContent
        /// at the end or on an error.
        /// </summary>
        private bool gWriteToMemoryBuffer;
        private MemoryStream gBuffer;

        // PROPERTYS
        #region Properties

        public bool IsWorking
        {
            get { return gIsWorking; }
            set { gIsWorking = value; }
        }

        public eDownloadStatus DownloadStatus
        {
            get { return gDownloadStatus; }
            set { gDownloadStatus = value; }
        }

        public string LocalFile
        {
            get { return gLocalFile; }
            set { gLocalFile = value; }
        }

        public int ClientID
        {
            get { return gClientID; }
            set { gClientID = value; }
        }

        public bool SkipDownloadCache
        {
            get { return gSkipDownloadCache; }
            set { gSkipDownloadCache = value; }
        }

        public byte[] DownloadedContent
        {
            get { return gDownloadedContent; }
        }
        #endregion


        // CALLBACKS
        // Delegates
        public delegate void dOnDoneWorking(int ClientID);
        public delegate void dOnError(int ClientID, eDownloadStatus ErrorType);
        public delegate void dOnProgressReports(int ClientID, long BytesRead, long TotalBytes);

        // Events
        private event dOnError eError;
        private event dOnDoneWorking eDoneWorking;
        private event dOnProgressReports eProgressReports;

        // Access
        #region Access
        public dOnError cbOnError
        {
            get { return eError; }
            set { eError = value; }
        }

        public dOnDoneWorking cbOnDoneWorking
        {
            get { return eDoneWorking; }
            set  {eDoneWorking = value; }
        }

        public dOnProgressReports cbProgressReports
        {
            get { return  eProgressReports; }
            set { eProgressReports = value; }
        }
        #endregion


        public HttpDownloader()
        {
            // Random.Next(1, int.MaxValue) gives an id from 1 to int.MaxValue - 1, never 0.
            gClientID = new Random().Next(1, int.MaxValue);
            gSkipDownloadCache = true;
        }

        public HttpDownloader(int ClientID)
        {
            gClientID = ClientID;
            gSkipDownloadCache = true;
        }


        /// <summary>
        /// Starts a download into memory and returns at once; the bytes are in DownloadedContent
        /// when the done delegate fires.
        /// </summary>
        public void Download(string FileURL)
        {
            ClearGlobalVariables();

            gIsWorking = true;
            gDownloadToMemory = true;
            gRemoteURL = FileURL;

            String ThreadName = "Download thread - " + FileURL;
            // Long URLs would make long thread names, so from 120 characters on the name falls
            // back to the client id, e.g. "Download thread - 42".
            if (ThreadName.Length >= 120)
            {
                ThreadName = "Download thread - " + gClientID;
            }

            gWorkerThread = new Thread(DownloadWorker);
            gWorkerThread.Name = ThreadName;
            gWorkerThread.Start();
        }

        /// <summary>
        /// Same as Download, but the worker creates or overwrites FilePath and writes the body
        /// there.
        /// </summary>
        public void DownloadFile(string FileURL, string FilePath)
        {
            ClearGlobalVariables();

            gIsWorking = true;
            gDownloadToMemory = false;
            gLocalFile = FilePath;
            gRemoteURL = FileURL;

            String ThreadName = "Download thread - " + FileURL;
            if (ThreadName.Length >= 120)
            {
                ThreadName = "Download thread - " + gClientID;
            }

            gWorkerThread = new Thread(DownloadWorker);
            gWorkerThread.Name = ThreadName;
            gWorkerThread.Start();
        }

        /// <summary>
        /// Disposing is set before Stop so that a running worker raises neither the error nor the
        /// done delegate; ClearGlobalVariables then keeps both the Disposing status and the stop
        /// flag.
        /// </summary>
        public void Dispose()
        {
            gDownloadStatus = eDownloadStatus.Disposing;
            Stop();

            ClearGlobalVariables();
            gIsWorking = false;
        }


        /// <summary>
        /// The worker acts on this at the start of its next block and returns without raising any
        /// delegate; a GetResponse or Read already in progress finishes first.
        /// </summary>
        public void Stop()
        {
            gIsWorking = false;

            // The worker drops its buffers itself when it sees the flag, it may be using them now
            gStopDownload = true;
        }

        /// <summary>
        /// Resets per-download state before a new download and on Dispose; the status drops back to
        /// NoErrors unless Dispose has marked it Disposing, which stays.
        /// </summary>
        private void ClearGlobalVariables()
        {
            if (gDownloadStatus != eDownloadStatus.Disposing)
            {
                gDownloadStatus = eDownloadStatus.NoErrors;
            }

            gBuffer = null;
            gWriteToMemoryBuffer = false;
            gIsWorking = false;
            gDownloadToMemory = false;
            gLocalFile = null;
            gRemoteURL = null;
            gDownloadedContent = null;
            // A disposed downloader's worker is to stop, as Dispose asked before clearing
            gStopDownload = gDownloadStatus == eDownloadStatus.Disposing;
        }



        /// <summary>
        /// Runs on the worker thread and finishes through one of three exits: a silent return on
        /// stop, FireErrorCB, or the success path.
        /// </summary>
        private void DownloadWorker()
        {
            HttpWebRequest WebRequest = null;
            HttpWebResponse WebResponse = null;

            try
            {
                // Get the target File meta data
                WebRequest = (HttpWebRequest)HttpWebRequest.Create(gRemoteURL);

                // The NoCacheNoStore policy makes the request bypass any cache and store nothing,
                // so each call fetches the current file.
                if (gSkipDownloadCache)
                {
                    WebRequest.CachePolicy = new System.Net.Cache.HttpRequestCachePolicy(System.Net.Cache.HttpRequestCacheLevel.NoCacheNoStore);
                }

                WebResponse = (HttpWebResponse)WebRequest.GetResponse();
            }
            catch (WebException e)
            {
                if (WebResponse != null) { WebResponse.Close(); }
                if (WebRequest != null) { WebRequest.Abort(); }

                // A 404 is recognised only as a ProtocolError whose message text contains "404";
                // any other failure, including other HTTP status codes, reports UnkownError.
                if (e.Status == WebExceptionStatus.ProtocolError && e.Message.IndexOf("404") != -1)
                {
                    FireErrorCB(eDownloadStatus.FileNotThere);
                }
                else
                {
                    FireErrorCB(eDownloadStatus.UnkownError);
                }
                return;
            }
            catch
            {
                if (WebResponse != null) { WebResponse.Close(); }
                if (WebRequest != null) { WebRequest.Abort(); }
                FireErrorCB(eDownloadStatus.UnkownError);
                return;
            }

            // Prepare local file to save the webpage
            long ReportedLength = WebResponse.ContentLength;
            // ContentLength is -1 when the server sends none; lengths above int.MaxValue are also
            // treated as unknown, so 3,000,000,000 gives -1 and takes the unknown-length path.
            int CompleteFileSize = (ReportedLength >= 0 && ReportedLength <= int.MaxValue) ? (int)ReportedLength : -1;
            int ReadedBytes = 0;
            bool CompleteFileSizeAllocated = false;
            BinaryReader InputStream;

            // Prepare for local file output
            BinaryWriter OutputStream = null;
            try
            {
                InputStream = new BinaryReader(WebResponse.GetResponseStream());
                // A failure opening either the response stream or the local file reports
                // FailedToGetFileStream.
                if (!gDownloadToMemory)
                {
                    FileStream outputFile = new FileStream(gLocalFile, FileMode.Create, FileAccess.Write);
                    OutputStream = new BinaryWriter(outputFile);
                }
            }
            catch
            {
                if (WebResponse != null) { WebResponse.Close(); }
                if (WebRequest != null) { WebRequest.Abort(); }

                FireErrorCB(eDownloadStatus.FailedToGetFileStream);
                return;
            }

            byte[] DataBuffer = null;


            // Known bodies up to 1,000,000 bytes are read straight into one array of that size,
            // also for a file download, which writes it out at the end; larger known bodies go
            // block by block through DataBuffer, into gBuffer for memory or into the file
            // otherwise.
            if(CompleteFileSize != -1)
            {
                if (CompleteFileSize <= 1000000)
                {
                    CompleteFileSizeAllocated = true;
                    gDownloadedContent = new byte[CompleteFileSize];
                }
                else if (gDownloadToMemory)
                {
                    // Grow the memory buffer with the data actually received
                    gWriteToMemoryBuffer = true;
                    gBuffer = new MemoryStream(HttpDownloader.BufferSize);
                    DataBuffer = new byte[HttpDownloader.BufferSize];
                }
                else
                {
                    DataBuffer = new byte[BufferSize];
                }
            }
            else
            {
                // Without a reported length a download to a file still goes to the file
                gWriteToMemoryBuffer = gDownloadToMemory;
                // gBuffer is created here even for a file download, where gWriteToMemoryBuffer
                // stays false and the blocks go to OutputStream instead.
                gBuffer = new MemoryStream(HttpDownloader.BufferSize);
                DataBuffer = new byte[HttpDownloader.BufferSize];
            }

            int Request;
            // First request size is one buffer, or the whole body if it is smaller; a body of
            // length 0 requests 0 bytes, reads 0 and goes straight to the success path with an
            // empty array.
            if ((CompleteFileSize > BufferSize)
                || (CompleteFileSize == -1))
            {
                Request = BufferSize;
            }
            else
            {
                Request = CompleteFileSize;
            }

            while (true)
            {
                // Stop and Dispose take effect only here; this path calls no delegate and leaves
                // the status unchanged.
                if (gStopDownload)
                {
                    if (WebResponse != null){ WebResponse.Close(); }
                    if (WebRequest != null){ WebRequest.Abort(); }
                    if (OutputStream != null) { OutputStream.Close(); }
                    gBuffer = null;
                    gWriteToMemoryBuffer = false;
                    gDownloadedContent = null;
                    return;
                }

                // Download one block of Data
                int ResponseSize;
                // Each read lands at offset ReadedBytes, and Request never exceeds the bytes still
                // missing, so the array is never overrun.
                if (CompleteFileSizeAllocated)
                {
                    try
                    {
                        ResponseSize = InputStream.Read(gDownloadedContent, ReadedBytes, Request);
                    }
                    catch
                    {
                        if (WebResponse != null){ WebResponse.Close(); }
                        if (WebRequest != null){ WebRequest.Abort(); }
                        if (OutputStream != null) { OutputStream.Close(); }
                        FireErrorCB(eDownloadStatus.FailedToReadFromRemoteSite);
                        return;
                    }
                }
                else
                {
                    try
                    {
                        ResponseSize = InputStream.Read(DataBuffer, 0, Request);
                    }
                    catch
                    {
                        if (WebResponse != null) { WebResponse.Close(); }
                        if (WebRequest != null) { WebRequest.Abort(); }
                        if (OutputStream != null) { OutputStream.Close(); }
                        FireErrorCB(eDownloadStatus.FailedToReadFromRemoteSite);
                        return;
                    }

                    // A zero-byte read means the stream has ended; nothing is written, and the
                    // checks below decide between success and a short body.
                    if (ResponseSize != 0)
                    {
                        // Save DataBuffer to local file
                        try
                        {
                            if (gWriteToMemoryBuffer)
                            {
                                gBuffer.Write(DataBuffer, 0, ResponseSize);
                            }
                            else
                            {
                                OutputStream.Write(DataBuffer, 0, ResponseSize);
                            }
                        }
                        catch
                        {
                            if (WebResponse != null) { WebResponse.Close(); }
                            if (WebRequest != null) { WebRequest.Abort(); }
                            if (OutputStream != null) { OutputStream.Close(); }
                            FireErrorCB(eDownloadStatus.FailedToWriteToLocalFile);
                            return;
                        }
                    }
                }

                // The loop ends once the count reaches the reported length or a read returns 0,
                // whichever comes first.
                ReadedBytes += ResponseSize;

                // Specify next ResponseSize block
                if (ReadedBytes != CompleteFileSize && ResponseSize != 0)
                {
                    // Next request is the exact remainder once it fits in one buffer, else a full
                    // buffer: for a 5000-byte body with full reads, 2048, then 2952 is too large
                    // so 2048 again, then 5000 - 4096 = 904. With an unknown length the remainder
                    // is negative and a full buffer is always requested.
                    Request = CompleteFileSize - ReadedBytes;
                    if (Request <= BufferSize && CompleteFileSize != -1)
                    {
                        continue;
                    }
                    else
                    {
                        Request = BufferSize;
                        continue;
                    }
                }
                else
                {
                    if (CompleteFileSize != -1 && ReadedBytes != CompleteFileSize)
                    {
                        // The connection ended before all the reported bytes came
                        WebResponse.Close();
                        if (OutputStream != null) { OutputStream.Close(); }
                        FireErrorCB(eDownloadStatus.FailedToReadFromRemoteSite);
                        return;
                    }

                    // All done, clean up!
                    WebResponse.Close();
                    // The preallocated body of a file download reaches the disk only here, in one
                    // write after the last read.
                    if (!gDownloadToMemory)
                    {
                        if (CompleteFileSizeAllocated)
                        {
                            OutputStream.Write(gDownloadedContent, 0, gDownloadedContent.Length);
                        }
                        OutputStream.Flush();
                        OutputStream.Close();
                    }

                    // Memory downloads that went through gBuffer are copied into the result array
                    // here; a preallocated array already holds the body.
                    if (gWriteToMemoryBuffer)
                    {
                        gDownloadedContent = gBuffer.ToArray();
                        gBuffer.Close();
                        gBuffer = null;
                    }

                    gIsWorking = false;

                    // A Dispose during the last block suppresses both the success status and the
                    // done delegate.
                    if (gDownloadStatus != eDownloadStatus.Disposing)
                    {
                        gDownloadStatus = eDownloadStatus.SuccesfullDownloaded;
                        eDoneWorking(gClientID);
                    }
                    return;
                } // END ALL DONE
            }// END READ LOOP
        }// END WORKERTHREAD

        /// <summary>
        /// Common error exit: ignored while disposing; otherwise any bytes gathered so far stay
        /// available in DownloadedContent, the status records the reason, and the error delegate
        /// runs on the worker thread.
        /// </summary>
        private void FireErrorCB(eDownloadStatus ET)
        {
            if (gDownloadStatus == eDownloadStatus.Disposing)
            {
                return;
            }

            if (gWriteToMemoryBuffer)
            {
                gDownloadedContent = gBuffer.ToArray();
                gBuffer.Close();
                gBuffer = null;
            }

            gDownloadStatus = ET;
            gIsWorking = false;
            eError(gClientID, ET);

        }
    }
}
