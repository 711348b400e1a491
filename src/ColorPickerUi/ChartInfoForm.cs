/*
 * Shows a fixed, read-only two-column table whose row labels and values are all read from
 * EmbeddedStringTable by numeric key, then restyled with colors and fonts from CalmeTra.Constants.
 * The constructor runs InitializeComponent, which creates the grid and its two columns, and then
 * BuildGrid, which fills the rows and overrides much of the designer styling. The table's contents
 * are set once during construction and are not changed afterwards.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace ColorPickerUi
{
    /// <summary>
    /// A dialog listing fixed chart information in a two-column grid
    /// </summary>
    class ChartInfoForm : Form
    {
        /// <summary>
        /// The grid fills the whole client area and is the form's only control; BuildGrid addresses
        /// its cells by column index, where 0 is nameColumn and 1 is valueColumn, matching the
        /// order AddRange adds them.
        /// </summary>
        private DataGridView dataGrid;
        private DataGridViewTextBoxColumn nameColumn;
        private DataGridViewTextBoxColumn valueColumn;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Initialize the form
        /// </summary>
        /// <param name="chartForm">The chart form that opens this dialog</param>
        public ChartInfoForm(CalmeTra.FrmChartNew chartForm)
        {
            // InitializeComponent must run first because it creates dataGrid and its columns;
            // BuildGrid would otherwise dereference a null dataGrid.
            InitializeComponent();
            // Because BuildGrid runs after the designer code, its header font and colors replace
            // those set on headerCellStyle; for example, the header font built from string 552
            // ends up replaced by FONT_TYPE_HEADER.
            BuildGrid();
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components stays null unless designer code assigns a container, so the check
            // prevents a NullReferenceException; when disposing is false, managed objects are left
            // alone.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // This runs in every case so the Form also releases its own resources and the child
            // controls in Controls, including dataGrid.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle headerCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGrid = new System.Windows.Forms.DataGridView();
            this.nameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.valueColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGrid
            // 
            headerCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            headerCellStyle.BackColor = System.Drawing.SystemColors.Control;
            headerCellStyle.Font = new System.Drawing.Font(EmbeddedStringTable.ReadString(552), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            headerCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            headerCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            headerCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            headerCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGrid.ColumnHeadersDefaultCellStyle = headerCellStyle;
            this.dataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.nameColumn,
            this.valueColumn});
            this.dataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGrid.Location = new System.Drawing.Point(0, 0);
            this.dataGrid.Name = EmbeddedStringTable.ReadString(47784);
            this.dataGrid.AllowUserToAddRows = false;
            this.dataGrid.ReadOnly = true;
            this.dataGrid.RowHeadersVisible = false;
            this.dataGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGrid.Size = new System.Drawing.Size(292, 272);
            this.dataGrid.TabIndex = 0;
            // 
            // nameColumn
            // 
            this.nameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.nameColumn.HeaderText = EmbeddedStringTable.ReadString(47805);
            this.nameColumn.Name = EmbeddedStringTable.ReadString(47832);
            this.nameColumn.ReadOnly = true;
            // 
            // valueColumn
            // 
            this.valueColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.valueColumn.HeaderText = EmbeddedStringTable.ReadString(47855);
            this.valueColumn.Name = EmbeddedStringTable.ReadString(47862);
            this.valueColumn.ReadOnly = true;
            // 
            // ChartInfoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 272);
            this.Controls.Add(this.dataGrid);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = EmbeddedStringTable.ReadString(47875);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = EmbeddedStringTable.ReadString(1984);
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// builds the DataGridview
        /// </summary>
        private void BuildGrid()
        {
            #region Build Information

            
            // RowCount must create rows 0 to 16 before the indexer writes below, since writing row
            // 17 would throw ArgumentOutOfRangeException. With AllowUserToAddRows false, all 17
            // are real rows and none is a new-row placeholder.
            dataGrid.RowCount = 17;

            // The indexer takes [column, row]: column 0 holds the label and column 1 the value.
            // Only the value cell is centered, so labels keep the default alignment. Row 00 is
            // simply row 0.
            dataGrid[0, 00].Value = EmbeddedStringTable.ReadString(47898);
            dataGrid[1, 00].Value = EmbeddedStringTable.ReadString(9003);
            dataGrid[1, 00].Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;

            dataGrid[0, 1].Value = EmbeddedStringTable.ReadString(21444);
            dataGrid[1, 1].Value = EmbeddedStringTable.ReadString(9006);
            dataGrid[1, 1].Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;

            dataGrid[0, 2].Value = EmbeddedStringTable.ReadString(45233);
            dataGrid[1, 2].Value = EmbeddedStringTable.ReadString(9009);
            dataGrid[1, 2].Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;

            dataGrid[0, 3].Value = EmbeddedStringTable.ReadString(45246);
            dataGrid[1, 3].Value = EmbeddedStringTable.ReadString(9012);
            dataGrid[1, 3].Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;

            dataGrid[0, 4].Value = EmbeddedStringTable.ReadString(45261);
            dataGrid[1, 4].Value = EmbeddedStringTable.ReadString(9015);
            dataGrid[1, 4].Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;

            dataGrid[0, 5].Value = EmbeddedStringTable.ReadString(47915);
            dataGrid[1, 5].Value = EmbeddedStringTable.ReadString(9033);
            dataGrid[1, 5].Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;

            dataGrid[0, 6].Value = EmbeddedStringTable.ReadString(45278);
            dataGrid[1, 6].Value = EmbeddedStringTable.ReadString(9018);
            dataGrid[1, 6].Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;

            dataGrid[0, 7].Value = EmbeddedStringTable.ReadString(47938);
            dataGrid[1, 7].Value = EmbeddedStringTable.ReadString(47959);
            dataGrid[1, 7].Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;

            dataGrid[0, 8].Value = EmbeddedStringTable.ReadString(47976);
            dataGrid[1, 8].Value = EmbeddedStringTable.ReadString(48015);
            dataGrid[1, 8].Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;

            dataGrid[0, 9].Value = EmbeddedStringTable.ReadString(48018);
            dataGrid[1, 9].Value = EmbeddedStringTable.ReadString(9036);
            dataGrid[1, 9].Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;

            dataGrid[0, 10].Value = EmbeddedStringTable.ReadString(48043);
            dataGrid[1, 10].Value = EmbeddedStringTable.ReadString(9531);
            dataGrid[1, 10].Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;

            dataGrid[0, 11].Value = EmbeddedStringTable.ReadString(48066);
            dataGrid[1, 11].Value = EmbeddedStringTable.ReadString(9042);
            dataGrid[1, 11].Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;

            dataGrid[0, 12].Value = EmbeddedStringTable.ReadString(48105);
            dataGrid[1, 12].Value = EmbeddedStringTable.ReadString(48105);
            dataGrid[1, 12].Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;

            dataGrid[0, 13].Value = EmbeddedStringTable.ReadString(24764);
            dataGrid[1, 13].Value = EmbeddedStringTable.ReadString(24764);
            dataGrid[1, 13].Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;

            dataGrid[0, 14].Value = EmbeddedStringTable.ReadString(48114);
            dataGrid[1, 14].Value = EmbeddedStringTable.ReadString(48137);
            dataGrid[1, 14].Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;

            dataGrid[0, 15].Value = EmbeddedStringTable.ReadString(48146);
            dataGrid[1, 15].Value = EmbeddedStringTable.ReadString(48171);
            dataGrid[1, 15].Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;

            // Row 16 is the last index allowed by RowCount 17, so adding a row here also means
            // raising RowCount.
            dataGrid[0, 16].Value = EmbeddedStringTable.ReadString(48182);
            dataGrid[1, 16].Value = EmbeddedStringTable.ReadString(48199);
            dataGrid[1, 16].Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            #endregion

            // Odd rows (1, 3, 5, ...) take MODULE_BACK_COLOR from AlternatingRowsDefaultCellStyle,
            // which overrides RowsDefaultCellStyle for them. Even rows (0, 2, 4, ...) keep
            // MODULE_BACK_2_COLOR.
            dataGrid.AlternatingRowsDefaultCellStyle.BackColor = CalmeTra.Constants.MODULE_BACK_COLOR;
            dataGrid.RowsDefaultCellStyle.BackColor = CalmeTra.Constants.MODULE_BACK_2_COLOR;
            dataGrid.RowsDefaultCellStyle.ForeColor = CalmeTra.Constants.MODULE_FORE_COLOR;
            dataGrid.Font = CalmeTra.Constants.FONT_TYPE;
            // The header font has to be set separately because InitializeComponent gave
            // ColumnHeadersDefaultCellStyle its own Font, which would otherwise take precedence
            // over dataGrid.Font.
            dataGrid.ColumnHeadersDefaultCellStyle.Font = CalmeTra.Constants.FONT_TYPE_HEADER;
            dataGrid.ColumnHeadersDefaultCellStyle.BackColor = CalmeTra.Constants.MODULE_BACK_2_COLOR;
            dataGrid.ColumnHeadersDefaultCellStyle.ForeColor = CalmeTra.Constants.MODULE_FORE_COLOR;
            // These selection colors replace the system Highlight colors for body cells. With
            // FullRowSelect, clicking any cell paints its whole row in them, while the header
            // keeps the selection colors from headerCellStyle.
            dataGrid.DefaultCellStyle.SelectionForeColor = CalmeTra.Constants.SELECTED_ITEM_COLOR;
            dataGrid.DefaultCellStyle.SelectionBackColor = CalmeTra.Constants.SELECTED_ITEM_BACKCOLOR;
            
            // BackgroundColor only paints the grid area not covered by rows or headers.
            dataGrid.BackgroundColor = CalmeTra.Constants.MODULE_BACK_COLOR;
            // Together with the read-only columns, this prevents cell editing. MultiSelect false
            // combined with FullRowSelect allows at most one selected row at a time.
            dataGrid.ReadOnly = true;
            dataGrid.AllowUserToResizeRows = false;
            dataGrid.MultiSelect = false;
        }
    }
}
