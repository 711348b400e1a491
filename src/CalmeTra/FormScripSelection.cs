/*
 * Lets the user pick an exchange, an instrument type and a scrip in a small docked search panel,
 * then hands the chosen scrip back through public fields and DialogResult. The constructor fills
 * the exchange list from the TNewExchangesIntellect enum, and selecting its first entry runs
 * AddScripsToListFromDB. That method fills the type list and the search box's autocomplete from
 * FarrExchMstr, and a type change refilters the suggestions. Autocomplete entries have the form
 * "description|code", and BtnGo_Click parses that form back to find the record. All lookups share
 * FarrExchMstr, indexed by FExchPos, the selected exchange position.
 */
using StringLookup = ColorPickerUi;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using WeifenLuo.WinFormsUI.Docking;
using System.Xml.Serialization; 

namespace CalmeTra
{
    public class FormScripSelection : DockContent
    {
        private DateTime PreDate = new DateTime(1980, 1, 1, 0, 0, 0, 0);
        /// <summary>
        /// Exchange master records from the converter passed to the constructor, indexed by the
        /// position of the selected exchange in cbExchCode.
        /// </summary>
        StringLookup.BroadcastConverter[] FarrExchMstr;
        private struct
            ScripEntry
        {
            public int Position;
            public string Description;
            public int Code;
        }
        ScripEntry ScripsToAddRemove = new ScripEntry();

        private List<ScripEntry> DrRemovedScrips = new List<ScripEntry>();
        /// <summary>
        /// Results for the caller: FExch, FExchType, FName, FDesc and FScripPos are filled only
        /// when BtnGo_Click finds the scrip, but FCode is assigned as soon as the code text parses.
        /// </summary>
        public int FExchPos, FCode, FScripPos;
        public char FExch;
        public string FExchType;
        public string FName;
        public string FDesc;
        public bool Newwindow;
        public char DefaultChartPeriod;
        IContainer components = null;

        public FormScripSelection(BroadCastConverterObj BCastObj)
        {
            InitializeComponent();
            // Selecting index 0 ("Tick") raises SelectedValueChanged, so DefaultChartPeriod starts
            // as 'I'.
            periodComboBox.SelectedItem = "Tick";
            FarrExchMstr = BCastObj.Exchanges;

            foreach(TNewExchangesIntellect eachExchg in Enum.GetValues(typeof(TNewExchangesIntellect )))
            {
                if (eachExchg != TNewExchangesIntellect.None )
                {
                    // The listed exchanges are left out of the combo, so combo positions can
                    // differ from enum values.
                    switch (eachExchg)
                    {
                        case TNewExchangesIntellect.NSESLBM:
                        case TNewExchangesIntellect.BSECD:
                        case TNewExchangesIntellect.MCX:
                        case TNewExchangesIntellect.NCDEX:
                        case TNewExchangesIntellect.BSEFO:
                        case TNewExchangesIntellect.MCXSXCD:
                        case TNewExchangesIntellect.MCXSXEQ :
                        case TNewExchangesIntellect.MCXSXFO :
                            continue;
                    }
                    int c=this.cbExchCode.Items.Add(eachExchg.ToString());
                }
            }
            // Raises SelectedIndexChanged, which is wired to cbExchCode_TextChanged, so the type
            // list and autocomplete are loaded during construction.
            cbExchCode.SelectedIndex = 0;

            BackColor = Constants.MODULE_BACK_COLOR;
            ForeColor = Constants.MODULE_FORE_COLOR;
        }

        /// <summary>
        /// Used by the docking library to save the layout, giving for example
        /// "CalmeTra.FormScripSelection,Text=Scrip Search".
        /// </summary>
        protected override string GetPersistString()
        {
            return this.GetType().ToString() + ",Text=" + this.Text;
        }

        void FormScripSelection_FormClosing(object sender, FormClosingEventArgs e)
        {
            // When the owner form is closing, the default close goes ahead without changing
            // DialogResult or focus.
            if (e.CloseReason == CloseReason.FormOwnerClosing)
                return;

            e.Cancel = false;
            this.DialogResult = DialogResult.No;
            Hide();

            if (Owner != null)
                Owner.Select();
        }

