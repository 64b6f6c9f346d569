namespace PrinoVex.MailMigration
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.mnuMain = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.homeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToPstToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importMsgToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkLogFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpContentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.preRequisiteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.registeredComponentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.supportOnlineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.activateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.picHeader = new System.Windows.Forms.PictureBox();
            this.pnlMainBody = new System.Windows.Forms.Panel();
            this.mnuMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picHeader)).BeginInit();
            this.SuspendLayout();
            // 
            // mnuMain
            // 
            this.mnuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.mnuMain.Location = new System.Drawing.Point(0, 0);
            this.mnuMain.Name = "mnuMain";
            this.mnuMain.Size = new System.Drawing.Size(810, 24);
            this.mnuMain.TabIndex = 0;
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.homeToolStripMenuItem,
            this.exportToPstToolStripMenuItem,
            this.importMsgToolStripMenuItem,
            this.checkLogFileToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // homeToolStripMenuItem
            // 
            this.homeToolStripMenuItem.Image = global::PrinoVex.ExportNotes.Properties.Resources.m_home;
            this.homeToolStripMenuItem.Name = "homeToolStripMenuItem";
            this.homeToolStripMenuItem.Text = "&Home";
            this.homeToolStripMenuItem.Click += new System.EventHandler(this.homeToolStripMenuItem_Click);
            // 
            // exportToPstToolStripMenuItem
            // 
            this.exportToPstToolStripMenuItem.Image = global::PrinoVex.ExportNotes.Properties.Resources.m_export_pst;
            this.exportToPstToolStripMenuItem.Name = "exportToPstToolStripMenuItem";
            this.exportToPstToolStripMenuItem.Text = "&Export NSF to PST";
            this.exportToPstToolStripMenuItem.Click += new System.EventHandler(this.exportToPstToolStripMenuItem_Click);
            // 
            // importMsgToolStripMenuItem
            // 
            this.importMsgToolStripMenuItem.Name = "importMsgToolStripMenuItem";
            this.importMsgToolStripMenuItem.Text = "&Import MSG files to PST";
            this.importMsgToolStripMenuItem.Click += new System.EventHandler(this.importMsgToolStripMenuItem_Click);
            // 
            // checkLogFileToolStripMenuItem
            // 
            this.checkLogFileToolStripMenuItem.Image = global::PrinoVex.ExportNotes.Properties.Resources.m_check_log_file;
            this.checkLogFileToolStripMenuItem.Name = "checkLogFileToolStripMenuItem";
            this.checkLogFileToolStripMenuItem.Text = "Check &log file";
            this.checkLogFileToolStripMenuItem.Click += new System.EventHandler(this.checkLogFileToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Image = global::PrinoVex.ExportNotes.Properties.Resources.m_exit;
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpContentToolStripMenuItem,
            this.preRequisiteToolStripMenuItem,
            this.registeredComponentToolStripMenuItem,
            this.supportOnlineToolStripMenuItem,
            this.activateToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Image = global::PrinoVex.ExportNotes.Properties.Resources.m_help;
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // helpContentToolStripMenuItem
            // 
            this.helpContentToolStripMenuItem.Image = global::PrinoVex.ExportNotes.Properties.Resources.m_help_content;
            this.helpContentToolStripMenuItem.Name = "helpContentToolStripMenuItem";
            this.helpContentToolStripMenuItem.Text = "Help &Content";
            this.helpContentToolStripMenuItem.Click += new System.EventHandler(this.helpContentToolStripMenuItem_Click);
            // 
            // preRequisiteToolStripMenuItem
            // 
            this.preRequisiteToolStripMenuItem.Image = global::PrinoVex.ExportNotes.Properties.Resources.m_pre_requisite;
            this.preRequisiteToolStripMenuItem.Name = "preRequisiteToolStripMenuItem";
            this.preRequisiteToolStripMenuItem.Text = "&Pre-requisite";
            this.preRequisiteToolStripMenuItem.Click += new System.EventHandler(this.preRequisiteToolStripMenuItem_Click);
            // 
            // registeredComponentToolStripMenuItem
            // 
            this.registeredComponentToolStripMenuItem.Image = global::PrinoVex.ExportNotes.Properties.Resources.m_registered_component;
            this.registeredComponentToolStripMenuItem.Name = "registeredComponentToolStripMenuItem";
            this.registeredComponentToolStripMenuItem.Text = "&Registered Components";
            this.registeredComponentToolStripMenuItem.Click += new System.EventHandler(this.registeredComponentToolStripMenuItem_Click);
            // 
            // supportOnlineToolStripMenuItem
            // 
            this.supportOnlineToolStripMenuItem.Image = global::PrinoVex.ExportNotes.Properties.Resources.m_suport_F_online;
            this.supportOnlineToolStripMenuItem.Name = "supportOnlineToolStripMenuItem";
            this.supportOnlineToolStripMenuItem.Text = "&Support Online";
            this.supportOnlineToolStripMenuItem.Click += new System.EventHandler(this.supportOnlineToolStripMenuItem_Click);
            // 
            // activateToolStripMenuItem
            // 
            this.activateToolStripMenuItem.Image = global::PrinoVex.ExportNotes.Properties.Resources.m_activate;
            this.activateToolStripMenuItem.Name = "activateToolStripMenuItem";
            this.activateToolStripMenuItem.Text = "&Activate";
            this.activateToolStripMenuItem.Click += new System.EventHandler(this.activateToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Image = global::PrinoVex.ExportNotes.Properties.Resources.m_about;
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Text = "A&bout";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // picHeader
            // 
            this.picHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.picHeader.Image = global::PrinoVex.ExportNotes.Properties.Resources.Export_Notes_8_0_Header;
            this.picHeader.Location = new System.Drawing.Point(0, 24);
            this.picHeader.Name = "picHeader";
            this.picHeader.Size = new System.Drawing.Size(810, 70);
            this.picHeader.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picHeader.TabStop = false;
            // 
            // pnlMainBody
            // 
            this.pnlMainBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMainBody.Location = new System.Drawing.Point(0, 94);
            this.pnlMainBody.Name = "pnlMainBody";
            this.pnlMainBody.Size = new System.Drawing.Size(810, 470);
            this.pnlMainBody.TabIndex = 1;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(810, 564);
            this.Controls.Add(this.pnlMainBody);
            this.Controls.Add(this.picHeader);
            this.Controls.Add(this.mnuMain);
            this.MainMenuStrip = this.mnuMain;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PrinoVex Export Notes v9.4";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.mnuMain.ResumeLayout(false);
            this.mnuMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picHeader)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip mnuMain;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem homeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportToPstToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importMsgToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem checkLogFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpContentToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem preRequisiteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem registeredComponentToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem supportOnlineToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem activateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.PictureBox picHeader;
        internal System.Windows.Forms.Panel pnlMainBody;
    }
}
