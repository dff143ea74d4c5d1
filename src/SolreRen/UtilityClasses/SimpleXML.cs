/*
 * Keeps a table of lines, each an ordered list of name/text pairs, and turns it to and from a text
 * form where each line reads as name="text" pairs. FromString splits the input on SplitterChar and
 * passes every pair it finds to SetItemString, which encodes newlines and quotes into two
 * substitute characters. ToString writes the stored, still encoded text back out, and
 * GetItemString decodes it on the way out. Lines are addressed by the index AddLine returns, and a
 * failed lookup gives "" or, with AllowNullReturn, null.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace SolreRen.UtilityClasses
{
    public class SimpleXML : IDisposable
    {
        private struct stSXMLLine
        {
            public List<stSXMLItem> Items;
        }

        private struct stSXMLItem
        {
            public String Name;
            /// <summary>
            /// Hash of Name, kept so that lookups can skip most items with an int compare before
            /// comparing strings.
            /// </summary>
            public int NameHash;
            public String Text;
        }

        private List<stSXMLLine> gContentList;
        private String gReturnFailedString;
        private char gSplitterChar;
        private char gFakeNewLineChar;
        private char gFakeQuoteChar; // stands for '"' in the content, as gFakeNewLineChar does for '\n'
        private bool gAllowNullReturn;

        public SimpleXML()
        {
            gSplitterChar = '\n';
            gFakeNewLineChar = '\f';
            gFakeQuoteChar = '\v';
            gReturnFailedString = "";
            gAllowNullReturn = false;
            gContentList = new List<stSXMLLine>();
        }

        public char SplitterChar
        {
            get
            {
                return gSplitterChar;
            }
        }

        public int Count
        {
            get
            {
                return gContentList.Count;
            }
        }

        public bool AllowNullReturn
        {
            get
            {
                return gAllowNullReturn;
            }
            set
            {
                gAllowNullReturn = value;

                if (gAllowNullReturn)
                {
                    gReturnFailedString = null;
                }
                else
                {
                    gReturnFailedString = "";
                }
            }
        }

        public void Dispose()
        {
            // After this the list is null, so any later call that touches it throws
            // NullReferenceException.
            gContentList.Clear();
            gContentList.TrimExcess();
            gContentList = null;
        }

        public void FromString(String RawContent)
        {
            String[] Lines;
            int ItemCount;
            int FindPos;
            int FindPos2;
            int LineNumber;
            String ItemName;
            String ItemText;

            // ToString ends lines with "\r\n", so dropping '\r' lets the text split cleanly on
            // '\n'.
            if (gSplitterChar == '\n')
            {
                RawContent = RawContent.Replace("\r", "");
            }

            Lines = RawContent.Split(gSplitterChar);

            ItemCount = 0;
            for (int i = 0; i < Lines.Length; i++)
            {
                // Shorter lines, blank ones included, add no line at all, so line numbers after
                // reading count only the kept lines and can differ from their positions in
                // RawContent.
                if (Lines[i].Length >= 5) // a="b" is the shortest item
                {
                    LineNumber = AddLine();

                    ItemCount = 0;
                    #region Read Attributes

                    // ItemCount is the read position. For a="x" bb="y", the first pass takes name
                    // "a" and text "x" and moves to 5. The second takes name " bb", which
                    // SetItemString trims, and text "y". The third finds no '=' and stops. A pair
                    // missing either quote ends the line.
                    while (true)
                    {
                        FindPos = Lines[i].IndexOf('=', ItemCount);
                        if (FindPos == -1)
                        {
                            break;
                        }

                        ItemName = Lines[i].Substring(ItemCount, FindPos - ItemCount);
                        FindPos = Lines[i].IndexOf('"', FindPos);

                        if(FindPos == -1)
                        {
                            break;
                        }

                        FindPos++;
                        FindPos2 = Lines[i].IndexOf('"', FindPos);
                        if(FindPos2 == -1)
                        {
                            break;
                        }
                        ItemText = Lines[i].Substring(FindPos, FindPos2 - FindPos);
                        ItemCount = FindPos2 + 1;

                        SetItemString(LineNumber, ItemName, ItemText);
                    }

                    #endregion
                }
            }
        }

        public override String ToString()
        {
            StringBuilder ReturnString;

            ReturnString = new StringBuilder();

            foreach (stSXMLLine Line in gContentList)
            {
                for (int i = 0; i < Line.Items.Count; i++)
                {
                    // Pairs are written back to back with no separator, and FromString still finds
                    // each name by reading from just after the previous closing quote up to the
                    // next '='. A line with no items becomes an empty line, which FromString
                    // skips.
                    ReturnString.Append(Line.Items[i].Name + "=\"" + Line.Items[i].Text + "\"");
                } 

                ReturnString.Append("\r\n");
            }
            return ReturnString.ToString();
        }

        public String GetItemString(int LineNumber, String ItemName)
        {
            int ItemHash;

            if (LineNumber >= (gContentList.Count))
            {
                return gReturnFailedString;
            }

            ItemHash = ItemName.GetHashCode();

            // Equal names always have equal hashes, so the hash test only prunes and the string
            // compare decides, since two names can share a hash. The first matching item wins.
            for (int i = 0; i < gContentList[LineNumber].Items.Count; i++)
            {
                if (gContentList[LineNumber].Items[i].NameHash == ItemHash)
                {
                    if (gContentList[LineNumber].Items[i].Name == ItemName)
                    {
                        return gContentList[LineNumber].Items[i].Text.Replace(gFakeNewLineChar, '\n').Replace(gFakeQuoteChar, '"');
                    }
                }
            }

            return gReturnFailedString;
        }

        public void SetItemString(int LineNumber, String ItemName, String ItemText)
        {
            String TempString;
            int iItemHash;

            // Lines are never created here, so the line must already come from AddLine or
            // FromString. For any higher index the call does nothing.
            if (LineNumber >= (gContentList.Count))
            {
                return;
            }

            // A raw newline would break the one-row-per-line text form, so '\r' becomes a space,
            // and '\n' and '"' become the substitute characters that GetItemString turns back.
            TempString = ItemText.Replace('\r', ' ');
            TempString = TempString.Replace('\n', gFakeNewLineChar);
            // A '"' would end the item's text when the line is read back
            TempString = TempString.Replace('"', gFakeQuoteChar);

            // Stored trimmed, so looked for trimmed
            ItemName = ItemName.Trim();
            iItemHash = ItemName.GetHashCode();

            // An existing name keeps its place and only gets new text, so setting through this
            // method never puts the same name on a line twice.
            for (int i = 0; i < gContentList[LineNumber].Items.Count; i++)
            {
                if (gContentList[LineNumber].Items[i].NameHash == iItemHash)
                {
                    if (gContentList[LineNumber].Items[i].Name == ItemName)
                    {
                        // A List indexer returns a copy of a struct, so the item is copied,
                        // changed and stored back. Assigning Text on the indexed item directly
                        // would not compile.
                        stSXMLItem Temp;
                        Temp = gContentList[LineNumber].Items[i];
                        Temp.Text = TempString;
                        gContentList[LineNumber].Items[i] = Temp;
                        return;
                    }
                }
            }
            stSXMLItem xNew;
            
            xNew = new stSXMLItem();
            xNew.Name = ItemName.Trim();
            xNew.Text = TempString;
            xNew.NameHash = xNew.Name.GetHashCode();

            gContentList[LineNumber].Items.Add(xNew);
        }

        public int AddLine()
        {
            stSXMLLine xNew;

            xNew = new stSXMLLine();
            xNew.Items = new List<stSXMLItem>();

            gContentList.Add(xNew);

            return gContentList.Count - 1;
        }

        private void RemoveItem(int LineNumber, String ItemName)
        {
            int ItemHash;

            ItemHash = ItemName.GetHashCode();

            for (int i = 0; i < gContentList[LineNumber].Items.Count; i++)
            {
                if (gContentList[LineNumber].Items[i].NameHash == ItemHash)
                {
                    if (gContentList[LineNumber].Items[i].Name == ItemName)
                    {
                        gContentList[LineNumber].Items.RemoveAt(i);
                        break;
                    }
                }
            }
        }
    }
}
