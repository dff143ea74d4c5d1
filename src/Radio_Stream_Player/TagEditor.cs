/*
 * Edits the shared LocalDB.TagList. The list box shows tag names filtered by the two view radio
 * buttons and is rebuilt after every change. Selecting a name looks it up by name, fills the edit
 * group and stores its TagList index in gSelectedIndex. Save overwrites that index with the edited
 * name and type, and Add appends a new tag only if no tag has that name.
 */
using System;
using System.Windows.Forms;
using RSP_Shared.Lists;
using SolreRen.UtilityClasses;

namespace Radio_Stream_Player
{
    public partial class TagEditor : Form
    {
        /// <summary>
        /// The TagList index of the last selected tag. Before any selection it is 0, so Save then
        /// targets the first list item.
        /// </summary>
        int gSelectedIndex;

        public TagEditor()
        {
            InitializeComponent();

            // rbLanguageTags starts checked, so the first view shows language tags only.
            BuildTagList();

            TransForm();
        }

        void TransForm()
        {
            this.Text = MainWindow.TranSystem.GetTranslation("TagEditor");
            llReadAboutTags.Text = MainWindow.TranSystem.GetTranslation("ReadAboutTags");
            bAddTag.Text = MainWindow.TranSystem.GetTranslation("AddTag");
            bSaveTag.Text = MainWindow.TranSystem.GetTranslation("Save");

            gbTag.Text = MainWindow.TranSystem.GetTranslation("SelectedTag");
            rbTagSelectedContent.Text = MainWindow.TranSystem.GetTranslation("ContentTags");
            rbTagSelectedLanguage.Text = MainWindow.TranSystem.GetTranslation("LangTags");

            rbContentTags.Text = MainWindow.TranSystem.GetTranslation("ContentTags");
            rbLanguageTags.Text = MainWindow.TranSystem.GetTranslation("LangTags");


            lWhatTagsToShow.Text = MainWindow.TranSystem.GetTranslation("WhatTagsToShow");
            
        }

        /// <summary>
        /// Rebuilds the list box from TagList, skipping tags whose type does not match the checked
        /// view button.
        /// </summary>
        private void BuildTagList()
        {
            lbTags.SuspendLayout();
            lbTags.Items.Clear();
            for (int i = 0; i < LocalDB.TagList.Count; i++)
            {
                if (rbContentTags.Checked && LocalDB.TagList.GetItem(i).TagType != TagsList.eTagType.Content)
                {
                    continue;
                }

                if (rbLanguageTags.Checked && LocalDB.TagList.GetItem(i).TagType != TagsList.eTagType.Language)
                {
                    continue;
                }

                // lbTags is Sorted, so box positions differ from TagList indexes; this is why
                // selection looks tags up by name.
                lbTags.Items.Add(LocalDB.TagList.GetItem(i).TagName);
            }
            lbTags.ResumeLayout();
        }

        private void bSaveTag_Click(object sender, EventArgs e)
        {
            TagsList.eTagType TagType;
            
            // If neither type button is checked, the tag is saved with type Unkown.
            if (rbTagSelectedContent.Checked)
            {
                TagType = TagsList.eTagType.Content;
            }
            else if (rbTagSelectedLanguage.Checked)
            {
                TagType = TagsList.eTagType.Language;
            }
            else
            {
                TagType = TagsList.eTagType.Unkown;
            }

            TagsList.stTagItem NewTag = new TagsList.stTagItem(tbTagName.Text, TagType);

            // Overwrites in place at the stored index, so the edited tag keeps its position in
            // TagList.
            LocalDB.TagList.ReplaceAt(gSelectedIndex,NewTag);

            BuildTagList();
        }

        private void bAddTag_Click(object sender, EventArgs e)
        {
            string NewTagName = tbTagName.Text;

            //check if tag already exists
            short Exists = LocalDB.TagList.GetItemIndex(NewTagName);

            if (Exists != -1)
            {
                string MessageTitle = "Tag already exists";
                string MessageContent = "The tag you tried to create already exists, and cannot be created again";
                MessageBox.Show(MessageContent, MessageTitle);
                return;
            }

            // With neither type button checked nothing is added, but the list is still rebuilt.
            if (rbTagSelectedContent.Checked)
            {
                LocalDB.TagList.AddItem(NewTagName,TagsList.eTagType.Content);
            }
            else if (rbTagSelectedLanguage.Checked)
            {
                LocalDB.TagList.AddItem(NewTagName,TagsList.eTagType.Language);
            }
            BuildTagList();
        }

        private void lbTags_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when the selection is cleared, for example by Items.Clear during
            // a rebuild.
            if (lbTags.SelectedIndex == -1)
            {
                return;
            }
            string tag = (string)lbTags.SelectedItem;
            short Index;
            TagsList.eTagType TagType;
            Index = LocalDB.TagList.GetItemIndex(tag);

            // Guards against a displayed name that is no longer in TagList.
            if (Index == -1)
            {
                return;
            }
            
            TagType = LocalDB.TagList.GetItemType(Index);
            tbTagName.Text = tag;
            if (TagType == TagsList.eTagType.Content)
            {
                rbTagSelectedContent.Checked = true;
                rbTagSelectedLanguage.Checked = false;
            }
            else if (TagType == TagsList.eTagType.Language)
            {
                rbTagSelectedContent.Checked = false;
                rbTagSelectedLanguage.Checked = true;
            }
            else
            {
                // Any other type, such as Unkown, leaves both type buttons unchecked.
                rbTagSelectedContent.Checked = false;
                rbTagSelectedLanguage.Checked = false;
            }

            gSelectedIndex = Index;
        }

        /// <summary>
        /// Switching views fires both CheckedChanged handlers, one unchecking and one checking, so
        /// the list is rebuilt twice.
        /// </summary>
        private void rbContentTags_CheckedChanged(object sender, EventArgs e)
        {
            BuildTagList();
        }

        private void rbLanguageTags_CheckedChanged(object sender, EventArgs e)
        {
            BuildTagList();
        }

        private void llReadAboutTags_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the tag documentation page through the shared utility helper.
            UtilFunctions.StartWebPage("http://www.radiostations.example/Documentation/Tags");
        }
    }
}
