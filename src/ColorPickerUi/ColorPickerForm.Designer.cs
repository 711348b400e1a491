namespace ColorPickerUi
{
    partial class ColorPickerForm
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (Components != null))
            {
                Components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.ContentPanel = new System.Windows.Forms.Panel();
            this.MainTabs = new System.Windows.Forms.TabControl();
            this.GridTab = new System.Windows.Forms.TabPage();
            this.ResultsGrid = new System.Windows.Forms.DataGridView();
            this.NameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DetailColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.HeaderLabel = new System.Windows.Forms.Label();
            this.NameTextBox = new System.Windows.Forms.TextBox();
            this.FooterLabel = new System.Windows.Forms.Label();
            this.CategoryBox = new System.Windows.Forms.ComboBox();
            this.EmptyTab = new System.Windows.Forms.TabPage();
            this.StatusLabel = new System.Windows.Forms.Label();
            this.ApplyButton = new System.Windows.Forms.Button();
            this.CloseButton = new System.Windows.Forms.Button();
            this.ContentPanel.SuspendLayout();
            this.MainTabs.SuspendLayout();
            this.GridTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ResultsGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // ContentPanel
            // 
            this.ContentPanel.Controls.Add(this.MainTabs);
            this.ContentPanel.Controls.Add(this.StatusLabel);
            this.ContentPanel.Controls.Add(this.ApplyButton);
            this.ContentPanel.Controls.Add(this.CloseButton);
            this.ContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ContentPanel.Location = new System.Drawing.Point(0, 0);
            this.ContentPanel.Name = "ContentPanel";
            this.ContentPanel.Size = new System.Drawing.Size(884, 411);
            this.ContentPanel.TabIndex = 0;
            // 
            // MainTabs
            // 
            this.MainTabs.Controls.Add(this.GridTab);
            this.MainTabs.Controls.Add(this.EmptyTab);
            this.MainTabs.Location = new System.Drawing.Point(4, 4);
            this.MainTabs.Name = "MainTabs";
            this.MainTabs.SelectedIndex = 0;
            this.MainTabs.Size = new System.Drawing.Size(876, 364);
            this.MainTabs.TabIndex = 0;
            // 
            // GridTab
            // 
            this.GridTab.Controls.Add(this.ResultsGrid);
            this.GridTab.Controls.Add(this.HeaderLabel);
            this.GridTab.Controls.Add(this.NameTextBox);
            this.GridTab.Controls.Add(this.FooterLabel);
            this.GridTab.Controls.Add(this.CategoryBox);
            this.GridTab.Location = new System.Drawing.Point(4, 22);
            this.GridTab.Name = "GridTab";
            this.GridTab.Size = new System.Drawing.Size(868, 338);
            this.GridTab.TabIndex = 0;
            this.GridTab.Text = "Studies";
            // 
            // HeaderLabel
            // 
            this.HeaderLabel.Location = new System.Drawing.Point(8, 10);
            this.HeaderLabel.Name = "HeaderLabel";
            this.HeaderLabel.Size = new System.Drawing.Size(60, 21);
            this.HeaderLabel.TabIndex = 0;
            this.HeaderLabel.Text = "Search";
            // 
            // NameTextBox
            // 
            this.NameTextBox.Location = new System.Drawing.Point(70, 8);
            this.NameTextBox.Name = "NameTextBox";
            this.NameTextBox.Size = new System.Drawing.Size(260, 20);
            this.NameTextBox.TabIndex = 1;
            this.NameTextBox.TextChanged += new System.EventHandler(this.SearchStudies);
            this.NameTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnSearchKeyDown);
            // 
            // FooterLabel
            // 
            this.FooterLabel.Location = new System.Drawing.Point(345, 10);
            this.FooterLabel.Name = "FooterLabel";
            this.FooterLabel.Size = new System.Drawing.Size(70, 21);
            this.FooterLabel.TabIndex = 2;
            this.FooterLabel.Text = "Category";
            // 
            // CategoryBox
            // 
            this.CategoryBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CategoryBox.Location = new System.Drawing.Point(420, 8);
            this.CategoryBox.Name = "CategoryBox";
            this.CategoryBox.Size = new System.Drawing.Size(260, 21);
            this.CategoryBox.TabIndex = 3;
            this.CategoryBox.SelectedIndexChanged += new System.EventHandler(this.OnCategoryChanged);
            // 
            // ResultsGrid
            // 
            this.ResultsGrid.AllowUserToAddRows = false;
            this.ResultsGrid.AllowUserToDeleteRows = false;
            this.ResultsGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.ResultsGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.NameColumn,
            this.DetailColumn});
            this.ResultsGrid.Location = new System.Drawing.Point(8, 36);
            this.ResultsGrid.Name = "ResultsGrid";
            this.ResultsGrid.RowHeadersVisible = false;
            this.ResultsGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.ResultsGrid.Size = new System.Drawing.Size(852, 296);
            this.ResultsGrid.TabIndex = 4;
            this.ResultsGrid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.HandleStudyCellClick);
            this.ResultsGrid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.SelectTabOnCellClick);
            this.ResultsGrid.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnGridKeyPress);
            // 
            // NameColumn
            // 
            this.NameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.NameColumn.HeaderText = "Study";
            this.NameColumn.Name = "NameColumn";
            this.NameColumn.ReadOnly = true;
            // 
            // DetailColumn
            // 
            this.DetailColumn.HeaderText = "";
            this.DetailColumn.Name = "DetailColumn";
            this.DetailColumn.ReadOnly = true;
            this.DetailColumn.Visible = false;
            // 
            // EmptyTab
            // 
            this.EmptyTab.Location = new System.Drawing.Point(4, 22);
            this.EmptyTab.Name = "EmptyTab";
            this.EmptyTab.Size = new System.Drawing.Size(868, 338);
            this.EmptyTab.TabIndex = 1;
            this.EmptyTab.Text = "Parameters";
            // 
            // StatusLabel
            // 
            this.StatusLabel.Location = new System.Drawing.Point(8, 378);
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Size = new System.Drawing.Size(520, 21);
            this.StatusLabel.TabIndex = 1;
            // 
            // ApplyButton
            // 
            this.ApplyButton.Location = new System.Drawing.Point(680, 374);
            this.ApplyButton.Name = "ApplyButton";
            this.ApplyButton.Size = new System.Drawing.Size(95, 27);
            this.ApplyButton.TabIndex = 2;
            this.ApplyButton.Text = "Apply";
            this.ApplyButton.Click += new System.EventHandler(this.ApplyButtonClick);
            // 
            // CloseButton
            // 
            this.CloseButton.Location = new System.Drawing.Point(781, 374);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(95, 27);
            this.CloseButton.TabIndex = 3;
            this.CloseButton.Text = "Close";
            this.CloseButton.Click += new System.EventHandler(this.HideOnClick);
            // 
            // ColorPickerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 411);
            base.Controls.Add(this.ContentPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ColorPickerForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Studies";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HideOnClose);
            this.ContentPanel.ResumeLayout(false);
            this.MainTabs.ResumeLayout(false);
            this.GridTab.ResumeLayout(false);
            this.GridTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ResultsGrid)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        private float[] pendingValues;

        // Edit an existing study: build the study's page as a click on its row does, select its saved inputs and
        // put its saved values into the value boxes the page shows (once the dialog is on screen).
        internal void LoadStudyPage(CalmeTra.TNewStudies study, UshortTable inputs, float[] values)
        {
            string name = study.ToString().Replace('_', ' ');
            NameTextBox.Text = "";
            for (int i = 0; i < ResultsGrid.RowCount; i++)
            {
                if (ResultsGrid[0, i].Value != null && ResultsGrid[0, i].Value.ToString() == name)
                {
                    ResultsGrid.CurrentCell = ResultsGrid[0, i];
                    break;
                }
            }
            HandleStudyCellClick(ResultsGrid, null);
            System.Windows.Forms.ComboBox[] combos = { Controls.FirstIndex, Controls.SecondIndex, Controls.ThirdIndex, Controls.FourthIndex, Controls.FifthComboIndex, Controls.AlignSelector, Controls.BarSpacing };
            ushort[] selected = { inputs.FirstIndex, inputs.SecondIndex, inputs.ThirdIndex, inputs.FourthIndex, inputs.FifthComboIndex, inputs.AlignSelector, inputs.BarSpacing };
            for (int i = 0; i < combos.Length; i++)
            {
                if (selected[i] < combos[i].Items.Count)
                    combos[i].SelectedIndex = selected[i];
            }
            MainTabs.SelectedIndex = 1;
            pendingValues = values;
            VisibleChanged -= FillPendingValues;
            VisibleChanged += FillPendingValues;
        }

        private void FillPendingValues(object sender, System.EventArgs e)
        {
            if (!Visible || pendingValues == null)
                return;
            System.Windows.Forms.TextBox[] boxes = { Controls.txtStartDate, Controls.txtEndDate, Controls.txtSymbol, Controls.txtExchange, Controls.txtFilter, Controls.txtSort, Controls.txtGroup, Controls.txtColorScheme, Controls.txtFont, Controls.txtLayout };
            int k = 0;
            for (int i = 0; i < boxes.Length && k < pendingValues.Length; i++)
            {
                if (((PageTextBox)boxes[i]).Shown)
                    boxes[i].Text = pendingValues[k++].ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            pendingValues = null;
        }
    }
}
