/*
 * A WinForms dialog that lists chart series records from the owning chart form as studies, one
 * checkable grid row per record. Each button acts on the checked rows by calling into the chart
 * form (cmeMain) and its ChartData object (myGlobals), then usually hides the dialog instead of
 * closing it. LoadStudies rebuilds the grid from the chart's Series on Load and on every
 * activation. SelectAll then forces every check box to match the "Select All Rows" box, so
 * reloading or resyncing discards any rows the user checked by hand.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace CalmeTra
{
    /// <summary>
    /// Dialog bound to one chart form for its whole life; a user close only hides it, so the same
    /// instance and its grid are reused.
    /// </summary>
    public class StudyManager : Form
    {
        private TabPage tabPage1;
        private TabControl tabControl1;
        private Panel panel1;
        private Button btnReturn;
        private Button btnAdvanced;
        private Button btnSubtract;
        private Button btnAdd;
        private DataGridViewTextBoxColumn MIDColumn;
        private DataGridViewTextBoxColumn CalcColumn;
        private DataGridViewTextBoxColumn DescColumn;
        private DataGridViewTextBoxColumn DateColumn;
        /// <summary>
        /// Columns are read by name ("Sel", "Num", "Type") and, in two handlers, by index 1 for the
        /// record number.
        /// </summary>
        public DataGridView StudyGrid;
        private DataGridViewCheckBoxColumn selectColumn;
        private DataGridViewCheckBoxColumn ViewColumn;
        private DataGridViewTextBoxColumn StudyColumn;
        private DataGridViewTextBoxColumn DateColumnPrev;
        private DataGridViewTextBoxColumn QtColumnPrev;
        private DataGridViewTextBoxColumn DescColumnPrev;
        private CheckBox SelectAllBox;
        private Button btnSelectAll;
        private Button btnClearAll;
        private Button btnMerge;
        /// <summary>
        /// Owning chart form; the source of Series and the target of every study action.
        /// </summary>
        private FrmChartNew cmeMain;
        /// <summary>
        /// Chart data object taken from cmeMain.ChartData; holds the tabs, labels and results grid
        /// changed by the Add and Modify paths.
        /// </summary>
        private ColorPickerUi.ColorPickerForm myGlobals;
        /// <summary>
        /// Series index of the study last sent to MenuSubtract.
        /// </summary>
        private int modHandle;
        private IContainer components = null;
        /// <summary>
        /// formControl must be a FrmChartNew, or the cast throws InvalidCastException before any
        /// styling is applied.
        /// </summary>
        public StudyManager(Control formControl)
        {
            InitializeComponent();
            cmeMain = (FrmChartNew)formControl;
            myGlobals = cmeMain.ChartData;

            btnSubtract.BackColor = Constants.MODULE_BACK_COLOR;
            btnSubtract.ForeColor = Constants.MODULE_FORE_COLOR;
            btnAdd.BackColor = Constants.MODULE_BACK_COLOR;
            btnAdd.ForeColor = Constants.MODULE_FORE_COLOR;
            btnSelectAll.BackColor = Constants.MODULE_BACK_COLOR;
            btnSelectAll.ForeColor = Constants.MODULE_FORE_COLOR;
            btnReturn.BackColor = Constants.MODULE_BACK_COLOR;
            btnReturn.ForeColor = Constants.MODULE_FORE_COLOR;
            btnAdvanced.BackColor = Constants.MODULE_BACK_COLOR;
            btnAdvanced.ForeColor = Constants.MODULE_FORE_COLOR;
            btnClearAll.BackColor = Constants.MODULE_BACK_COLOR;
            btnClearAll.ForeColor = Constants.MODULE_FORE_COLOR;
            btnMerge.BackColor = Constants.MODULE_BACK_COLOR;
            btnMerge.ForeColor = Constants.MODULE_FORE_COLOR;

            StudyGrid.AlternatingRowsDefaultCellStyle.BackColor = Constants.MODULE_BACK_COLOR;
            StudyGrid.RowsDefaultCellStyle.BackColor = Constants.MODULE_BACK_2_COLOR;
            StudyGrid.RowsDefaultCellStyle.ForeColor = Constants.MODULE_FORE_COLOR;
            StudyGrid.Font = Constants.FONT_TYPE;
            StudyGrid.ColumnHeadersDefaultCellStyle.Font = Constants.FONT_TYPE_HEADER;
            StudyGrid.ColumnHeadersDefaultCellStyle.BackColor = Constants.MODULE_BACK_2_COLOR;
            StudyGrid.ColumnHeadersDefaultCellStyle.ForeColor = Constants.MODULE_FORE_COLOR;
            StudyGrid.DefaultCellStyle.SelectionForeColor = Constants.SELECTED_ITEM_COLOR;
            StudyGrid.DefaultCellStyle.SelectionBackColor = Constants.SELECTED_ITEM_BACKCOLOR;
            StudyGrid.BackgroundColor = Constants.MODULE_BACK_COLOR;
            StudyGrid.AllowUserToResizeRows = false;
            // MultiSelect limits highlighting to one row; which rows an action uses is set by the
            // Sel check boxes, not by highlighting.
            StudyGrid.MultiSelect = false;

            BackColor = Constants.MODULE_BACK_COLOR;
            ForeColor = Constants.MODULE_FORE_COLOR;

            tabControl1.TabPages[0].BackColor = Constants.MODULE_BACK_COLOR;
            tabControl1.TabPages[0].ForeColor = Constants.MODULE_FORE_COLOR;
            panel1.BackColor = Constants.MODULE_BACK_COLOR;
            panel1.ForeColor = Constants.MODULE_FORE_COLOR;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Button labels and handlers differ by name: Add runs btnReturn_Click, Modify runs
        /// btnMerge_Click, Hide runs btnAdd_Click, Show runs btnClearAll_Click_1, Remove runs
        /// btnSubtract_Click, Save runs btnAdvanced_Click and Open runs btnSelectAll_Click.
        /// </summary>
        private void InitializeComponent()
        {
            tabPage1 = new TabPage();
            StudyGrid = new DataGridView();
            selectColumn = new DataGridViewCheckBoxColumn();
            MIDColumn = new DataGridViewTextBoxColumn();
            DescColumn = new DataGridViewTextBoxColumn();
            DateColumn = new DataGridViewTextBoxColumn();
            CalcColumn = new DataGridViewTextBoxColumn();
            tabControl1 = new TabControl();
            panel1 = new Panel();
            btnClearAll = new Button();
            btnSelectAll = new Button();
            btnAdvanced = new Button();
            SelectAllBox = new CheckBox();
            btnReturn = new Button();
            btnSubtract = new Button();
            btnAdd = new Button();
            btnMerge = new Button();
            ViewColumn = new DataGridViewCheckBoxColumn();
            StudyColumn = new DataGridViewTextBoxColumn();
            DateColumnPrev = new DataGridViewTextBoxColumn();
            DescColumnPrev = new DataGridViewTextBoxColumn();
            QtColumnPrev = new DataGridViewTextBoxColumn();
            tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(StudyGrid)).BeginInit();
            tabControl1.SuspendLayout();
            panel1.SuspendLayout();
            SuspendLayout();
            tabPage1.Controls.Add(StudyGrid);
            tabPage1.Location = new System.Drawing.Point(4, 22);
            tabPage1.Name = "tabPage1";
            tabPage1.Padding = new Padding(3);
            tabPage1.Size = new System.Drawing.Size(628, 239);
            tabPage1.TabIndex = 0;
            tabPage1.Text = "Studies";
            tabPage1.UseVisualStyleBackColor = true;
            StudyGrid.AllowUserToAddRows = false;
            StudyGrid.AllowUserToDeleteRows = false;
            StudyGrid.AllowUserToResizeRows = false;
            StudyGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            StudyGrid.Columns.AddRange(new DataGridViewColumn[] { selectColumn, MIDColumn, DescColumn, DateColumn, CalcColumn });
            StudyGrid.Dock = DockStyle.Fill;
            StudyGrid.Location = new System.Drawing.Point(3, 3);
            StudyGrid.Name = "StudyGrid";
            StudyGrid.RowHeadersVisible = false;
            StudyGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            StudyGrid.Size = new System.Drawing.Size(622, 233);
            StudyGrid.TabIndex = 0;
            StudyGrid.CellDoubleClick += new DataGridViewCellEventHandler(StudyGrid_CellDoubleClick);
            selectColumn.HeaderText = "Sel";
            selectColumn.Name = "Sel";
            selectColumn.Resizable = DataGridViewTriState.True;
            selectColumn.SortMode = DataGridViewColumnSortMode.Automatic;
            selectColumn.Width = 50;
            MIDColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            MIDColumn.HeaderText = "Num";
            MIDColumn.Name = "Num";
            MIDColumn.ReadOnly = true;
            MIDColumn.Width = 50;
            DescColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            DescColumn.HeaderText = "Description";
            DescColumn.Name = "Description";
            DescColumn.ReadOnly = true;
            DateColumn.HeaderText = "Date";
            DateColumn.Name = "Date";
            DateColumn.ReadOnly = true;
            DateColumn.Width = 50;
            CalcColumn.HeaderText = "Type";
            CalcColumn.Name = "Type";
            CalcColumn.ReadOnly = true;
            tabControl1.Controls.Add(tabPage1);
            tabControl1.Dock = DockStyle.Fill;
            tabControl1.Location = new System.Drawing.Point(0, 0);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new System.Drawing.Size(636, 265);
            tabControl1.TabIndex = 0;
            panel1.Controls.Add(btnClearAll);
            panel1.Controls.Add(btnSelectAll);
            panel1.Controls.Add(btnAdvanced);
            panel1.Controls.Add(SelectAllBox);
            panel1.Controls.Add(btnReturn);
            panel1.Controls.Add(btnSubtract);
            panel1.Controls.Add(btnAdd);
            panel1.Controls.Add(btnMerge);
            panel1.Dock = DockStyle.Bottom;
            panel1.Location = new System.Drawing.Point(0, 265);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(636, 41);
            panel1.TabIndex = 1;
            btnClearAll.Location = new System.Drawing.Point(226, 8);
            btnClearAll.Name = "btnClearAll";
            btnClearAll.Size = new System.Drawing.Size(60, 23);
            btnClearAll.TabIndex = 4;
            btnClearAll.Text = "Show";
            btnClearAll.UseVisualStyleBackColor = true;
            btnClearAll.Click += new EventHandler(btnClearAll_Click_1);
            btnSelectAll.Location = new System.Drawing.Point(440, 8);
            btnSelectAll.Name = "btnSelectAll";
            btnSelectAll.Size = new System.Drawing.Size(60, 23);
            btnSelectAll.TabIndex = 7;
            btnSelectAll.Text = "Open";
            btnSelectAll.UseVisualStyleBackColor = true;
            btnSelectAll.Click += new EventHandler(btnSelectAll_Click);
            btnAdvanced.Location = new System.Drawing.Point(369, 8);
            btnAdvanced.Name = "btnAdvanced";
            btnAdvanced.Size = new System.Drawing.Size(60, 23);
            btnAdvanced.TabIndex = 6;
            btnAdvanced.Text = "Save";
            btnAdvanced.UseVisualStyleBackColor = true;
            btnAdvanced.Click += new EventHandler(btnAdvanced_Click);
            SelectAllBox.AutoSize = true;
            SelectAllBox.Location = new System.Drawing.Point(518, 12);
            SelectAllBox.Name = "SelectAllBox";
            SelectAllBox.Size = new System.Drawing.Size(98, 17);
            SelectAllBox.TabIndex = 8;
            SelectAllBox.Text = "Select All Rows";
            SelectAllBox.UseVisualStyleBackColor = true;
            SelectAllBox.Click += new EventHandler(SelectAllBox_Click);
            btnReturn.Location = new System.Drawing.Point(298, 8);
            btnReturn.Name = "btnReturn";
            btnReturn.Size = new System.Drawing.Size(60, 23);
            btnReturn.TabIndex = 5;
            btnReturn.Text = "Remove";
            btnReturn.UseVisualStyleBackColor = true;
            btnReturn.Click += new EventHandler(btnSubtract_Click);
            btnSubtract.Location = new System.Drawing.Point(156, 8);
            btnSubtract.Name = "btnSubtract";
            btnSubtract.Size = new System.Drawing.Size(60, 23);
            btnSubtract.TabIndex = 3;
            btnSubtract.Text = "Hide";
            btnSubtract.UseVisualStyleBackColor = true;
            btnSubtract.Click += new EventHandler(btnAdd_Click);
            btnAdd.Location = new System.Drawing.Point(84, 8);
            btnAdd.Name = "btnAdd";
            btnAdd.Size = new System.Drawing.Size(60, 23);
            btnAdd.TabIndex = 2;
            btnAdd.Text = "Modify";
            btnAdd.UseVisualStyleBackColor = true;
            btnAdd.Click += new EventHandler(btnMerge_Click);
            btnMerge.Location = new System.Drawing.Point(12, 8);
            btnMerge.Name = "btnMerge";
            btnMerge.Size = new System.Drawing.Size(60, 23);
            btnMerge.TabIndex = 1;
            btnMerge.Text = "Add";
            btnMerge.UseVisualStyleBackColor = true;
            btnMerge.Click += new EventHandler(btnReturn_Click);
            ViewColumn.HeaderText = "Sel";
            ViewColumn.Name = "Sel";
            ViewColumn.ReadOnly = true;
            ViewColumn.Resizable = DataGridViewTriState.True;
            ViewColumn.SortMode = DataGridViewColumnSortMode.Automatic;
            ViewColumn.Width = 50;
            StudyColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            StudyColumn.HeaderText = "Num";
            StudyColumn.Name = "Num";
            StudyColumn.ReadOnly = true;
            StudyColumn.Width = 50;
            DescColumnPrev.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            DescColumnPrev.HeaderText = "Description";
            DescColumnPrev.Name = "Description";
            DescColumnPrev.ReadOnly = true;
            DateColumnPrev.HeaderText = "Date";
            DateColumnPrev.Name = "Date";
            DateColumnPrev.ReadOnly = true;
            DateColumnPrev.Width = 50;
            QtColumnPrev.HeaderText = "Type";
            QtColumnPrev.Name = "Type";
            QtColumnPrev.ReadOnly = true;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(636, 306);
            Controls.Add(tabControl1);
            Controls.Add(panel1);
            Name = "StudyManager";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "StudyManager";
            Activated += new EventHandler(StudyManager_Activated);
            FormClosing += new FormClosingEventHandler(StudyManager_FormClosing);
            Load += new EventHandler(StudyManager_Load);
            VisibleChanged += new EventHandler(StudyManager_VisibleChanged);
            tabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(StudyGrid)).EndInit();
            tabControl1.ResumeLayout(false);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ResumeLayout(false);
        }

        /// <summary>
        /// Add: readies the ChartData form (status texts, results grid, labels, colors, first tab
        /// selected, second tab emptied), shows it for this chart, then returns focus to the chart
        /// and hides.
        /// </summary>
        private void btnReturn_Click(object sender, EventArgs e)
        {
            myGlobals.ApplyButton.Text = "BX";
            myGlobals.StatusLabel.Text = "Y";
            myGlobals.ResultsGrid.Visible = true;
            cmeMain.DrawStudyLabels();
            myGlobals.LoadColorChoices();
            myGlobals.MainTabs.SelectedTab = myGlobals.MainTabs.TabPages[0];
            myGlobals.MainTabs.TabPages[1].Controls.Clear();
            myGlobals.ShowChartDialog(cmeMain);
            if (MdiParent != null)
            {
                cmeMain.MdiParent.Focus();
            }
            cmeMain.Focus();
            Hide();
            if (Owner != null)
            {
                Owner.Focus();
            }
        }

        /// <summary>
        /// Modify: needs exactly one checked row. Two checked rows (say rows 0 and 2) give RowCount
        /// 2, a warning and a reload; no checked rows leaves RowVal at -1 and returns silently.
        /// </summary>
        private void btnMerge_Click(object sender, EventArgs e)
        {
            cmeMain.isBusy = false;
            int RowCount = 0;
            int RowVal = -1;
            for (int i = 0; i <= StudyGrid.RowCount - 1; i++)
            {
                if (Convert.ToBoolean(StudyGrid.Rows[i].Cells["Sel"].Value))
                {
                    RowCount++;
                    RowVal = i;
                }
            }
            if (RowCount > 1)
            {
                MessageBox.Show("You may only select one (and only one) study to add with subtract results; subtraction has been canceled", "Warning!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                LoadStudies(cmeMain.Series);
            }
            else
            {
                if (RowVal == -1) return;
                // Column 1 is "Num", which holds the Series index, so one checked row with Num 4
                // calls MenuSubtract(4).
                modHandle = Convert.ToInt32(StudyGrid[1, RowVal].Value);
                myGlobals.MainTabs.SelectedTab = myGlobals.MainTabs.TabPages[1];
                cmeMain.MenuSubtract(modHandle);
                Hide();
                if (Owner != null)
                {
                    Owner.Focus();
                }
            }
        }

        /// <summary>
        /// Indices 0 and 1 are never listed. A record is listed when Flag14 is set or Int104 is
        /// nonzero; Flag10 makes it "Statistical", otherwise "Epi Stressor". Example: record 2 with
        /// Flag14 and no Flag10 gives row (unchecked, 2, description, Byte8, "Epi Stressor"), and
        /// record 3 with neither flag and Int104 0 gives no row.
        /// </summary>
        internal void LoadStudies(ColorPickerUi.PackedRecord[] ChartSeries)
        {
            StudyGrid.Rows.Clear();
            for (int i = 2; i < ChartSeries.Length; i++)
            {
                try
                {
                    if (!(ChartSeries[i].Flag14 || ChartSeries[i].Int104 != 0))
                    {
                        continue;
                    }
                    if (Convert.ToBoolean(ChartSeries[i].Flag10))
                    {
                        StudyGrid.Rows.Add(new object[]
						{
							0,
							i,
							cmeMain.MakeStudyDesc(i),
							ChartSeries[i].Byte8,
							"Statistical"
						});
                    }
                    if (Convert.ToBoolean(ChartSeries[i].Flag10))
                    {
                        continue;
                    }
                    StudyGrid.Rows.Add(new object[]
					{
						0,
						i,
						cmeMain.MakeStudyDesc(i),
						ChartSeries[i].Byte8,
						"Epi Stressor"
					});
                }
                catch (Exception ex)
                {
                    // A record that throws is logged and left out; the loop goes on with the next
                    // index.
                    ColorPickerUi.ErrorLogger.LogError(ex);
                }
            }
            // Check boxes are reset from SelectAllBox, and the last row is highlighted and made
            // current when any rows exist.
            SelectAll();
            if (StudyGrid.Rows.Count > 0)
            {
                StudyGrid.Rows[StudyGrid.Rows.Count - 1].Selected = true;
                StudyGrid.CurrentCell = StudyGrid[0, StudyGrid.Rows.Count - 1];
            }
        }

        /// <summary>
        /// Owner, application, shutdown and Task Manager closes really close. Any other close, such
        /// as the title-bar button, is cancelled and turned into a hide.
        /// </summary>
        private void StudyManager_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.FormOwnerClosing || e.CloseReason == CloseReason.ApplicationExitCall ||
                e.CloseReason == CloseReason.WindowsShutDown || e.CloseReason == CloseReason.TaskManagerClosing)
            {
                e.Cancel = false;
                return;
            }
            e.Cancel = true;
            Hide();
            if (Owner != null)
            {
                Owner.Focus();
            }
        }

        /// <summary>
        /// Hide: calls UpdateRecordFlag(num, false) for checked rows whose Type cell is
        /// "Statistical", then resets checks, clears the chart panel and reloads the list.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            for (int i = 0; i <= StudyGrid.RowCount - 1; i++)
            {
                if (Convert.ToBoolean(StudyGrid.Rows[i].Cells["Sel"].Value) && StudyGrid.Rows[i].Cells["Type"].Value == "Statistical")
                {
                    cmeMain.UpdateRecordFlag(Convert.ToInt32(StudyGrid.Rows[i].Cells["Num"].Value), false);
                }
            }
            SelectAll();
            cmeMain.ClearPanel();
            LoadStudies(cmeMain.Series);
        }

        /// <summary>
        /// Remove: with Select All on, asks first, and No returns before anything changes. It then
        /// zeroes Int100 on every listed record and flags and toggles each checked one with isBusy
        /// held true.
        /// </summary>
        private void btnSubtract_Click(object sender, EventArgs e)
        {
            if (SelectAllBox.Checked)
            {
                var messageBoxResult = MessageBox.Show(this, "Removing Studies Will Clear Subtract History.\nWould You Like to Continue?", "Warning!", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                if (messageBoxResult == DialogResult.No) return;
            }
            for (int i = 0; i <= StudyGrid.RowCount - 1; i++)
            {
                if (SelectAllBox.Checked) cmeMain.Series[Convert.ToInt32(StudyGrid.Rows[i].Cells["Num"].Value)].Int100 = 0;
                if (Convert.ToBoolean(StudyGrid.Rows[i].Cells["Sel"].Value))
                {
                    cmeMain.isBusy = true;
                    cmeMain.UpdateRecordFlag(Convert.ToInt32(StudyGrid.Rows[i].Cells["Num"].Value), true);
                    cmeMain.ToggleStudy(Convert.ToInt32(StudyGrid.Rows[i].Cells["Num"].Value), true);
                    Hide();
                }
            }
            // After the loop, chart bounds are recomputed and the panel is cleared and repainted
            // before isBusy is released.
            cmeMain.BasicsMinMax();
            cmeMain.ClearPanel();
            cmeMain.chartPanel.Refresh();
            cmeMain.isBusy = false;
            if (Owner != null)
            {
                Owner.Focus();
            }
        }

        /// <summary>
        /// Header cells report RowIndex -1 and are ignored. Any other cell opens that row's study
        /// like Modify, but the dialog stays visible.
        /// </summary>
        private void StudyGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            cmeMain.isBusy = false;
            modHandle = Convert.ToInt32(StudyGrid[1, e.RowIndex].Value);
            myGlobals.MainTabs.SelectedTab = myGlobals.MainTabs.TabPages[1];
            cmeMain.MenuSubtract(modHandle);
            cmeMain.MdiParent.Focus();
        }

        private void StudyManager_Load(object sender, EventArgs e)
        {
            LoadStudies(cmeMain.Series);
        }

        private void SelectAllBox_Click(object sender, EventArgs e)
        {
            SelectAll();
        }

        /// <summary>
        /// Every row's Sel follows the box: with it checked, all three of three rows become true;
        /// with it unchecked, all become false, dropping manual checks.
        /// </summary>
        private void SelectAll()
        {
            if (SelectAllBox.Checked)
            {
                for (int i = 0; i <= StudyGrid.RowCount - 1; i++)
                {
                    StudyGrid.Rows[i].Cells["Sel"].Value = true;
                }
            }
            if (SelectAllBox.Checked) return;
            for (int i = 0; i <= StudyGrid.RowCount - 1; i++)
            {
                StudyGrid.Rows[i].Cells["Sel"].Value = false;
            }
        }

        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            cmeMain.OpenSavedChart();
            cmeMain.ClearPanel();
            Hide();
            if (Owner != null)
            {
                Owner.Focus();
            }
        }

        private void btnAdvanced_Click(object sender, EventArgs e)
        {
            cmeMain.SaveChartFile();
            Hide();
            if (Owner != null)
            {
                Owner.Focus();
            }
        }

        /// <summary>
        /// Reloads on each activation so the list reflects Series changes made elsewhere; this also
        /// resets manual checks.
        /// </summary>
        private void StudyManager_Activated(object sender, EventArgs e)
        {
            LoadStudies(cmeMain.Series);
        }

        /// <summary>
        /// Fires on hide too, so checks are resynced only when becoming visible.
        /// </summary>
        private void StudyManager_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible) SelectAll();
        }

        /// <summary>
        /// Show: calls UpdateRecordFlag(num, true) for checked rows whose Type cell is "Epi
        /// Stressor", then resets checks, clears the chart panel and reloads the list.
        /// </summary>
        private void btnClearAll_Click_1(object sender, EventArgs e)
        {
            for (int i = 0; i <= StudyGrid.RowCount - 1; i++)
            {
                if (!Convert.ToBoolean(StudyGrid.Rows[i].Cells["Sel"].Value)) continue;
                if (StudyGrid.Rows[i].Cells["Type"].Value == "Epi Stressor") cmeMain.UpdateRecordFlag(Convert.ToInt32(StudyGrid.Rows[i].Cells["Num"].Value), true);
            }
            SelectAll();
            cmeMain.ClearPanel();
            LoadStudies(cmeMain.Series);
        }
    }
}
