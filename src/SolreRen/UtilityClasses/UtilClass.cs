/*
 * Static helpers used across the player: UtilFunctions turns paths, version strings, byte counts,
 * speeds and time spans into display text and wraps opening a web page and deleting a file with
 * message boxes on failure, while UtilsString parses settings text into numbers and booleans with
 * a caller-supplied default. The version parsers share IsValidVersionNumber, which relies on
 * IsDigitOnly, and the size formatters share GetDoubleString, which cuts a number to two decimals
 * without rounding. None of the methods keep state, so they can be called in any order.
 */
using System;
using System.IO;

using System.Windows.Forms;
using System.Diagnostics;

using SolreRen.AutomaticUpdateSystems;


namespace SolreRen.UtilityClasses
{
    /// <summary>
    /// contains functions for converting to and from text :D
    /// </summary>
    public static class UtilFunctions
    {
        #region Strings and parsing of Text

        /// <summary>
        /// Can be used to get the file name from a full path
        /// </summary>
        /// <param name="FileName">the whole string</param>
        public static string GetFileNameShort(string FileName)
        {
            // LastIndexOf gives -1 when there is no backslash, which becomes 0 and keeps the whole
            // string; "C:\music\a.mp3" gives "a.mp3". Forward slashes are not split on.
            int Location = FileName.LastIndexOf("\\")+1;
            string Result;

            if (Location > 0)
            {
                Result = FileName.Substring(Location);
            }
            else
            {
                Result = FileName;
            }

            return Result;
        }


        /// <summary>
        /// Converts a version string into a .net Version
        /// </summary>
        /// <param name="VersionNumber">a string with the version number. 0.0.0.1 is such a string</param>
        /// <returns>a version of the string</returns>
        public static Version GetVersionFromString(string VersionNumber)
        {
            // Strings that fail the four-group check, such as "1.2.3", fall back to 0.0.0.1.
            if(!IsValidVersionNumber(VersionNumber))
            {
                return new Version(0, 0, 0, 1);
            }

            return new Version(VersionNumber);
        }
        
        /// <summary>
        /// Converts a version string into a .net Version
        /// </summary>
        /// <param name="VersionNumber">a string with the version number. 0.0.0.1 is such a string</param>
        /// <returns>a version of the string, if the string dosent contain a valid version number value, a 0.0.0.1 will count</returns>
        public static ExVersion GetExVersionFromString(string VersionNumber)
        {
            int locationOfBetaStringPre = VersionNumber.IndexOf(' ');

            if (locationOfBetaStringPre == -1)
            {
                return new ExVersion("0. 0. 0. 1",true);
            }

            // Get Version number part
            string VersionPart = VersionNumber.Substring(0, locationOfBetaStringPre);

            if(!IsValidVersionNumber(VersionPart))
            {
                return new ExVersion("0. 0. 0. 1",true);
            }

            string BetaPart = VersionNumber.Substring(locationOfBetaStringPre + 1);
            bool BetaVersion = true;

            if(BetaPart.ToLower()== "stable")
            {
                BetaVersion = false;
            }
           
            return new ExVersion(VersionPart, BetaVersion);
        }

