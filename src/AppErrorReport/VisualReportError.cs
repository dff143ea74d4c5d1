/*
 * Shows a fixed-size crash dialog where the user can send a report, add a note, view the error or
 * close. Button clicks go to callbacks the owner sets through the cb properties. The SubmitError
 * given to the constructor reports the result through cbDoneWithSubmition. OnSubmitionCompletion
 * then switches to the form's thread and shows a retry message or a thank-you message, and may
 * open the returned UpdateURL.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

namespace AppErrorReport
{
    internal class VisualReportError : Form
    {
        /// <summary>
        /// InitializeComponent must run first, because SetDefaultText and the next line use the
        /// controls it creates. The Show error button starts hidden there and is made visible here.
        /// </summary>
        public VisualReportError(SubmitError iSB)
        {
            InitializeComponent();
            SetDefaultText();
            bShowError.Visible = true; //Vis "Vis &feil" som jeg sier.

            gSubmitError = iSB;
            gSubmitError.cbDoneWithSubmition += OnSubmitionCompletion;
        }
        #region Delegates / Events / callbacks
        public delegate void VoidCB();
        public delegate void ParmString(string ExtraInfo);
        event VoidCB gOnSubmitError;   //Dette skal skje når vi ønsker å sende feilmelding
        event VoidCB gOnShowError;     //Dette skal skje når bruker vil se feilmelding
        event ParmString gOnExtraInfo; //Dette skal skje når det kommer en extra info

        /// <summary>
        /// Each setter replaces any earlier handler instead of adding to it. All three must be set
        /// before their button is used, because the events are raised without a null check.
        /// </summary>
        public ParmString cbOnExtraInfo { set { gOnExtraInfo = value; } }
        public VoidCB cbOnSubmitError { set { gOnSubmitError = value; } }   
        public VoidCB cbOnShowError { set { gOnShowError = value; } }       
        #endregion
        void SetDefaultText()
        {
            tbInfo.Text = "The application has encountered a critical error, and need to close. Its recommended that you submit a crash report so product can be improved.";
            tbInfo.Text += "\r\nIf you submit this crash report, any information collected will be kept strictly confidential, it will NEVER be sold,traded or given away. The only information transmitted is from this application, and only the data related to the crash.";
            // Puts the caret at the end with nothing selected, so the read-only text does not
            // appear highlighted.
            tbInfo.Select(tbInfo.Text.Length, 0); //Deselect texten, burde ikke sees!
        }
        #region Form events
        private void g_bCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        private void g_bSubmit_Click(object sender, EventArgs e)
        {
            // The note is passed on only when the user has changed the placeholder set in
            // InitializeComponent, so the two strings must stay identical.
            if (tbExtraInfo.Text != "Any extra information you can provide would be useful")
            {
                gOnExtraInfo(tbExtraInfo.Text);
            }

            // Submit stays disabled until a failure result re-enables it, which stops a second
            // send while one is running.
            bSubmit.Enabled = false;
            gOnSubmitError();
        }
        /// <summary>
        /// Invoke runs the message on the thread that owns the form and waits for it to finish, so
        /// this handler still works when SubmitError raises it from another thread.
        /// </summary>
        void OnSubmitionCompletion(bool Succesfull)
        {
            if (Succesfull == false)
            {
                VoidCB Invoker = new VoidCB(SubmitionFailure);
                this.Invoke(Invoker);
            }
            else
            {
                VoidCB Invoker = new VoidCB(SubmitionSuccefull);
                this.Invoke(Invoker);
            }
        }
        private void SubmitionFailure()
        {
            MessageBox.Show("There was a error trying to submit the error reports, you can try again if you want or close the application now. If you choose to close the application the error will be submited at a later point", "Crash report summiting error");
            bSubmit.Enabled = true;
        }
        private void SubmitionSuccefull()
        {
            // UpdateType and UpdateURL are read from SubmitError after a successful send; any
            // value not listed gets the plain thank-you message.
            eReturnUpdateType CurrentUpdateType = gSubmitError.UpdateType;
            switch (CurrentUpdateType)
            {
                case eReturnUpdateType.InformationUpdate:
                    {
                        string title = "Crash report submitted";
                        string message = "Thank you for taking the time to submit this crash report, this will help improve the product.\r\n\r\nThere is information on your spesfic problem do you want to read it?";
                        if (MessageBox.Show(message, title, MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            StartURL(gSubmitError.UpdateURL);
                        }

                        break;
                    }
                case eReturnUpdateType.ApplicationUpdate:
                    {
                        string title = "Crash report submitted";
                        string message = "Thank you for taking the time to submit this crash report, this will help improve the product.\r\n\r\nThere is a update to program, do you want to learn more or download it?";
                        if (MessageBox.Show(message, title, MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            StartURL(gSubmitError.UpdateURL);
                        }

                        break;
                    }
                case eReturnUpdateType.NoUpdate:
                default:
                    {
                        MessageBox.Show("Thank you for taking the time to submit this crash report, this will help improve the product.", "Crash report submitted");
                        break;
                    }


            }

        }
        /// <summary>
        /// Process.Start passes the URL to the system's default handler. If that throws, the link
        /// is shown instead so the user can open it by hand.
        /// </summary>
        private void StartURL(string UpdateURL)
        {
            try
            {
                System.Diagnostics.Process.Start(UpdateURL);
            }
            catch
            {
                MessageBox.Show("For some reason starting the web browser failed, you have to open the link manually: " + gSubmitError.UpdateURL, "Failed to start web browser");
            }
        }
        private void g_bShowError_Click(object sender, EventArgs e)
        {
            gOnShowError();
        }
        #endregion
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.tbInfo = new System.Windows.Forms.TextBox();
            this.bSubmit = new System.Windows.Forms.Button();
            this.g_bCancel = new System.Windows.Forms.Button();
            this.bShowError = new System.Windows.Forms.Button();
            this.tbExtraInfo = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // tbInfo
            // 
            this.tbInfo.Location = new System.Drawing.Point(12, 12);
            this.tbInfo.Multiline = true;
            this.tbInfo.Name = "tbInfo";
            this.tbInfo.ReadOnly = true;
            this.tbInfo.Size = new System.Drawing.Size(431, 113);
            this.tbInfo.TabIndex = 0;
            // 
            // bSubmit
            // 
            this.bSubmit.Location = new System.Drawing.Point(12, 156);
            this.bSubmit.Name = "bSubmit";
            this.bSubmit.Size = new System.Drawing.Size(89, 33);
            this.bSubmit.TabIndex = 1;
            this.bSubmit.Text = "&Submit";
            this.bSubmit.UseVisualStyleBackColor = true;
            this.bSubmit.Click += new System.EventHandler(this.g_bSubmit_Click);
            // 
            // g_bCancel
            // 
            this.g_bCancel.Location = new System.Drawing.Point(107, 156);
            this.g_bCancel.Name = "g_bCancel";
            this.g_bCancel.Size = new System.Drawing.Size(89, 33);
            this.g_bCancel.TabIndex = 2;
            this.g_bCancel.Text = "&Cancel";
            this.g_bCancel.UseVisualStyleBackColor = true;
            this.g_bCancel.Click += new System.EventHandler(this.g_bCancel_Click);
            // 
            // bShowError
            // 
            this.bShowError.Location = new System.Drawing.Point(354, 156);
            this.bShowError.Name = "bShowError";
            this.bShowError.Size = new System.Drawing.Size(89, 33);
            this.bShowError.TabIndex = 3;
            this.bShowError.Text = "Show &error";
            this.bShowError.UseVisualStyleBackColor = true;
            this.bShowError.Visible = false;
            this.bShowError.Click += new System.EventHandler(this.g_bShowError_Click);
            // 
            // tbExtraInfo
            // 
            this.tbExtraInfo.Location = new System.Drawing.Point(12, 131);
            this.tbExtraInfo.Name = "tbExtraInfo";
            this.tbExtraInfo.Size = new System.Drawing.Size(431, 20);
            this.tbExtraInfo.TabIndex = 4;
            this.tbExtraInfo.Text = "Any extra information you can provide would be useful";
            // 
            // VisualReportError
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(455, 201);
            this.ControlBox = false;
            this.Controls.Add(this.tbExtraInfo);
            this.Controls.Add(this.bShowError);
            this.Controls.Add(this.g_bCancel);
            this.Controls.Add(this.bSubmit);
            this.Controls.Add(this.tbInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Name = "VisualReportError";
            this.Text = "Report Application error/crash";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TextBox tbInfo;
        private System.Windows.Forms.Button bSubmit;
        private System.Windows.Forms.Button g_bCancel;
        private System.Windows.Forms.Button bShowError;

        private SubmitError gSubmitError;
        private System.Windows.Forms.TextBox tbExtraInfo;
    }
}
