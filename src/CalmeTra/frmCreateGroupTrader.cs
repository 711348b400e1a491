/*
 * Lets the user build the scrip list of one group in a three-column grid and save it through a
 * shared group store. The caller sets GrType, GrCode, GrName and Action, then shows the form. Add
 * opens a scrip picker and appends rows that are not already listed, and Remove deletes the row
 * last clicked. OK writes the group and each non-empty row to the store, sorts both lists and
 * saves them to their files. GridRow carries the clicked row from the grid's CellClick handler to
 * Remove, and a user close of a modeless window is turned into hiding so the same instance can be
 * shown again.
 */
using System;
using System.Drawing;
using System.Windows.Forms; 
using ColorPickerUi;

namespace CalmeTra
{
	public class frmCreateGroupTrader : System.Windows.Forms.Form
	{
        /// <summary>
        /// A single picker instance is created in the constructor and reused for every Add.
        /// </summary>
        private FormScripSelection objfrmScripSelection = null;
        /// <summary>
        /// Shared group store taken from the converter object, so changes made here are visible to
        /// other users of that store.
        /// </summary>
        private RecordStore objXMessage = null;
        /// <summary>
        /// Row that Remove acts on, set by CellClick; it starts at 0, so Remove without a prior
        /// click targets the first row.
        /// </summary>
        private int GridRow = 0;

        /// <summary>
        /// Must be set by the caller before OK: GrCode and GrName are dereferenced there, and
        /// Action decides whether old members are cleared first.
        /// </summary>
        public char GrType;
        public string GrCode;
        public string GrName;
        public string Action; 
        private BroadCastConverterObj rBroadCastConverterObj;
        private System.Windows.Forms.Panel panelHeader;
        private System.Windows.Forms.Panel panelButtom;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button ButtonClose;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Panel panelBody;
        public System.Windows.Forms.Label LabelGroupName;
        public System.Windows.Forms.Label LabelAction;
        public System.Windows.Forms.DataGridView ASGScrip;
        private System.Windows.Forms.DataGridViewTextBoxColumn ASGScrip_0, ASGScrip_1, ASGScrip_2, ASGScrip_3, ASGScrip_4, ASGScrip_5;
        private System.ComponentModel.IContainer components = null;

        public frmCreateGroupTrader(BroadCastConverterObj bcobj)
        {
            // Theme colours are applied after InitializeComponent so they override the designer's
            // hard-coded colours.
            InitializeComponent();
            rBroadCastConverterObj = bcobj;
            objfrmScripSelection = new FormScripSelection(rBroadCastConverterObj);
            objXMessage = bcobj.groupManager;

            this.BackColor = Constants.MODULE_BACK_COLOR;
            this.ForeColor = Constants.MODULE_FORE_COLOR;
            panelHeader.BackColor = Constants.MODULE_BACK_COLOR;
            panelButtom.BackColor = Constants.MODULE_BACK_COLOR;
            ASGScrip.AlternatingRowsDefaultCellStyle.BackColor = Constants.MODULE_BACK_COLOR;
            ASGScrip.RowsDefaultCellStyle.BackColor = Constants.MODULE_BACK_2_COLOR;
            ASGScrip.RowsDefaultCellStyle.ForeColor = Constants.MODULE_FORE_COLOR;
            ASGScrip.Font = Constants.FONT_TYPE;
            ASGScrip.ColumnHeadersDefaultCellStyle.Font = Constants.FONT_TYPE_HEADER;
            ASGScrip.ColumnHeadersDefaultCellStyle.BackColor = Constants.MODULE_BACK_2_COLOR;
            ASGScrip.ColumnHeadersDefaultCellStyle.ForeColor = Constants.MODULE_FORE_COLOR;
            ASGScrip.DefaultCellStyle.SelectionForeColor = Constants.SELECTED_ITEM_COLOR;
            ASGScrip.DefaultCellStyle.SelectionBackColor = Constants.SELECTED_ITEM_BACKCOLOR;
            ASGScrip.BackgroundColor = Constants.MODULE_BACK_COLOR;
            ASGScrip.ReadOnly = true;
            ASGScrip.AllowUserToResizeRows = false;
            ASGScrip.MultiSelect = false;
            btnAdd.BackColor = Constants.MODULE_BACK_COLOR;
            btnOK.BackColor = Constants.MODULE_BACK_COLOR; 
            ButtonClose.BackColor = Constants.MODULE_BACK_COLOR;
            btnRemove.BackColor = Constants.MODULE_BACK_COLOR; 
        }

        /// <summary>
        /// Resets the grid to one blank row; Add treats a null Scrip cell in the last row as free
        /// and fills it instead of appending.
        /// </summary>
        public void InitSG()
        {            
            ASGScrip.RowCount = 1;
            ASGScrip[0, 0].Value = null;
            ASGScrip[1, 0].Value = ' ';
            ASGScrip[2, 0].Value = null;
        }

