/*
 * Lets the user pick a hotkey as a key from a drop-down list plus ALT, CTRL, SHIFT and Win
 * checkboxes, and turns the choice into a Constants.stHotKey and back. The constructor fills the
 * list so that each item's index equals the numeric Keys value it shows, which lets SelectedHotKey
 * read and write the key through SelectedIndex alone. Every list and checkbox change goes through
 * cbSomeSettingChanged to raise eValueChanged, except while SelectedHotKey is being assigned.
 */
using System;

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SolreRen.GlobalHotKeys
{
    public class ShortcutKeySelector : UserControl
    {
        /// <summary>
        /// Exposes the event's delegate itself, so assigning here replaces every existing
        /// subscriber rather than adding one.
        /// </summary>
        public NoParms cbValueChanged
        {
            get { return eValueChanged; }
            set { eValueChanged = value; }
        }

        public delegate void NoParms();

        public event NoParms eValueChanged;

        /// <summary>
        /// True only inside the SelectedHotKey setter, so loading a hotkey does not raise
        /// eValueChanged once for each control it changes.
        /// </summary>
        bool gBlockEventChanges = false;

        IContainer components = null;
        CheckBox cbAlt;
        CheckBox cbCTRL;
        CheckBox cbShift;
        CheckBox cbWin;
        ComboBox combobox;

        public ShortcutKeySelector()
        {
            InitializeComponent();
            
            combobox.SelectedIndexChanged += cbSomeSettingChanged;
            cbWin.CheckedChanged += cbSomeSettingChanged;
            cbCTRL.CheckedChanged += cbSomeSettingChanged;
            cbShift.CheckedChanged += cbSomeSettingChanged;
            cbAlt.CheckedChanged += cbSomeSettingChanged;
            
            
            // Item i is (Keys)i as text, so SelectedIndex doubles as the numeric key value; every key
            // code up to the highest, OemClear, gets an item.
            int Count = (int)Keys.OemClear + 1;
            
            combobox.SuspendLayout();
            combobox.Items.Clear();

            for (int i = 0; i < Count;i++)
            {
                Keys eKey = (Keys)i;
                combobox.Items.Add(eKey.ToString());
            }

            combobox.ResumeLayout();
            combobox.KeyDown += combobox_KeyDown;

        }

        void combobox_KeyDown(object sender, KeyEventArgs e)
        {
            // Keystrokes in the list are swallowed so typed text cannot change the selection.
            e.SuppressKeyPress = true;
        }

        void cbSomeSettingChanged(object sender, EventArgs e)
        {
            // No notification until a key is picked: ticking a modifier while the list is empty
            // stays silent.
            if (eValueChanged == null || gBlockEventChanges || combobox.SelectedIndex == -1)
            {
                return;
            }
            
            eValueChanged();
        }

        public Constants.stHotKey SelectedHotKey
        {
            get
            {
                Constants.stHotKey vStruct = new Constants.stHotKey();
                // Flags are summed as 1 ALT, 2 CTRL, 4 SHIFT and 8 Win; for example ALT plus CTRL
                // gives 3.
                int ModifierNumber = 0;

                // calculate modifiers
                if(cbAlt.Checked)
                {
                    ModifierNumber += (int)Constants.eKeyModifiers.Alt;
                }
                if(cbCTRL.Checked)
                {
                    ModifierNumber += (int)Constants.eKeyModifiers.Control;
                }
                if(cbShift.Checked)
                {
                    ModifierNumber += (int)Constants.eKeyModifiers.Shift;
                }
                if (cbWin.Checked)
                {
                    ModifierNumber += (int)Constants.eKeyModifiers.Windows;
                }
                vStruct.Modifier = (Constants.eKeyModifiers)ModifierNumber;
                // With no item selected this is (Keys)-1.
                vStruct.Key = (Keys)combobox.SelectedIndex;

                return vStruct;
            }
            set
            {
                gBlockEventChanges = true;
                // The key's number is used directly as the list index, so it must be below the
                // item count or ComboBox rejects it.
                combobox.SelectedIndex = (int)value.Key;

                // Every checkbox is assigned, not only the set ones, so flags left over from an
                // earlier hotkey are cleared.
                int Modifiers = (int)value.Modifier;

                // ALT
                if ((Modifiers & (int)Constants.eKeyModifiers.Alt) != 0)
                {
                    cbAlt.Checked = true;
                }
                else cbAlt.Checked = false;

                // CTRL
                if ((Modifiers & (int)Constants.eKeyModifiers.Control) != 0)
                {
                    cbCTRL.Checked = true;
                }
                else cbCTRL.Checked = false;
                
                //SHIFT
                if((Modifiers & (int)Constants.eKeyModifiers.Shift) != 0)
                {
                    cbShift.Checked = true;
                }
                else cbShift.Checked = false;

                //WIN
                if((Modifiers & (int)Constants.eKeyModifiers.Windows) != 0)
                {
                    cbWin.Checked = true;
                }
                else cbWin.Checked = false;

                gBlockEventChanges = false;
            }

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the four checkboxes in one row at the top and the key list under them, in a 226
        /// by 37 control.
        /// </summary>
        void InitializeComponent()
        {
            this.cbAlt = new CheckBox();
            this.cbCTRL = new CheckBox();
            this.cbShift = new CheckBox();
            this.cbWin = new CheckBox();
            this.combobox = new ComboBox();
            this.SuspendLayout();
            // 
            // cbAlt
            // 
            this.cbAlt.AutoSize = true;
            this.cbAlt.Location = new Point(3, 0);
            this.cbAlt.Name = "cbAlt";
            this.cbAlt.Size = new Size(46, 17);
            this.cbAlt.TabIndex = 1;
            this.cbAlt.Text = "ALT";
            this.cbAlt.UseVisualStyleBackColor = true;
            // 
            // cbCTRL
            // 
            this.cbCTRL.AutoSize = true;
            this.cbCTRL.Location = new Point(55, 0);
            this.cbCTRL.Name = "cbCTRL";
            this.cbCTRL.Size = new Size(54, 17);
            this.cbCTRL.TabIndex = 2;
            this.cbCTRL.Text = "CTRL";
            this.cbCTRL.UseVisualStyleBackColor = true;
            // 
            // cbShift
            // 
            this.cbShift.AutoSize = true;
            this.cbShift.Location = new Point(115, 0);
            this.cbShift.Name = "cbShift";
            this.cbShift.Size = new Size(57, 17);
            this.cbShift.TabIndex = 3;
            this.cbShift.Text = "SHIFT";
            this.cbShift.UseVisualStyleBackColor = true;
            // 
            // cbWin
            // 
            this.cbWin.AutoSize = true;
            this.cbWin.Location = new Point(178, 0);
            this.cbWin.Name = "cbWin";
            this.cbWin.Size = new Size(45, 17);
            this.cbWin.TabIndex = 4;
            this.cbWin.Text = "Win";
            this.cbWin.UseVisualStyleBackColor = true;
            // 
            // combobox
            // 
            this.combobox.FormattingEnabled = true;
            this.combobox.ImeMode = ImeMode.NoControl;
            this.combobox.Location = new Point(3, 16);
            this.combobox.Name = "combobox";
            this.combobox.Size = new Size(121, 21);
            this.combobox.TabIndex = 5;
            // 
            // ShortcutKeySelector
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.combobox);
            this.Controls.Add(this.cbWin);
            this.Controls.Add(this.cbShift);
            this.Controls.Add(this.cbCTRL);
            this.Controls.Add(this.cbAlt);
            this.Name = "ShortcutKeySelector";
            this.Size = new Size(226, 37);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    
    }
}