        void AutoCompleteCombo_SelectTextPortion(int optionIndex)
        {
        }

        private static bool isNumeric(string val)
        {
            float Num;
            return float.TryParse(val, out Num);
        }
        
        void CmbExchCode_SelectedIndexChanged(object sender, EventArgs e)
        {
            string DrEG = cbExchCode.Text;
            // Enum.Parse throws if the combo text is not an enum member name.
            int ExchangeCode = (int)(Enum.Parse(typeof(TNewExchangesIntellect), DrEG));
            AutoCompleteCombo_SelectTextPortion(ExchangeCode);
        }

        private static int GetrbChartTypeTabIndex(GroupBox aGroupBox)
        {
            // SingleOrDefault throws if more than one radio button is checked, and .TabIndex
            // throws on null if none is checked.
            return aGroupBox.Controls.OfType<RadioButton>().SingleOrDefault(rb => rb.Checked).TabIndex;
        }

        void cbExchCode_TextChanged(object sender, EventArgs e)
        {
            AddScripsToListFromDB();
        }
        
        void AddScripsToListFromDB()
        {
            // FExchPos is the combo position and is used directly as the FarrExchMstr index, so
            // the array order must match the filtered combo list.
            int ExchangeCode = (int)(Enum.Parse(typeof(TNewExchangesIntellect), cbExchCode.Text.Trim()));
            txtSearch.Text = "";
            FExchPos = cbExchCode.SelectedIndex;
            // Record type 'C' gets one fixed "Equity" type, and the combo is locked so the user
            // cannot change it.
            if (FarrExchMstr[FExchPos].RecordType == 'C')
            {
                cmbISType.Items.Clear();
                cmbISType.Items.Add("Equity");
                cmbISType.Text = "Equity"; 
                cmbISType.Enabled = false;
                AddAutoCompleteValues();
                return;
            }

            cmbISType.Enabled = true;
            cmbISType.Items.Clear();

            if (FarrExchMstr[FExchPos].ExchangeChar == 'N' && FarrExchMstr[FExchPos].RecordType == 'D')
            {
                cmbISType.Items.Add(Constants.ArrayOFISType[0]);
                cmbISType.Items.Add(Constants.ArrayOFISType[1]);
                cmbISType.Items.Add(Constants.ArrayOFISType[2]);
                cmbISType.Items.Add(Constants.ArrayOFISType[3]);
                cmbISType.Items.Add(Constants.ArrayOFISType[4]);
                cmbISType.Text = Constants.ArrayOFISType[0];
            }
            else
            {
                if (FarrExchMstr[FExchPos].ExchangeChar == 'C' && FarrExchMstr[FExchPos].RecordType == 'D')
                {
                    cmbISType.Items.Add(Constants.ArrayOFISType[5]);
                    cmbISType.Items.Add(Constants.ArrayOFISType[6]);
                    cmbISType.Text = Constants.ArrayOFISType[5];
                }
            }
            // This fires CmbISType_SelectedIndexChanged, which builds the filtered autocomplete.
            // If neither branch above added items, the list is empty and this assignment throws.
            cmbISType.SelectedIndex = 0;
        }
        
        private void AddAutoCompleteValues()
        {
            List<string> source = new List<string>();
            string str;
            for (int i = 0; i < FarrExchMstr[FExchPos].RecordCount; i++)
            {
                   // Series is the length of the description prefix. It is clamped to 11 in the
                   // shared record itself, so a stored 14 becomes 11 for every later reader.
                   if (FarrExchMstr[FExchPos].ScripRecords[i].Series > 11) FarrExchMstr[FExchPos].ScripRecords[i].Series = 11;
                   str = new string(FarrExchMstr[FExchPos].ScripRecords[i].ExpiryText, 0, FarrExchMstr[FExchPos].ScripRecords[i].Series) + "|"
                       + FarrExchMstr[FExchPos].ScripRecords[i].ScripCode;
                    source.Add(str);
            }

            // With no records, the previous autocomplete source stays in place.
            if (source.Count > 0)
            {
                AutoCompleteStringCollection col = new AutoCompleteStringCollection();
                col.AddRange(source.ToArray());

                txtSearch.AutoCompleteSource = AutoCompleteSource.CustomSource;
                txtSearch.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                txtSearch.AutoCompleteCustomSource = col;
            }
        }

