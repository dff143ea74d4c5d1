using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using SolreRen.UtilityClasses;

namespace RSP_Shared
{
    /// <summary>
    /// A nice translation system
    /// </summary>
    public class TranslationSystem
    {
        private List<stLanguageTranslationList> gTranslations = null;
        private Version gLanguageListVersion = null;
        private Version gMainLanguageListVersion = null;
        
        private string gLanguageName = null;
        private string gLanguageFile = null;
        private string gMainLanguage = null;
        private int gLanguageIndex = 0;
        
        private bool gFullTranslationListLoaded = false;
        private bool gErrorInList = false;
        private bool gIncompleteTranslation = false;

        /// <summary>
        /// Remove any invalid fast translations, and delete any double items from normal ones
        /// Currently not implemented
        /// </summary>
        public void DebugCleanExtra()
        {

        }

        /// <summary>
        /// Set the version of the translation list manually, as well as the main language list version that FastTranslations are checked by
        /// Currently not implemented
        /// </summary>
        public void DebugSetVersion(Version TransVersion)
        {

        }

        /// <summary>
        /// Checks the current language for errors, sets the gErrorInList variable
        /// Currently not implemented
        /// </summary>
        public void DebugCheckTranslationItems(string LanguageName)
        {

        }

        /// <summary>
        /// Save the entire translation file into a new FileName, good to call at the end of translation changes to update file
        /// Currently not Implemented
        /// </summary>
        public void DebugSaveTranslationFile(string FileName)
        {

        }

        /// <summary>
        /// Save just a single translation file into a new FileName, good to call at the end of translation changes to update file
        /// Currently not Implemented
        /// </summary>
        public void DebugSaveTranslationFile(string FileName, string Language)
        {

        }

        /// <summary>
        /// Debugger tool that if run in a loop, will list items that are in the main translation file but not the one you requested
        /// Currently not implemented
        /// </summary>
        public ArrayList DebugFindMissingItems(string LanguageName)
        {
            ArrayList TheList = new ArrayList();
            return TheList;
        }

        /// <summary>
        /// Debugger tool that if run in a loop for foreign languages, will list items that are in the foriegn translation file
        /// but not in the main file, meaning legacy items, or issues with the list editor
        /// Currently not implemented
        /// </summary>
        public ArrayList DebugFindDuplicateItems(string LanguageName)
        {
            ArrayList TheList = new ArrayList();
            return TheList;
        }


        public TranslationSystem()
        {
            this.gLanguageListVersion = new Version("0.0.0.1");
            this.gMainLanguageListVersion = new Version("0.0.0.1");
            this.gTranslations = new List<stLanguageTranslationList>();
            this.gFullTranslationListLoaded = false;
            this.gLanguageIndex = 0;
            this.gLanguageName = "English";
            this.gMainLanguage = "English";  //This variable should never change
        }

        public bool ErrorInList
        {
            get { return gErrorInList; }
            set { gErrorInList = value; }
        }

        /// <summary>
        /// The version of the .lang file that the translation table was made for
        /// </summary>
        public Version ListVersion
        {
            get { return gLanguageListVersion;}
        }

        /// <summary>
        /// True if translation is incomplete
        /// </summary>
        public bool IncompleteTranslation
        {
            get { return gIncompleteTranslation; }
        }

        /// <summary>
        /// The path to the language file, a full file translation will be made as soon as this is set
        /// </summary>
        public string TranslationFile
        {
            get { return gLanguageFile; }
            set 
            { 
                gLanguageFile = value;
                if (!gErrorInList)
                {
                    gMainLanguageListVersion = GetTranslationFileVersion(value);
                }
            }
        }

        /// <summary>
        /// Clears the FastTranslation folder, and reloads the currently setup language
        /// </summary>
        public void ClearAndReloadTranslations()
        {
            if (String.IsNullOrEmpty(gLanguageFile) || File.Exists(gLanguageFile) == false)
            {
                throw new Exception("Language file need to be set and exist");
            }

            string FastTranslationDir = GetFastTranslationPath();
            if (!Directory.Exists(FastTranslationDir))
            {
                return;
            }

            foreach (string TranslateFile in Directory.GetFiles(FastTranslationDir, "*.trans"))
            {
                File.Delete(TranslateFile);
            }

            LoadEntireTranslationFile();
            SetLanguage(gLanguageName);
        }

