/*
 * Builds a fixed-border progress window without a control box, holding one progress bar and two
 * rows of caption and value labels. The progress bar and the Mailbox and Folder labels are public
 * and start with no text, so their values must be set from outside the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PrinoVex.MailMigration
{
    public class BulkFormProgress : Form
    {
        private IContainer components;
        public ProgressBar progressStatus;
        public Label MailboxName;
        public Label FolderName;
        public Label Mailbox;
        public Label Folder;
        private Label lblNameOfCurrFolder;
        private Label lblSelectedNsfName;

        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(BulkFormProgress));
            this.progressStatus = new ProgressBar();
            this.MailboxName = new Label();
            this.FolderName = new Label();
            this.Mailbox = new Label();
            this.Folder = new Label();
            this.lblNameOfCurrFolder = new Label();
            this.lblSelectedNsfName = new Label();
            this.SuspendLayout();
            this.progressStatus.BackColor = SystemColors.ButtonHighlight;
            this.progressStatus.Location = new Point(32, 90);
            this.progressStatus.Name = "progressStatus";
            this.progressStatus.Size = new Size(388, 16);
            this.progressStatus.TabIndex = 0;
            this.MailboxName.AutoSize = true;
            this.MailboxName.Font = new Font("Verdana", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.MailboxName.Location = new Point(29, 24);
            this.MailboxName.Name = "MailboxName";
            this.MailboxName.Size = new Size(134, 13);
            this.MailboxName.TabIndex = 1;
            this.MailboxName.Text = "Current NSF Name :";
            this.FolderName.AutoSize = true;
            this.FolderName.Font = new Font("Verdana", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.FolderName.Location = new Point(65, 57);
            this.FolderName.Name = "FolderName";
            this.FolderName.Size = new Size(98, 13);
            this.FolderName.TabIndex = 2;
            this.FolderName.Text = "Folder Name :";
            this.Mailbox.AutoSize = true;
            this.Mailbox.Font = new Font("Verdana", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.Mailbox.Location = new Point(220, 24);
            this.Mailbox.Name = "Mailbox";
            this.Mailbox.Size = new Size(0, 13);
            this.Mailbox.TabIndex = 5;
            this.Folder.AutoSize = true;
            this.Folder.Font = new Font("Verdana", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.Folder.Location = new Point(223, 57);
            this.Folder.Name = "Folder";
            this.Folder.Size = new Size(0, 13);
            this.Folder.TabIndex = 6;
            this.lblNameOfCurrFolder.AutoSize = true;
            this.lblNameOfCurrFolder.Location = new Point(169, 57);
            this.lblNameOfCurrFolder.Name = "lblNameOfCurrFolder";
            this.lblNameOfCurrFolder.Size = new Size(127, 13);
            this.lblNameOfCurrFolder.TabIndex = 7;
            this.lblNameOfCurrFolder.Text = "Current Folder Name";
            this.lblSelectedNsfName.AutoSize = true;
            this.lblSelectedNsfName.Location = new Point(169, 24);
            this.lblSelectedNsfName.Name = "lblSelectedNsfName";
            this.lblSelectedNsfName.Size = new Size(119, 13);
            this.lblSelectedNsfName.TabIndex = 8;
            this.lblSelectedNsfName.Text = "Selected NSF Name";
            this.AutoScaleDimensions = new SizeF(7f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.ControlLightLight;
            this.ClientSize = new Size(447, 118);
            this.ControlBox = false;
            this.Controls.Add(this.lblSelectedNsfName);
            this.Controls.Add(this.lblNameOfCurrFolder);
            this.Controls.Add(this.Folder);
            this.Controls.Add(this.Mailbox);
            this.Controls.Add(this.FolderName);
            this.Controls.Add(this.MailboxName);
            this.Controls.Add(this.progressStatus);
            this.Font = new Font("Verdana", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
            this.Name = nameof(BulkFormProgress);
            this.Text = "Progress Report";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public BulkFormProgress()
        {
            this.components = null;
            this.InitializeComponent();
        }
    }
}
