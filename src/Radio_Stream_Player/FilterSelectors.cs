using System;
using System.Collections.Generic;
using System.Windows.Forms;


using RSP_Shared;
using RSP_Shared.Lists;

using SolreRen.UtilityClasses;

namespace Radio_Stream_Player
{
    public partial class FilterSelectors : Form
    {

        public FilterSelectors()
        {
            InitializeComponent();
            TransForm();
            BuildTagList();
		}

        private void TransForm()
        {
            Text = MainWindow.TranSystem.GetTranslation("SelectFilterTags");
            llReadAboutTags.Text = MainWindow.TranSystem.GetTranslation("ReadAboutTags");
            llReadAboutFilterTags.Text = MainWindow.TranSystem.GetTranslation("LearnAboutFilters");

        }

        private void BuildTagList()
        {
            lbContentTags.SuspendLayout();
            lbContentTags.Items.Clear();

            lbLangTags.SuspendLayout();
            lbLangTags.Items.Clear();


            for (int i = 0; i < LocalDB.TagList.Count; i++)
            {
                if (LocalDB.TagList.GetItem(i).TagType == TagsList.eTagType.Content)
                    lbContentTags.Items.Add(LocalDB.TagList.GetItem(i).TagName);

                if (LocalDB.TagList.GetItem(i).TagType == TagsList.eTagType.Language)
                    lbLangTags.Items.Add(LocalDB.TagList.GetItem(i).TagName);

            }

            lbContentTags.ResumeLayout();
            lbLangTags.ResumeLayout();


        }

        public void SetSelectedTags(List<Int16> Tags)
        {
            for (int i = 0; i < Tags.Count; i++)
            {
                if (LocalDB.TagList.GetItem(Tags[i]).TagType == TagsList.eTagType.Content)
                {
                    string bleh1 = LocalDB.TagList.GetItem(Tags[i]).TagName;
                    int index = lbContentTags.Items.IndexOf(bleh1);
                    lbContentTags.SetSelected(index, true);
                }
            }

            for (int i = 0; i < Tags.Count; i++)
            {
                if (LocalDB.TagList.GetItem(Tags[i]).TagType == TagsList.eTagType.Language)
                {
                    string bleh1 = LocalDB.TagList.GetItem(Tags[i]).TagName;
                    int index = lbLangTags.Items.IndexOf(bleh1);
                    lbLangTags.SetSelected(index, true);                    
                }
            }

            
        }

        public List<Int16> GetSelectedContentTags()
        {
            List<Int16> a = new List<Int16>();

            if (lbContentTags.Items.Count == 0)
                return a;
            
            for (int i = 0; i < lbContentTags.SelectedItems.Count; i++)
            {
                string bleh1 =  (string)lbContentTags.SelectedItems[i];
                Int16 bleh2 = LocalDB.TagList.GetItemIndex(bleh1);
                a.Add(bleh2);
            }
  
           return a;
        }

        public List<Int16> GetSelectedLanguageTags()
        {
            List<Int16> a = new List<Int16>();

            if (lbLangTags.SelectedItems.Count == 0)
                return a;

         

            for (int i = 0; i < lbLangTags.SelectedItems.Count; i++)
            {
                string bleh1 = (string)lbLangTags.SelectedItems[i];
                Int16 bleh2 = LocalDB.TagList.GetItemIndex(bleh1);
                a.Add(bleh2);
            }

            return a;
        }

        private void llReadAboutTags_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            UtilFunctions.StartWebPage("http://www.solreren.com/RadioStreamPlayer/Documentation/Tags");
        }

        private void llReadAboutFilterTags_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            UtilFunctions.StartWebPage("http://www.solreren.com/RadioStreamPlayer/Documentation/Filters");
        }
    }
}
