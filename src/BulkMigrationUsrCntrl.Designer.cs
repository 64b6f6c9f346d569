namespace PrinoVex.MailMigration
{
    partial class BulkMigrationUsrCntrl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.NsfContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.View_NsfContextMenu = new System.Windows.Forms.ToolStripMenuItem();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BulkMigrationUsrCntrl));
            this.mainTable = new System.Windows.Forms.TableLayoutPanel();
            this.pnlSelectNsfFiles = new System.Windows.Forms.Panel();
            this.tblInnerView = new System.Windows.Forms.TableLayoutPanel();
            this.pnlInnerLeft = new System.Windows.Forms.Panel();
            this.NSfGridView = new System.Windows.Forms.DataGridView();
            this.colNsfName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMailboxName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlInnerRight = new System.Windows.Forms.Panel();
            this.AddNsf_btn = new System.Windows.Forms.Button();
            this.AddFolder_btn = new System.Windows.Forms.Button();
            this.Remove_btn = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlBulkMigrationHeading = new System.Windows.Forms.Panel();
            this.lblBulkMigrationHeader = new System.Windows.Forms.Label();
            this.pnlAction = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnPrevious = new System.Windows.Forms.Button();
            this.ExportToPst_btn = new System.Windows.Forms.Button();
            this.selectDestinationFolder = new System.Windows.Forms.FolderBrowserDialog();
            this.loadNSFThread = new System.ComponentModel.BackgroundWorker();
            this.openNsfFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.NSFFolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.mainTable.SuspendLayout();
            this.pnlSelectNsfFiles.SuspendLayout();
            this.tblInnerView.SuspendLayout();
            this.pnlInnerLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NSfGridView)).BeginInit();
            this.pnlInnerRight.SuspendLayout();
            this.pnlBulkMigrationHeading.SuspendLayout();
            this.pnlAction.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTable
            // 
            this.mainTable.ColumnCount = 1;
            this.mainTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.mainTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.mainTable.Controls.Add(this.pnlSelectNsfFiles, 0, 1);
            this.mainTable.Controls.Add(this.pnlBulkMigrationHeading, 0, 0);
            this.mainTable.Controls.Add(this.pnlAction, 0, 2);
            this.mainTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTable.Location = new System.Drawing.Point(0, 0);
            this.mainTable.Margin = new System.Windows.Forms.Padding(0);
            this.mainTable.Name = "mainTable";
            this.mainTable.RowCount = 3;
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5.952381F));
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 94.04762F));
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 48F));
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 89F));
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 39F));
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTable.Size = new System.Drawing.Size(805, 467);
            this.mainTable.TabIndex = 1;
            // 
            // pnlSelectNsfFiles
            // 
            this.pnlSelectNsfFiles.BackColor = System.Drawing.Color.Transparent;
            this.pnlSelectNsfFiles.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlSelectNsfFiles.Controls.Add(this.tblInnerView);
            this.pnlSelectNsfFiles.Controls.Add(this.label1);
            this.pnlSelectNsfFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSelectNsfFiles.Location = new System.Drawing.Point(0, 24);
            this.pnlSelectNsfFiles.Margin = new System.Windows.Forms.Padding(0);
            this.pnlSelectNsfFiles.Name = "pnlSelectNsfFiles";
            this.pnlSelectNsfFiles.Size = new System.Drawing.Size(805, 394);
            this.pnlSelectNsfFiles.TabIndex = 32;
            // 
            // tblInnerView
            // 
            this.tblInnerView.BackColor = System.Drawing.Color.Transparent;
            this.tblInnerView.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tblInnerView.ColumnCount = 2;
            this.tblInnerView.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 82.19178F));
            this.tblInnerView.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 17.80822F));
            this.tblInnerView.Controls.Add(this.pnlInnerLeft, 0, 0);
            this.tblInnerView.Controls.Add(this.pnlInnerRight, 1, 0);
            this.tblInnerView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblInnerView.Location = new System.Drawing.Point(0, 13);
            this.tblInnerView.Name = "tblInnerView";
            this.tblInnerView.RowCount = 1;
            this.tblInnerView.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblInnerView.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblInnerView.Size = new System.Drawing.Size(805, 381);
            this.tblInnerView.TabIndex = 32;
            // 
            // pnlInnerLeft
            // 
            this.pnlInnerLeft.Controls.Add(this.NSfGridView);
            this.pnlInnerLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlInnerLeft.Location = new System.Drawing.Point(3, 3);
            this.pnlInnerLeft.Name = "pnlInnerLeft";
            this.pnlInnerLeft.Size = new System.Drawing.Size(655, 375);
            this.pnlInnerLeft.TabIndex = 0;
            // 
            // NSfGridView
            // 
            this.NSfGridView.AllowDrop = true;
            this.NSfGridView.AllowUserToAddRows = false;
            this.NSfGridView.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.DarkGray;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.Gray;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            this.NSfGridView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.NSfGridView.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.DimGray;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.NSfGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.NSfGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.NSfGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colNsfName,
            this.colMailboxName});
            this.NSfGridView.Cursor = System.Windows.Forms.Cursors.Default;
            this.NSfGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NSfGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
            this.NSfGridView.GridColor = System.Drawing.SystemColors.ControlText;
            this.NSfGridView.Location = new System.Drawing.Point(0, 0);
            this.NSfGridView.Margin = new System.Windows.Forms.Padding(0);
            this.NSfGridView.Name = "NSfGridView";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.Gray;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.Transparent;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.NSfGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.NSfGridView.RowHeadersVisible = false;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.Gray;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            this.NSfGridView.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.NSfGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.NSfGridView.ShowEditingIcon = false;
            this.NSfGridView.Size = new System.Drawing.Size(655, 375);
            this.NSfGridView.TabIndex = 2;
            this.NSfGridView.ContextMenuStrip = this.NsfContextMenu;
            // 
            // NsfContextMenu
            // 
            this.NsfContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.View_NsfContextMenu});
            this.NsfContextMenu.Name = "NsfContextMenu";
            // 
            // View_NsfContextMenu
            // 
            this.View_NsfContextMenu.Name = "View_NsfContextMenu";
            this.View_NsfContextMenu.Text = "View";
            this.View_NsfContextMenu.Click += new System.EventHandler(this.View_NsfContextMenu_Click);
            this.NSfGridView.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.NSfGridView_CellEndEdit);
            // 
            // colNsfName
            // 
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.White;
            this.colNsfName.DefaultCellStyle = dataGridViewCellStyle5;
            this.colNsfName.HeaderText = "NSF File";
            this.colNsfName.Name = "colNsfName";
            this.colNsfName.ReadOnly = true;
            this.colNsfName.Width = 600;
            // 
            // colMailboxName
            // 
            dataGridViewCellStyle6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.colMailboxName.DefaultCellStyle = dataGridViewCellStyle6;
            this.colMailboxName.HeaderText = "Mailbox Name";
            this.colMailboxName.Name = "colMailboxName";
            this.colMailboxName.Width = 230;
            // 
            // pnlInnerRight
            // 
            this.pnlInnerRight.BackColor = System.Drawing.Color.Transparent;
            this.pnlInnerRight.Controls.Add(this.AddNsf_btn);
            this.pnlInnerRight.Controls.Add(this.AddFolder_btn);
            this.pnlInnerRight.Controls.Add(this.Remove_btn);
            this.pnlInnerRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlInnerRight.Location = new System.Drawing.Point(661, 0);
            this.pnlInnerRight.Margin = new System.Windows.Forms.Padding(0);
            this.pnlInnerRight.Name = "pnlInnerRight";
            this.pnlInnerRight.Size = new System.Drawing.Size(144, 381);
            this.pnlInnerRight.TabIndex = 1;
            // 
            // AddNsf_btn
            // 
            this.AddNsf_btn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.AddNsf_btn.BackColor = System.Drawing.Color.White;
            this.AddNsf_btn.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AddNsf_btn.ForeColor = System.Drawing.Color.MidnightBlue;
            this.AddNsf_btn.Location = new System.Drawing.Point(18, 1);
            this.AddNsf_btn.Name = "AddNsf_btn";
            this.AddNsf_btn.Size = new System.Drawing.Size(115, 29);
            this.AddNsf_btn.TabIndex = 3;
            this.AddNsf_btn.Text = "Add Files";
            this.AddNsf_btn.UseVisualStyleBackColor = false;
            this.AddNsf_btn.Click += new System.EventHandler(this.AddNsf_btn_Click);
            // 
            // AddFolder_btn
            // 
            this.AddFolder_btn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.AddFolder_btn.BackColor = System.Drawing.Color.White;
            this.AddFolder_btn.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AddFolder_btn.ForeColor = System.Drawing.Color.MidnightBlue;
            this.AddFolder_btn.Location = new System.Drawing.Point(18, 39);
            this.AddFolder_btn.Name = "AddFolder_btn";
            this.AddFolder_btn.Size = new System.Drawing.Size(115, 29);
            this.AddFolder_btn.TabIndex = 4;
            this.AddFolder_btn.Text = "Add Folder";
            this.AddFolder_btn.UseVisualStyleBackColor = false;
            this.AddFolder_btn.Click += new System.EventHandler(this.AddFolder_btn_Click);
            // 
            // Remove_btn
            // 
            this.Remove_btn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Remove_btn.BackColor = System.Drawing.Color.White;
            this.Remove_btn.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Remove_btn.ForeColor = System.Drawing.Color.MidnightBlue;
            this.Remove_btn.Location = new System.Drawing.Point(18, 78);
            this.Remove_btn.Name = "Remove_btn";
            this.Remove_btn.Size = new System.Drawing.Size(115, 29);
            this.Remove_btn.TabIndex = 5;
            this.Remove_btn.Text = "Remove";
            this.Remove_btn.UseVisualStyleBackColor = false;
            this.Remove_btn.Click += new System.EventHandler(this.Remove_btn_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(455, 13);
            this.label1.TabIndex = 31;
            this.label1.Text = "Select Lotus Notes NSF files by clicking on Add File(s) or Add Folder.\r\n";
            // 
            // pnlBulkMigrationHeading
            // 
            this.pnlBulkMigrationHeading.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlBulkMigrationHeading.BackColor = System.Drawing.Color.Black;
            this.pnlBulkMigrationHeading.Controls.Add(this.lblBulkMigrationHeader);
            this.pnlBulkMigrationHeading.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlBulkMigrationHeading.Location = new System.Drawing.Point(0, 0);
            this.pnlBulkMigrationHeading.Margin = new System.Windows.Forms.Padding(0);
            this.pnlBulkMigrationHeading.Name = "pnlBulkMigrationHeading";
            this.pnlBulkMigrationHeading.Size = new System.Drawing.Size(805, 24);
            this.pnlBulkMigrationHeading.TabIndex = 29;
            this.pnlBulkMigrationHeading.Click += new System.EventHandler(this.pnlBulkMigrationHeading_Click);
            // 
            // lblBulkMigrationHeader
            // 
            this.lblBulkMigrationHeader.AutoSize = true;
            this.lblBulkMigrationHeader.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBulkMigrationHeader.ForeColor = System.Drawing.Color.White;
            this.lblBulkMigrationHeader.Location = new System.Drawing.Point(4, 5);
            this.lblBulkMigrationHeader.Name = "lblBulkMigrationHeader";
            this.lblBulkMigrationHeader.Size = new System.Drawing.Size(399, 13);
            this.lblBulkMigrationHeader.TabIndex = 0;
            this.lblBulkMigrationHeader.Text = "Step 2: Bulk Conversion for Lotus Notes to Microsoft Outlook";
            // 
            // pnlAction
            // 
            this.pnlAction.BackColor = System.Drawing.Color.Transparent;
            this.pnlAction.BackgroundImage = global::PrinoVex.ExportNotes.Properties.Resources.back3;
            this.pnlAction.Controls.Add(this.btnCancel);
            this.pnlAction.Controls.Add(this.btnPrevious);
            this.pnlAction.Controls.Add(this.ExportToPst_btn);
            this.pnlAction.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlAction.Location = new System.Drawing.Point(0, 418);
            this.pnlAction.Margin = new System.Windows.Forms.Padding(0);
            this.pnlAction.Name = "pnlAction";
            this.pnlAction.Size = new System.Drawing.Size(805, 49);
            this.pnlAction.TabIndex = 33;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.Color.White;
            this.btnCancel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnCancel.Location = new System.Drawing.Point(678, 11);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(115, 29);
            this.btnCancel.TabIndex = 30;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnPrevious
            // 
            this.btnPrevious.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrevious.BackColor = System.Drawing.Color.White;
            this.btnPrevious.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPrevious.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnPrevious.Location = new System.Drawing.Point(435, 11);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new System.Drawing.Size(115, 29);
            this.btnPrevious.TabIndex = 5;
            this.btnPrevious.Text = "< Previous";
            this.btnPrevious.UseVisualStyleBackColor = false;
            this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
            // 
            // ExportToPst_btn
            // 
            this.ExportToPst_btn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.ExportToPst_btn.BackColor = System.Drawing.Color.White;
            this.ExportToPst_btn.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ExportToPst_btn.ForeColor = System.Drawing.Color.MidnightBlue;
            this.ExportToPst_btn.Location = new System.Drawing.Point(556, 11);
            this.ExportToPst_btn.Name = "ExportToPst_btn";
            this.ExportToPst_btn.Size = new System.Drawing.Size(115, 29);
            this.ExportToPst_btn.TabIndex = 4;
            this.ExportToPst_btn.Text = "Next >";
            this.ExportToPst_btn.UseVisualStyleBackColor = false;
            this.ExportToPst_btn.Click += new System.EventHandler(this.ExportToPst_btn_Click);
            // 
            // loadNSFThread
            // 
            this.loadNSFThread.WorkerReportsProgress = true;
            // 
            // openNsfFileDialog
            // 
            this.openNsfFileDialog.FileName = "openNsfFileDialog";
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "FOLDER05.ICO");
            this.imageList.Images.SetKeyName(1, "Person.ico");
            // 
            // BulkMigrationUsrCntrl
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImage = global::PrinoVex.ExportNotes.Properties.Resources.back;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.mainTable);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "BulkMigrationUsrCntrl";
            this.Size = new System.Drawing.Size(805, 467);
            this.Load += new System.EventHandler(this.BulkMigrationUsrCntrl_Load);
            this.mainTable.ResumeLayout(false);
            this.pnlSelectNsfFiles.ResumeLayout(false);
            this.pnlSelectNsfFiles.PerformLayout();
            this.tblInnerView.ResumeLayout(false);
            this.pnlInnerLeft.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.NSfGridView)).EndInit();
            this.pnlInnerRight.ResumeLayout(false);
            this.pnlBulkMigrationHeading.ResumeLayout(false);
            this.pnlBulkMigrationHeading.PerformLayout();
            this.pnlAction.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        //Local Variables
        private System.Windows.Forms.TableLayoutPanel mainTable;
        private System.Windows.Forms.Panel pnlBulkMigrationHeading;
        private System.Windows.Forms.Label lblBulkMigrationHeader;
        private System.Windows.Forms.Panel pnlSelectNsfFiles;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridView NSfGridView;
        public System.Windows.Forms.FolderBrowserDialog selectDestinationFolder;
        private System.ComponentModel.BackgroundWorker loadNSFThread;
        private System.Windows.Forms.OpenFileDialog openNsfFileDialog;
        private System.Windows.Forms.ContextMenuStrip NsfContextMenu;
        private System.Windows.Forms.ToolStripMenuItem View_NsfContextMenu;
        private System.Windows.Forms.FolderBrowserDialog NSFFolderBrowserDialog;
        public System.Windows.Forms.ImageList imageList;
        public System.Windows.Forms.Panel pnlAction;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnPrevious;
        private System.Windows.Forms.Button ExportToPst_btn;
        private System.Windows.Forms.TableLayoutPanel tblInnerView;
        private System.Windows.Forms.Panel pnlInnerLeft;
        private System.Windows.Forms.Panel pnlInnerRight;
        private System.Windows.Forms.Button AddNsf_btn;
        private System.Windows.Forms.Button AddFolder_btn;
        private System.Windows.Forms.Button Remove_btn;
        private System.Windows.Forms.DataGridViewTextBoxColumn colNsfName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMailboxName;
    }
}
