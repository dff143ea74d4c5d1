/*
 * Saves crash reports as encrypted text files and reads them back as stErrorReport values. Saving
 * validates a report, writes it as one SimpleXML line, encrypts it with a newly generated
 * SymCryptoEngine key, and hides that key inside the output with SetEncryptionKey. Loading
 * reverses this with GetEncryptionKey, Decrypt and a parse of the document lines. The two key
 * helpers share gPWLocation and gTextOffset, so both must change together or files written before
 * the change can no longer be read.
 */
using System;
using System.Collections.Generic;
using System.IO; //Cause of stream reader and streamwriter
using DataTransfer.Cryptography;

namespace AppErrorReport
{
    public static class AppErrorReportFile
    {
        /// <summary>
        /// Reads the whole file, splits off the embedded key, then decrypts and parses the rest.
        /// Any exception on the way, such as a missing file, a short prefix or a non-numeric
        /// InnerExecptionCount, deletes the file and returns an empty array, so a missing file and
        /// a broken one look the same to the caller.
        /// </summary>
        public static stErrorReport[] LoadFile(string FilePath)
        {
            try
            { 
                string RET_Encrypedtext;
                using (StreamReader SR = new StreamReader(FilePath))
                {
                    RET_Encrypedtext = SR.ReadToEnd();
                }
                // Through ref, GetEncryptionKey leaves only the ciphertext in RET_Encrypedtext,
                // which is what Decrypt expects.
                string Encry_key = GetEncryptionKey(ref RET_Encrypedtext);

                SymCryptoEngine SymEngine = new SymCryptoEngine();
                SymEngine.EncryptionKeys = Encry_key;
                string RET_Decryptedtext = SymEngine.Decrypt(RET_Encrypedtext);

                return GetErrorReportsFromSimpleXMLString(RET_Decryptedtext);
            }
            catch
            {
                try
                {
                    File.Delete(FilePath); //If the file seems broken, delete it.
                }
                catch { }

                return new stErrorReport[0]; //Return a empty array
            }
  
        }
        /// <summary>
        /// Overwrites any file at FilePath with one report. A report that fails IsValidErrorReport
        /// is dropped with no signal, and a failure while encrypting or writing deletes the file.
        /// </summary>
        public static void SaveFile(string FilePath, stErrorReport ErrorReport)
        {
            if (IsValidErrorReport(ErrorReport) == false)
            {
                return;
            }
            string SXMLString = GetSXMLString(ErrorReport);

            try
            {
                SymCryptoEngine SymEngine = new SymCryptoEngine();
                // Each save gets a new key, and the key travels inside the file, so nothing else
                // has to be stored to read it back.
                SymEngine.GenerateKeys();
                string Encry_key = SymEngine.EncryptionKeys;
                SXMLString = SymEngine.Encrypt(SXMLString);
                string EncryptedText = SetEncryptionKey(ref SXMLString, ref Encry_key);

                using (StreamWriter SW = new StreamWriter(FilePath))
                {
                    SW.Write(EncryptedText);
                }
            }
            catch
            {
                try
                {
                    File.Delete(FilePath); //If the file seems broken, delete it.
                }
                catch { }
            }
        }
        /// <summary>
        /// Same scheme as SaveFile without the file; DecryptString reverses it, and engine
        /// exceptions reach the caller.
        /// </summary>
        public static string EncryptString(string RawText)
        {
            SymCryptoEngine SymEngine = new SymCryptoEngine();
            SymEngine.GenerateKeys();
            string Encry_key = SymEngine.EncryptionKeys;
            RawText = SymEngine.Encrypt(RawText);
            string EncryptedText = SetEncryptionKey(ref RawText, ref Encry_key);

            return EncryptedText;

        }
        /// <summary>
        /// The input must be at least gPWLocation + 1 characters long, or GetEncryptionKey throws
        /// when it reads the length character.
        /// </summary>
        public static string DecryptString(string RawText)
        {

            string Encry_key = GetEncryptionKey(ref RawText);

            SymCryptoEngine SymEngine = new SymCryptoEngine();
            SymEngine.EncryptionKeys = Encry_key;
            string Text = SymEngine.Decrypt(RawText);

            return Text;
        }
        /// <summary>
        /// Turns each line of a loaded document into a report and keeps only the valid ones. Unlike
        /// the string parser, it does not read the InnerExecption entries.
        /// </summary>
        public static stErrorReport[] GetErrorReportsFromSXML(ref SimpleXML Doc)
        {
            stErrorReport NewErrorReport = new stErrorReport();
            List<stErrorReport> ReturnValues = new List<stErrorReport>();
            for (int Index = 0; Index < Doc.Count; Index++)
            {
                NewErrorReport = new stErrorReport();
                NewErrorReport.ApplicationName = Doc.GetItemString(Index, "ApplicationName");
                NewErrorReport.ApplicationVersion = Doc.GetItemString(Index, "ApplicationVersion");
                NewErrorReport.DateOfError = Doc.GetItemString(Index, "DateOfError");
                NewErrorReport.CultureOfMachine = Doc.GetItemString(Index, "CultureOfMachine");
                NewErrorReport.Execption = Doc.GetItemString(Index, "Execption");
                NewErrorReport.ExtraInformation = Doc.GetItemString(Index, "ExtraInformation");

                if (IsValidErrorReport(NewErrorReport))
                {
                    ReturnValues.Add(NewErrorReport);
                }
            }

            return ReturnValues.ToArray();
        }
        /// <summary>
        /// Parses without validation, so the array always has Doc.Count entries. An item that a
        /// line lacks comes back as the empty string, the default lookup result of a new SimpleXML.
        /// </summary>
        static stErrorReport[] GetErrorReportsFromSimpleXMLString(string RawStr)
        {
            SimpleXML Doc = new SimpleXML();
            Doc.FromString(RawStr);
            stErrorReport[] ReturnValues = new stErrorReport[Doc.Count];
            for (int Index = 0; Index < Doc.Count; Index++)
            {
                ReturnValues[Index].ApplicationName = Doc.GetItemString(Index, "ApplicationName");
                ReturnValues[Index].ApplicationVersion = Doc.GetItemString(Index, "ApplicationVersion");
                ReturnValues[Index].DateOfError = Doc.GetItemString(Index, "DateOfError");
                ReturnValues[Index].CultureOfMachine = Doc.GetItemString(Index, "CultureOfMachine");
                ReturnValues[Index].Execption = Doc.GetItemString(Index, "Execption");
                ReturnValues[Index].ExtraInformation = Doc.GetItemString(Index, "ExtraInformation");
                // SaveFile writes this count only when there is at least one inner exception; a
                // count of 2 reads InnerExecption0 and InnerExecption1.
                string InnerExecptionCount = Doc.GetItemString(Index, "InnerExecptionCount");
                if (InnerExecptionCount != null && InnerExecptionCount.Length != 0)
                {
                    int NewInnerExecptionCount = int.Parse(InnerExecptionCount);
                    ReturnValues[Index].InnerExecption = new string[NewInnerExecptionCount];
                    for (int Index_ = 0; Index_ < NewInnerExecptionCount; Index_++)
                    {
                        ReturnValues[Index].InnerExecption[Index_] = Doc.GetItemString(Index, "InnerExecption" + Index_.ToString());
                    }
                }
            }

            return ReturnValues;
        }
        /// <summary>
        /// Builds ErrorReport_N.erf2 with N from 0 to 499999 and draws again while that name
        /// already exists. DirPath is joined with a backslash, so it should not end with one.
        /// </summary>
        internal static string GetRandomErrorReportFileName(string DirPath)
        {
            string RET_Val;
            Random RandomNumber = new Random();
            int RandomNum = RandomNumber.Next(0, 500000);

            RET_Val = DirPath + "\\ErrorReport_" + RandomNum + ".erf2";
            while (File.Exists(RET_Val) == true)
            {
                RandomNum = RandomNumber.Next(0, 500000);
                RET_Val = DirPath + "\\ErrorReport_" + RandomNum + ".erf2";
            }

            return RET_Val;
        }

