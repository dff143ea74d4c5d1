/*
 * A small dialog that asks for one folder name, used both to create and to rename a folder. The
 * caller sets CreateNewFolder, and may preset FolderName, before showing it. Return or the button
 * runs the same validation, which sets the success flag and closes only when the trimmed name is
 * non-empty and holds no invalid path or file name character. Escape closes with the flag left
 * false, and the caller then reads SuccefullOperation and FolderName.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using RSP_Shared;
using System.IO;

namespace Radio_Stream_Player.EditStationList
{
    public class CreateFolder : Form
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TextBox tbFolderName;
		private System.Windows.Forms.Button bCreate;

		bool gSuccefullOperation;
		bool gCreateNewFolder;
		ArrayList gCurrentFolders;

		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Designer layout; the text box starts with a default name that the caller can replace
		/// through FolderName.
		/// </summary>
		private void InitializeComponent()
		{
			this.tbFolderName = new System.Windows.Forms.TextBox();
			this.bCreate = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// tbFolderName
			// 
			this.tbFolderName.Location = new System.Drawing.Point( 12, 12 );
			this.tbFolderName.Name = "tbFolderName";
			this.tbFolderName.Size = new System.Drawing.Size( 100, 20 );
			this.tbFolderName.TabIndex = 0;
			this.tbFolderName.Text = "New Folder";
			// 
			// bCreate
			// 
			this.bCreate.AutoSize = true;
			this.bCreate.Location = new System.Drawing.Point( 124, 11 );
			this.bCreate.Name = "bCreate";
			this.bCreate.Size = new System.Drawing.Size( 63, 23 );
			this.bCreate.TabIndex = 1;
			this.bCreate.Text = "Create";
			this.bCreate.UseVisualStyleBackColor = true;
			this.bCreate.Click += new System.EventHandler( this.bCreate_Click );
			// 
			// CreateFolder
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.ClientSize = new System.Drawing.Size( 199, 48 );
			this.Controls.Add( this.bCreate );
			this.Controls.Add( this.tbFolderName );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "CreateFolder";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Create new folder";
			this.ResumeLayout( false );
			this.PerformLayout();

		}

		public CreateFolder()
		{
			InitializeComponent();
			
			gSuccefullOperation = false;

			Shown += new EventHandler( CreateFolder_Shown );
			tbFolderName.KeyUp += new KeyEventHandler( CreateFolder_KeyUp );
		}
		/// <summary>
		/// This runs on Shown rather than in the constructor, so a CreateNewFolder value set after
		/// construction still decides the translated labels.
		/// </summary>
		private void CreateFolder_Shown( object sender, EventArgs e )
		{
			if ( gCreateNewFolder )
			{
				bCreate.Text = MainWindow.TranSystem.GetTranslation( "Create" );
				Text = MainWindow.TranSystem.GetTranslation( "CreateNewFolder" );
			}
			else
			{
				bCreate.Text = MainWindow.TranSystem.GetTranslation( "Rename" );
				Text = MainWindow.TranSystem.GetTranslation( "RenameFolder" );
			}
		}
		private void CreateFolder_KeyUp( object sender, KeyEventArgs e )
		{
			if ( e.KeyCode == Keys.Return )
			{
				TryToCreateFolder();
				return;
			}
			else if ( e.KeyCode == Keys.Escape )
			{
				Close();
				return;
			}
		}
		public ArrayList CurrentFolders
		{
			get { return gCurrentFolders; }
			set { gCurrentFolders = value; }
		}

		public String FolderName
		{
			get { return tbFolderName.Text; }
			set { tbFolderName.Text = value; }
		}
		public bool SuccefullOperation
		{
			get { return gSuccefullOperation; }
		}
		public bool CreateNewFolder
		{
			get { return gCreateNewFolder; }
			set { gCreateNewFolder = value; }
		}

		private void bCreate_Click( object sender, EventArgs e )
		{
			TryToCreateFolder();
		}
		private void TryToCreateFolder()
		{
			// The local name hides the FolderName property: the trim only affects the checks, and
			// FolderName still returns the text as typed.
			String FolderName = tbFolderName.Text.Trim();
			if ( FolderName.Length == 0 )
			{
				MessageBox.Show( "You entered no text, the folder needs to have a name", "No text" );
				return;
			}
			if ( IsFolderStringBad( FolderName ) )
			{
				MessageBox.Show( "The folder name cannot contain the following chars:" + GetBadFolderCharString(), "Bad characters" );
				return;
			}
			// This is reached only when both checks pass, so a true SuccefullOperation means the
			// name was accepted.
			gSuccefullOperation = true;
			Close();
			return;
		}
		/// <summary>
		/// Returns true at the first character found in either invalid set; on Windows, "a/b"
		/// returns true at '/' because it is an invalid file name character.
		/// </summary>
		private bool IsFolderStringBad( String TheString )
		{
			Char[] BadCharsDir = Path.GetInvalidPathChars();
			Char[] BadCharsName = Path.GetInvalidFileNameChars();

			foreach ( Char Ch in TheString )
			{
				for ( int n = 0; n < BadCharsDir.Length; n++ )
				{
					if ( Ch == BadCharsDir[ n ] )
						return true;
                }
				for ( int n = 0; n < BadCharsName.Length; n++ )
				{
					if ( Ch == BadCharsName[ n ] )
						return true;
				}
			}
			return false; // We check all the chars and found no bad ones
		}
		/// <summary>
		/// Each character gets a leading space, and one that is in both sets is listed twice.
		/// </summary>
		private String GetBadFolderCharString()
		{
			String NewResult = "";
			Char[] BadCharsDir = Path.GetInvalidPathChars();
			Char[] BadCharsName = Path.GetInvalidFileNameChars();

			for ( int n = 0; n < BadCharsDir.Length; n++ )
			{
				NewResult += " " + BadCharsDir[ n ];

			}
			for ( int n = 0; n < BadCharsName.Length; n++ )
			{
				NewResult += " " + BadCharsName[ n ];
			}
			return NewResult;
		}
	}
}
