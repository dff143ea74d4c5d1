using System;
using System.Collections.Generic;
using System.Text; //Trenger for StringBuilder og Encoding.

namespace AppErrorReport
{
    public class SimpleXML: IDisposable
    {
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

        public int Count //Hvor mange linjer den har selv.
        {
            get { return gContentList.Count; }
        }

        public bool AllowNullReturn 
        {
            get { return gAllowNullReturn; }
            set 
            {
                gAllowNullReturn = value;
                if (gAllowNullReturn == true)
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
            gContentList.Clear();
            gContentList.TrimExcess();
            gContentList = null;
        }

        public void FromString(string RawContent) //Legger datane fra strengen til som nye linjer.
        {
            if (gSplitterChar == '\n') //Fjern '\r' dersom det blir lest inn '\r\n'
            {
                RawContent = RawContent.Replace("\r", "");
            }
            string[] Content = RawContent.Split(gSplitterChar);

            for (int LineIndex = 0; LineIndex < Content.Length; LineIndex++)
            {
                if(Content[LineIndex].Length > 5) //"=""""
                {
                    int LineNumber = AddLine(); //5 er minste lengde for å være gyldig.
                    int StartPos = 0;
            
                    while (true)
                    {
                        int TestPos = Content[LineIndex].IndexOf('=',StartPos);
                        if (TestPos == -1) { break; }

                        string Name = Content[LineIndex].Substring(StartPos, TestPos - StartPos);
                        TestPos = Content[LineIndex].IndexOf('"',TestPos);
                        if (TestPos == -1) { break; }

                        TestPos += 1;
                        int TestPos2 = Content[LineIndex].IndexOf('"',TestPos);
                        if (TestPos2 == -1) { break; }

                        string Text = Content[LineIndex].Substring(TestPos, (TestPos2 - TestPos));
                        StartPos = TestPos2 + 1;

                        SetItemString(LineNumber, Name, Text);
                    }
                }
            }
        }

        public override string ToString()
        {
            StringBuilder SB = new StringBuilder();

            foreach (stSXMLLine Line in gContentList)
            {
                for (int ItemIndex = 0; ItemIndex < Line.Items.Count; ItemIndex++)
                {
                    SB.Append(Line.Items[ItemIndex].Name + "=\"" + Line.Items[ItemIndex].Text + "\"");
                }
                SB.Append("\r\n");
            }

            return SB.ToString();
        }

        public string GetItemString(int LineNumber, string ItemName) //Har bruk for å gjøre søk litt enklere og raskere
        {
            if (LineNumber >= gContentList.Count) { return gReturnFailedString; } //Ugyldig index nr, returner null streng.

            int ItemNameHash = ItemName.GetHashCode();

            for (int ItemIndex = 0; ItemIndex <gContentList[LineNumber].Items.Count; ItemIndex++)
            {
                if(   gContentList[LineNumber].Items[ItemIndex].NameHash == ItemNameHash &&
                      gContentList[LineNumber].Items[ItemIndex].Name == ItemName)
                {
                    // This to make the new line be store in an unaccepted char to splith things at, and the get functions knows what hell they will do.
                    return gContentList[LineNumber].Items[ItemIndex].Text.Replace(gFakeNewLineChar, '\n').Replace(gFakeQuoteChar, '"');
                }
            }
            return gReturnFailedString; //Item ble ikke funnet.
        }

        public void SetItemString(int LineNumber, string ItemName, string ItemText)
        {
            if (LineNumber >= gContentList.Count) { return; } //Hvis ugyldig Line number, skal den ikke skrive det.

            ItemText = ItemText.Replace('\r', ' '); //Fjerner '\r'
            ItemText = ItemText.Replace('\n', gFakeNewLineChar); //Fjerner '\n', problemer med strenger som har flere linjer.
            ItemText = ItemText.Replace('"', gFakeQuoteChar); //A '"' would end the item's text when the line is read back.

            int ItemNameHash = ItemName.GetHashCode();

            for (int ItemIndex = 0; ItemIndex < gContentList[LineNumber].Items.Count; ItemIndex++)
            {
                if (gContentList[LineNumber].Items[ItemIndex].NameHash == ItemNameHash &&
                    gContentList[LineNumber].Items[ItemIndex].Name == ItemName)
                {
                    stSXMLItem NewItem = gContentList[LineNumber].Items[ItemIndex];
                    NewItem.Text = ItemText;
                    gContentList[LineNumber].Items[ItemIndex] = NewItem;
                    return;
                }
            }
            stSXMLItem TempItem = new stSXMLItem();
            TempItem.Name = ItemName.Trim();
            TempItem.Text = ItemText;
            TempItem.NameHash = TempItem.Name.GetHashCode();
            gContentList[LineNumber].Items.Add(TempItem);
        }

        public int AddLine()
        {
            stSXMLLine NewLine = new stSXMLLine();
            NewLine.Items = new List<stSXMLItem>();
            gContentList.Add(NewLine);
            return gContentList.Count - 1; //Returner linje nr hvor den blir skrevet.
        }

        char gSplitterChar; //Hvilken tegn det er som skal brukes til å splitte tags, '\n' er default
        char gFakeNewLineChar; //Erstatter for '\n', de som kommer inn i content vil bli erstattet med denne les.
        char gFakeQuoteChar; //Stands for '"' in the content, as gFakeNewLineChar does for '\n'.
        string gReturnFailedString;
        bool gAllowNullReturn;
        List<stSXMLLine> gContentList;

        private void RemoveItem(int LineNumber, string ItemName) //Har bruk for å gjøre søk litt enklere og raskere
        {
            int ItemNameHash = ItemName.GetHashCode();

            for (int LoopCounter = 0; LoopCounter < gContentList[LineNumber].Items.Count; LoopCounter++)
            {
                if (gContentList[LineNumber].Items[LoopCounter].NameHash == ItemNameHash &&
                      gContentList[LineNumber].Items[LoopCounter].Name == ItemName)
                {
                    gContentList[LineNumber].Items.RemoveAt(LoopCounter);
                    return;
                }
            }
        }

        struct stSXMLLine
        {
            public List<stSXMLItem> Items;
        }
        struct stSXMLItem
        {
            public string Name;
            public int NameHash;
            public string Text;
        }
    }
}