        /// <summary>
        /// Checks if a version number has valid layout
        /// </summary>
        /// <param name="sVersionNumber">the version number</param>
        /// <returns>true if the number is valid otherwise false</returns>
        public static bool IsValidVersionNumber(string sVersionNumber)
        {
            if (string.IsNullOrEmpty(sVersionNumber) || sVersionNumber.Length <= 4)
            {
                return false;
            }

            string[] VersionParts = sVersionNumber.Split('.');

            if (VersionParts.Length != 4)
            {
                return false;
            }

            for (int i = 0; i < VersionParts.Length; i++)
            {
                if (VersionParts[i].Length == 0 || !IsDigitOnly(VersionParts[i]))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// this functions takes a value and makes it in a prettier format
        /// example: 133545 will result in a string 130.41kB
        /// </summary>
        /// <param name="FileSize">the number</param>
        /// <returns>a string</returns>
        public static string GetFileSize(long FileSize)
        {
            double res = FileSize;
            string ExtentionString;

            // Limits are strict, so exactly 1024 bytes stays in bytes; 133545 is over 1024 only,
            // giving 130.4150390625 cut to "130.41kB".
            if (res > 1024 * 1024 * 1024)
            {
                res = res / (1024 * 1024 * 1024);
                ExtentionString = "GB";
            } else if (res > 1024 * 1024)
            {
                res = res / (1024 * 1024);
                ExtentionString = "MB";
            }else if (res > 1024)
            {
                res = res / 1024;
                ExtentionString = "kB";
            }else
            {
                // Only the byte unit carries a leading space, so kB, MB and GB follow the number
                // directly.
                ExtentionString = " B";
            }

            string sRestTurned;

            sRestTurned = GetDoubleString(res);

            return sRestTurned + ExtentionString;
        }


        /// <summary>
        /// Formats the file sizes
        /// </summary>
        /// <param name="BytesGotten">the number of bytes</param>
        public static string GetSizeString(long BytesGotten)
        {
            if (BytesGotten < 1024)
            {
                return BytesGotten + " Bytes";
            }

            // Integer division drops the remainder, so 1536 bytes shows as "1 Kb", and megabytes
            // are worked out from that already truncated kilobyte count.
            long kBbytes = BytesGotten / 1024;

            if (kBbytes < 1024)
            {
                return kBbytes + " Kb";
            }

            // 5,000,000 bytes gives 4882 kB, then 4882 / 1024 = 4.7675..., shown as "4.76 Mb".
            double Mbytes = kBbytes / 1024d;

            if (Mbytes < 1024)
            {
                return string.Format("{0} Mb", GetDoubleString(Mbytes));
            }

            Mbytes = Mbytes / 1024;

            return string.Format("{0} Gb", GetDoubleString(Mbytes));
        }

        public static string ConvertToSpeedString(long BytesPrSec)
        {
            // Bytes use a 1000 limit but kilobytes divide by 1024, so 1000 to 1023 bytes per
            // second show as "0 Kb`s".
            if (BytesPrSec < 1000)
            {
                return BytesPrSec + " Bytes";
            }
            
            BytesPrSec /= 1024;

            if (BytesPrSec < 1000)
            {
                return BytesPrSec + " Kb`s";
            }
            
            // Megabytes divide by 1000, not 1024: 2,000,000 bytes is 1953 kB, giving 1.953 and
            // "1.95 Mb`s".
            double MegaByte = (double)BytesPrSec / 1000;
            
            string strMegaByte = MegaByte.ToString();
            // The separator may be a comma or a point depending on culture; with neither, koma
            // stays -1 and the check below returns the whole text, so 1,024,000 bytes gives "1
            // Mb`s".
            int koma = strMegaByte.IndexOf(',');
           
            if (koma == -1)
            {
                koma = strMegaByte.IndexOf('.');
            }
            
            if (koma == -1 || koma + 2 >= strMegaByte.Length)
            {
                return strMegaByte + " Mb`s";
            }
            else
            {
                // Keeps the separator and two decimals, cutting rather than rounding.
                return strMegaByte.Substring(0, koma+3) + " Mb`s";
            }
        }
        
        
        public static string GetTimeSpanString(TimeSpan tSpan)
        {
            string Result = "";

            // Days appear only when non-zero, as a "Days: 2 " prefix before the clock part.
            if (tSpan.Days != 0)
            {
                Result = "Days: " + tSpan.Days + " ";
            }

            // When both minutes and seconds are above 10 no padding is needed, so the parts are
            // joined as they are.
            if (tSpan.Seconds > 10 && tSpan.Minutes > 10)
            {
                Result = Result + tSpan.Hours + ":" + tSpan.Minutes + ":" + tSpan.Seconds;
                return Result;
            }

            // Hours are never padded while minutes and seconds get a leading zero below 10, so 1
            // hour 5 minutes 3 seconds gives "1:05:03".
            Result += tSpan.Hours + ":";

            if (tSpan.Minutes >= 10)
            {
                Result += tSpan.Minutes;
            }
            else
            {
                Result += "0" + tSpan.Minutes;
            }

            if (tSpan.Seconds >= 10)
            {
                Result += ":" + tSpan.Seconds;
            }
            else
            {
                Result += ":0" + tSpan.Seconds;
            }

            return Result;
        }

        /// <summary>
        /// Converts a double value to a string, and cuts of the comma at a max small decimal place
        /// </summary>
        /// <param name="Value">Double value</param>
        /// <returns>The string representation</returns>
        static string GetDoubleString(double Value)
        {
            // Value.ToString uses the current culture, so the separator is looked for as a point
            // and else as a comma, and a comma is turned into a point; "130,4150390625" becomes
            // "130.41".
            string strValue = Value.ToString();
            int koma = strValue.IndexOf('.');

            if (koma == -1)
            {
                koma = strValue.IndexOf(',');
                strValue = strValue.Replace(",", ".");
            }

            // No separator, as for whole numbers or exponent forms like "1E-05", returns the text
            // unchanged.
            if (koma == -1)
            {
                return strValue;
            }

            // Two or fewer decimals are kept as they are; otherwise the text is cut after two
            // decimals, without rounding.
            if (koma + 3 >= strValue.Length)
            {
                return strValue;
            }

            koma += 3;

            return strValue.Substring(0, koma);
        }

        #endregion

        #region Win32 Functions

        /// <summary>
        /// Opens a web page
        /// </summary>
        /// <param name="SiteLink">the link to a giving web page that should be open</param>
        public static void StartWebPage(string SiteLink)
        {
            try
            {
                // With a link, Process.Start hands it to the shell, which opens the default
                // handler; any exception leads to a message box that shows the link so the user
                // can open it by hand.
                Process.Start(SiteLink);
            }
            catch
            {
                string MsgBoxHeader = "Failed to open web page";
                string MsgboxText = "Failed to open the web page, this may be because you dont have a default browser installed.\r\n\r\nIf you want you can manually open the url: "+SiteLink;
                
                MessageBox.Show(MsgboxText, MsgBoxHeader);
            }
        }

        /// <summary>
        /// Deleted a file, notifies any problems
        /// </summary>
        /// <param name="FileName">the file</param>
        /// <returns>false if not able to delete the giving file</returns>
        public static bool DeleteFile(string FileName)
        {
            bool Result;

            try
            {
                // Returns true only when the file existed and File.Delete did not throw; a missing
                // file is reported in a message box and gives false.
                if (File.Exists(FileName))
                {
                    File.Delete(FileName);
                    Result = true;
                }
                else
                {
                    string MsgBoxHeader = "File does not exist";
                    string MsgboxText = "Failed to delete the file because its not there.";

                    MessageBox.Show(MsgboxText, MsgBoxHeader);
                    Result = false;
                }
            }
            catch (UnauthorizedAccessException e)
            {
                // The specific handlers must stay ahead of the general Exception handler, which
                // catches everything they do not.
                string MsgBoxHeader = "Unauthorized Access";
                string MsgboxText = "You do not have required permission for this operation\r\n Error message:" + e.Message;

                MessageBox.Show(MsgboxText, MsgBoxHeader);
                Result = false;
            }
            catch (IOException e)
            {
                string MsgBoxHeader = "File in use";
                string MsgboxText = "The file is in use, please close all programs that could be accessing the file and try again\r\n Error message:" + e.Message;

                MessageBox.Show(MsgboxText, MsgBoxHeader);
                Result = false;
            }
            catch(Exception e)
            {
                string MsgBoxHeader = "unknown problem";
                string MsgboxText = "A unknown problem happened while trying to delete the file\r\n Error message:" + e.Message;

                MessageBox.Show(MsgboxText, MsgBoxHeader);
                Result = false;
            }

            return Result;
        }
        #endregion



        #region private helpfunctions

        static bool IsDigitOnly(string Text)
        {
            // An empty string has no characters to test and counts as digits only.
            for (int i = 0; i < Text.Length; i++)
            {
                if (!char.IsDigit(Text[i]))
                {
                    return false;
                }
            }

            return true;
        }

        #endregion
    }

    /// <summary>
    /// String handling class
    /// </summary>
    public static class UtilsString
    {
        /// <summary>
        /// Takes a string, and tries to return a int from it,
        /// if the string has other chars, the default
        /// </summary>
        public static int GetIntFromString(string Value, int DefaultValue)
        {
            if (Value == null || Value.Length == 0)
            {
                return DefaultValue;
            }
            
            
            // Any character that is not a digit, including a minus sign, plus sign or space, gives
            // DefaultValue, so negative numbers are never parsed.
            for (int i = 0; i < Value.Length; i++)
            {
                if (!Char.IsDigit(Value[i]))
                {
                    return DefaultValue;
                }
            }
            
            // A digit string past int.MaxValue, such as "3000000000", still reaches int.Parse,
            // which throws OverflowException.
            return int.Parse(Value);
        }
        
        /// <summary>
        /// Takes a string, and tries to return a long from it,
        /// if the string has other chars, the default
        /// </summary>
        public static long GetLongFromString(string Value, int DefaultValue)
        {
            // DefaultValue is an int and is widened to long on return; digits-only text past
            // long.MaxValue makes long.Parse throw OverflowException.
            if (Value == null || Value.Length == 0)
            {
                return DefaultValue;
            }
            
            
            for (int i = 0; i < Value.Length; i++)
            {
                if (!Char.IsDigit(Value[i]))
                {
                    return DefaultValue;
                }
            }

            return long.Parse(Value);
        }

        /// <summary>
        /// Converts a string to a Float value, if there is a problem with the stirng, the returned value is the default one
        /// </summary>
        /// <param name="Value">The string</param>
        /// <param name="DefaultValue">the default value, returns if hte string failed to parse</param>
        /// <returns>the float value or the default one if the string cant be parsed</returns>
        public static float GetFloatFromString(string Value, float DefaultValue)
        {
            if (Value == null || Value.Length == 0)
            {
                return DefaultValue;
            }
            
            try
            {
                // float.Parse follows the current culture, so whether "1.5" or "1,5" parses
                // depends on it; any parse exception gives DefaultValue.
                return float.Parse(Value);
            }catch
            {
                return DefaultValue;
            }
        }

        /// <summary>
        /// takes a string and turns it into a boolean value, the defaul value is retuned if there isnt a valid boolean string
        /// </summary>
        /// <param name="Value">the string</param>
        /// <param name="DefaultValue">the default value</param>
        /// <returns>bool</returns>
        public static bool GetBoolFromString(string Value, bool DefaultValue)
        {
            if (Value == null || Value.Length == 0)
            {
                return DefaultValue;
            }

            // String.Equals is an ordinal, case-sensitive compare against "True" and "False", so
            // "true" or "TRUE" returns DefaultValue.
            if (Value.Equals(bool.TrueString))
            {
                return true;
            }
            else if (Value.Equals(bool.FalseString))
            {
                return false;
            }

            return DefaultValue;
        }
    }



}
