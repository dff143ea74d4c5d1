/*
 * Appends text to a log file in gBaseFolder named after the prefix and the current day, switching
 * to a new file the first time a write happens on a different day. Write and WriteLine both check
 * the day, optionally add a timestamp and echo to the console, then write through the open
 * StreamWriter. UpdateFileName opens or reopens that writer; when opening fails it drops the
 * writer and records the time, and it will not try again until more than three minutes have
 * passed.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace SolreRen.UtilityClasses
{
    public class LogFileWriter:IDisposable
    {
        string gBaseFolder;
        string gStartOfFileName;
        /// <summary>
        /// Day of month of the open file; -1 makes the first write open a file.
        /// </summary>
        int gLastDayOfFileLog;
        bool gWriteToConsole;
        bool gAddTimeStamp;

        StreamWriter gFileStream;
        /// <summary>
        /// Set when a file could not be opened, and by Dispose; while set, every write first goes
        /// through UpdateFileName.
        /// </summary>
        bool gFatalError;

        List<string> gLogBuffer;
        DateTime gFatalErrorTime;


        public LogFileWriter(string BasePath, string StartOfFileName)
        {
            gBaseFolder = BasePath;
            gStartOfFileName = StartOfFileName;
            gLastDayOfFileLog = -1;

            if (!Directory.Exists(BasePath))
            {
                Directory.CreateDirectory(BasePath);
            }

        }

        public bool WriteToConsole
        {
            get { return gWriteToConsole; }
            set { gWriteToConsole = value;  }
        }

        public bool AddTimeStamp
        {
            get { return gAddTimeStamp; }
            set { gAddTimeStamp = value; }
        }

        public void Dispose()
        {
            gFatalError = true;

            if (gFileStream != null)
            {
                if (gFileStream.BaseStream.CanWrite)
                {
                    WriteOutLogBuffer();
                }

                gFileStream.Flush();
                gFileStream.Close();
                gFileStream = null;
            }

            if (gLogBuffer != null)
            {
                gLogBuffer.Clear();
                gLogBuffer = null;
            }
        }


        public void Write(string NewLine)
        {
            // Only the day of month is compared, so any change of that number starts a new file.
            if (gLastDayOfFileLog != DateTime.Now.Day || gFatalError)
            {
                UpdateFileName();
            }

            if (gAddTimeStamp)
            {
                // The timestamp uses DateTime's default format for the current culture.
                NewLine = DateTime.Now + " - " + NewLine;
            }

            if (gWriteToConsole)
            {
                Console.WriteLine(NewLine);
            }

            try
            {
                if (!gFatalError && gFileStream != null)
                {
                    gFileStream.Write(NewLine);
                }
                else
                {
                    if (gLogBuffer == null)
                    {
                        gLogBuffer = new List<string>();
                    }
                    gLogBuffer.Add(NewLine);
                }
            }
            catch
            {
                // On a failed write the file is reopened once and the line retried; if that reopen
                // fails too, the line does not reach the file.
                UpdateFileName();

                if (!gFatalError && gFileStream != null)
                {
                    gFileStream.WriteLine(NewLine);
                }
            }
        }

        public void WriteLine(string NewLine)
        {
            if (gLastDayOfFileLog != DateTime.Now.Day || gFatalError)
            {
                UpdateFileName();
            }

            if (gAddTimeStamp)
            {
                NewLine = DateTime.Now + " - " + NewLine;
            }

            if (gWriteToConsole)
            {
                Console.WriteLine(NewLine);
            }

            try
            {
                if (!gFatalError && gFileStream != null)
                {
                    gFileStream.WriteLine(NewLine);
                }
                else
                {
                    if (gLogBuffer == null)
                    {
                        gLogBuffer = new List<string>();
                    }
                    gLogBuffer.Add(NewLine);
                }
            }
            catch
            {
                UpdateFileName();

                if (!gFatalError && gFileStream != null)
                {
                    gFileStream.WriteLine(NewLine);
                }
            }
        }

        void WriteOutLogBuffer()
        {
            if (gLogBuffer == null || gLogBuffer.Count == 0)
            {
                return;
            }

            for (int i = 0; i < gLogBuffer.Count; i++)
            {
                WriteLine(gLogBuffer[i]);
            }

            gLogBuffer = null;
        }

        void UpdateFileName()
        {
            if (gFatalError)
            {
                TimeSpan ts = DateTime.Now - gFatalErrorTime;

                // Within three minutes of the last failure nothing is retried; a failure at 10:00
                // means calls at 10:02 return at once and a call at 10:04 tries again.
                if (ts.TotalMinutes <= 3)
                {
                    return;
                }
            }

            try
            {
                // Month and day are not zero padded, so with prefix "app", month 3 and day 7 the
                // name ends in "app<year>-3-7.log".
                string NewFileName = gBaseFolder + @"\" + gStartOfFileName + DateTime.Now.Year + "-" + DateTime.Now.Month + "-" + DateTime.Now.Day + ".log";

                if (gFileStream != null)
                {
                    // The previous day's writer is closed first so its file handle is released
                    // before the new one opens.
                    gFileStream.Close();
                }

                // Opens in append mode, so a restart on the same day continues the existing file;
                // AutoFlush pushes each line to disk at once.
                gFileStream = new StreamWriter(NewFileName, true);
                gFileStream.AutoFlush = true;
                gLastDayOfFileLog = DateTime.Now.Day;
                gFatalError = false;
                WriteOutLogBuffer();
            }
            catch
            {
                gFileStream = null;
                gFatalError = true;
                gFatalErrorTime = DateTime.Now;
            }
        }

    }
}