        static string GetSXMLString(stErrorReport ErrorReport)
        {
            //Ny sxml file
            SimpleXML Doc = new SimpleXML();
            Doc.AddLine(); //Bruker linje 0 til alt, metoden returnerer en ny linje sånn at du kan legge inn nye.

            Doc.SetItemString(0, "ApplicationName", ErrorReport.ApplicationName);
            Doc.SetItemString(0, "ApplicationVersion", ErrorReport.ApplicationVersion);
            if (ErrorReport.DateOfError != null && ErrorReport.DateOfError.Length != 0)
            {
                Doc.SetItemString(0, "DateOfError", ErrorReport.DateOfError);
            }
            if (ErrorReport.CultureOfMachine != null && ErrorReport.CultureOfMachine.Length != 0)
            {
                Doc.SetItemString(0, "CultureOfMachine", ErrorReport.CultureOfMachine);
            }
            if (ErrorReport.Execption != null && ErrorReport.Execption.Length != 0)
            {
                Doc.SetItemString(0, "Execption", ErrorReport.Execption);
            }
            if (ErrorReport.ExtraInformation != null && ErrorReport.ExtraInformation.Length != 0)
            {
                Doc.SetItemString(0, "ExtraInformation", ErrorReport.ExtraInformation);
            }
            if (ErrorReport.InnerExecption != null && ErrorReport.InnerExecption.Length != 0)
            {
                Doc.SetItemString(0, "InnerExecptionCount", ErrorReport.InnerExecption.Length.ToString());
                for (int Index = 0; Index < ErrorReport.InnerExecption.Length; Index++)
                {
                    Doc.SetItemString(0, "InnerExecption" + Index.ToString(), ErrorReport.InnerExecption[Index]);
                }
            }

            return Doc.ToString(); //Gir tilbake det doc'en er av data som en string, klar for fil.
        }
        /// <summary>
        /// Appends the report as a new line, with the same keys as GetSXMLString. DateOfError is
        /// written without a check, so it must not be null.
        /// </summary>
        internal static void AddErrorReportToSXML(ref SimpleXML Doc, stErrorReport ErrorReport)
        {
            int LineNumber = Doc.AddLine(); //Metoden returnerer den nye linjen sånn at du kan legge inn data i den.

            Doc.SetItemString(LineNumber, "ApplicationName", ErrorReport.ApplicationName);
            Doc.SetItemString(LineNumber, "ApplicationVersion", ErrorReport.ApplicationVersion);
            Doc.SetItemString(LineNumber, "DateOfError", ErrorReport.DateOfError);
            if (ErrorReport.CultureOfMachine != null && ErrorReport.CultureOfMachine.Length != 0)
            {
                Doc.SetItemString(LineNumber, "CultureOfMachine", ErrorReport.CultureOfMachine);
            }
            if (ErrorReport.Execption != null && ErrorReport.Execption.Length != 0)
            {
                Doc.SetItemString(LineNumber, "Execption", ErrorReport.Execption);
            }
            if (ErrorReport.ExtraInformation != null && ErrorReport.ExtraInformation.Length != 0)
            {
                Doc.SetItemString(LineNumber, "ExtraInformation", ErrorReport.ExtraInformation);
            }
            if (ErrorReport.InnerExecption != null && ErrorReport.InnerExecption.Length != 0)
            {
                Doc.SetItemString(LineNumber, "InnerExecptionCount", ErrorReport.InnerExecption.Length.ToString());
                for (int Index = 0; Index < ErrorReport.InnerExecption.Length; Index++)
                {
                    Doc.SetItemString(LineNumber, "InnerExecption" + Index.ToString(), ErrorReport.InnerExecption[Index]);
                }
            }
        }
        /// <summary>
        /// Only ApplicationName, ApplicationVersion and Execption must be non-null and non-empty;
        /// the other fields may be missing.
        /// </summary>
        internal static bool IsValidErrorReport(stErrorReport ErrorReport)
        {
            if (ErrorReport.ApplicationName == null || ErrorReport.ApplicationName.Length == 0)
            {
                return false;
            }
            else if (ErrorReport.ApplicationVersion == null || ErrorReport.ApplicationVersion.Length == 0)
            {
                return false;
            }
            else if (ErrorReport.Execption == null || ErrorReport.Execption.Length == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Index in the key-plus-ciphertext string where the key length character goes.
        /// </summary>
        static int gPWLocation = 34; //34
        static int gTextOffset = 7;

        /// <summary>
        /// Joins key and ciphertext, inserts the key length as a single char at gPWLocation, then
        /// adds gTextOffset to every char. For a 44-character key, char 44 lands at index 34,
        /// between key characters 33 and 34, and every code then rises by 7. Insert throws if the
        /// joined string is shorter than gPWLocation.
        /// </summary>
        static string SetEncryptionKey(ref string EncryptedText, ref string EncryptionKey)
        {
            char PWLength = (char)EncryptionKey.Length;
            string Temp = EncryptionKey + EncryptedText;
            Temp = Temp.Insert(gPWLocation, PWLength.ToString());
            string Temp2 = "";
            for (int Overforing = 0; Overforing < Temp.Length; Overforing++)
            {
                Temp2 += (char)(Temp[Overforing] + gTextOffset);
            }

            return Temp2;
        }
        /// <summary>
        /// Subtracts gTextOffset from every char and reads the char at gPWLocation as the key
        /// length. It then removes that char and takes that many leading characters as the key.
        /// Through ref, EncryptionText is left holding only the ciphertext.
        /// </summary>
        static string GetEncryptionKey(ref string EncryptionText)
        {
            string TTemp = ""; //Temp string for å flytte over, en slags encryption for å unngå å finne det fort.
            int Overforing;

            //Trekker gTextOffset fra alle verdier for å flytte til riktig verdi
            for (Overforing = 0; Overforing < EncryptionText.Length; Overforing++)
            {
                TTemp += (char)(EncryptionText[Overforing] - gTextOffset);
            }
            EncryptionText = TTemp;

            //Henter lengden på nøkkelen som ligger på posisjon gPWLocation
            int SLength = EncryptionText[gPWLocation]; //Length på streng som følge kyptisk forbindelse

            // Removing the length char restores the joined string, so the key starts at index 0
            // whatever its length.
            EncryptionText = EncryptionText.Remove(gPWLocation, 1);

            string RET_EncrypetedPW = EncryptionText.Substring(0, SLength);
            EncryptionText = EncryptionText.Remove(0, SLength);

            return RET_EncrypetedPW;
        }
    }
}
