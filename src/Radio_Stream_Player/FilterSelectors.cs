/*
 * Shows the tags of LocalDB.TagList in two multi-select list boxes, with language tags in one and
 * content tags in the other; tags of any other type are left out. A caller can preselect tags by
 * their TagList index through SetSelectedTags, then read the choices back as indices. Both boxes
 * are sorted, so a tag's position in a box differs from its TagList index. For that reason every
 * conversion, in both directions, goes through the tag name.
 */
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

        /// <summary>
        /// Rebuilds both boxes from scratch. Each tag lands in at most one box, chosen by its
        /// TagType.
        /// </summary>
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

        /// <summary>
        /// Looks up each index in Tags in TagList and selects its name in the box that matches its
        /// type. Every name must be present in that box, because IndexOf returns -1 for a missing
        /// name and SetSelected rejects -1. Selections already made are kept, and a repeated index
        /// simply selects the same item again.
        /// </summary>
        public void SetSelectedTags(List<Int16> Tags)
        {
            for (int i = 0; i < Tags.Count; i++)
            {
                if (LocalDB.TagList.GetItem(Tags[i]).TagType == TagsList.eTagType.Content)
                {
                    string TagName = LocalDB.TagList.GetItem(Tags[i]).TagName;
                    // When two tags share a name, IndexOf finds the first matching item.
                    int index = lbContentTags.Items.IndexOf(TagName);
                    lbContentTags.SetSelected(index, true);
                }
            }

            for (int i = 0; i < Tags.Count; i++)
            {
                if (LocalDB.TagList.GetItem(Tags[i]).TagType == TagsList.eTagType.Language)
                {
                    string TagName = LocalDB.TagList.GetItem(Tags[i]).TagName;
                    int index = lbLangTags.Items.IndexOf(TagName);
                    lbLangTags.SetSelected(index, true);                    
                }
            }

            
        }

        /// <summary>
        /// Converts each selected content name back to its TagList index. The result follows the
        /// box's sorted order, not the order in which items were clicked. An empty box returns an
        /// empty list.
        /// </summary>
        public List<Int16> GetSelectedContentTags()
        {
            List<Int16> SelectedTags = new List<Int16>();

            if (lbContentTags.Items.Count == 0)
                return SelectedTags;
            
            for (int i = 0; i < lbContentTags.SelectedItems.Count; i++)
            {
                string TagName = (string)lbContentTags.SelectedItems[i];
                SelectedTags.Add(LocalDB.TagList.GetItemIndex(TagName));
            }
  
           return SelectedTags;
        }

        public List<Int16> GetSelectedLanguageTags()
        {
            List<Int16> SelectedTags = new List<Int16>();

            // With nothing selected, returns an empty list straight away; the loop below would
            // give the same result.
            if (lbLangTags.SelectedItems.Count == 0)
                return SelectedTags;

         

            for (int i = 0; i < lbLangTags.SelectedItems.Count; i++)
            {
                string TagName = (string)lbLangTags.SelectedItems[i];
                SelectedTags.Add(LocalDB.TagList.GetItemIndex(TagName));
            }

            return SelectedTags;
        }

        /// <summary>
        /// Hands the tags documentation address to UtilFunctions.StartWebPage; the filters link
        /// below works the same way.
        /// </summary>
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
