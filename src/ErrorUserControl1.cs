/*
 * Builds a user control holding a single grid docked to fill it, with three read-only text columns
 * named Name, Status and Message and no row headers.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PrinoVex.ExportNotes
{
    public class ErrorUserControl1 : UserControl
    {
        private IContainer components;
        internal DataGridView errorDataGridView;
        /// <summary>
        /// This field hides the inherited Control.Name, so inside the class this.Name means this
        /// column and the control's own Name is never set here.
        /// </summary>
        private DataGridViewTextBoxColumn Name;
        private DataGridViewTextBoxColumn Status;
        private DataGridViewTextBoxColumn Message;

        [System.Diagnostics.DebuggerNonUserCode]
        public ErrorUserControl1()
        {
            this.components = null;
            this.InitializeComponent();
        }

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
            this.errorDataGridView = new DataGridView();
            this.Name = new DataGridViewTextBoxColumn();
            this.Status = new DataGridViewTextBoxColumn();
            this.Message = new DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)this.errorDataGridView).BeginInit();
            this.SuspendLayout();
            this.errorDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.errorDataGridView.Columns.AddRange(this.Name, this.Status, this.Message);
            this.errorDataGridView.Dock = DockStyle.Fill;
            this.errorDataGridView.Location = new Point(0, 0);
            this.errorDataGridView.Margin = new Padding(0);
            this.errorDataGridView.Name = "errorDataGridView";
            this.errorDataGridView.RowHeadersVisible = false;
            this.errorDataGridView.Size = new Size(403, 236);
            this.errorDataGridView.TabIndex = 26;
            this.Name.HeaderText = "Name";
            this.Name.Name = "Name";
            this.Name.ReadOnly = true;
            this.Status.HeaderText = "Status";
            this.Status.Name = "Status";
            this.Status.ReadOnly = true;
            this.Message.HeaderText = "Message";
            this.Message.Name = "Message";
            this.Message.ReadOnly = true;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.errorDataGridView);
            this.Size = new Size(403, 236);
            ((System.ComponentModel.ISupportInitialize)this.errorDataGridView).EndInit();
            this.ResumeLayout(false);
        }
    }
}