        /// <summary>
        /// Can be used to compare the original language with a new language file, will tell you if the new one is newer
        /// </summary>
        /// <param name="OrgFile">The original language file</param>
        /// <param name="NewFile">The new language file</param>
        /// <returns>True if its newer</returns>
        public bool IsLanguageFileNewer(string OrgFile, string NewFile)
        {
            if ((File.Exists(OrgFile) == false) && (File.Exists(NewFile) == true))
            {
                return true;
            }

            if ((File.Exists(NewFile) == false) && (File.Exists(OrgFile) == true))
            {
                return false;
            }

            Version v1 = GetTranslationFileVersion(OrgFile);
            Version v2 = GetTranslationFileVersion(NewFile);

            if (v2 > v1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Sets the Language that is to be the main focus of this translation system
        /// At least one of these need to be set before GetTranslation will return any good data
        /// </summary>
        /// <returns>True if complete</returns>
        public bool SetLanguage(string LanguageName)
        {
            if (gErrorInList == true)
            {
                return false;
            }

            bool HasBeenFound = false;
            gLanguageIndex = 0;
            gLanguageName = LanguageName;

            if (gTranslations.Count == 0)
            {
                FastLoadLanguage();
            }

            foreach (stLanguageTranslationList item in gTranslations)
            {
                if (item.LanguageName.Equals(LanguageName, StringComparison.OrdinalIgnoreCase) == true)
                {
                    HasBeenFound = true;
                    break;
                }

                gLanguageIndex++;
            }

            if (HasBeenFound == false)
            {
                if (gFullTranslationListLoaded == true)
                {
                    //Not in the list, the main language's texts stay in use
                    gLanguageIndex = GetLanguageIndex(gMainLanguage);
                    return false;
                }

                LoadEntireTranslationFile();

                gLanguageIndex = 0;
                if (gTranslations.Count == 0 || gErrorInList == true)
                {
                    return false;
                }

                foreach (stLanguageTranslationList item in gTranslations)
                {
                    if (item.LanguageName.Equals(LanguageName, StringComparison.OrdinalIgnoreCase) == true)
                    {
                        HasBeenFound = true;
                        break;
                    }

                    gLanguageIndex++;
                }

                if (HasBeenFound == false)
                {
                    gLanguageIndex = GetLanguageIndex(gMainLanguage);
                    return false;
                }
            }

            HashLanguage(LanguageName);

            if (gFullTranslationListLoaded == true)
            {
                CheckIfTranslationIsComplete(LanguageName);
            }

            return true;
        }

        /// <summary>
        /// Get a translation for the ItemName and return it
        /// </summary>
        public string GetTranslation(string ItemName)
        {
            if (gErrorInList == true)
            {
                return ItemName;
            }

            int ItemHash = ItemName.GetHashCode();

            foreach (stTranslation item in gTranslations[gLanguageIndex].Translations)
            {
                if (ItemHash == item.TranslationHash && item.TranslationName == ItemName)
                {
                    return item.TranslationText;
                }
            }

            return "No translation found for " + ItemName;
        }

        /// <summary>
        /// Has to call for a full list on the original file, try to call this as few times as posssible, more for debugging purposes
        /// </summary>
        public string[] GetLanguageList()
        {
            if (!gFullTranslationListLoaded)
            {
                LoadEntireTranslationFile();
            }

            string[] Languages = new string[gTranslations.Count];
            int i = 0;
            
            foreach (stLanguageTranslationList item in gTranslations)
            {
                Languages[i] = item.LanguageName;
                i++;
            }

            return Languages;
        }

        public string GetCurrentLanguage()
        {
            return gLanguageName;
        }

        /// <summary>
        /// Returns whoever made the translation
        /// </summary>
        /// <returns>Returns error String if LanguageName could not be found</returns>
        public string GetLanguageCredits(string LanguageName)
        {
            int i = GetLanguageIndex(LanguageName);

            if (i == -1)
            {
                return "ERROR";
            }

            return gTranslations[i].Translator;
        }

        /// <summary>
        /// Loads a specific Language, this does not check if its supported, the FastLoad and EntireTranslationLoader do that
        /// </summary>
        /// <param name="FileName">The language file to load</param>
        private void LoadTranslationFile(string FileName)
        {
            FileStream TheFile = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.Read);
            StreamReader reader = new StreamReader(TheFile, Encoding.UTF8);
            bool CurrentlyParsingLanguage = false;
            bool ListVersionFound = false;

            stLanguageTranslationList MyTranslationList = new stLanguageTranslationList();
            MyTranslationList.Translations = new List<stTranslation>();
            stTranslation MyTranslation = new stTranslation();

            string ReadString;
            while ((ReadString = reader.ReadLine()) != null)
            {
                int strLen = ReadString.Length;
                if (strLen > 4)
                {
                    if (ReadString.StartsWith("["))
                    {
                        if (ListVersionFound == false && ReadString.EndsWith("[Version]"))
                        {
                            ReadString = reader.ReadLine();

                            try
                            {
                                this.gLanguageListVersion = new Version(ReadString.Substring("ListVersion=".Length));

                                ListVersionFound = true;
                            }
                            catch
                            {
                                this.gErrorInList = true;
                            }
                            finally
                            {
                                if (gErrorInList == true)
                                {
                                    this.gLanguageListVersion = new Version("0.0.0.1");
                                    ListVersionFound = false;
                                }
                            }
                        }
                        else
                        {
                            if (CurrentlyParsingLanguage == true)
                            {
                                gTranslations.Add(MyTranslationList);
                            }

                            int The_LanguageItemEnd = ReadString.IndexOf('=');
                            if (The_LanguageItemEnd != -1)
                            {
                                MyTranslationList.LanguageName = ReadString.Substring(1, The_LanguageItemEnd - 1);
                                MyTranslationList.Translator = ReadString.Substring(The_LanguageItemEnd + 1, strLen - (The_LanguageItemEnd + 2));
                            }
                            else
                            {
                                MyTranslationList.LanguageName = ReadString.Substring(1, strLen - 2);
                                MyTranslationList.Translator = "None Listed";
                            }

                            MyTranslationList.Translations = new List<stTranslation>();

                            CurrentlyParsingLanguage = true;
                        }
                    }
                    else
                    {
                        int The_ItemEnd = ReadString.IndexOf('=');
                        if (The_ItemEnd > 0)
                        {
                            MyTranslation.TranslationName = ReadString.Substring(0, The_ItemEnd);
                            MyTranslation.TranslationText = ReadString.Substring(The_ItemEnd + 1).Replace("\\n", Environment.NewLine);
                            MyTranslationList.Translations.Add(MyTranslation);
                        }
                    }
                }
            }

            gTranslations.TrimExcess();

            if (!gErrorInList)
            {
                if (CurrentlyParsingLanguage == true)
                {
                    gTranslations.Add(MyTranslationList);
                }
            }

            try
            {
                reader.Close();
                TheFile.Close();
            }
            catch
            {
                gErrorInList = true;
            }
        }

        /// <summary>
        /// Will load the language defined by gLanguageName, hopefully a FastLoad file exists
        /// </summary>
        private void FastLoadLanguage()
        {
            if (String.IsNullOrEmpty(gLanguageFile) || String.IsNullOrEmpty(gLanguageName))
            {
                throw new Exception("Language name and language file need to be set");
            }

            if (gErrorInList == true)
            {
                return;
            }

            string FastTranslationDir = GetFastTranslationPath();

            int FileNameStart = gLanguageFile.LastIndexOf('\\');
            if (FileNameStart == -1)
            {
                FileNameStart = 0;
            }
            else
            {
                FileNameStart++;
            }
            int FileNameEnd = gLanguageFile.IndexOf('.', FileNameStart);
            string FileName = gLanguageFile.Substring(FileNameStart, FileNameEnd - FileNameStart);

            string FastTranslationFile = FastTranslationDir + "\\FastTranslation_" + FileName + "_" + gLanguageName + ".trans";

            if (!File.Exists(FastTranslationFile))
            {
                LoadEntireTranslationFile();
                MakeFastLoadTranslationFile(FastTranslationFile, gLanguageName);
                return;
            }

            gTranslations.Clear();
            LoadTranslationFile(FastTranslationFile);

            if (gMainLanguageListVersion > gLanguageListVersion || gTranslations.Count == 0 || gTranslations[0].LanguageName != gLanguageName)
            {
                LoadEntireTranslationFile();
                MakeFastLoadTranslationFile(FastTranslationFile, gLanguageName);
            }

            HashLanguage(gLanguageName);
        }

        /// <summary>
        /// This creato a new FastLoad file based on the input and the MAIN LANGUAGE
        /// </summary>
        private void MakeFastLoadTranslationFile(string FileName, string LanguageName)
        {
            if (File.Exists(FileName))
            {
                File.Delete(FileName);
            }

            string NewTranslationText = "";
            int CurrentLanguageTranslationsIndex = GetLanguageIndex(LanguageName);
            int MainTranslationIndex = GetLanguageIndex(gMainLanguage);

            if (CurrentLanguageTranslationsIndex == -1 || MainTranslationIndex == -1)
            {
                gErrorInList = true;
                return;
            }

            stLanguageTranslationList LanguageToTranslate = gTranslations[CurrentLanguageTranslationsIndex];

            if (LanguageToTranslate.Translations.Count == 0)
            {
                throw new Exception("The language your trying to make a FastTranslation from does not exist");
            }

            CheckIfTranslationIsComplete(LanguageName);
            
            NewTranslationText = NewTranslationText + "[Version]" + Environment.NewLine +
                "ListVersion=" + gMainLanguageListVersion + Environment.NewLine +
                Environment.NewLine;

            NewTranslationText = NewTranslationText + "[" + LanguageToTranslate.LanguageName + "]" + Environment.NewLine;
            foreach (stTranslation MyTranslation in LanguageToTranslate.Translations)
            {
                NewTranslationText = NewTranslationText + MyTranslation.TranslationName + "=" + MyTranslation.TranslationText.Replace(Environment.NewLine, "\\n") + Environment.NewLine;
            }



            File.WriteAllText(FileName, NewTranslationText, Encoding.UTF8);
        }

        /// <summary>
        /// Will return true if the selected language does not have all the translations in the main translation file, and will 
        /// set the gIncompleteTranslation to true. It will put in all default translation text and return false
        /// </summary>
        /// <param name="LanguageName">Language to check</param>
        private bool CheckIfTranslationIsComplete(string LanguageName)
        {
            gIncompleteTranslation = false;

            int CurrentLanguageIndex = GetLanguageIndex(LanguageName);
            int MainLanguageIndex = GetLanguageIndex(gMainLanguage);

            HashLanguage(LanguageName);

            if (CurrentLanguageIndex == MainLanguageIndex)
            {
                return true;
            }

            stLanguageTranslationList LanguageToCheck = gTranslations[CurrentLanguageIndex];
            stLanguageTranslationList MainLanguage = gTranslations[MainLanguageIndex];

            foreach (stTranslation MyMainItem in MainLanguage.Translations)
            {
                bool ItemFound = false;

                for (int x = 0; x < LanguageToCheck.Translations.Count; x++)
                {
                    stTranslation MyLanguageItem = LanguageToCheck.Translations[x];
                    if (MyLanguageItem.TranslationHash == MyMainItem.TranslationHash &&
                        MyLanguageItem.TranslationName == MyMainItem.TranslationName)
                    {
                        ItemFound = true;
                        break;
                    }
                }

                if (ItemFound == false)
                {
                    LanguageToCheck.Translations.Add(MyMainItem);
                    gIncompleteTranslation = true;
                }
            }

            return true;
        }

        /// <summary>
        /// Will get the FastLoad directory, requires a language file to be loaded first with TranslationFile
        /// </summary>
        private string GetFastTranslationPath()
        {
            int SlashSpot = gLanguageFile.LastIndexOf('\\');
            if (SlashSpot == -1)
            {
                SlashSpot = gLanguageFile.LastIndexOf('/');
            }

            string FastTranslationDir;
            if (SlashSpot == -1)
            {
                FastTranslationDir = "FastTranslations";
            }
            else
            {
                FastTranslationDir = gLanguageFile.Substring(0, SlashSpot) + "\\FastTranslations";
            }

            if (!Directory.Exists(FastTranslationDir))
            {
                Directory.CreateDirectory(FastTranslationDir);
            }
            return FastTranslationDir;
        }

        /// <summary>
        /// Gets the translation list version from the list FileName
        /// </summary>
        private Version GetTranslationFileVersion(string FileName)
        {
            string VersionString = "0.0.0.1";

            using (StreamReader reader = new StreamReader(FileName, Encoding.UTF8))
            {
                string ReadString;
                while ((ReadString = reader.ReadLine()) != null)
                {
                    if (ReadString == "[Version]")
                    {
                        ReadString = reader.ReadLine();
                        if (String.IsNullOrEmpty(ReadString))
                        {
                            break;
                        }
                        if (ReadString.Length <= "ListVersion=".Length)
                        {
                            break;
                        }

                        VersionString = ReadString.Remove(0, "ListVersion=".Length);

                        break;
                    }
                }
                reader.Close();
            }

            return UtilFunctions.GetVersionFromString(VersionString);
        }

        /// <summary>
        /// Gets the current language file and parses all items up
        /// </summary>
        private void LoadEntireTranslationFile()
        {
            if (String.IsNullOrEmpty(gLanguageFile) || File.Exists(gLanguageFile) == false)
            {
                throw new Exception("Language file need to be set and exist");
            }

            gTranslations.Clear();
            gErrorInList = false;
            gFullTranslationListLoaded = false;

            LoadTranslationFile(gLanguageFile);
            gMainLanguageListVersion = gLanguageListVersion;

            if (gErrorInList == false)
            {
                gFullTranslationListLoaded = true;
            }

            HashLanguage(gMainLanguage);
        }

        /// <summary>
        /// Will hash all the items in the named language, also sets the language as having been hashed
        /// </summary>
        /// <param name="Language">The language to hash</param>
        private void HashLanguage(string Language)
        {
            int Index = GetLanguageIndex(Language);
            if (Index == -1)
            {
                return;
            }

            stLanguageTranslationList LanguageToHash = gTranslations[Index];

            if (LanguageToHash.HasBeenHashed == false)
            {
                for (int I = 0; I < LanguageToHash.Translations.Count; I++)
                {
                    stTranslation TempTrans = LanguageToHash.Translations[I];
                    TempTrans.TranslationHash = TempTrans.TranslationName.GetHashCode();
                    LanguageToHash.Translations[I] = TempTrans;
                }

                LanguageToHash.HasBeenHashed = true;
            }
            gTranslations[Index] = LanguageToHash;
        }

        /// <summary>
        /// Return the index number of a language in the gTranslations list
        /// </summary>
        /// <param name="LanguageName">Language to find</param>
        private int GetLanguageIndex(string LanguageName)
        {
            for (int I = 0; I < gTranslations.Count; I++)
            {
                //Found in any letter case, as SetLanguage finds it
                if (gTranslations[I].LanguageName.Equals(LanguageName, StringComparison.OrdinalIgnoreCase))
                {
                    return I;
                }
            }

            return -1;
        }

        struct stLanguageTranslationList
        {
            public string LanguageName;
            public string Translator;
            public List<stTranslation> Translations;
            public bool HasBeenHashed;
        }

        struct stTranslation
        {
            public string TranslationName;
            public int TranslationHash;
            public string TranslationText;
        }


    }
}
