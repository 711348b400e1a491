using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using ColorPickerUi;

namespace CalmeTra
{
    public class frmGroupSelect : Form
    {

        private Panel panelGroupCate;

        private DataGridView sheetGridGroups;
        private DataGridViewTextBoxColumn GroupName;
        private DataGridViewTextBoxColumn GroupType;
        private DataGridViewTextBoxColumn GroupCode;
        public System.Windows.Forms.ComboBox comboBoxGroupCate;
        public static Byte FType;
        public static Char FExch;
        public static String FGrCode;
        public static String FGrName;


        private RecordStore AppObj;
        private BroadcastConverter[] GroupsArray;
        private BroadCastConverterObj BCastObj;
        private int WindowSelected;
        private System.ComponentModel.IContainer components = null;

        public frmGroupSelect(BroadCastConverterObj BCastObj)
        {

            InitializeComponent();
            this.BCastObj = BCastObj;

            this.GroupsArray = BCastObj.Exchanges;
            this.AppObj = this.BCastObj.groupManager;
            this.sheetGridGroups.MouseWheel += new System.Windows.Forms.MouseEventHandler(sheetGridGroups_MouseWheel);
            this.sheetGridGroups.KeyDown += new System.Windows.Forms.KeyEventHandler(this.sheetGridGroups_KeyDown);
            FormStartFormPosition();

            panelGroupCate.BackColor = Constants.MODULE_BACK_COLOR;
            panelGroupCate.ForeColor = Constants.MODULE_FORE_COLOR;
            sheetGridGroups.Font = Constants.FONT_TYPE;

            sheetGridGroups.RowsDefaultCellStyle.BackColor = Constants.MODULE_BACK_2_COLOR;
            sheetGridGroups.RowsDefaultCellStyle.ForeColor = Constants.MODULE_FORE_COLOR;
            sheetGridGroups.AlternatingRowsDefaultCellStyle.BackColor = Constants.MODULE_BACK_COLOR;
            sheetGridGroups.DefaultCellStyle.SelectionForeColor = Constants.SELECTED_ITEM_COLOR;
            sheetGridGroups.DefaultCellStyle.SelectionBackColor = Constants.SELECTED_ITEM_BACKCOLOR;

            
            sheetGridGroups.MultiSelect = false;
            sheetGridGroups.ReadOnly = false;
            sheetGridGroups.AllowUserToResizeColumns=false;
            
            sheetGridGroups.BackgroundColor = Constants.MODULE_BACK_COLOR;
            sheetGridGroups.ColumnHeadersDefaultCellStyle.Font = Constants.FONT_TYPE_HEADER;
            sheetGridGroups.ColumnHeadersDefaultCellStyle.BackColor = Constants.MODULE_BACK_2_COLOR;
            sheetGridGroups.ColumnHeadersDefaultCellStyle.ForeColor = Constants.MODULE_FORE_COLOR;
        }