        private void AddScripsToListIntellect()
        {
            List<string> source = new List<string>();
            string str;

            for (int i = 0; i < FarrExchMstr[FExchPos].RecordCount; i++)
            {
                // Keeps only records whose ProductType equals the position of the selected type
                // name in ArrayOFISType. A name that is not found gives -1 and matches nothing.
                if (FarrExchMstr[FExchPos].ScripRecords[i].ProductType != Array.IndexOf(Constants.ArrayOFISType, cmbISType.Text))
                    continue;

                str = new string(FarrExchMstr[FExchPos].ScripRecords[i].ExpiryText,0, FarrExchMstr[FExchPos].ScripRecords[i].Series) + "|"
                    + FarrExchMstr[FExchPos].ScripRecords[i].ScripCode;
                
                    source.Add(str);
            }

            if (source.Count > 0)
            {
                AutoCompleteStringCollection AutoCompleteCollection = new AutoCompleteStringCollection();
                AutoCompleteCollection.AddRange(source.ToArray());

                txtSearch.AutoCompleteSource = AutoCompleteSource.CustomSource;
                txtSearch.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                txtSearch.AutoCompleteCustomSource = AutoCompleteCollection;
            }
        }

        private void TxtSearchKeyPress(object sender, KeyPressEventArgs e)
        {
            // Marking every key press handled suppresses the character for the control this is
            // attached to.
            e.Handled = true;
        }

        public void FillGridWithScrips()
        {
        }

