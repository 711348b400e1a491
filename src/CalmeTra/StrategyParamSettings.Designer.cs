namespace CalmeTra
{
    public partial class StrategyParamSettings
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components1 = null;
        private System.Windows.Forms.DataGridViewTextBoxColumn SECBODCODE;
        private System.Windows.Forms.DataGridViewTextBoxColumn SECNAMPRN;
        private System.Windows.Forms.DataGridViewTextBoxColumn VOLTIME;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ENA;
        private System.Windows.Forms.DataGridViewTextBoxColumn VOL;
        private System.Windows.Forms.DataGridViewTextBoxColumn PX1;
        private System.Windows.Forms.DataGridViewTextBoxColumn PX2;
        private System.Windows.Forms.DataGridViewTextBoxColumn PXSTP;
        private System.Windows.Forms.DataGridViewTextBoxColumn PXLASTSTP;
        private System.Windows.Forms.DataGridViewCheckBoxColumn coefSTOP;
        private System.Windows.Forms.DataGridViewTextBoxColumn MULTOG;
        internal System.Windows.Forms.DataGridView ParamGrid;

        public string thisText;
        public int RowPos;
        public System.Windows.Forms.DataGridView dgv;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components1 != null))
            {
                components1.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ParamGrid = new System.Windows.Forms.DataGridView();
            this.SECBODCODE = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SECNAMPRN = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.VOLTIME = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ENA = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.VOL = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PX1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PX2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PXSTP = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PXLASTSTP = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.coefSTOP = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.MULTOG = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.ParamGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // ParamGrid
            // 
            this.ParamGrid.AllowUserToAddRows = false;
            this.ParamGrid.AllowUserToResizeRows = false;
            this.ParamGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.ParamGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.SECBODCODE,
            this.SECNAMPRN,
            this.VOLTIME,
            this.ENA,
            this.VOL,
            this.PX1,
            this.PX2,
            this.PXSTP,
            this.PXLASTSTP,
            this.coefSTOP,
            this.MULTOG});
            this.ParamGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ParamGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
            this.ParamGrid.Location = new System.Drawing.Point(0, 0);
            this.ParamGrid.Name = "dataGridView2";
            this.ParamGrid.RowHeadersVisible = false;
            this.ParamGrid.Size = new System.Drawing.Size(604, 317);
            this.ParamGrid.TabIndex = 2;
            this.ParamGrid.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView2_CellEndEdit);
            // 
            // SECBODCODE
            // 
            this.SECBODCODE.HeaderText = "SECBODCODE";
            this.SECBODCODE.Name = "SECBODCODE";
            this.SECBODCODE.ReadOnly = true;
            this.SECBODCODE.Visible = false;
            // 
            // SECNAMPRN
            // 
            this.SECNAMPRN.HeaderText = "SECNAMPRN";
            this.SECNAMPRN.Name = "SECNAMPRN";
            this.SECNAMPRN.Visible = false;
            // 
            // VOLTIME
            // 
            this.VOLTIME.HeaderText = "VOLTIME";
            this.VOLTIME.Name = "VOLTIME";
            this.VOLTIME.ReadOnly = true;
            this.VOLTIME.Width = 50;
            // 
            // ENA
            // 
            this.ENA.HeaderText = "ENA";
            this.ENA.Name = "ENA";
            this.ENA.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ENA.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.ENA.Width = 50;
            // 
            // VOL
            // 
            this.VOL.HeaderText = "Vol";
            this.VOL.Name = "VOL";
            this.VOL.ReadOnly = true;
            this.VOL.Width = 200;
            // 
            // PX1
            // 
            this.PX1.HeaderText = "PX1";
            this.PX1.Name = "PX1";
            this.PX1.ReadOnly = true;
            // 
            // PX2
            // 
            this.PX2.HeaderText = "PX2";
            this.PX2.Name = "PX2";
            this.PX2.Width = 50;
            // 
            // PXSTP
            // 
            this.PXSTP.HeaderText = "PXSTP";
            this.PXSTP.Name = "PXSTP";
            this.PXSTP.Width = 50;
            // 
            // PXLASTSTP
            // 
            this.PXLASTSTP.HeaderText = "PXLASTSTP";
            this.PXLASTSTP.Name = "PXLASTSTP";
            this.PXLASTSTP.Width = 50;
            // 
            // coefSTOP
            // 
            this.coefSTOP.HeaderText = "coefSTOP";
            this.coefSTOP.Name = "coefSTOP";
            this.coefSTOP.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.coefSTOP.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.coefSTOP.Width = 50;
            // 
            // MULTOG
            // 
            this.MULTOG.HeaderText = "MULTOG";
            this.MULTOG.Name = "MULTOG";
            this.MULTOG.ReadOnly = true;
            // 
            // StrategyParamSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(604, 317);
            this.Controls.Add(this.ParamGrid);
            this.Name = "StrategyParamSettings";
            this.Text = "StrategyParamSettings";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.StrategyParamSettings_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.ParamGrid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