        private void btnAdd_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The picker reports no selection through FScripPos == -1 rather than through the
                // dialog result.
                DialogResult result = objfrmScripSelection.ShowDialog(this);

                if (objfrmScripSelection.FScripPos == -1) return;
                char Exch = objfrmScripSelection.FExch;
                int Code = objfrmScripSelection.FCode;
                string Desc = objfrmScripSelection.FDesc;

                // A scrip counts as a duplicate only when both its description and its exchange
                // match an existing row.
                for (int row = 0; row < this.ASGScrip.RowCount; row++)
                {
                    if (string.Compare(Convert.ToString(ASGScrip[0, row].Value), Desc) == 0)
                    {
                        if (Convert.ToChar(ASGScrip[1, row].Value) == Exch)
                        {
                            MessageBox.Show(Desc + "Scrip Already Exists");
                            return;
                        }
                      
                    }
                }
                int nrow = ASGScrip.RowCount;
                // Example: after InitSG there is 1 row with a null Scrip cell, so the first scrip
                // goes into row 0; the next Add finds row 0 filled, grows to 2 rows and writes row
                // 1.
                if (ASGScrip[0, nrow-1].Value != null)
                {
                    ASGScrip.RowCount += 1;
                    nrow = ASGScrip.RowCount;
                }
                
