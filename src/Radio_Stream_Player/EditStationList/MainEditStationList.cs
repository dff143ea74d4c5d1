/*
 * Edits the local station list in a tree of folders and stations built from LocalDB.StationList,
 * and writes each change straight back into that list, finding stations by their node text.
 * Selecting a station node loads it into gSelectedStation and the edit box and sets gCurrentTask
 * to Editing; Add station clears the box and sets Adding; Save then acts on whichever state is
 * current. Dragging a station moves its node between the root and folders and rewrites the
 * station's Folder field, and "Empty Folder" placeholder nodes stand in for a container's last
 * station. Tags move between three list boxes and are stored as TagList indexes. The owner reads
 * ForceStationListUpdate after the form closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using RSP_Shared;
using RSP_Shared.Lists;
using SolreRen.UtilityClasses;
using System.Reflection;
namespace Radio_Stream_Player.EditStationList
{
    /// <summary>
    /// Drag moves, removals, hiding and folder renames write to LocalDB.StationList as soon as they
    /// happen; only the fields in the edit box wait for Save.
    /// </summary>
    public class MainEditStationList : System.Windows.Forms.Form
    {
        #region Data members

        /// <summary>
        /// Pairs a folder name with its tree node so BuildStationList can attach stations to the
        /// right folder node by index.
        /// </summary>
        private struct stNodeAndFolderName
        {
            /// <summary>
            /// Folder node that station nodes are added under before it is placed in the tree.
            /// </summary>
            public StationTreeNode	Node;
            public String			FolderName;
        }

        /// <summary>
        /// Station node being dragged; set in ItemDrag and cleared after a drop on a different
        /// node.
        /// </summary>
        private StationTreeNode		gDragNode = null;
        /// <summary>
        /// Last node selected while dragging, compared in DragOver.
        /// </summary>
        private StationTreeNode		gTempNode = null;		
        /// <summary>
        /// Decides what Save does: NoState does nothing, Editing writes back gSelectedStation,
        /// Adding builds a new station; ClearStationTextBoxes resets it to NoState.
        /// </summary>
        private eCurrentTask		gCurrentTask;
        /// <summary>
        /// Filled by BuildStationList in the same order as GetFolderList's array, appended to by
        /// bNewFolder_Click, and handed to the CreateFolder dialog as the existing folders.
        /// </summary>
        private ArrayList			gFolderList;
        /// <summary>
        /// Nodes of original stations hidden while Show hidden is unchecked; entries are only ever
        /// added.
        /// </summary>
        private ArrayList			gHiddenStations;
        /// <summary>
        /// Station shown in the edit box; AfterSelect loads it by name and Save changes its fields
        /// before writing it back.
        /// </summary>
        private stRadioStation		gSelectedStation;
        /// <summary>
        /// Becomes true only through the force list update button and is exposed by
        /// ForceStationListUpdate.
        /// </summary>
        private bool				gForceListUpdate;

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.TreeView tvStationList;
        private System.Windows.Forms.Button bNewFolder;
        private System.Windows.Forms.Button bRemoveStation;
        private System.Windows.Forms.Button bSaveStation;
        private System.Windows.Forms.TextBox tbStationName;
        private System.Windows.Forms.TextBox tbStationUrlHigh;
        private System.Windows.Forms.TextBox tbStationUrlMedium;
        private System.Windows.Forms.TextBox tbStationUrlLow;
        private System.Windows.Forms.Label lStationName;
        private System.Windows.Forms.Label lHighBWUrl;
        private System.Windows.Forms.Label lMediumBWUrl;
        private System.Windows.Forms.Label lLowBWUrl;
        private System.Windows.Forms.Button bForceListUpdate;
        private System.Windows.Forms.TextBox tbStationStatus;
        private System.Windows.Forms.Label lStationStatus;
        private System.Windows.Forms.GroupBox gbStationEdit;
        private System.Windows.Forms.Button bAddStation;
        private System.Windows.Forms.LinkLabel llAddStationToMainList;
        private System.Windows.Forms.TextBox tbStationURL;
        private System.Windows.Forms.Label lStationHomePage;		
        private Button bRemoveFolder;
        private Button bRename;
        private Button bFindStationOnSite;
        private CheckBox cbShowHidden;
        private ListBox lbSelectedTags;
        private Button bShareYourStations;
        private ListBox lbTagsLang;
        private ListBox lbTagsContent;
        private Label lLanguageTags;
        private Label lContentTags;
        private LinkLabel llReadAboutTags;
        private Button bDebugSaveStationList;
        #endregion

        #region Shared

        /// <summary>
        /// InitializeComponent must run first because every later step uses the controls; the
        /// sorter is set before BuildStationList so the Sort at its end uses NodeSorter, and
        /// TransForm runs last to replace the designer captions.
        /// </summary>
        public MainEditStationList()
        {
            InitializeComponent();
            gHiddenStations			= new ArrayList();
            tvStationList.TreeViewNodeSorter =  new NodeSorter();
            gCurrentTask			= eCurrentTask.NoState;
            gForceListUpdate		= false;
            BuildStationList();
            BuildTagsList();
            TransForm();
        }

        /// <summary>
        /// Replaces designer captions with strings from MainWindow.TranSystem, keyed by fixed
        /// names.
        /// </summary>
        private void TransForm()
        {
            // AutoSize is on while the text changes so these five buttons grow to fit longer
            // translations, then turned off so they keep that size.
            bNewFolder.AutoSize = true;
            bSaveStation.AutoSize = true;
            bAddStation.AutoSize = true;
            bRemoveStation.AutoSize = true;
            bForceListUpdate.AutoSize = true;

            Text =							MainWindow.TranSystem.GetTranslation("Editstationlist");
            bNewFolder.Text =				MainWindow.TranSystem.GetTranslation("NewFolder");
            bSaveStation.Text =				MainWindow.TranSystem.GetTranslation("Save");
            bAddStation.Text =				MainWindow.TranSystem.GetTranslation("AddStation");
            bRemoveStation.Text =			MainWindow.TranSystem.GetTranslation("Remove");
            bForceListUpdate.Text =			MainWindow.TranSystem.GetTranslation("ForceListUpdate");
            cbShowHidden.Text =				MainWindow.TranSystem.GetTranslation("ShowHidden");
            bRemoveFolder.Text =			MainWindow.TranSystem.GetTranslation("Remove");
            bRename.Text =					MainWindow.TranSystem.GetTranslation("Rename");
            lStationName.Text =				MainWindow.TranSystem.GetTranslation("StationName");
            // The bandwidth labels are composed as "Url " plus the translated quality word and
            // quality level, for example "Url Quality Best".
            lHighBWUrl.Text =				"Url " + MainWindow.TranSystem.GetTranslation("Quality") + " " + MainWindow.TranSystem.GetTranslation("StreamQualityBest");
            lMediumBWUrl.Text =				"Url " + MainWindow.TranSystem.GetTranslation("Quality") + " " + MainWindow.TranSystem.GetTranslation("StreamQualityMedium");
            lLowBWUrl.Text =				"Url " + MainWindow.TranSystem.GetTranslation("Quality") + " " + MainWindow.TranSystem.GetTranslation("StreamQualityLow");
            lStationStatus.Text =			MainWindow.TranSystem.GetTranslation("StationStatus");
            llAddStationToMainList.Text =	MainWindow.TranSystem.GetTranslation("ShareStation");
            lStationHomePage.Text =			MainWindow.TranSystem.GetTranslation("StationHomepage") + ":";
            lContentTags.Text =				MainWindow.TranSystem.GetTranslation("ContentTags");
            lLanguageTags.Text =			MainWindow.TranSystem.GetTranslation("LangTags");
            llReadAboutTags.Text =			MainWindow.TranSystem.GetTranslation("ReadAboutTags");

            bNewFolder.AutoSize = false;
            bSaveStation.AutoSize = false;
            bAddStation.AutoSize = false;
            bRemoveStation.AutoSize = false;
            bForceListUpdate.AutoSize = false;
        }

        /// <summary>
        /// True only when the user closed the form with the force list update button.
        /// </summary>
        public bool ForceStationListUpdate
        {
            get
            {
                return gForceListUpdate;
            }
        }

        #endregion


        #region Build Station List

        /// <summary>
        /// Builds the tree in three passes: one folder node per name from GetFolderList, then every
        /// station with a non-empty Folder under its folder node, then the folder nodes at the root
        /// followed by stations without a folder. BeginUpdate and EndUpdate hold off redrawing
        /// until the whole tree is built and sorted.
        /// </summary>
        private void BuildStationList()
        {
            tvStationList.BeginUpdate();

            StationTreeNode Node = new StationTreeNode();

            // The same array is searched by DoesFolderExist, so a found index is also the position
            // of the matching entry in gFolderList.
            string[] folders = LocalDB.StationList.GetFolderList();	//Loop through folders first

            gFolderList = new ArrayList(folders.Length);
            for (int i = 0; i < folders.Length; i++)
            {
                stNodeAndFolderName Item = new stNodeAndFolderName();
                Item.FolderName = folders[i];

                Item.Node = new StationTreeNode();
                Item.Node.Text = folders[i];
                Item.Node.IsFolder = true;

                gFolderList.Add(Item);
            }

            for (int i = 0; i < LocalDB.StationList.Count; i++)
            {
                stRadioStation Sta = LocalDB.StationList.GetItem(i);
                if (Sta.Folder.Length != 0)
                {
                    Node = new StationTreeNode();
                    Node.Name = Sta.StationName;
                    Node.Text = Sta.StationName;

                    // For folders {"Jazz", "News"} and a station whose Folder is "News", this
                    // returns 1 and the station goes under gFolderList[1].Node.
                    int FolderIndex = DoesFolderExist(Sta.Folder, ref folders);
                    ((stNodeAndFolderName)gFolderList[FolderIndex]).Node.Nodes.Add(Node);
                }
            }

            //Add the folders
            foreach (stNodeAndFolderName Item in gFolderList)
            {
                tvStationList.Nodes.Add(Item.Node);
            }

            //Then continue with the rest stations
            for (int i = 0; i < LocalDB.StationList.Count; i++)
            {
                stRadioStation Sta = LocalDB.StationList.GetItem(i);
                if (Sta.Folder.Length == 0)
                {
                    Node = new StationTreeNode();
                    Node.Name = Sta.StationName;
                    Node.Text = Sta.StationName;
                    tvStationList.Nodes.Add(Node);
                }
            }

            // Orders the root and folder contents with the NodeSorter set in the constructor.
            tvStationList.Sort();
            tvStationList.EndUpdate();
        }

        /// <summary>
        /// Linear search with ordinal, case-sensitive string equality; returns the first matching
        /// position, or -1 when no folder name matches.
        /// </summary>
        private int DoesFolderExist(string FolderName, ref string[] MyList)
        {
            int Index = 0;
            foreach (string Folder in MyList)
            {
                if (Folder == FolderName)
                {
                    return Index;
                }
                Index++;
            }
            return -1;
        }
        /// <summary>
        /// Counts only station nodes directly at the root, skipping folders and placeholders;
        /// stations inside folders are not counted.
        /// </summary>
        private int GetRootItemCount()
        {
            int Count = 0;
            foreach (StationTreeNode Node in tvStationList.Nodes)
            {
                if (Node.IsFolder == false && Node.IsEmtyItem == false)
                {
                    Count++;
                }
            }
            return Count;
        }
        #endregion

        #region Event handlers

        #region Drag and drop

        /// <summary>
        /// Starts a move drag for station nodes only, since folders and placeholders return early;
        /// DoDragDrop returns once the drop or cancel is done.
        /// </summary>
        private void tvStation_ItemDrag(object sender, ItemDragEventArgs e)
        {
            gDragNode = (StationTreeNode)e.Item;
            if (gDragNode.IsFolder || gDragNode.IsEmtyItem)
            {				
                return;
            }
            // When the dragged station is the last station at its level, a placeholder is added so
            // the root or the folder still holds a node while the station is away.
            if (gDragNode.Level == 0)
            {
                // Example: with one station at the root, RootCount is 1, so a placeholder is added
                // at the root before the drag.
                int RootCount = GetRootItemCount();
                if (RootCount == 1)
                {
                    tvStationList.Nodes.Add(MakeEmptyNode());
                }
            }
            else if (gDragNode.Level != 0 && gDragNode.Parent.Nodes.Count == 1)
            {
                gDragNode.Parent.Nodes.Add(MakeEmptyNode());
            }
            tvStationList.SelectedNode = gDragNode;
            tvStationList.DoDragDrop(gDragNode, DragDropEffects.Move);
        }

        /// <summary>
        /// DragEventArgs X and Y are screen coordinates, so they are turned into tree coordinates
        /// before finding the node under the cursor.
        /// </summary>
        private void tvStation_DragOver(object sender, DragEventArgs e)
        {
            StationTreeNode TargetNode = (StationTreeNode)tvStationList.GetNodeAt(tvStationList.PointToClient(new Point(e.X, e.Y)));			
            if (TargetNode == null)
            {
                e.Effect = DragDropEffects.None;
                return;
            }
            // Move is allowed over any node, unless the ancestor walk below finds the dragged node
            // above the target.
            e.Effect = DragDropEffects.Move;
            if (gTempNode != gDragNode)
            { // Avoid that the drop node is selected every time from 0 to n and then to the target node.
                tvStationList.SelectedNode = TargetNode;
                gTempNode = TargetNode;
            }
            // Do not Allow drop on child nodes
            TreeNode parentNode = TargetNode;
            // Walks from the target up to the root; if the dragged node is any ancestor, the drop
            // is refused so a node cannot be placed inside its own subtree.
            while (parentNode.Parent != null)
            {
                if (parentNode.Parent == gDragNode)
                {
                    e.Effect = DragDropEffects.None;
                }
                parentNode = parentNode.Parent;
            }
        }

        #endregion

        /// <summary>
        /// Takes the dragged node out of its root or folder first, then re-adds it under a folder
        /// target or at the root for any other target, updating the station's Folder in LocalDB; a
        /// drop on the dragged node itself leaves everything unchanged.
        /// </summary>
        private void tvStationList_DragDrop(object sender, DragEventArgs e)
        {						
            StationTreeNode TargetNode = (StationTreeNode)tvStationList.GetNodeAt(tvStationList.PointToClient(new Point(e.X, e.Y)));
            if (gDragNode != TargetNode)
            { //Avoid that the drop node is the same as the target node
                if (gDragNode.Parent == null)
                {
                    tvStationList.Nodes.Remove(gDragNode); //Remove from source node
                }
                else
                {
                    gDragNode.Parent.Nodes.Remove(gDragNode); //Remove from source node
                }
                // A drop on a station, even one inside a folder, goes to the else branch and makes
                // the dragged station a root station.
                if (TargetNode.IsFolder)
                {//Check if target is a folder, then add it
                    // A new or emptied folder holds only the placeholder, which is removed once a
                    // real station arrives.
                    if (TargetNode.Nodes.Count == 1 && ((StationTreeNode)TargetNode.Nodes[0]).IsEmtyItem)
                    {
                        TargetNode.Nodes.RemoveAt(0);
                    }

                    // Stations are found by name, which Save keeps unique; the node is re-added
                    // only when the name is found in the list.
                    int Index = LocalDB.StationList.GetItemIndex(gDragNode.Text);
                    if (Index != -1)
                    {					
                        stRadioStation Sta = LocalDB.StationList.GetItem(Index);
                        Sta.Folder = TargetNode.Text;
                        LocalDB.StationList.ReplaceAt(Index, Sta);

                        TargetNode.Nodes.Add(gDragNode); //Add as a child to the target node
                    }

                    // Expands the folder so the moved station is visible.
                    TargetNode.ExpandAll();
                }
                else
                {
                    // The dragged node has already been removed, so a count of 0 means the root
                    // placeholder added in ItemDrag is the only root item; it goes before the
                    // station is added back at the root.
                    if (GetRootItemCount() == 0)
                    { //Remove the <<Empty Folder>> item
                        foreach (StationTreeNode Node in tvStationList.Nodes)
                        {
                            if (Node.IsEmtyItem == true)
                            {
                                tvStationList.Nodes.Remove(Node);
                                break;
                            }
                        }
                    }
                    int Index = LocalDB.StationList.GetItemIndex(gDragNode.Text);
                    if (Index != -1)
                    {
                        stRadioStation Sta = LocalDB.StationList.GetItem(Index);
                        Sta.Folder = "";
                        LocalDB.StationList.ReplaceAt(Index, Sta);

                        tvStationList.Nodes.Add(gDragNode); // node drops as a root node
                    }
                }                
                gDragNode = null;
            }
        }

        /// <summary>
        /// During a move the drag cursor flags are turned off and the tree's cursor is set to
        /// Default; any other effect keeps the system drag cursors.
        /// </summary>
        private void tvStationList_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            if (e.Effect == DragDropEffects.Move)
            {
                e.UseDefaultCursors = false;
                tvStationList.Cursor = Cursors.Default;
            }
            else
                e.UseDefaultCursors = true;
        }

        /// <summary>
        /// Placeholder node marked with IsEmtyItem; ItemDrag, Save, GetRootItemCount and the folder
        /// checks use that flag to skip it.
        /// </summary>
        private StationTreeNode MakeEmptyNode()
        {
            StationTreeNode EmptyNode = new StationTreeNode();

            EmptyNode.IsEmtyItem = true;
            EmptyNode.Text = "Empty Folder";
            EmptyNode.Name = "Empty Folder";

            return EmptyNode;
        }

        //new folder click event handler
        private void bNewFolder_Click(object sender, System.EventArgs e)
        {			
            // On success a folder node is added holding a placeholder child, so it shows as a
            // folder that can take drops; only the tree and gFolderList change, nothing is written
            // to LocalDB here.
            CreateFolder FolderDialog = new CreateFolder();
            FolderDialog.CreateNewFolder = true;
            FolderDialog.CurrentFolders = gFolderList;
            FolderDialog.ShowDialog();
            if (FolderDialog.SuccefullOperation == true)
            {
                StationTreeNode Node = new StationTreeNode();
                Node.Text = FolderDialog.FolderName;
                Node.Name = FolderDialog.FolderName;
                Node.IsFolder = true;
                Node.Nodes.Add(MakeEmptyNode());
                Node.ExpandAll();
                tvStationList.Nodes.Add(Node);

                gFolderList.Add(FolderDialog.FolderName);
            }
            // The dialog keeps no reference to the folder list after it closes.
            FolderDialog.CurrentFolders = null;
        }

        //add station click event handler
        private void bAddStation_Click_1(object sender, System.EventArgs e)
        {
            // ClearStationTextBoxes disables the edit box and resets the task, so enabling and
            // setting Adding must come after it; BuildTagsList refills the tag boxes it emptied.
            ClearStationTextBoxes();
            BuildTagsList();
            gbStationEdit.Enabled = true;
            tvStationList.SelectedImageIndex = -1;
            gCurrentTask = eCurrentTask.Adding;
        }

        //apply change click event handler
        private void bSave_Click(object sender, System.EventArgs e)
        {
            //Only editing works on the selected node, a new station needs none
            if (gCurrentTask == eCurrentTask.NoState || (gCurrentTask == eCurrentTask.Editing && tvStationList.SelectedNode == null))
            {
                return;
            }

            // Editing validates the raw text boxes, then checks for a name clash: OldIndex is the
            // position of the name that was loaded and TestIndex the position of the typed name.
            if (gCurrentTask == eCurrentTask.Editing)
            {

                StationTreeNode Node = (StationTreeNode)tvStationList.SelectedNode;
                if (Node.IsEmtyItem == true || Node.IsFolder == true)
                {
                    return;
                }

                // Check values
                if (tbStationName.Text.Length == 0
                    || (tbStationUrlHigh.Text.Length == 0
                    && tbStationUrlLow.Text.Length == 0
                    && tbStationUrlMedium.Text.Length == 0)
                    || lbSelectedTags.Items.Count == 0)
                {
                    string Msg = MainWindow.TranSystem.GetTranslation("MissingStationInfoMsg");
                    string Title = MainWindow.TranSystem.GetTranslation("MissingStationInfoTitle");
                    MessageBox.Show(Msg, Title);
                    return;
                }

                int OldIndex = LocalDB.StationList.GetItemIndex(gSelectedStation.StationName);
                int TestIndex = LocalDB.StationList.GetItemIndex(tbStationName.Text);

                // Example: renaming station 2 "A" to "B" while "B" is at index 4 gives TestIndex 4
                // and OldIndex 2, so the save is refused; keeping "A" gives equal indexes and is
                // allowed.
                if (TestIndex != -1 && TestIndex != OldIndex)
                {
                    string Msg = MainWindow.TranSystem.GetTranslation("StationNameExistsMsg");
                    string Title = MainWindow.TranSystem.GetTranslation("StationNameExistsTitle");
                    MessageBox.Show(Msg, Title);
                    return;
                }

                gSelectedStation.StationName = tbStationName.Text;
                // GetStationUrlInformation turns the typed text into the URL value whose URL and
                // URLType fields are read back in AfterSelect and CheckStationInformation.
                gSelectedStation.StationUrlHigh = RSPUtils.GetStationUrlInformation(tbStationUrlHigh.Text);
                gSelectedStation.StationUrlMedium = RSPUtils.GetStationUrlInformation(tbStationUrlMedium.Text);
                gSelectedStation.StationUrlLow = RSPUtils.GetStationUrlInformation(tbStationUrlLow.Text);
                gSelectedStation.StationHomePage = tbStationURL.Text;
                gSelectedStation.Tags = GetSelectedTags();

                // The node text must follow the new name, because later lookups find the station
                // by Node.Text.
                Node.Text = tbStationName.Text;

                // If the loaded name is no longer in the list, the edited station is added as a
                // new entry instead of replacing one.
                if (OldIndex == -1)
                {
                    LocalDB.StationList.AddItem(gSelectedStation);
                }
                else
                {
                    LocalDB.StationList.ReplaceAt(OldIndex, gSelectedStation);
                }

            }
            else if (gCurrentTask == eCurrentTask.Adding)
            {
                // A new station starts as UnOriginal with zero usage and play time, and no folder
                // is set here.
                gSelectedStation = new stRadioStation();
                gSelectedStation.StationName = tbStationName.Text;
                gSelectedStation.StationUrlHigh = RSPUtils.GetStationUrlInformation(tbStationUrlHigh.Text);
                gSelectedStation.StationUrlMedium = RSPUtils.GetStationUrlInformation(tbStationUrlMedium.Text);
                gSelectedStation.StationUrlLow = RSPUtils.GetStationUrlInformation(tbStationUrlLow.Text);
                gSelectedStation.StationHomePage = tbStationURL.Text;
                gSelectedStation.StationStatus = eStationStatus.UnOriginal;
                gSelectedStation.Usage = 0;
                gSelectedStation.TotalPlayTime = new TimeSpan(0);
                gSelectedStation.Tags = GetSelectedTags();
                StationTreeNode Node = new StationTreeNode();
                Node.Text = tbStationName.Text;
                // Unlike Editing, Adding validates the parsed URLs by URLType rather than by text
                // length.
                if (CheckStationInformation(ref gSelectedStation) == false)
                {// Check that all the user provided information is in placed.
                    return;
                }
                int Index = LocalDB.StationList.GetItemIndex(tbStationName.Text);
                if (Index != -1)
                {
                    string Msg = MainWindow.TranSystem.GetTranslation("StationNameExistsMsg");
                    string Title = MainWindow.TranSystem.GetTranslation("StationNameExistsTitle");
                    MessageBox.Show(Msg, Title);
                    return;
                }
                // The new station goes at the root of the tree; clearing the boxes afterwards
                // resets the task to NoState, so a second Save does nothing.
                tvStationList.Nodes.Add(Node);
                LocalDB.StationList.AddItem(gSelectedStation);
                ClearStationTextBoxes();
            }
        }

        /// <summary>
        /// Wired to the bRemoveStation button. With Show hidden checked, a user-added UnOriginal
        /// station is deleted while an original one toggles between Orginal and OrignalHidden and
        /// stays in the tree; with it unchecked, the node leaves the tree, an Orginal station
        /// becomes OrignalHidden and is kept in gHiddenStations, and an UnOriginal one is deleted.
        /// </summary>
        private void bRemoveFolder_Click(object sender, System.EventArgs e)
        {
            StationTreeNode Node = (StationTreeNode)tvStationList.SelectedNode;
            if (Node == null || Node.IsFolder == true)
            {
                return;
            }
            int Index = LocalDB.StationList.GetItemIndex(Node.Text);
            if (Index == -1)
            {
                return;
            }
            stRadioStation Sta = LocalDB.StationList.GetItem(Index);
            tvStationList.BeginUpdate();
            // cbShowHidden starts checked in the designer.
            if (cbShowHidden.Checked)
            {
                int TreeIndex = tvStationList.SelectedNode.Index;
                // toggle hidden as this is locally and cat not be out in the RadioStationList.zip
                if (Sta.StationStatus == eStationStatus.UnOriginal)
                {
                    tvStationList.Nodes.Remove(Node);
                    LocalDB.StationList.RemoveAt(Index);
                }
                else
                {
                    if (Sta.StationStatus == eStationStatus.Orginal)
                        Sta.StationStatus = eStationStatus.OrignalHidden;
                    else
                        Sta.StationStatus = eStationStatus.Orginal;
                    tvStationList.SelectedNode = Node;
                    LocalDB.StationList.ReplaceAt(Index, Sta);
                }
            }
            else
            {
                int TreeIndex = tvStationList.SelectedNode.Index;
                // remove and hide but do not write to RadioStationList.zip				
                if (Sta.StationStatus == eStationStatus.Orginal)
                { //Make the station hidden as you can not delete an original station.						
                    Sta.StationStatus = eStationStatus.OrignalHidden;						
                    gHiddenStations.Add(Node);
                }
                tvStationList.Nodes.Remove(Node);
                if (Sta.StationStatus == eStationStatus.UnOriginal)
                {
                    //A station the user added is removed, as with hidden stations shown
                    LocalDB.StationList.RemoveAt(Index);
                }
                else
                {
                    LocalDB.StationList.ReplaceAt(Index, Sta);
                }
            }			
            // After any outcome the edit box is cleared and the remove button stays disabled until
            // another station is selected.
            ClearStationTextBoxes();
            bRemoveStation.Enabled = false;
            tvStationList.SelectedNode = null;
            tvStationList.Update();
            tvStationList.EndUpdate();
        }

        /// <summary>
        /// Clears the edit box first, which also disables it and resets the task, so only a
        /// selected station re-enables editing.
        /// </summary>
        private void tvStationList_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Clear station textbox information
            ClearStationTextBoxes();
            StationTreeNode Node = (StationTreeNode)tvStationList.SelectedNode;
            if (Node == null)
            {
                return;
            }
            // For a folder, the remove button is enabled only when the folder holds nothing but
            // the placeholder.
            if (Node.IsFolder)
            {
                bRemoveStation.Enabled = false; // disable the remove-station-button when this is a folder item			
                if (Node.Nodes.Count == 0)
                {
                    return;
                }
                if (Node.Nodes.Count == 1 && ((StationTreeNode)Node.Nodes[0]).IsEmtyItem)
                {
                    bRemoveStation.Enabled = true;
                }
                return;
            }

            // An empty StationName in the result is taken to mean no station with that name was
            // found.
            gSelectedStation = LocalDB.StationList.GetItem(Node.Text);
            if (string.IsNullOrEmpty(gSelectedStation.StationName))
            {
                return;
            }

            // The tag boxes are rebuilt before SetSelectedTags, which removes the station's tags
            // from them.
            BuildTagsList();
            SetSelectedTags(gSelectedStation.Tags);
            // Re-Enable Station Edit Group

            switch (gSelectedStation.StationStatus)
            {
                case eStationStatus.Orginal:
                    bRemoveStation.Text = MainWindow.TranSystem.GetTranslation("Hide");
                    break;
                case eStationStatus.OrignalHidden:
                    bRemoveStation.Text = MainWindow.TranSystem.GetTranslation("Show");
                    break;
                case eStationStatus.UnOriginal:
                    bRemoveStation.Text = MainWindow.TranSystem.GetTranslation("Remove");
                    break;
            }
            bRemoveStation.Enabled = true;
            gbStationEdit.Enabled = true;
            gCurrentTask = eCurrentTask.Editing;

            tbStationName.Text = gSelectedStation.StationName;
            tbStationUrlHigh.Text = gSelectedStation.StationUrlHigh.URL;
            tbStationUrlMedium.Text = gSelectedStation.StationUrlMedium.URL;
            tbStationUrlLow.Text = gSelectedStation.StationUrlLow.URL;
            tbStationURL.Text = gSelectedStation.StationHomePage;
            tbStationStatus.Text = gSelectedStation.StationStatus.ToString();
        }

        #endregion

        #region Buttons control

        /// <summary>
        /// Fails with a message when the name is empty, all three parsed URLs have URLType ERROR,
        /// or no tag is selected; one usable URL is enough.
        /// </summary>
        private bool CheckStationInformation(ref stRadioStation Station)
        {
            if (string.IsNullOrEmpty(Station.StationName)
                || (Station.StationUrlHigh.URLType == eStationURLType.ERROR
                && Station.StationUrlMedium.URLType == eStationURLType.ERROR
                && Station.StationUrlLow.URLType == eStationURLType.ERROR)
                || lbSelectedTags.Items.Count == 0)
            {
                string Msg = MainWindow.TranSystem.GetTranslation("MissingStationInfoMsg");
                string Title = MainWindow.TranSystem.GetTranslation("MissingStationInfoTitle");
                MessageBox.Show(Msg, Title);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Also resets gCurrentTask to NoState, disables the edit box and empties all three tag
        /// boxes, so a caller that shows tags must call BuildTagsList afterwards.
        /// </summary>
        private void ClearStationTextBoxes()
        {
            gbStationEdit.Enabled = false;
            gCurrentTask = eCurrentTask.NoState;
            tbStationName.Text = "";
            tbStationUrlHigh.Text = "";
            tbStationUrlLow.Text = "";
            tbStationUrlMedium.Text = "";
            tbStationStatus.Text = "";
            tbStationURL.Text = "";
            lbSelectedTags.Items.Clear();
            lbTagsLang.Items.Clear();
            lbTagsContent.Items.Clear();
        }

        /// <summary>
        /// Sets the flag before closing so the owner sees it through ForceStationListUpdate.
        /// </summary>
        private void bForceUpdate_Click(object sender, System.EventArgs e)
        {
            gForceListUpdate = true;
            Close();
        }

        #endregion

        private void cbShowHidden_CheckedChanged(object sender, EventArgs e)
        {
            cbShowHidden.Checked = true;
        }

        private void llAddStationToMainList_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            UtilFunctions.StartWebPage("http://www.SolreRen.example/contact");
        }

        /// <summary>
        /// Wired to the bRemoveFolder button; it removes only the tree node, and LocalDB is not
        /// touched.
        /// </summary>
        private void bRemoveFolder_Click_1(object sender, EventArgs e)
        {
            StationTreeNode Folder = (StationTreeNode)tvStationList.SelectedNode;
            if (Folder == null || Folder.IsFolder == false)
            {
                return;
            }
            //Only an empty folder is removed, its stations would keep it in the list
            if (Folder.Nodes.Count > 1)
            {
                return;
            }
            // Example: a folder whose single child is a real station is kept; a folder whose
            // single child is the placeholder is removed.
            if (Folder.Nodes.Count == 1 && !((StationTreeNode)Folder.Nodes[0]).IsEmtyItem)
            {
                return;
            }
            tvStationList.Nodes.Remove(Folder);
        }

        /// <summary>
        /// Opens the folder dialog in rename mode with the current name, and on success rewrites
        /// the Folder of each station in the folder; placeholders are not in the list and are
        /// passed over through the -1 index.
        /// </summary>
        private void bRename_Click(object sender, EventArgs e)
        {
            StationTreeNode Folder = (StationTreeNode)tvStationList.SelectedNode;
            if (Folder == null || Folder.IsFolder == false)
            {
                return;
            }
            CreateFolder FolderDialog = new CreateFolder();
            FolderDialog.CurrentFolders = gFolderList;
            FolderDialog.CreateNewFolder = false;
            FolderDialog.FolderName = Folder.Text;
            FolderDialog.ShowDialog();
            if (FolderDialog.SuccefullOperation)
            {
                for (int i = 0; i < Folder.Nodes.Count; i++)
                {
                    StationTreeNode StationNode = (StationTreeNode)Folder.Nodes[i];
                    int Index = LocalDB.StationList.GetItemIndex(StationNode.Text);
                    if (Index != -1)
                    {
                        stRadioStation Sta = LocalDB.StationList.GetItem(Index);
                        Sta.Folder = FolderDialog.FolderName;
                        Folder.Nodes[i] = StationNode;
                        LocalDB.StationList.ReplaceAt(Index, Sta);
                    }
                }
            }
            Folder.Text = FolderDialog.FolderName;
            // The dialog is disposed here once its FolderName has been read.
            FolderDialog.Dispose();
            FolderDialog = null;
        }

        /// <summary>
        /// Add station is clicked first so the boxes are cleared and the form is in Adding mode
        /// before the found URLs are filled in.
        /// </summary>
        private void bFindStationOnSite_Click(object sender, EventArgs e)
        {
            FindStation Finder = new FindStation();
            Finder.ShowDialog();
            if (Finder.SelectedStationURL != null && Finder.SelectedStationURL.Length != 0)
            {// User had selected one or more stations on the site
                bAddStation.PerformClick(); //<-- Clears all the textbox and adds a new station

                int Items = Finder.SelectedStationURL.Length;
                // The URLs fill High, Medium and Low in that order; for example five returned URLs
                // fill all three boxes and the last two are dropped.
                if (Items > 3)
                {
                    Items = 3; // ignore everythin alfter 3
                }
                for (int i = 0; i < Items; i++)
                {
                    switch (i)
                    {
                        case 0:
                            tbStationUrlHigh.Text = Finder.SelectedStationURL[i];
                            break;
                        case 1:
                            tbStationUrlMedium.Text = Finder.SelectedStationURL[i];
                            break;
                        case 2:
                            tbStationUrlLow.Text = Finder.SelectedStationURL[i];
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Moves the given tag ids into lbSelectedTags and out of the language and content boxes,
        /// so BuildTagsList must have filled those boxes first.
        /// </summary>
        private void SetSelectedTags(List<short> Tags)
        {
            if (Tags == null)
            {
                // Throwing and catching gives the report an exception with a stack trace; the
                // report is sent without closing the application and no tags are shown.
                try
                {
                    throw (new Exception("SetSelectedTags was called with Tags being null"));
                }
                catch (Exception e)
                {
                    AppErrorReport.SubmitError Report = new AppErrorReport.SubmitError();
                    Report.HostApplicationDataFolder = Application.CommonAppDataPath;
                    Report.ApplicationName = Assembly.GetExecutingAssembly().GetName().Name;
                    Report.ApplicationVersion = MainWindow.gAppVersion.ToString();
                    Report.CloseApplicationWhenDone = false;
                    Report.AddExeception(e, String.Concat("Handled exception in SetSelectedTags\r\n",
                                                            "Station Name: ", gSelectedStation.StationName, "\r\n",
                                                            "Station Folder: ", gSelectedStation.Folder, "\r\n"));
                }
                return;
            }

            this.lbSelectedTags.SuspendLayout();
            lbSelectedTags.ClearSelected();
            lbSelectedTags.Items.Clear();
            for (int i = 0; i < Tags.Count; i++)
            {
                // Tag ids are positions in LocalDB.TagList, the same numbers GetSelectedTags gets
                // from GetItemIndex.
                string TagName = LocalDB.TagList.GetItem(Tags[i]).TagName;
                lbSelectedTags.Items.Add(TagName);

                //Remove the item from the other boxes
                int Index = lbTagsLang.Items.IndexOf(TagName);
                if (Index != -1)
                {
                    lbTagsLang.Items.RemoveAt(Index);
                }
                Index = lbTagsContent.Items.IndexOf(TagName);
                if (Index != -1)
                {
                    lbTagsContent.Items.RemoveAt(Index);
                }
            }
            
            this.lbSelectedTags.ResumeLayout();
        }
        /// <summary>
        /// Turns each selected tag name back into its TagList index, giving the ids that
        /// SetSelectedTags reads.
        /// </summary>
        private List<short> GetSelectedTags()
        {
            List<short> IdNumbers = new List<short>();
            for (int i = 0; i < lbSelectedTags.Items.Count; i++)
            {
                string TagName = (string)lbSelectedTags.Items[i];
                short Id = LocalDB.TagList.GetItemIndex(TagName);
                IdNumbers.Add(Id);
            }
            return IdNumbers;
        }

        /// <summary>
        /// Refills the language and content boxes with every tag of those two types; tags of any
        /// other type are left out, and lbSelectedTags is not touched.
        /// </summary>
        private void BuildTagsList()
        {
            this.lbTagsContent.SuspendLayout();
            this.lbTagsContent.Items.Clear();
            this.lbTagsLang.SuspendLayout();
            this.lbTagsLang.Items.Clear();

            for (int i = 0; i < LocalDB.TagList.Count; i++)
            {
                TagsList.eTagType Type = LocalDB.TagList.GetItem(i).TagType;
                switch (Type)
                {
                    case TagsList.eTagType.Content:
                        lbTagsContent.Items.Add(LocalDB.TagList.GetItem(i).TagName);
                        break;
                    case TagsList.eTagType.Language:
                        lbTagsLang.Items.Add(LocalDB.TagList.GetItem(i).TagName);
                        break;
                    default:
                        break;
                }
            }

            this.lbTagsLang.ResumeLayout();
            this.lbTagsContent.ResumeLayout();
        }

        /// <summary>
        /// Clicking a language tag moves it into the selected box; the guard covers the event
        /// raised when there is no selection.
        /// </summary>
        private void lbTagsLang_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lbTagsLang.SelectedIndex == -1)
            {
                return;
            }
            string Item = (string)lbTagsLang.Items[lbTagsLang.SelectedIndex];
            this.lbSelectedTags.Items.Add(Item);
            lbTagsLang.Items.Remove(Item);
        }

        /// <summary>
        /// Same move as for language tags, for content tags.
        /// </summary>
        private void lbTagsContent_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lbTagsContent.SelectedIndex == -1)
            {
                return;
            }
            string Item = (string)lbTagsContent.Items[lbTagsContent.SelectedIndex];
            this.lbSelectedTags.Items.Add(Item);
            lbTagsContent.Items.Remove(Item);
        }

        /// <summary>
        /// Clicking a selected tag sends it back to the box for its type; any other tag type
        /// throws.
        /// </summary>
        private void lbSelectedTags_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lbSelectedTags.SelectedIndex == -1)
            {
                return;
            }
            string Item = (string)lbSelectedTags.Items[lbSelectedTags.SelectedIndex];
            short ItemIndex = LocalDB.TagList.GetItemIndex(Item);
            TagsList.eTagType Type = LocalDB.TagList.GetItem(ItemIndex).TagType;
            switch (Type)
            {
                case TagsList.eTagType.Content:
                    this.lbTagsContent.Items.Add(LocalDB.TagList.GetItem(ItemIndex).TagName);
                    break;
                case TagsList.eTagType.Language:
                    this.lbTagsLang.Items.Add(LocalDB.TagList.GetItem(ItemIndex).TagName);
                    break;
                default:
                    throw new Exception("lbSelectedTags_SelectedIndexChanged - unsupported eTagType: " + LocalDB.TagList.GetItem(ItemIndex).TagType);
            }
            lbSelectedTags.Items.Remove(Item);
        }

        //---------------------------------------------------------
        // Summary:
        //     Shows the SubmiterInformation window after making sure there is
        //     data to submit
        //---------------------------------------------------------
        private void bShareYourStations_Click(object sender, EventArgs e)
        {
            if (LocalDB.StationList.Count == 0 ||
                LocalDB.TagList.Count == 0)
            {// There are no station or no tags, we cant share this
                return;
            }

            // The dialog opens centered on this form and is disposed once it closes.
            SubmiterInformation Submitter = new SubmiterInformation();
            Submitter.StartPosition = FormStartPosition.CenterParent;
            Submitter.ShowDialog();
            Submitter.Dispose();
        }

        private void llReadAboutTags_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            UtilFunctions.StartWebPage("http://www.solreren.example/RadioStreamPlayer/Documentation/Tags");
        }

        /// <summary>
        /// Only reachable if the button is made visible, because the designer hides it; exports the
        /// whole station and tag lists to a fixed file through StationExportImporter.
        /// </summary>
        private void bDebugSaveStationList_Click(object sender, EventArgs e)
        {
            RSP_Shared.Lists.StationExportImporter Exporter = new RSP_Shared.Lists.StationExportImporter();
            Exporter.WriteCurrentListToFile(@"d:\omg.zip", ref LocalDB.StationList, ref LocalDB.TagList, true);
        }

        /// <summary>
        /// Values for gCurrentTask.
        /// </summary>
        private enum eCurrentTask
        {
            NoState		= 0,
            Editing		= 1,
            Adding		= 2
        }
        #region  Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainEditStationList));
            this.tvStationList = new System.Windows.Forms.TreeView();
            this.bNewFolder = new System.Windows.Forms.Button();
            this.bRemoveStation = new System.Windows.Forms.Button();
            this.bSaveStation = new System.Windows.Forms.Button();
            this.tbStationName = new System.Windows.Forms.TextBox();
            this.tbStationUrlHigh = new System.Windows.Forms.TextBox();
            this.tbStationUrlMedium = new System.Windows.Forms.TextBox();
            this.tbStationUrlLow = new System.Windows.Forms.TextBox();
            this.lStationName = new System.Windows.Forms.Label();
            this.lHighBWUrl = new System.Windows.Forms.Label();
            this.lMediumBWUrl = new System.Windows.Forms.Label();
            this.lLowBWUrl = new System.Windows.Forms.Label();
            this.bForceListUpdate = new System.Windows.Forms.Button();
            this.tbStationStatus = new System.Windows.Forms.TextBox();
            this.lStationStatus = new System.Windows.Forms.Label();
            this.gbStationEdit = new System.Windows.Forms.GroupBox();
            this.lbSelectedTags = new System.Windows.Forms.ListBox();
            this.lStationHomePage = new System.Windows.Forms.Label();
            this.tbStationURL = new System.Windows.Forms.TextBox();
            this.bAddStation = new System.Windows.Forms.Button();
            this.llAddStationToMainList = new System.Windows.Forms.LinkLabel();
            this.bRemoveFolder = new System.Windows.Forms.Button();
            this.bRename = new System.Windows.Forms.Button();
            this.bFindStationOnSite = new System.Windows.Forms.Button();
            this.cbShowHidden = new System.Windows.Forms.CheckBox();
            this.bShareYourStations = new System.Windows.Forms.Button();
            this.lbTagsLang = new System.Windows.Forms.ListBox();
            this.lbTagsContent = new System.Windows.Forms.ListBox();
            this.lLanguageTags = new System.Windows.Forms.Label();
            this.lContentTags = new System.Windows.Forms.Label();
            this.llReadAboutTags = new System.Windows.Forms.LinkLabel();
            this.bDebugSaveStationList = new System.Windows.Forms.Button();
            this.gbStationEdit.SuspendLayout();
            this.SuspendLayout();
            // 
            // tvStationList
            // 
            this.tvStationList.AllowDrop = true;
            this.tvStationList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tvStationList.Location = new System.Drawing.Point(12, 7);
            this.tvStationList.Name = "tvStationList";
            this.tvStationList.Size = new System.Drawing.Size(274, 299);
            this.tvStationList.TabIndex = 0;
            this.tvStationList.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.tvStationList_GiveFeedback);
            this.tvStationList.DragDrop += new System.Windows.Forms.DragEventHandler(this.tvStationList_DragDrop);
            this.tvStationList.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvStationList_AfterSelect);
            this.tvStationList.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.tvStation_ItemDrag);
            this.tvStationList.DragOver += new System.Windows.Forms.DragEventHandler(this.tvStation_DragOver);
            // 
            // bNewFolder
            // 
            this.bNewFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.bNewFolder.AutoSize = true;
            this.bNewFolder.Location = new System.Drawing.Point(292, 12);
            this.bNewFolder.Name = "bNewFolder";
            this.bNewFolder.Size = new System.Drawing.Size(98, 25);
            this.bNewFolder.TabIndex = 1;
            this.bNewFolder.Text = "&New folder";
            this.bNewFolder.UseVisualStyleBackColor = true;
            this.bNewFolder.Click += new System.EventHandler(this.bNewFolder_Click);
            // 
            // bRemoveStation
            // 
            this.bRemoveStation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bRemoveStation.Location = new System.Drawing.Point(184, 501);
            this.bRemoveStation.Name = "bRemoveStation";
            this.bRemoveStation.Size = new System.Drawing.Size(80, 25);
            this.bRemoveStation.TabIndex = 11;
            this.bRemoveStation.Text = "R&emove";
            this.bRemoveStation.UseVisualStyleBackColor = true;
            this.bRemoveStation.Click += new System.EventHandler(this.bRemoveFolder_Click);
            // 
            // bSaveStation
            // 
            this.bSaveStation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bSaveStation.Location = new System.Drawing.Point(98, 501);
            this.bSaveStation.Name = "bSaveStation";
            this.bSaveStation.Size = new System.Drawing.Size(80, 25);
            this.bSaveStation.TabIndex = 10;
            this.bSaveStation.Text = "&Save";
            this.bSaveStation.UseVisualStyleBackColor = true;
            this.bSaveStation.Click += new System.EventHandler(this.bSave_Click);
            // 
            // tbStationName
            // 
            this.tbStationName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbStationName.Location = new System.Drawing.Point(122, 12);
            this.tbStationName.Name = "tbStationName";
            this.tbStationName.Size = new System.Drawing.Size(272, 20);
            this.tbStationName.TabIndex = 4;
            // 
            // tbStationUrlHigh
            // 
            this.tbStationUrlHigh.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbStationUrlHigh.Location = new System.Drawing.Point(122, 38);
            this.tbStationUrlHigh.Name = "tbStationUrlHigh";
            this.tbStationUrlHigh.Size = new System.Drawing.Size(272, 20);
            this.tbStationUrlHigh.TabIndex = 5;
            // 
            // tbStationUrlMedium
            // 
            this.tbStationUrlMedium.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbStationUrlMedium.Location = new System.Drawing.Point(122, 64);
            this.tbStationUrlMedium.Name = "tbStationUrlMedium";
            this.tbStationUrlMedium.Size = new System.Drawing.Size(272, 20);
            this.tbStationUrlMedium.TabIndex = 6;
            // 
            // tbStationUrlLow
            // 
            this.tbStationUrlLow.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbStationUrlLow.Location = new System.Drawing.Point(122, 90);
            this.tbStationUrlLow.Name = "tbStationUrlLow";
            this.tbStationUrlLow.Size = new System.Drawing.Size(272, 20);
            this.tbStationUrlLow.TabIndex = 7;
            // 
            // lStationName
            // 
            this.lStationName.AutoSize = true;
            this.lStationName.Location = new System.Drawing.Point(9, 19);
            this.lStationName.Name = "lStationName";
            this.lStationName.Size = new System.Drawing.Size(72, 13);
            this.lStationName.TabIndex = 10;
            this.lStationName.Text = "Station name:";
            // 
            // lHighBwUrl
            // 
            this.lHighBWUrl.AutoSize = true;
            this.lHighBWUrl.Location = new System.Drawing.Point(9, 45);
            this.lHighBWUrl.Name = "lHighBWUrl";
            this.lHighBWUrl.Size = new System.Drawing.Size(92, 13);
            this.lHighBWUrl.TabIndex = 11;
            this.lHighBWUrl.Text = "High bandwith url:";
            // 
            // lMediumBwUrl
            // 
            this.lMediumBWUrl.AutoSize = true;
            this.lMediumBWUrl.Location = new System.Drawing.Point(9, 71);
            this.lMediumBWUrl.Name = "lMediumBWUrl";
            this.lMediumBWUrl.Size = new System.Drawing.Size(107, 13);
            this.lMediumBWUrl.TabIndex = 12;
            this.lMediumBWUrl.Text = "Medium bandwith url:";
            // 
            // lLowBwUrl
            // 
            this.lLowBWUrl.AutoSize = true;
            this.lLowBWUrl.Location = new System.Drawing.Point(9, 97);
            this.lLowBWUrl.Name = "lLowBWUrl";
            this.lLowBWUrl.Size = new System.Drawing.Size(90, 13);
            this.lLowBWUrl.TabIndex = 13;
            this.lLowBWUrl.Text = "Low bandwith url:";
            // 
            // bForceListUpdate
            // 
            this.bForceListUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.bForceListUpdate.AutoSize = true;
            this.bForceListUpdate.Location = new System.Drawing.Point(444, 43);
            this.bForceListUpdate.Name = "bForceListUpdate";
            this.bForceListUpdate.Size = new System.Drawing.Size(110, 25);
            this.bForceListUpdate.TabIndex = 14;
            this.bForceListUpdate.Text = "&Force list update";
            this.bForceListUpdate.UseVisualStyleBackColor = true;
            this.bForceListUpdate.Click += new System.EventHandler(this.bForceUpdate_Click);
            // 
            // tbStationStatus
            // 
            this.tbStationStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbStationStatus.Location = new System.Drawing.Point(122, 142);
            this.tbStationStatus.Name = "tbStationStatus";
            this.tbStationStatus.ReadOnly = true;
            this.tbStationStatus.Size = new System.Drawing.Size(272, 20);
            this.tbStationStatus.TabIndex = 16;
            // 
            // lStationStatus
            // 
            this.lStationStatus.AutoSize = true;
            this.lStationStatus.Location = new System.Drawing.Point(10, 145);
            this.lStationStatus.Name = "lStationStatus";
            this.lStationStatus.Size = new System.Drawing.Size(76, 13);
            this.lStationStatus.TabIndex = 17;
            this.lStationStatus.Text = "Station Status:";
            // 
            // gbStationEdit
            // 
            this.gbStationEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gbStationEdit.Controls.Add(this.lbSelectedTags);
            this.gbStationEdit.Controls.Add(this.lStationHomePage);
            this.gbStationEdit.Controls.Add(this.tbStationURL);
            this.gbStationEdit.Controls.Add(this.lStationName);
            this.gbStationEdit.Controls.Add(this.lStationStatus);
            this.gbStationEdit.Controls.Add(this.tbStationName);
            this.gbStationEdit.Controls.Add(this.tbStationStatus);
            this.gbStationEdit.Controls.Add(this.tbStationUrlHigh);
            this.gbStationEdit.Controls.Add(this.tbStationUrlMedium);
            this.gbStationEdit.Controls.Add(this.tbStationUrlLow);
            this.gbStationEdit.Controls.Add(this.lLowBWUrl);
            this.gbStationEdit.Controls.Add(this.lHighBWUrl);
            this.gbStationEdit.Controls.Add(this.lMediumBWUrl);
            this.gbStationEdit.Location = new System.Drawing.Point(12, 325);
            this.gbStationEdit.Name = "gbStationEdit";
            this.gbStationEdit.Size = new System.Drawing.Size(538, 170);
            this.gbStationEdit.TabIndex = 18;
            this.gbStationEdit.TabStop = false;
            // 
            // lbSelectedTags
            // 
            this.lbSelectedTags.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbSelectedTags.FormattingEnabled = true;
            this.lbSelectedTags.Location = new System.Drawing.Point(400, 12);
            this.lbSelectedTags.Name = "lbSelectedTags";
            this.lbSelectedTags.Size = new System.Drawing.Size(132, 147);
            this.lbSelectedTags.Sorted = true;
            this.lbSelectedTags.TabIndex = 26;
            this.lbSelectedTags.SelectedIndexChanged += new System.EventHandler(this.lbSelectedTags_SelectedIndexChanged);
            // 
            // lStationHomePage
            // 
            this.lStationHomePage.AutoSize = true;
            this.lStationHomePage.Location = new System.Drawing.Point(9, 119);
            this.lStationHomePage.Name = "lStationHomePage";
            this.lStationHomePage.Size = new System.Drawing.Size(98, 13);
            this.lStationHomePage.TabIndex = 19;
            this.lStationHomePage.Text = "Station Homepage:";
            // 
            // tbStationURL
            // 
            this.tbStationURL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbStationURL.Location = new System.Drawing.Point(122, 116);
            this.tbStationURL.Name = "tbStationURL";
            this.tbStationURL.Size = new System.Drawing.Size(272, 20);
            this.tbStationURL.TabIndex = 8;
            // 
            // bAddStation
            // 
            this.bAddStation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bAddStation.Location = new System.Drawing.Point(12, 501);
            this.bAddStation.Name = "bAddStation";
            this.bAddStation.Size = new System.Drawing.Size(80, 25);
            this.bAddStation.TabIndex = 9;
            this.bAddStation.Text = "&Add station";
            this.bAddStation.UseVisualStyleBackColor = true;
            this.bAddStation.Click += new System.EventHandler(this.bAddStation_Click_1);
            // 
            // llAddStationToMainList
            // 
            this.llAddStationToMainList.ActiveLinkColor = System.Drawing.Color.Blue;
            this.llAddStationToMainList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.llAddStationToMainList.AutoSize = true;
            this.llAddStationToMainList.Location = new System.Drawing.Point(9, 309);
            this.llAddStationToMainList.Name = "llAddStationToMainList";
            this.llAddStationToMainList.Size = new System.Drawing.Size(272, 13);
            this.llAddStationToMainList.TabIndex = 20;
            this.llAddStationToMainList.TabStop = true;
            this.llAddStationToMainList.Text = "Think this station should be in the main list? Contact US!";
            this.llAddStationToMainList.VisitedLinkColor = System.Drawing.Color.Blue;
            this.llAddStationToMainList.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llAddStationToMainList_LinkClicked);
            // 
            // bRemoveFolder
            // 
            this.bRemoveFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.bRemoveFolder.AutoSize = true;
            this.bRemoveFolder.Location = new System.Drawing.Point(292, 43);
            this.bRemoveFolder.Name = "bRemoveFolder";
            this.bRemoveFolder.Size = new System.Drawing.Size(98, 25);
            this.bRemoveFolder.TabIndex = 22;
            this.bRemoveFolder.Text = "&Remove";
            this.bRemoveFolder.UseVisualStyleBackColor = true;
            this.bRemoveFolder.Click += new System.EventHandler(this.bRemoveFolder_Click_1);
            // 
            // bRename
            // 
            this.bRename.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.bRename.AutoSize = true;
            this.bRename.Location = new System.Drawing.Point(292, 74);
            this.bRename.Name = "bRename";
            this.bRename.Size = new System.Drawing.Size(98, 25);
            this.bRename.TabIndex = 23;
            this.bRename.Text = "Re&name";
            this.bRename.UseVisualStyleBackColor = true;
            this.bRename.Click += new System.EventHandler(this.bRename_Click);
            // 
            // bFindStationOnSite
            // 
            this.bFindStationOnSite.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bFindStationOnSite.Location = new System.Drawing.Point(270, 501);
            this.bFindStationOnSite.Name = "bFindStationOnSite";
            this.bFindStationOnSite.Size = new System.Drawing.Size(176, 25);
            this.bFindStationOnSite.TabIndex = 24;
            this.bFindStationOnSite.Text = "Find stations on site";
            this.bFindStationOnSite.UseVisualStyleBackColor = true;
            this.bFindStationOnSite.Click += new System.EventHandler(this.bFindStationOnSite_Click);
            // 
            // cbShowHidden
            // 
            this.cbShowHidden.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cbShowHidden.AutoSize = true;
            this.cbShowHidden.Checked = true;
            this.cbShowHidden.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbShowHidden.Location = new System.Drawing.Point(292, 105);
            this.cbShowHidden.Name = "cbShowHidden";
            this.cbShowHidden.Size = new System.Drawing.Size(88, 17);
            this.cbShowHidden.TabIndex = 26;
            this.cbShowHidden.Text = "Show hidden";
            this.cbShowHidden.UseVisualStyleBackColor = true;
            // 
            // bShareYourStations
            // 
            this.bShareYourStations.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bShareYourStations.AutoSize = true;
            this.bShareYourStations.Location = new System.Drawing.Point(444, 12);
            this.bShareYourStations.Name = "bShareYourStations";
            this.bShareYourStations.Size = new System.Drawing.Size(110, 25);
            this.bShareYourStations.TabIndex = 27;
            this.bShareYourStations.Text = "&Share your stations";
            this.bShareYourStations.UseVisualStyleBackColor = true;
            this.bShareYourStations.Click += new System.EventHandler(this.bShareYourStations_Click);
            // 
            // lbTagsLang
            // 
            this.lbTagsLang.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbTagsLang.FormattingEnabled = true;
            this.lbTagsLang.Location = new System.Drawing.Point(292, 159);
            this.lbTagsLang.Name = "lbTagsLang";
            this.lbTagsLang.Size = new System.Drawing.Size(132, 147);
            this.lbTagsLang.Sorted = true;
            this.lbTagsLang.TabIndex = 27;
            this.lbTagsLang.SelectedIndexChanged += new System.EventHandler(this.lbTagsLang_SelectedIndexChanged);
            // 
            // lbTagsContent
            // 
            this.lbTagsContent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbTagsContent.FormattingEnabled = true;
            this.lbTagsContent.Location = new System.Drawing.Point(425, 159);
            this.lbTagsContent.Name = "lbTagsContent";
            this.lbTagsContent.Size = new System.Drawing.Size(132, 147);
            this.lbTagsContent.Sorted = true;
            this.lbTagsContent.TabIndex = 28;
            this.lbTagsContent.SelectedIndexChanged += new System.EventHandler(this.lbTagsContent_SelectedIndexChanged);
            // 
            // lLanguageTags
            // 
            this.lLanguageTags.AutoSize = true;
            this.lLanguageTags.Location = new System.Drawing.Point(289, 143);
            this.lLanguageTags.Name = "lLanguageTags";
            this.lLanguageTags.Size = new System.Drawing.Size(78, 13);
            this.lLanguageTags.TabIndex = 29;
            this.lLanguageTags.Text = "Language tags";
            // 
            // lContentTags
            // 
            this.lContentTags.AutoSize = true;
            this.lContentTags.Location = new System.Drawing.Point(422, 143);
            this.lContentTags.Name = "lContentTags";
            this.lContentTags.Size = new System.Drawing.Size(67, 13);
            this.lContentTags.TabIndex = 30;
            this.lContentTags.Text = "Content tags";
            // 
            // llReadAboutTags
            // 
            this.llReadAboutTags.ActiveLinkColor = System.Drawing.Color.Blue;
            this.llReadAboutTags.AutoSize = true;
            this.llReadAboutTags.Location = new System.Drawing.Point(422, 309);
            this.llReadAboutTags.Name = "llReadAboutTags";
            this.llReadAboutTags.Size = new System.Drawing.Size(113, 13);
            this.llReadAboutTags.TabIndex = 31;
            this.llReadAboutTags.TabStop = true;
            this.llReadAboutTags.Text = "Learn more about tags";
            this.llReadAboutTags.VisitedLinkColor = System.Drawing.Color.Blue;
            this.llReadAboutTags.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llReadAboutTags_LinkClicked);
            // 
            // bDebugSaveStationList
            // 
            this.bDebugSaveStationList.Location = new System.Drawing.Point(425, 105);
            this.bDebugSaveStationList.Name = "bDebugSaveStationList";
            this.bDebugSaveStationList.Size = new System.Drawing.Size(132, 35);
            this.bDebugSaveStationList.TabIndex = 33;
            this.bDebugSaveStationList.Text = "Debug save station list";
            this.bDebugSaveStationList.UseVisualStyleBackColor = true;
            this.bDebugSaveStationList.Visible = false;
            this.bDebugSaveStationList.Click += new System.EventHandler(this.bDebugSaveStationList_Click);
            // 
            // MainEditStationList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(562, 531);
            this.Controls.Add(this.bDebugSaveStationList);
            this.Controls.Add(this.llReadAboutTags);
            this.Controls.Add(this.lContentTags);
            this.Controls.Add(this.lLanguageTags);
            this.Controls.Add(this.lbTagsContent);
            this.Controls.Add(this.lbTagsLang);
            this.Controls.Add(this.bShareYourStations);
            this.Controls.Add(this.cbShowHidden);
            this.Controls.Add(this.bFindStationOnSite);
            this.Controls.Add(this.tvStationList);
            this.Controls.Add(this.bRename);
            this.Controls.Add(this.bRemoveFolder);
            this.Controls.Add(this.llAddStationToMainList);
            this.Controls.Add(this.bAddStation);
            this.Controls.Add(this.gbStationEdit);
            this.Controls.Add(this.bForceListUpdate);
            this.Controls.Add(this.bSaveStation);
            this.Controls.Add(this.bRemoveStation);
            this.Controls.Add(this.bNewFolder);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainEditStationList";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "MainEditStationList";
            this.gbStationEdit.ResumeLayout(false);
            this.gbStationEdit.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