        private void DgvMyWatchList_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0) return;
            
        }

        private void TxtSearch_TextChanged(object sender, EventArgs e)
        {
            ExtractScripCodeFromText();
        }

        private void ExtractScripCodeFromText()
        {
            try
            {
            }
            catch (Exception er)
            {
                StringLookup.ErrorLogger.LogError(er);
            }	
        }

        private void TxtSearch_TextChanged_1(object sender, EventArgs e)
        {
            ExtractScripCodeFromText();
        }

        private void BtnGo_Click(object sender, EventArgs e)
        {
            // Expects "description|code". For example, "ABC|500" gives FCode 500, and any parts
            // after the second are ignored.
            string[] strArr = txtSearch.Text.Trim().Split(new char[] { '|' });
            if (strArr.Length < 2) return;
            try
            {
                FCode = Convert.ToInt32(strArr[1]);
            }
            catch (Exception) { return; }

            FScripPos = FarrExchMstr[FExchPos].FindScripIndex(FCode);
            // FindScripIndex returns a negative value when the code is not in the selected
            // exchange, which stops the selection here.
            if (FScripPos < 0) return;

            this.DialogResult = DialogResult.Yes;
            FExchType = FarrExchMstr[FExchPos].SourceKind;
            FExch = FarrExchMstr[FExchPos].ExchangeChar;
            FCode = FarrExchMstr[FExchPos].ScripRecords[FScripPos].ScripCode;
            // Segment is the name length, clamped to 11 in the shared record just as Series is in
            // AddAutoCompleteValues.
            if (FarrExchMstr[FExchPos].ScripRecords[FScripPos].Segment > 11) FarrExchMstr[FExchPos].ScripRecords[FScripPos].Segment = 11;
            FName = new string(FarrExchMstr[FExchPos].ScripRecords[FScripPos].ScripName, 0, FarrExchMstr[FExchPos].ScripRecords[FScripPos].Segment);
            FDesc = new string(FarrExchMstr[FExchPos].ScripRecords[FScripPos].ExpiryText, 0, FarrExchMstr[FExchPos].ScripRecords[FScripPos].Series);
            // Clearing the box raises TextChanged, which runs ExtractScripCodeFromText.
            txtSearch.Text = "";
        }

        void CmbISType_SelectedIndexChanged(object sender, EventArgs e)
        {
            AddScripsToListIntellect();
        }

        void chk_Newwindow_Click(object sender, EventArgs e)
        {
            if (chk_Newwindow.Checked)
                Newwindow = true;
            else
                Newwindow = false;
        }

        void Cb_Charttype_SelectedValueChanged(object sender, EventArgs e)
        {
            // Item order is Tick, EOD, Intraday, so positions 0, 1 and 2 map to 'I', '7' and 'D'.
            // Any other index leaves the previous value.
            if (periodComboBox.SelectedIndex == 0)
                DefaultChartPeriod = 'I';
            if (periodComboBox.SelectedIndex == 1)
                DefaultChartPeriod = '7';
            if (periodComboBox.SelectedIndex == 2)
                DefaultChartPeriod = 'D';
        }

        void FormScripSelection_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is enabled in InitializeComponent, so Escape reaches this handler even
            // while a child control has focus.
            if (e.KeyCode == Keys.Escape)
            {
                this.DialogResult = DialogResult.No;
                Hide();
                if (Owner != null)
                    Owner.Select();
            }
        }
        protected override void Dispose(bool disposing)
        {
            // Disposes the component container only when called from Dispose rather than a
            // finalizer, and only if one exists.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lbl_Exchange = new System.Windows.Forms.Label();
            this.lbl_Search = new System.Windows.Forms.Label();
            this.cbExchCode = new System.Windows.Forms.ComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lbl_Type = new System.Windows.Forms.Label();
            this.periodComboBox = new System.Windows.Forms.ComboBox();
            this.chk_Newwindow = new System.Windows.Forms.CheckBox();
            this.lbl_ExchangeType = new System.Windows.Forms.Label();
            this.cmbISType = new System.Windows.Forms.ComboBox();
            this.btnGo = new System.Windows.Forms.Button();
            this.txtSearch = new System.Windows.Forms.TextBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbl_Exchange
            // 
            this.lbl_Exchange.AutoSize = true;
            this.lbl_Exchange.Location = new System.Drawing.Point(145, 10);
            this.lbl_Exchange.Name = "lbl_Exchange";
            this.lbl_Exchange.Size = new System.Drawing.Size(62, 13);
            this.lbl_Exchange.TabIndex = 58;
            this.lbl_Exchange.Text = "Exch/Type";
            // 
            // lbl_Search
            // 
            this.lbl_Search.AutoSize = true;
            this.lbl_Search.Location = new System.Drawing.Point(7, 10);
            this.lbl_Search.Name = "lbl_Search";
            this.lbl_Search.Size = new System.Drawing.Size(31, 13);
            this.lbl_Search.TabIndex = 57;
            this.lbl_Search.Text = "Find";
            // 
            // cbExchCode
            // 
            this.cbExchCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbExchCode.FormattingEnabled = true;
            this.cbExchCode.Location = new System.Drawing.Point(44, 7);
            this.cbExchCode.Name = "cbExchCode";
            this.cbExchCode.Size = new System.Drawing.Size(72, 21);
            this.cbExchCode.TabIndex = 56;
            this.cbExchCode.SelectedIndexChanged += new System.EventHandler(this.cbExchCode_TextChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lbl_Type);
            this.panel1.Controls.Add(this.periodComboBox);
            this.panel1.Controls.Add(this.chk_Newwindow);
            this.panel1.Controls.Add(this.lbl_ExchangeType);
            this.panel1.Controls.Add(this.cmbISType);
            this.panel1.Controls.Add(this.btnGo);
            this.panel1.Controls.Add(this.txtSearch);
            this.panel1.Controls.Add(this.lbl_Search);
            this.panel1.Controls.Add(this.cbExchCode);
            this.panel1.Controls.Add(this.lbl_Exchange);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(514, 63);
            this.panel1.TabIndex = 60;
            // 
            // lbl_Type
            // 
            this.lbl_Type.AutoSize = true;
            this.lbl_Type.Location = new System.Drawing.Point(275, 37);
            this.lbl_Type.Name = "lbl_Type";
            this.lbl_Type.Size = new System.Drawing.Size(46, 13);
            this.lbl_Type.TabIndex = 66;
            this.lbl_Type.Text = "Chart By";
            // 
            // periodComboBox
            // 
            this.periodComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.periodComboBox.FormattingEnabled = true;
            this.periodComboBox.Items.AddRange(new object[] {
            "Tick",
            "EOD",
            "Intraday"});
            this.periodComboBox.Location = new System.Drawing.Point(327, 34);
            this.periodComboBox.Name = "cb_Charttype";
            this.periodComboBox.Size = new System.Drawing.Size(84, 21);
            this.periodComboBox.TabIndex = 65;
            this.periodComboBox.SelectedValueChanged += new System.EventHandler(this.Cb_Charttype_SelectedValueChanged);
            // 
            // chk_Newwindow
            // 
            this.chk_Newwindow.AutoSize = true;
            this.chk_Newwindow.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chk_Newwindow.Location = new System.Drawing.Point(136, 36);
            this.chk_Newwindow.Name = "chk_Newwindow";
            this.chk_Newwindow.Size = new System.Drawing.Size(90, 17);
            this.chk_Newwindow.TabIndex = 64;
            this.chk_Newwindow.Text = "NewWindow";
            this.chk_Newwindow.UseVisualStyleBackColor = true;
            this.chk_Newwindow.Click += new System.EventHandler(this.chk_Newwindow_Click);
            // 
            // lbl_ExchangeType
            // 
            this.lbl_ExchangeType.AutoSize = true;
            this.lbl_ExchangeType.Location = new System.Drawing.Point(7, 37);
            this.lbl_ExchangeType.Name = "lbl_ExchangeType";
            this.lbl_ExchangeType.Size = new System.Drawing.Size(31, 13);
            this.lbl_ExchangeType.TabIndex = 63;
            this.lbl_ExchangeType.Text = "Type";
            // 
            // cmbISType
            // 
            this.cmbISType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbISType.FormattingEnabled = true;
            this.cmbISType.Location = new System.Drawing.Point(44, 34);
            this.cmbISType.Name = "cmbISType";
            this.cmbISType.Size = new System.Drawing.Size(72, 21);
            this.cmbISType.TabIndex = 62;
            this.cmbISType.SelectedIndexChanged += new System.EventHandler(this.CmbISType_SelectedIndexChanged);
            // 
            // btnGo
            // 
            this.btnGo.BackColor = System.Drawing.SystemColors.ControlText;
            this.btnGo.Location = new System.Drawing.Point(430, 34);
            this.btnGo.Name = "btnGo";
            this.btnGo.Size = new System.Drawing.Size(63, 23);
            this.btnGo.TabIndex = 61;
            this.btnGo.Text = "Go";
            this.btnGo.UseVisualStyleBackColor = false;
            this.btnGo.Click += new System.EventHandler(this.BtnGo_Click);
            // 
            // txtSearch
            // 
            this.txtSearch.Location = new System.Drawing.Point(211, 6);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(200, 20);
            this.txtSearch.TabIndex = 60;
            this.txtSearch.TextChanged += new System.EventHandler(this.TxtSearch_TextChanged);
            // 
            // FormScripSelection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(514, 63);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormScripSelection";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Scrip Search";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormScripSelection_FormClosing);
            this.VisibleChanged += new System.EventHandler(this.TxtSearch_TextChanged_1);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormScripSelection_KeyDown);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Controls created and laid out by InitializeComponent. periodComboBox is internal so
        /// other classes in the assembly can reach it.
        /// </summary>
        Label lbl_Exchange;
        Label lbl_Search;
        ComboBox cbExchCode;
        Panel panel1;
        TextBox txtSearch;
        Button btnGo;
        Label lbl_ExchangeType;
        ComboBox cmbISType;
        private CheckBox chk_Newwindow;
        private Label lbl_Type;
        internal ComboBox periodComboBox;
    }
}
