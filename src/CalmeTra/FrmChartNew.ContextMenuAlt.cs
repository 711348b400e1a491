/*
 * Builds the right-click menu for the chart panel: one ContextMenuStrip whose items are created,
 * given captions fetched by index from EmbeddedStringTable, wired to Click handlers and added in
 * the order they should appear. The value of FChartPeriod when the menu is built decides which
 * items exist. When it is 'I' or '7', a single fileMenuItem is added. Any other value adds the
 * loadTemplateMenuItem group with six sub-items, plus aboutMenuItem. The rest of the items, their
 * handlers and the submenu nesting are the same for every period.
 */
using ColorPickerUi;

namespace CalmeTra
{
    partial class FrmChartNew
    {
        /// <summary>
        /// Reads FChartPeriod once, so that field must be set before this runs. Changing the period
        /// afterwards leaves the menu as it was unless this method is called again. Each call
        /// creates a new strip and new items, overwrites the item fields and hands the new strip to
        /// chartPanel.
        /// </summary>
        private void BuildContextMenu()
        {

            // The strip is kept in a field so that the item fields and chartPanel all refer to
            // this same instance.
            this.chartContextMenu = new System.Windows.Forms.ContextMenuStrip();
            // Every caption comes from EmbeddedStringTable by an integer index. Editing a caption
            // means changing the table entry or the index, not a literal here. Being added first,
            // this item sits at the top of the menu.
            this.primaryMenuItem = new System.Windows.Forms.ToolStripMenuItem(EmbeddedStringTable.ReadString(616));
            this.chartContextMenu.Items.Add(this.primaryMenuItem);
            // This test and the one before loadTemplateMenuItem are exact opposites, so every
            // period gets exactly one of the two blocks. fileMenuItem is only created and wired in
            // this branch. In other periods the field is not set here, so code elsewhere that uses
            // it must allow for that.
            if ((this.FChartPeriod == 'I' || this.FChartPeriod == '7'))
            {
                this.fileMenuItem = new System.Windows.Forms.ToolStripMenuItem(EmbeddedStringTable.ReadString(651));
                this.chartContextMenu.Items.Add(this.fileMenuItem);
                this.fileMenuItem.Click += this.FileMenuItem_Click;
            }
            // Top-level order in the menu is the order of the Items.Add calls, not the order in
            // which items are created.
            this.exportPngMenuItem = new System.Windows.Forms.ToolStripMenuItem(EmbeddedStringTable.ReadString(686));
            this.chartContextMenu.Items.Add(this.exportPngMenuItem);
            this.exportPngMenuItem.Click += this.ExportPngMenuItem_Click;
            // groupMenuItem has no Click handler of its own. It only opens its drop-down, which
            // holds subMenuItemA, removeStudyMenuItem and drawLineMenuItem in that order.
            this.groupMenuItem = new System.Windows.Forms.ToolStripMenuItem(EmbeddedStringTable.ReadString(713));
            this.chartContextMenu.Items.Add(this.groupMenuItem);
            // The Click handlers for these three sub-items are attached further down, after the
            // period-specific block. They are wired for every period.
            this.subMenuItemA = new System.Windows.Forms.ToolStripMenuItem(EmbeddedStringTable.ReadString(724));
            this.groupMenuItem.DropDownItems.Add(this.subMenuItemA);
            this.removeStudyMenuItem = new System.Windows.Forms.ToolStripMenuItem(EmbeddedStringTable.ReadString(743));
            this.groupMenuItem.DropDownItems.Add(this.removeStudyMenuItem);
            this.drawLineMenuItem = new System.Windows.Forms.ToolStripMenuItem(EmbeddedStringTable.ReadString(756));
            this.groupMenuItem.DropDownItems.Add(this.drawLineMenuItem);
            // All nine children are created before any is added. Their order in the drop-down
            // comes from the Add calls that follow.
            this.groupMenuItemTwo = new System.Windows.Forms.ToolStripMenuItem(EmbeddedStringTable.ReadString(769));
            this.dropdownItemA = new System.Windows.Forms.ToolStripMenuItem(EmbeddedStringTable.ReadString(780));
            this.addStudyMenuItem = new System.Windows.Forms.ToolStripMenuItem(EmbeddedStringTable.ReadString(805));
            this.drawTrendMenuItem = new System.Windows.Forms.ToolStripMenuItem(EmbeddedStringTable.ReadString(842));
            this.drawFibMenuItem = new System.Windows.Forms.ToolStripMenuItem(EmbeddedStringTable.ReadString(883));
            this.deleteDrawingMenuItem = new System.Windows.Forms.ToolStripMenuItem(EmbeddedStringTable.ReadString(924));
            this.colorMenuItem = new System.Windows.Forms.ToolStripMenuItem(EmbeddedStringTable.ReadString(963));
            this.dropdownItemG = new System.Windows.Forms.ToolStripMenuItem(EmbeddedStringTable.ReadString(1000));
            this.dropdownItemH = new System.Windows.Forms.ToolStripMenuItem(EmbeddedStringTable.ReadString(1027));
            this.dropdownItemI = new System.Windows.Forms.ToolStripMenuItem(EmbeddedStringTable.ReadString(1044));
            // Children can be added to groupMenuItemTwo before the group itself joins the strip.
            // Nesting is resolved whenever the menu is shown.
            this.groupMenuItemTwo.DropDownItems.Add(this.dropdownItemA);
            this.groupMenuItemTwo.DropDownItems.Add(this.addStudyMenuItem);
            this.groupMenuItemTwo.DropDownItems.Add(this.drawTrendMenuItem);
            this.groupMenuItemTwo.DropDownItems.Add(this.drawFibMenuItem);
            this.groupMenuItemTwo.DropDownItems.Add(this.deleteDrawingMenuItem);
            this.groupMenuItemTwo.DropDownItems.Add(this.colorMenuItem);
            this.groupMenuItemTwo.DropDownItems.Add(this.dropdownItemG);
            this.groupMenuItemTwo.DropDownItems.Add(this.dropdownItemH);
            this.groupMenuItemTwo.DropDownItems.Add(this.dropdownItemI);
            // Added after groupMenuItem, so this second group sits directly below the first one,
            // whichever period branch ran.
            this.chartContextMenu.Items.Add(this.groupMenuItemTwo);
            // extraMenuItemA is shown here, but its Click handler is attached later, with the
            // other shared handlers. Where a handler is attached has no effect on where the item
            // appears.
            this.extraMenuItemA = new System.Windows.Forms.ToolStripMenuItem(EmbeddedStringTable.ReadString(1067));
            this.chartContextMenu.Items.Add(this.extraMenuItemA);
            this.extraMenuItemL = new System.Windows.Forms.ToolStripMenuItem(EmbeddedStringTable.ReadString(1090));
            this.chartContextMenu.Items.Add(this.extraMenuItemL);
            this.extraMenuItemL.Click += this.ExtraMenuItemL_Click;
            // extraMenuItemD is placed here, but its handler is attached only after exportMenuItem
            // and the items after it.
            this.extraMenuItemD = new System.Windows.Forms.ToolStripMenuItem(EmbeddedStringTable.ReadString(1109));
            this.chartContextMenu.Items.Add(this.extraMenuItemD);
            // The panel is given the strip at this point, while items are still being added. The
            // later Adds still show up because they change this same strip object.
            this.chartPanel.ContextMenuStrip = this.chartContextMenu;
            // This is the negation of the earlier test, so for example a period of 'D' lands here
            // and a period of 'I' does not. All eight fields set in this block stay unset by this
            // method for 'I' and '7'.
            if ((this.FChartPeriod != 'I' && this.FChartPeriod != '7'))
            {
                // Despite its name, this item only acts as a parent: it gets no Click handler, and
                // its drop-down holds the six items created below.
                this.loadTemplateMenuItem = new System.Windows.Forms.ToolStripMenuItem(EmbeddedStringTable.ReadString(1128));
                this.chartContextMenu.Items.Add(this.loadTemplateMenuItem);
                this.dailyIntervalMenuItem = new System.Windows.Forms.ToolStripMenuItem(EmbeddedStringTable.ReadString(1155));
                this.periodSubItemB = new System.Windows.Forms.ToolStripMenuItem(EmbeddedStringTable.ReadString(1198));
                this.monthlyIntervalMenuItem = new System.Windows.Forms.ToolStripMenuItem(EmbeddedStringTable.ReadString(1235));
                this.minuteIntervalMenuItem = new System.Windows.Forms.ToolStripMenuItem(EmbeddedStringTable.ReadString(1272));
                this.hourIntervalMenuItem = new System.Windows.Forms.ToolStripMenuItem(EmbeddedStringTable.ReadString(1309));
                this.gridMenuItem = new System.Windows.Forms.ToolStripMenuItem(EmbeddedStringTable.ReadString(1346));
                // aboutMenuItem is the only item in this block that goes straight onto the top
                // level. It follows loadTemplateMenuItem in the menu.
                this.aboutMenuItem = new System.Windows.Forms.ToolStripMenuItem(EmbeddedStringTable.ReadString(1383));
                this.chartContextMenu.Items.Add(this.aboutMenuItem);
                this.aboutMenuItem.Click += this.AboutMenuItem_Click;
                // The handlers are attached before the items are placed in the drop-down. The
                // order makes no difference, because a handler only fires once the item is visible
                // and clicked.
                this.dailyIntervalMenuItem.Click += this.DailyIntervalMenuItem_Click;
                this.periodSubItemB.Click += this.PeriodSubItemB_Click;
                this.monthlyIntervalMenuItem.Click += this.MonthlyIntervalMenuItem_Click;
                this.minuteIntervalMenuItem.Click += this.MinuteIntervalMenuItem_Click;
                this.hourIntervalMenuItem.Click += this.HourIntervalMenuItem_Click;
                this.gridMenuItem.Click += this.GridMenuItem_Click;
                // The drop-down order is daily, periodSubItemB, monthly, minute, hour, grid, which
                // follows these Add calls.
                this.loadTemplateMenuItem.DropDownItems.Add(this.dailyIntervalMenuItem);
                this.loadTemplateMenuItem.DropDownItems.Add(this.periodSubItemB);
                this.loadTemplateMenuItem.DropDownItems.Add(this.monthlyIntervalMenuItem);
                this.loadTemplateMenuItem.DropDownItems.Add(this.minuteIntervalMenuItem);
                this.loadTemplateMenuItem.DropDownItems.Add(this.hourIntervalMenuItem);
                this.loadTemplateMenuItem.DropDownItems.Add(this.gridMenuItem);
            }
            // These handlers belong to items created for every period, so they are attached after
            // the conditional block rather than inside either branch.
            this.primaryMenuItem.Click += this.PrimaryMenuItem_Click;
            this.subMenuItemA.Click += this.SubMenuItemA_Click;
            this.dropdownItemA.Click += this.DropdownItemA_Click;
            this.addStudyMenuItem.Click += this.AddStudyMenuItem_Click;
            this.drawTrendMenuItem.Click += this.DrawTrendMenuItem_Click;
            this.drawFibMenuItem.Click += this.DrawFibMenuItem_Click;
            this.deleteDrawingMenuItem.Click += this.DeleteDrawingMenuItem_Click;
            this.colorMenuItem.Click += this.ColorMenuItem_Click;
            this.dropdownItemG.Click += this.DropdownItemG_Click;
            this.dropdownItemH.Click += this.DropdownItemH_Click;
            this.dropdownItemI.Click += this.DropdownItemI_Click;
            this.removeStudyMenuItem.Click += this.RemoveStudyMenuItem_Click;
            this.drawLineMenuItem.Click += this.DrawLineMenuItem_Click;
            this.extraMenuItemA.Click += this.ExtraMenuItemA_Click;
            // From here on, each item is appended after whatever the period branch added. For 'I'
            // and '7' these items follow extraMenuItemD directly. For other periods they follow
            // aboutMenuItem.
            this.exportMenuItem = new System.Windows.Forms.ToolStripMenuItem(EmbeddedStringTable.ReadString(1434));
            this.chartContextMenu.Items.Add(this.exportMenuItem);
            this.exportMenuItem.Click += this.ExportMenuItem_Click;
            this.extraMenuItemJ = new System.Windows.Forms.ToolStripMenuItem(EmbeddedStringTable.ReadString(1469));
            this.chartContextMenu.Items.Add(this.extraMenuItemJ);
            this.extraMenuItemJ.Click += this.ExtraMenuItemJ_Click;
            this.extraMenuItemC = new System.Windows.Forms.ToolStripMenuItem(EmbeddedStringTable.ReadString(1506));
            this.chartContextMenu.Items.Add(this.extraMenuItemC);
            this.extraMenuItemC.Click += this.ExtraMenuItemC_Click;
            // This attaches the handler for the extraMenuItemD created earlier. Its position in
            // the menu was fixed when it was added beside extraMenuItemL.
            this.extraMenuItemD.Click += this.ExtraMenuItemD_Click;
            this.extraMenuItemE = new System.Windows.Forms.ToolStripMenuItem(EmbeddedStringTable.ReadString(1531));
            this.chartContextMenu.Items.Add(this.extraMenuItemE);
            this.extraMenuItemE.Click += this.ExtraMenuItemE_Click;
            this.extraMenuItemF = new System.Windows.Forms.ToolStripMenuItem(EmbeddedStringTable.ReadString(1578));
            this.chartContextMenu.Items.Add(this.extraMenuItemF);
            this.extraMenuItemF.Click += this.ExtraMenuItemF_Click;
            this.crosshairMenuItem = new System.Windows.Forms.ToolStripMenuItem(EmbeddedStringTable.ReadString(1601));
            this.chartContextMenu.Items.Add(this.crosshairMenuItem);
            this.crosshairMenuItem.Click += this.CrosshairMenuItem_Click;
            this.extraMenuItemH = new System.Windows.Forms.ToolStripMenuItem(EmbeddedStringTable.ReadString(1638));
            this.chartContextMenu.Items.Add(this.extraMenuItemH);
            this.extraMenuItemH.Click += this.ExtraMenuItemH_Click;
            this.autoScaleMenuItem = new System.Windows.Forms.ToolStripMenuItem(EmbeddedStringTable.ReadString(1659));
            this.chartContextMenu.Items.Add(this.autoScaleMenuItem);
            this.autoScaleMenuItem.Click += this.AutoScaleMenuItem_Click;
            // nestedGroupItem has no Click handler. It only opens a drop-down that holds
            // nestedMenuItemA and then drawingsMenuItem.
            this.nestedGroupItem = new System.Windows.Forms.ToolStripMenuItem(EmbeddedStringTable.ReadString(1680));
            this.nestedMenuItemA = new System.Windows.Forms.ToolStripMenuItem(EmbeddedStringTable.ReadString(1693));
            this.nestedGroupItem.DropDownItems.Add(this.nestedMenuItemA);
            this.nestedMenuItemA.Click += this.NestedMenuItemA_Click;
            this.drawingsMenuItem = new System.Windows.Forms.ToolStripMenuItem(EmbeddedStringTable.ReadString(1700));
            this.nestedGroupItem.DropDownItems.Add(this.drawingsMenuItem);
            this.drawingsMenuItem.Click += this.DrawingsMenuItem_Click;
            // The group joins the strip only after both children are in place, so it appears after
            // autoScaleMenuItem.
            this.chartContextMenu.Items.Add(this.nestedGroupItem);
            this.extraMenuItemK = new System.Windows.Forms.ToolStripMenuItem(EmbeddedStringTable.ReadString(1709));
            this.chartContextMenu.Items.Add(this.extraMenuItemK);
            this.extraMenuItemK.Click += this.ExtraMenuItemK_Click;
            // Here the handler is attached before the item is added, unlike its neighbours. The
            // order has no effect on behaviour.
            this.copyMenuItem = new System.Windows.Forms.ToolStripMenuItem(EmbeddedStringTable.ReadString(1738));
            this.copyMenuItem.Click += this.CopyMenuItem_Click;
            this.chartContextMenu.Items.Add(this.copyMenuItem);
            // hiddenMenuItem stays in the Items collection with a working handler, so it counts
            // among the strip's items even while it cannot be seen.
            this.hiddenMenuItem = new System.Windows.Forms.ToolStripMenuItem(EmbeddedStringTable.ReadString(1757));
            this.chartContextMenu.Items.Add(this.hiddenMenuItem);
            this.hiddenMenuItem.Click += this.HiddenMenuItem_Click;
            // With Visible set to false, the item is not drawn and cannot be clicked until some
            // code sets Visible back to true.
            this.hiddenMenuItem.Visible = false;
            // extraMenuItemN is added last, so it is the bottom entry of the menu, below the
            // hidden item.
            this.extraMenuItemN = new System.Windows.Forms.ToolStripMenuItem(EmbeddedStringTable.ReadString(1798));
            this.chartContextMenu.Items.Add(this.extraMenuItemN);
            this.extraMenuItemN.Click += this.ExtraMenuItemN_Click;
        }
    }
}