                ASGScrip[0, nrow-1].Value = Desc;
                ASGScrip[1, nrow-1].Value = Exch;
                ASGScrip[2, nrow-1].Value = Code;
               
                
            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(ex);
            }

        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            try
            {
                TGroupRecord GroupRecord = new TGroupRecord();
                TMemberRecord MemberRecord = new TMemberRecord();

                // With nothing to save, the dialog closes as OK without touching the store.
                if (ASGScrip.RowCount < 1 || (ASGScrip.RowCount == 1 && ASGScrip[0, 0].Value == (object)""))
                {
                    this.DialogResult = DialogResult.OK;
                    return;
                }

                if (this.Action == Constants.ADD)
                {
                    GroupRecord.GrType = this.GrType;
                    // Code and name go into fixed char arrays padded with spaces (6 and 30), with
                    // the trimmed length kept separately; for example "AB" becomes "AB    " with
                    // length 2. TrimEnd with an empty array trims white space.
                    GroupRecord.GrCode = this.GrCode.PadRight(6).ToCharArray();
                    GroupRecord.GrCodeLength = (byte)GrCode.TrimEnd(new char[] { }).Length;
                    GroupRecord.GrName = this.GrName.PadRight(30).ToCharArray();
                    GroupRecord.GrNameLength = (byte)GrName.TrimEnd(new char[] { }).Length;
                    

                    // For a new group, existing members under the same type and code are cleared
                    // before the grid's rows are added.
                    objXMessage.RemoveMembersOfGroup(GroupRecord);
                }

                objXMessage.AddOrUpdateGroup(this.GrType, this.GrCode.TrimEnd(new char[] { }), this.GrName.TrimEnd(new char[] { }));


                for (int j = 0; j < ASGScrip.RowCount; j++)
                {
                    // Blank rows, as left by InitSG or by Remove on the last row, are skipped.
                    if ((ASGScrip[0, j].Value == (object)"" || ASGScrip[0, j].Value == null) == true)
                    {
                        continue;
                    }

                    // Member names use a 50-character padded array plus the trimmed length, in the
                    // same layout as the group fields.
                    MemberRecord.Name = ASGScrip[0, j].Value.ToString().TrimEnd(new char[] { }).PadRight(50).ToCharArray();
                    MemberRecord.NameLength = (byte)ASGScrip[0, j].Value.ToString().TrimEnd(new char[] { }).Length;                    
                    MemberRecord.Exch = Convert.ToChar(ASGScrip[1, j].Value);
                    MemberRecord.Code = Convert.ToInt32(ASGScrip[2, j].Value);
                    MemberRecord.GrType = this.GrType;
                    MemberRecord.GrCode = this.GrCode.PadRight(6).ToCharArray();
                    MemberRecord.GrCodeLength = (byte)GrCode.TrimEnd(new char[] { }).Length;
                    objXMessage.AddMember(MemberRecord);
                    
                    
                }

                // Both lists are sorted before saving, so the files are written in sorted order.
                objXMessage.SortGroupsByNameLength();
                
                objXMessage.SortMembersByNameLength();
                objXMessage.SaveUserGroups(BroadCastConverterObj.GroupFileName);
                objXMessage.SaveUserMembers(BroadCastConverterObj.MemberFileName);
                

                // Setting DialogResult closes a modal form; if anything above throws, the error is
                // logged and the form stays open.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(ex);
            }
        }

        private void btnRemove_Click(object sender, System.EventArgs e)
        {
            try
            {
                int row = GridRow;
                if (row < 0) return; 
                // The grid always keeps at least one row: removing the only row blanks its cells
                // instead.
                if (row == 0 && ASGScrip.RowCount == 1)
                {
                    ASGScrip[0, 0].Value = "";
                    ASGScrip[1, 0].Value = "";
                    ASGScrip[2, 0].Value = "";
                }
                else
                    ASGScrip.Rows.RemoveAt(row);
            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(ex);
            }

        }

        private void ButtonClose_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Only an OK on the confirmation closes the form, with a Cancel result; Cancel on
                // the prompt keeps the form open.
                DialogResult result = MessageBox.Show("Do You Want to Close?", "Intellect", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                if (result == DialogResult.OK)
                {
                    this.DialogResult = DialogResult.Cancel;
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(ex);
            }
        }

        private void ASGScrip_Click(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Clicks on the column header give RowIndex -1 and do not change the selected row.
                if (e.RowIndex < 0) return;
                GridRow = e.RowIndex;
            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(ex);
            }
        }

        private void frmCreateGroupMember_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Closes started by the owner, the application, the system or Task Manager go
                // through unchanged.
                if (e.CloseReason == CloseReason.FormOwnerClosing || e.CloseReason == CloseReason.ApplicationExitCall ||
                    e.CloseReason == CloseReason.WindowsShutDown || e.CloseReason == CloseReason.TaskManagerClosing) return;
                    // A modeless form cancels the close and hides itself for reuse; a modal one
                    // lets the close proceed.
                    e.Cancel = !this.Modal;
                    this.Hide();                
            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// The grid gets three columns, Scrip, Exch and Token, which the handlers address as
        /// indexes 0, 1 and 2; user row adding is off, so rows appear only through code.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panelHeader = new System.Windows.Forms.Panel();
            this.LabelGroupName = new System.Windows.Forms.Label();
            this.LabelAction = new System.Windows.Forms.Label();
            this.panelButtom = new System.Windows.Forms.Panel();
            this.btnOK = new System.Windows.Forms.Button();
            this.ButtonClose = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.panelBody = new System.Windows.Forms.Panel();
            this.ASGScrip = new System.Windows.Forms.DataGridView();
            this.ASGScrip_0 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ASGScrip_1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ASGScrip_2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ASGScrip_3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ASGScrip_4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ASGScrip_5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panelHeader.SuspendLayout();
            this.panelButtom.SuspendLayout();
            this.panelBody.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ASGScrip)).BeginInit();
            this.SuspendLayout();
            // 
            // panelHeader
            // 
            this.panelHeader.BackColor = System.Drawing.SystemColors.Control;
            this.panelHeader.Controls.Add(this.LabelGroupName);
            this.panelHeader.Controls.Add(this.LabelAction);
            this.panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeader.Location = new System.Drawing.Point(0, 0);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new System.Drawing.Size(241, 20);
            this.panelHeader.TabIndex = 0;
            // 
            // LabelGroupName
            // 
            this.LabelGroupName.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelGroupName.ForeColor = System.Drawing.Color.White;
            this.LabelGroupName.Location = new System.Drawing.Point(71, 1);
            this.LabelGroupName.Name = "LabelGroupName";
            this.LabelGroupName.Size = new System.Drawing.Size(135, 16);
            this.LabelGroupName.TabIndex = 1;
            this.LabelGroupName.Text = "Jordan";
            this.LabelGroupName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelAction
            // 
            this.LabelAction.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelAction.ForeColor = System.Drawing.Color.White;
            this.LabelAction.Location = new System.Drawing.Point(3, 1);
            this.LabelAction.Name = "LabelAction";
            this.LabelAction.Size = new System.Drawing.Size(75, 16);
            this.LabelAction.TabIndex = 0;
            this.LabelAction.Text = "Add";
            this.LabelAction.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelButtom
            // 
            this.panelButtom.BackColor = System.Drawing.SystemColors.Control;
            this.panelButtom.Controls.Add(this.btnOK);
            this.panelButtom.Controls.Add(this.ButtonClose);
            this.panelButtom.Controls.Add(this.btnRemove);
            this.panelButtom.Controls.Add(this.btnAdd);
            this.panelButtom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtom.Location = new System.Drawing.Point(0, 213);
            this.panelButtom.Name = "panelButtom";
            this.panelButtom.Size = new System.Drawing.Size(241, 54);
            this.panelButtom.TabIndex = 2;
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.Color.White;
            this.btnOK.ForeColor = System.Drawing.Color.White;
            this.btnOK.Location = new System.Drawing.Point(129, 4);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(107, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // ButtonClose
            // 
            this.ButtonClose.BackColor = System.Drawing.Color.White;
            this.ButtonClose.ForeColor = System.Drawing.Color.White;
            this.ButtonClose.Location = new System.Drawing.Point(129, 29);
            this.ButtonClose.Name = "ButtonClose";
            this.ButtonClose.Size = new System.Drawing.Size(107, 23);
            this.ButtonClose.TabIndex = 2;
            this.ButtonClose.Text = "Close";
            this.ButtonClose.UseVisualStyleBackColor = false;
            this.ButtonClose.Click += new System.EventHandler(this.ButtonClose_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.BackColor = System.Drawing.Color.White;
            this.btnRemove.ForeColor = System.Drawing.Color.White;
            this.btnRemove.Location = new System.Drawing.Point(6, 27);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(107, 23);
            this.btnRemove.TabIndex = 1;
            this.btnRemove.Text = "Remove";
            this.btnRemove.UseVisualStyleBackColor = false;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.BackColor = System.Drawing.Color.White;
            this.btnAdd.ForeColor = System.Drawing.Color.White;
            this.btnAdd.Location = new System.Drawing.Point(6, 4);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(107, 23);
            this.btnAdd.TabIndex = 0;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = false;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // panelBody
            // 
            this.panelBody.Controls.Add(this.ASGScrip);
            this.panelBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBody.Location = new System.Drawing.Point(0, 20);
            this.panelBody.Name = "panelBody";
            this.panelBody.Size = new System.Drawing.Size(241, 193);
            this.panelBody.TabIndex = 3;
            // 
            // ASGScrip
            // 
            this.ASGScrip.AllowUserToAddRows = false;
            this.ASGScrip.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ASGScrip.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.ASGScrip.ColumnHeadersHeight = 20;
            this.ASGScrip.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.ASGScrip.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ASGScrip_0,
            this.ASGScrip_1,
            this.ASGScrip_2});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.ASGScrip.DefaultCellStyle = dataGridViewCellStyle2;
            this.ASGScrip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ASGScrip.EnableHeadersVisualStyles = false;
            this.ASGScrip.Location = new System.Drawing.Point(0, 0);
            this.ASGScrip.MultiSelect = false;
            this.ASGScrip.Name = "ASGScrip";
            this.ASGScrip.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ASGScrip.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.ASGScrip.RowHeadersVisible = false;
            this.ASGScrip.Size = new System.Drawing.Size(241, 193);
            this.ASGScrip.TabIndex = 0;
            this.ASGScrip.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.ASGScrip_Click);
            // 
            // ASGScrip_0
            // 
            this.ASGScrip_0.HeaderText = "Scrip";
            this.ASGScrip_0.Name = "ASGScrip_0";
            this.ASGScrip_0.ReadOnly = true;
            this.ASGScrip_0.Width = 140;
            // 
            // ASGScrip_1
            // 
            this.ASGScrip_1.HeaderText = "Exch";
            this.ASGScrip_1.Name = "Exch";
            this.ASGScrip_1.ReadOnly = true;
            this.ASGScrip_1.Width = 35;
            // 
            // ASGScrip_2
            // 
            this.ASGScrip_2.HeaderText = "Token";
            this.ASGScrip_2.Name = "Token";
            this.ASGScrip_2.ReadOnly = true;
            this.ASGScrip_2.Width = 60;
            // 
            // ASGScrip_3
            // 
            this.ASGScrip_3.HeaderText = "Scrip";
            this.ASGScrip_3.Name = "ASGScrip_3";
            this.ASGScrip_3.ReadOnly = true;
            this.ASGScrip_3.Width = 140;
            // 
            // ASGScrip_4
            // 
            this.ASGScrip_4.HeaderText = "Exch";
            this.ASGScrip_4.Name = "ASGScrip_4";
            this.ASGScrip_4.ReadOnly = true;
            this.ASGScrip_4.Width = 35;
            // 
            // ASGScrip_5
            // 
            this.ASGScrip_5.HeaderText = "Token";
            this.ASGScrip_5.Name = "ASGScrip_5";
            this.ASGScrip_5.ReadOnly = true;
            this.ASGScrip_5.Width = 60;
            // 
            // frmCreateGroupTrader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.ClientSize = new System.Drawing.Size(241, 267);
            this.ControlBox = false;
            this.Controls.Add(this.panelBody);
            this.Controls.Add(this.panelButtom);
            this.Controls.Add(this.panelHeader);
            this.DoubleBuffered = true;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCreateGroupTrader";
            this.ShowInTaskbar = false;
            this.Text = "frmCreateGroupTrader";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmCreateGroupMember_FormClosing);
            this.panelHeader.ResumeLayout(false);
            this.panelButtom.ResumeLayout(false);
            this.panelBody.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ASGScrip)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion
	}
}
