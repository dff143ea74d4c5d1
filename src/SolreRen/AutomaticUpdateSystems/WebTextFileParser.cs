/*
 * Turns a text file into name/value pairs: it splits the text into lines, splits each line at its
 * first separator into a trimmed name and value, and stores them in parallel arrays indexed by
 * line. GetItemString returns the value from the first line whose name matches exactly.
 */
using System;

namespace SolreRen.AutomaticUpdateSystems
{
    /// <summary>
    /// This class will be used to parse a simple item seperated by text web file
    /// </summary>
    class WebTextFileParser : IDisposable
    {
        /// <summary>
        /// builds us our internal array strucktures with content
        /// </summary>
        /// <param name="RawContent">The content we are to parse</param>
        /// <param name="Seperator">the char seperator</param>
        public WebTextFileParser(string RawContent, char Seperator)
        {
            // Carriage returns are removed first so that CRLF and LF files split into the same
            // lines.
            string[] Lines = RawContent.Replace("\r", "").Split('\n');
            gItemName = new string[Lines.Length];
            gItemText = new string[Lines.Length];

            int Seppos = 0;
            for (int i = 0; i < Lines.Length; i++)
            {
                Seppos = Lines[i].IndexOf(Seperator);
                // A line without the separator leaves null at its index, and a null name never
                // equals a non-null lookup name.
                if (Seppos != -1)
                {
                    gItemName[i] = Lines[i].Substring(0, Seppos).Trim();
                    // Only the first separator splits the line, so a value such as a URL keeps its
                    // own later colons.
                    gItemText[i] = Lines[i].Substring(Seppos + 1).Trim();
                }

            }
        }

        public string GetItemString(string ItemName)
        {
            for (int i = 0; i < gItemName.Length; i++)
            {
                if (gItemName[i] == ItemName)
                    return gItemText[i];
            }

            return null;
        }

        /// <summary>
        /// Counts every line, including lines that had no separator.
        /// </summary>
        public int GetItemCount()
        {
            return gItemText.Length;
        }


        private string[] gItemName;
        private string[] gItemText;

        public void Dispose()
        {
            gItemName = null;
            gItemText = null;
        }
    }
}
