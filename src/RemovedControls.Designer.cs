namespace PrinoVex.MailMigration
{
    partial class RemovedControls
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TableLayoutPanel tblSecond;
        private System.Windows.Forms.Panel pnlInnerTabCntrlNLabel;
        private System.Windows.Forms.Label lblSelNsfName;
        public System.Windows.Forms.TabControl dominoTabControl;
        public System.Windows.Forms.TabPage mailTab;
        public System.Windows.Forms.DataGridView mailDataGridView;
        public System.Windows.Forms.TabPage contactsTab;
        public System.Windows.Forms.DataGridView contactsDataGridView;
        public System.Windows.Forms.TabPage toDoTab;
        public System.Windows.Forms.DataGridView toDoDataGridView;
        public System.Windows.Forms.TabPage calendarTab;
        public System.Windows.Forms.DataGridView calendarDataGridView;
        public System.Windows.Forms.TreeView dominoTreeView;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tblSecond = new System.Windows.Forms.TableLayoutPanel();
            this.pnlInnerTabCntrlNLabel = new System.Windows.Forms.Panel();
            this.lblSelNsfName = new System.Windows.Forms.Label();
            this.dominoTabControl = new System.Windows.Forms.TabControl();
            this.mailTab = new System.Windows.Forms.TabPage();
            this.mailDataGridView = new System.Windows.Forms.DataGridView();
            this.contactsTab = new System.Windows.Forms.TabPage();
            this.contactsDataGridView = new System.Windows.Forms.DataGridView();
            this.toDoTab = new System.Windows.Forms.TabPage();
            this.toDoDataGridView = new System.Windows.Forms.DataGridView();
            this.calendarTab = new System.Windows.Forms.TabPage();
            this.calendarDataGridView = new System.Windows.Forms.DataGridView();
            this.dominoTreeView = new System.Windows.Forms.TreeView();
            this.tblSecond.SuspendLayout();
            this.pnlInnerTabCntrlNLabel.SuspendLayout();
            this.dominoTabControl.SuspendLayout();
            this.mailTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mailDataGridView)).BeginInit();
            this.contactsTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.contactsDataGridView)).BeginInit();
            this.toDoTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.toDoDataGridView)).BeginInit();
            this.calendarTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.calendarDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // tblSecond
            // 
            this.tblSecond.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tblSecond.ColumnCount = 2;
            this.tblSecond.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 22.6087F));
            this.tblSecond.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 77.3913F));
            this.tblSecond.Controls.Add(this.pnlInnerTabCntrlNLabel, 1, 0);
            this.tblSecond.Controls.Add(this.dominoTreeView, 0, 0);
            this.tblSecond.Location = new System.Drawing.Point(40, 68);
            this.tblSecond.Margin = new System.Windows.Forms.Padding(0);
            this.tblSecond.Name = "tblSecond";
            this.tblSecond.RowCount = 1;
            this.tblSecond.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblSecond.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblSecond.Size = new System.Drawing.Size(752, 279);
            this.tblSecond.TabIndex = 26;
            // 
            // pnlInnerTabCntrlNLabel
            // 
            this.pnlInnerTabCntrlNLabel.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.pnlInnerTabCntrlNLabel.Controls.Add(this.lblSelNsfName);
            this.pnlInnerTabCntrlNLabel.Controls.Add(this.dominoTabControl);
            this.pnlInnerTabCntrlNLabel.Location = new System.Drawing.Point(171, 1);
            this.pnlInnerTabCntrlNLabel.Margin = new System.Windows.Forms.Padding(0);
            this.pnlInnerTabCntrlNLabel.Name = "pnlInnerTabCntrlNLabel";
            this.pnlInnerTabCntrlNLabel.Size = new System.Drawing.Size(580, 277);
            this.pnlInnerTabCntrlNLabel.TabIndex = 25;
            // 
            // lblSelNsfName
            // 
            this.lblSelNsfName.AutoSize = true;
            this.lblSelNsfName.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblSelNsfName.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSelNsfName.Location = new System.Drawing.Point(0, 0);
            this.lblSelNsfName.Name = "lblSelNsfName";
            this.lblSelNsfName.Size = new System.Drawing.Size(125, 13);
            this.lblSelNsfName.TabIndex = 3;
            this.lblSelNsfName.Text = "Selected Mailbox :";
            // 
            // dominoTabControl
            // 
            this.dominoTabControl.Controls.Add(this.mailTab);
            this.dominoTabControl.Controls.Add(this.contactsTab);
            this.dominoTabControl.Controls.Add(this.toDoTab);
            this.dominoTabControl.Controls.Add(this.calendarTab);
            this.dominoTabControl.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dominoTabControl.Location = new System.Drawing.Point(0, 13);
            this.dominoTabControl.Margin = new System.Windows.Forms.Padding(0);
            this.dominoTabControl.Name = "dominoTabControl";
            this.dominoTabControl.Padding = new System.Drawing.Point(0, 0);
            this.dominoTabControl.SelectedIndex = 0;
            this.dominoTabControl.Size = new System.Drawing.Size(622, 264);
            this.dominoTabControl.TabIndex = 2;
            // 
            // mailTab
            // 
            this.mailTab.BackColor = System.Drawing.Color.White;
            this.mailTab.Controls.Add(this.mailDataGridView);
            this.mailTab.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mailTab.Location = new System.Drawing.Point(4, 22);
            this.mailTab.Margin = new System.Windows.Forms.Padding(0);
            this.mailTab.Name = "mailTab";
            this.mailTab.Size = new System.Drawing.Size(614, 238);
            this.mailTab.TabIndex = 0;
            this.mailTab.Text = "Mail";
            this.mailTab.UseVisualStyleBackColor = true;
            // 
            // mailDataGridView
            // 
            this.mailDataGridView.AllowUserToAddRows = false;
            this.mailDataGridView.AllowUserToDeleteRows = false;
            this.mailDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.mailDataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.mailDataGridView.BackgroundColor = System.Drawing.SystemColors.Window;
            this.mailDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mailDataGridView.Location = new System.Drawing.Point(0, 0);
            this.mailDataGridView.Name = "mailDataGridView";
            this.mailDataGridView.ReadOnly = true;
            this.mailDataGridView.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.mailDataGridView.RowHeadersVisible = false;
            this.mailDataGridView.Size = new System.Drawing.Size(614, 238);
            this.mailDataGridView.TabIndex = 0;
            // 
            // contactsTab
            // 
            this.contactsTab.Controls.Add(this.contactsDataGridView);
            this.contactsTab.Location = new System.Drawing.Point(4, 22);
            this.contactsTab.Name = "contactsTab";
            this.contactsTab.Size = new System.Drawing.Size(614, 238);
            this.contactsTab.TabIndex = 3;
            this.contactsTab.Text = "Contacts";
            this.contactsTab.UseVisualStyleBackColor = true;
            // 
            // contactsDataGridView
            // 
            this.contactsDataGridView.AllowUserToAddRows = false;
            this.contactsDataGridView.AllowUserToDeleteRows = false;
            this.contactsDataGridView.AllowUserToResizeRows = false;
            this.contactsDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.contactsDataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.contactsDataGridView.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.contactsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.contactsDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contactsDataGridView.Location = new System.Drawing.Point(0, 0);
            this.contactsDataGridView.Name = "contactsDataGridView";
            this.contactsDataGridView.ReadOnly = true;
            this.contactsDataGridView.RowHeadersVisible = false;
            this.contactsDataGridView.Size = new System.Drawing.Size(614, 238);
            this.contactsDataGridView.TabIndex = 0;
            // 
            // toDoTab
            // 
            this.toDoTab.Controls.Add(this.toDoDataGridView);
            this.toDoTab.Location = new System.Drawing.Point(4, 22);
            this.toDoTab.Margin = new System.Windows.Forms.Padding(0);
            this.toDoTab.Name = "toDoTab";
            this.toDoTab.Size = new System.Drawing.Size(614, 238);
            this.toDoTab.TabIndex = 1;
            this.toDoTab.Text = "To Do";
            this.toDoTab.UseVisualStyleBackColor = true;
            // 
            // toDoDataGridView
            // 
            this.toDoDataGridView.AllowUserToAddRows = false;
            this.toDoDataGridView.AllowUserToDeleteRows = false;
            this.toDoDataGridView.AllowUserToResizeRows = false;
            this.toDoDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.toDoDataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.toDoDataGridView.BackgroundColor = System.Drawing.SystemColors.Window;
            this.toDoDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.toDoDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toDoDataGridView.Location = new System.Drawing.Point(0, 0);
            this.toDoDataGridView.Name = "toDoDataGridView";
            this.toDoDataGridView.ReadOnly = true;
            this.toDoDataGridView.RowHeadersVisible = false;
            this.toDoDataGridView.Size = new System.Drawing.Size(614, 238);
            this.toDoDataGridView.TabIndex = 0;
            // 
            // calendarTab
            // 
            this.calendarTab.Controls.Add(this.calendarDataGridView);
            this.calendarTab.Location = new System.Drawing.Point(4, 22);
            this.calendarTab.Name = "calendarTab";
            this.calendarTab.Size = new System.Drawing.Size(614, 238);
            this.calendarTab.TabIndex = 2;
            this.calendarTab.Text = "Calendar";
            this.calendarTab.UseVisualStyleBackColor = true;
            // 
            // calendarDataGridView
            // 
            this.calendarDataGridView.AllowUserToAddRows = false;
            this.calendarDataGridView.AllowUserToDeleteRows = false;
            this.calendarDataGridView.AllowUserToResizeRows = false;
            this.calendarDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.calendarDataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.calendarDataGridView.BackgroundColor = System.Drawing.SystemColors.Window;
            this.calendarDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.calendarDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.calendarDataGridView.Location = new System.Drawing.Point(0, 0);
            this.calendarDataGridView.Name = "calendarDataGridView";
            this.calendarDataGridView.ReadOnly = true;
            this.calendarDataGridView.RowHeadersVisible = false;
            this.calendarDataGridView.Size = new System.Drawing.Size(614, 238);
            this.calendarDataGridView.TabIndex = 0;
            // 
            // dominoTreeView
            // 
            this.dominoTreeView.BackColor = System.Drawing.Color.White;
            this.dominoTreeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dominoTreeView.CheckBoxes = true;
            this.dominoTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dominoTreeView.Indent = 22;
            this.dominoTreeView.ItemHeight = 18;
            this.dominoTreeView.Location = new System.Drawing.Point(1, 1);
            this.dominoTreeView.Margin = new System.Windows.Forms.Padding(0);
            this.dominoTreeView.Name = "dominoTreeView";
            this.dominoTreeView.Size = new System.Drawing.Size(169, 277);
            this.dominoTreeView.TabIndex = 26;
            // 
            // RemovedControls
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tblSecond);
            this.Name = "RemovedControls";
            this.Size = new System.Drawing.Size(906, 525);
            this.tblSecond.ResumeLayout(false);
            this.pnlInnerTabCntrlNLabel.ResumeLayout(false);
            this.pnlInnerTabCntrlNLabel.PerformLayout();
            this.dominoTabControl.ResumeLayout(false);
            this.mailTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mailDataGridView)).EndInit();
            this.contactsTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.contactsDataGridView)).EndInit();
            this.toDoTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.toDoDataGridView)).EndInit();
            this.calendarTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.calendarDataGridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