        public static int MaxGroupCate = 8;
        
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
            DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.comboBoxGroupCate = new System.Windows.Forms.ComboBox();
            this.panelGroupCate = new System.Windows.Forms.Panel();
            this.sheetGridGroups = new System.Windows.Forms.DataGridView();
            this.GroupName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GroupType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GroupCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panelGroupCate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sheetGridGroups)).BeginInit();
            this.SuspendLayout();
            // 
            // comboBoxGroupCate
            // 
            this.comboBoxGroupCate.FormattingEnabled = true;
            this.comboBoxGroupCate.Location = new System.Drawing.Point(1, 2);
            this.comboBoxGroupCate.Name = "comboBoxGroupCate";
            this.comboBoxGroupCate.Size = new System.Drawing.Size(129, 21);
            this.comboBoxGroupCate.TabIndex = 0;
            this.comboBoxGroupCate.SelectedIndexChanged += new System.EventHandler(this.comboBoxGroupCate_SelectedIndexChanged);
            this.comboBoxGroupCate.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBoxGroupCate_KeyPress);
            // 
            // panelGroupCate
            // 
            this.panelGroupCate.Controls.Add(this.comboBoxGroupCate);
            this.panelGroupCate.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelGroupCate.Location = new System.Drawing.Point(0, 0);
            this.panelGroupCate.Name = "panelGroupCate";
            this.panelGroupCate.Size = new System.Drawing.Size(219, 25);
            this.panelGroupCate.TabIndex = 1;
            // 
            // sheetGridGroups
            // 
            this.sheetGridGroups.AllowUserToResizeRows=false;
            this.sheetGridGroups.AllowUserToAddRows = false;
            this.sheetGridGroups.BackgroundColor = System.Drawing.Color.White;
            this.sheetGridGroups.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.Raised;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.sheetGridGroups.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.sheetGridGroups.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.sheetGridGroups.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.GroupName,this.GroupType,this.GroupCode});
            this.sheetGridGroups.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sheetGridGroups.EnableHeadersVisualStyles = false;
            this.sheetGridGroups.Location = new System.Drawing.Point(0, 25);
            this.sheetGridGroups.MultiSelect = false;
            this.sheetGridGroups.Name = "sheetGridGroups";
            this.sheetGridGroups.ReadOnly = true;
            this.sheetGridGroups.RowHeadersVisible = false;
            this.sheetGridGroups.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.sheetGridGroups.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.sheetGridGroups.Size = new System.Drawing.Size(219, 181);
            this.sheetGridGroups.TabIndex = 0;
            this.sheetGridGroups.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.sheetGridGroups_CellClick);
            this.sheetGridGroups.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.sheetGridGroups_KeyPress);
            // 
            // GroupName
            // 
            this.GroupName.HeaderText = "Name";
            this.GroupName.Name = "GroupName";
            this.GroupName.ReadOnly = true;
            // 
            // GroupType
            // 
            this.GroupType.HeaderText = "Type";
            this.GroupType.Name = "GroupType";
            this.GroupType.ReadOnly = true;
            // 
            // GroupCode
            // 
            this.GroupCode.HeaderText = "Code";
            this.GroupCode.Name = "GroupCode";
            this.GroupCode.ReadOnly = true;
            // 
            // frmGroupSelect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(219, 206);
            this.Controls.Add(this.sheetGridGroups);
            this.Controls.Add(this.panelGroupCate);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGroupSelect";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Groups";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmChartGroupSelect_FormClosing);
            this.Load += new System.EventHandler(this.frmChartGroupSelect_Load);
            this.Shown += new System.EventHandler(this.frmChartGroupSelect_Shown);
            this.panelGroupCate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sheetGridGroups)).EndInit();
            this.ResumeLayout(false);

        }

        private void frmChartGroupSelect_Load(object Sender, EventArgs e)
        {
            comboBoxGroupCate.Items.Clear();
            
            sheetGridGroups.RowCount = 1;
            sheetGridGroups.Columns[0].Width = 200;
            sheetGridGroups.Columns[1].Width = sheetGridGroups.Columns[1].MinimumWidth;
            sheetGridGroups.Columns[2].Width = sheetGridGroups.Columns[2].MinimumWidth;
            sheetGridGroups.Rows[0].Cells[0].Value = "";
            sheetGridGroups.Rows[0].Cells[1].Value = "";
            sheetGridGroups.Rows[0].Cells[2].Value = "";

            for (int i = 0; i < MaxGroupCate; i++)
                comboBoxGroupCate.Items.Add(new String(RecordStore.Exchanges[i].Code));
            
            comboBoxGroupCate.SelectedIndex=1;
            sheetGridGroups.Columns[1].Visible = false;
            sheetGridGroups.Columns[2].Visible = false;
        }

        private void frmChartGroupSelect_Shown(object Sender, EventArgs e)
        {

            FType = (byte)0;
            FGrCode = "";
            FGrName = "";
            ComboBoxGroupCateChange(Sender);
        }

        public void ComboBoxGroupCateChange(Object Sender)
        {
            Char Type = (Char)FType;
            
            
            AppObj.LookupExchange(comboBoxGroupCate.Text.TrimEnd(), out FExch,out Type);
            FType = (Byte)Type;
            
            if (FExch == 'C')
            {
                FGrCode = "USA";
                FGrName = "Revenue";
                AppObj.FilterMembersByGroup((Char)FType, FGrCode);
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                FillSGWithGroup(Type);
                sheetGridGroups.FirstDisplayedScrollingRowIndex=0;
                sheetGridGroups.Rows[0].Cells[0].Selected=true;
            }
        }

        public void FillSGWithGroup(Char GrTyp)
        {
            //Loads interested group into the frmGroupSelect
            int NoOfGroups, i;
            bool Update;

            try
            { 
			        sheetGridGroups.RowCount=1;
        			for(i=0;i < sheetGridGroups.RowCount;i++)
                    {
                        sheetGridGroups.Rows[i].Cells[0].Value = "";
                        sheetGridGroups.Rows[i].Cells[1].Value = ' ';
                        sheetGridGroups.Rows[i].Cells[2].Value = "";
                    }

			        Update=true;

			        AppObj.FilterGroups(GrTyp,Update);

			        NoOfGroups=AppObj.GroupResults.Length;

			        if (GrTyp=='D')
                    {
                        sheetGridGroups.Rows[0].Cells[0].Value = "Revenue";
                        sheetGridGroups.Rows[0].Cells[1].Value = 'C';
                        sheetGridGroups.Rows[0].Cells[2].Value = "USA";
                    }

                    if(NoOfGroups==0)
                    {
                        return;
                    }
        			
			        int off = (GrTyp=='D') ? 1 : 0;
			        sheetGridGroups.RowCount=NoOfGroups + off;

			        for(i=0;i < NoOfGroups;i++)
                    {
                        sheetGridGroups.Rows[i + off].Cells[0].Value = new String(AppObj.GroupResults[i].GrName).Substring(0, (int)AppObj.GroupResults[i].GrNameLength);
                        sheetGridGroups.Rows[i + off].Cells[1].Value = Convert.ToString(AppObj.GroupResults[i].GrType);
                        sheetGridGroups.Rows[i + off].Cells[2].Value = new String(AppObj.GroupResults[i].GrCode).Substring(0, (int)AppObj.GroupResults[i].GrCodeLength);
                    }
            }

            catch (Exception Ex) {
                ErrorLogger.LogError(Ex);
            } 

        }

        public void FillGridWithGroups()
        {
            // Loads interested groups into frmGroupSelect
            sheetGridGroups.RowCount=MaxGroupCate;


            for(int i=0; i<MaxGroupCate;i++)
            {
                sheetGridGroups.Rows[i].Cells[0].Value = ( this.GroupsArray[0].ScripGroups[i].Label);
                sheetGridGroups.Rows[i].Cells[1].Value = ( this.GroupsArray[0].ScripGroups[i].Total);
                sheetGridGroups.Rows[i].Cells[2].Value = ( this.GroupsArray[0].ScripGroups[i].Id);
    
            }
        }

        private void comboBoxGroupCate_SelectedIndexChanged(Object Sender, EventArgs e)
        {
            try
            {
                ComboBoxGroupCateChange(Sender);
                sheetGridGroups.Select();
            }

            catch (Exception Ex) {
                ErrorLogger.LogError(Ex);
            }
        }


        private void frmChartGroupSelect_FormClosing(Object Sender, FormClosingEventArgs e)
        {

            try
            {
                if (e.CloseReason == CloseReason.FormOwnerClosing || e.CloseReason == CloseReason.ApplicationExitCall ||
                    e.CloseReason == CloseReason.WindowsShutDown || e.CloseReason == CloseReason.TaskManagerClosing)
                    return;
                e.Cancel = !this.Modal;
                this.Hide();
            }

            catch (Exception Ex) {
                ErrorLogger.LogError(Ex);
            }
        }

        private void sheetGridGroups_CellClick(Object Sender, DataGridViewCellEventArgs e)
        {
            Char GrTp;

            if (e.RowIndex != -1)
            {
                if (sheetGridGroups[0,e.RowIndex].Value == (object)"")
                    return;

                GrTp = Convert.ToChar(sheetGridGroups[1,e.RowIndex].Value);

                // Explicitly Cast a byte
                FType = Convert.ToByte(GrTp);

                FGrCode = Convert.ToString(sheetGridGroups[2,e.RowIndex].Value);
                FGrName = Convert.ToString(sheetGridGroups[0,e.RowIndex].Value);
                AppObj.FilterMembersByGroup((Char)FType, FGrCode);
                this.DialogResult = DialogResult.OK;

            }
        }

        private void comboBoxGroupCate_KeyPress(Object Sender, KeyPressEventArgs e)
        {
            try
            {
                if (e.KeyChar != System.Convert.ToChar(13))
                    return;
                SendKeys.Send("{TAB}");
            }
            catch (Exception Ex )
            {
                ErrorLogger.LogError(Ex);
            }
        }

		private void sheetGridGroups_KeyPress(Object Sender, KeyPressEventArgs e)
		{
			try
			{
                if (e.KeyChar != '\r')
                    return;

                DataGridView dgv = (DataGridView)Sender;
                if (sheetGridGroups[0, dgv.CurrentRow.Index].Value == null)
                    return;

                Char GrTp = Convert.ToChar(sheetGridGroups[1, dgv.CurrentRow.Index].Value);

                // Explicitly Cast a byte
                FType = Convert.ToByte(GrTp);

                FGrCode = Convert.ToString(sheetGridGroups[2, dgv.CurrentRow.Index].Value);
                FGrName = Convert.ToString(sheetGridGroups[0, dgv.CurrentRow.Index].Value);
                AppObj.FilterMembersByGroup((Char)FType, FGrCode);
                this.DialogResult = DialogResult.OK;

			}
			
			catch ( Exception Ex ) {
				ErrorLogger.LogError(Ex);
			}
		}


		private void sheetGridGroups_KeyDown(Object Sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
				e.Handled = true;
		}

		private void sheetGridGroups_MouseWheel(System.Object sender, System.Windows.Forms.MouseEventArgs e )
		{
			if (e.Delta < 0 ) {
				WindowSelected = WindowSelected + System.Windows.Forms.SystemInformation.MouseWheelScrollLines;
				if (WindowSelected > sheetGridGroups.RowCount - 1) {
					WindowSelected = sheetGridGroups.RowCount - 1;
				}
				sheetGridGroups.Rows[WindowSelected].Cells[0].Selected = true;
									
				} else if (e.Delta > 0 ) {
				if (e.Delta != 0 ) {
					WindowSelected = WindowSelected - System.Windows.Forms.SystemInformation.MouseWheelScrollLines;
					if (WindowSelected > sheetGridGroups.RowCount - 1) WindowSelected = sheetGridGroups.RowCount - 1;
					if (WindowSelected < 0 ) WindowSelected = 0;
					sheetGridGroups.Rows[WindowSelected].Cells[0].Selected = true;
					
				}
			}
		}
        private void FormStartFormPosition()
        {
            this.BackColor = Constants.MODULE_BACK_COLOR;            
            this.comboBoxGroupCate.FlatStyle = FlatStyle.Flat;
        }

        internal void LoadAllGroups()
        {
            this.sheetGridGroups.Rows.Clear();
            int k = -1;
            for (int count=0;count<12;count++)
            {
                try
                {
                    if (this.GroupsArray[count].ScripGroups == null)
                        continue;
                    int groupCount = this.GroupsArray[count].ScripGroups.Length;    
                    for (int i = 0; i < groupCount; i++)
                    {
                        k++; int rowIndex = sheetGridGroups.Rows.Add();
                        sheetGridGroups.Rows[k].Cells[0].Value = (this.GroupsArray[count].ScripGroups[i].Label);
                        sheetGridGroups.Rows[k].Cells[1].Value = (this.GroupsArray[count].ScripGroups[i].Total);
                        sheetGridGroups.Rows[k].Cells[2].Value = (this.GroupsArray[count].ScripGroups[i].Id);
                    }
                }
                catch (Exception Ex)
                {
                    ErrorLogger.LogError(Ex);
                }
            }
        }


        internal void ReloadUnitGroups()
        {
            this.sheetGridGroups.Rows.Clear();
            FillSGWithGroup('U');
        }
    }
}
