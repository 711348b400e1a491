/*
 * Builds the chart form's right-click menu as one ContextMenuStrip and attaches it to chartPanel.
 * The strip holds plain top-level items, a three-item submenu under toolsMenuItem, a ten-item
 * submenu under groupMenuItemTwo and, only when FChartPeriod is neither 'I' nor '7', a six-item
 * submenu under loadTemplateMenuItem plus aboutMenuItem. Every label is read from the string table
 * by numeric id. Every item except the three submenu parents gets a Click handler on this form,
 * and most get paired MouseEnter/MouseLeave handlers. Nothing runs until the user opens the menu,
 * so the order of the Items.Add calls is what decides the on-screen order.
 */
using AppResources = ColorPickerUi;
using System;
using System.Windows.Forms;

namespace CalmeTra
{
    public partial class FrmChartNew : System.Windows.Forms.Form
    {
        private void InitializeContextMenu()
        {
            // The method creates a new strip on every call and stores it in the field. All the
            // items below are added to this same instance, and chartPanel points at it after the
            // assignment further down.
            this.chartContextMenu = new System.Windows.Forms.ContextMenuStrip();
            // With the image margin turned off, the items carry no icons, so the menu is drawn as
            // plain text rows.
            this.chartContextMenu.ShowImageMargin = false;
            this.chartContextMenu.BackColor = Constants.MODULE_BACK_COLOR;
            this.chartContextMenu.ForeColor = Constants.MODULE_FORE_COLOR;
            this.chartContextMenu.Font = Constants.FONT_TYPE;

            // Each ReadString argument is a numeric key into the embedded string table, and only
            // that key decides the visible label. Changing the number changes the text without
            // touching any handler wiring.
            this.extraMenuItemK = new System.Windows.Forms.ToolStripMenuItem(AppResources.EmbeddedStringTable.ReadString(1709));
            this.chartContextMenu.Items.Add(this.extraMenuItemK);
            this.extraMenuItemK.Click += new System.EventHandler(this.OnClick_Indicator);


            // The strip's contents start with four items added in this order: extraMenuItemK,
            // extraMenuItemC, exportPngMenuItem, then fileMenuItem. Each one is wired straight to
            // its Click handler.
            this.extraMenuItemC = new System.Windows.Forms.ToolStripMenuItem(AppResources.EmbeddedStringTable.ReadString(1506));
            this.chartContextMenu.Items.Add(this.extraMenuItemC);
            this.extraMenuItemC.Click += new System.EventHandler(this.OnClick_Obj_Property);

            // The Click handler here is OnClick_ChartSetup, whatever the field name suggests. Keep
            // this pairing in mind when relabelling or reusing the item.
            this.exportPngMenuItem = new System.Windows.Forms.ToolStripMenuItem(AppResources.EmbeddedStringTable.ReadString(686));
            this.chartContextMenu.Items.Add(this.exportPngMenuItem);
            this.exportPngMenuItem.Click += new System.EventHandler(this.OnClick_ChartSetup);

            this.fileMenuItem = new System.Windows.Forms.ToolStripMenuItem(AppResources.EmbeddedStringTable.ReadString(1827));
            this.chartContextMenu.Items.Add(this.fileMenuItem);
            this.fileMenuItem.Click += new System.EventHandler(this.ShowChartWindow);


            // groupMenuItemTwo and toolsMenuItem only act as submenu parents and never get a Click
            // handler. The children created below are not on the strip until the DropDownItems.Add
            // calls.
            this.groupMenuItemTwo = new System.Windows.Forms.ToolStripMenuItem(AppResources.EmbeddedStringTable.ReadString(769));

            this.dropdownItemA = new System.Windows.Forms.ToolStripMenuItem(AppResources.EmbeddedStringTable.ReadString(780));

            // Hidden items still receive a Click handler further down. Setting Visible to true
            // elsewhere is enough to make them usable without rewiring.
            this.exportCsvMenuItem = new System.Windows.Forms.ToolStripMenuItem(AppResources.EmbeddedStringTable.ReadString(1844));
            this.exportCsvMenuItem.Visible = false;

            this.addStudyMenuItem = new System.Windows.Forms.ToolStripMenuItem(AppResources.EmbeddedStringTable.ReadString(805));

            this.drawTrendMenuItem = new System.Windows.Forms.ToolStripMenuItem(AppResources.EmbeddedStringTable.ReadString(842));

            this.drawFibMenuItem = new System.Windows.Forms.ToolStripMenuItem(AppResources.EmbeddedStringTable.ReadString(883));

            this.deleteDrawingMenuItem = new System.Windows.Forms.ToolStripMenuItem(AppResources.EmbeddedStringTable.ReadString(924));

            this.colorMenuItem = new System.Windows.Forms.ToolStripMenuItem(AppResources.EmbeddedStringTable.ReadString(963));

            this.dropdownItemG = new System.Windows.Forms.ToolStripMenuItem(AppResources.EmbeddedStringTable.ReadString(1877));

            // dropdownItemH and dropdownItemI are also created hidden. Of the ten entries under
            // groupMenuItemTwo, three start invisible: exportCsvMenuItem, dropdownItemH and
            // dropdownItemI.
            this.dropdownItemH = new System.Windows.Forms.ToolStripMenuItem(AppResources.EmbeddedStringTable.ReadString(1027));
            this.dropdownItemH.Visible = false;

            this.dropdownItemI = new System.Windows.Forms.ToolStripMenuItem(AppResources.EmbeddedStringTable.ReadString(1044));
            this.dropdownItemI.Visible = false;

            // toolsMenuItem parents importMenuItem, windowMenuItem and contextSeparatorItem.
            // Despite its name, contextSeparatorItem is an ordinary ToolStripMenuItem with its own
            // label and Click handler.
            this.toolsMenuItem = new System.Windows.Forms.ToolStripMenuItem(AppResources.EmbeddedStringTable.ReadString(1892));

            this.importMenuItem = new System.Windows.Forms.ToolStripMenuItem(AppResources.EmbeddedStringTable.ReadString(1919));

            this.windowMenuItem = new System.Windows.Forms.ToolStripMenuItem(AppResources.EmbeddedStringTable.ReadString(743));

            this.contextSeparatorItem = new System.Windows.Forms.ToolStripMenuItem(AppResources.EmbeddedStringTable.ReadString(1932));

            // toolsMenuItem is added to the strip only after its three children are attached. That
            // makes it the fifth top-level entry, after fileMenuItem.
            this.toolsMenuItem.DropDownItems.Add(this.importMenuItem);
            this.toolsMenuItem.DropDownItems.Add(this.windowMenuItem);
            this.toolsMenuItem.DropDownItems.Add(this.contextSeparatorItem);
            this.chartContextMenu.Items.Add(this.toolsMenuItem);

            // The submenu order follows these Add calls: dropdownItemA, exportCsvMenuItem,
            // addStudyMenuItem, drawTrendMenuItem, drawFibMenuItem, deleteDrawingMenuItem,
            // colorMenuItem, dropdownItemG, dropdownItemH and dropdownItemI.
            this.groupMenuItemTwo.DropDownItems.Add(this.dropdownItemA);
            this.groupMenuItemTwo.DropDownItems.Add(this.exportCsvMenuItem);
            this.groupMenuItemTwo.DropDownItems.Add(this.addStudyMenuItem);
            this.groupMenuItemTwo.DropDownItems.Add(this.drawTrendMenuItem);
            this.groupMenuItemTwo.DropDownItems.Add(this.drawFibMenuItem);
            this.groupMenuItemTwo.DropDownItems.Add(this.deleteDrawingMenuItem);
            this.groupMenuItemTwo.DropDownItems.Add(this.colorMenuItem);
            this.groupMenuItemTwo.DropDownItems.Add(this.dropdownItemG);
            this.groupMenuItemTwo.DropDownItems.Add(this.dropdownItemH);
            this.groupMenuItemTwo.DropDownItems.Add(this.dropdownItemI);

            // groupMenuItemTwo becomes the sixth top-level entry, directly after toolsMenuItem.
            this.chartContextMenu.Items.Add(this.groupMenuItemTwo);

            // Submenu children sit in their parent's own drop-down rather than on
            // chartContextMenu. The strip's colors and font set above are therefore repeated on
            // each child, one by one, for all ten groupMenuItemTwo children and the three
            // toolsMenuItem children. The loadTemplateMenuItem children further down get no such
            // styling.
            this.dropdownItemA.BackColor = Constants.MODULE_BACK_COLOR;
            this.dropdownItemA.ForeColor = Constants.MODULE_FORE_COLOR;
            this.dropdownItemA.Font = Constants.FONT_TYPE;

            this.exportCsvMenuItem.BackColor = Constants.MODULE_BACK_COLOR;
            this.exportCsvMenuItem.ForeColor = Constants.MODULE_FORE_COLOR;
            this.exportCsvMenuItem.Font = Constants.FONT_TYPE;

            this.addStudyMenuItem.BackColor = Constants.MODULE_BACK_COLOR;
            this.addStudyMenuItem.ForeColor = Constants.MODULE_FORE_COLOR;
            this.addStudyMenuItem.Font = Constants.FONT_TYPE;

            this.drawTrendMenuItem.BackColor = Constants.MODULE_BACK_COLOR;
            this.drawTrendMenuItem.ForeColor = Constants.MODULE_FORE_COLOR;
            this.drawTrendMenuItem.Font = Constants.FONT_TYPE;

            this.drawFibMenuItem.BackColor = Constants.MODULE_BACK_COLOR;
            this.drawFibMenuItem.ForeColor = Constants.MODULE_FORE_COLOR;
            this.drawFibMenuItem.Font = Constants.FONT_TYPE;

            this.deleteDrawingMenuItem.BackColor = Constants.MODULE_BACK_COLOR;
            this.deleteDrawingMenuItem.ForeColor = Constants.MODULE_FORE_COLOR;
            this.deleteDrawingMenuItem.Font = Constants.FONT_TYPE;

            this.colorMenuItem.BackColor = Constants.MODULE_BACK_COLOR;
            this.colorMenuItem.ForeColor = Constants.MODULE_FORE_COLOR;
            this.colorMenuItem.Font = Constants.FONT_TYPE;

            this.dropdownItemG.BackColor = Constants.MODULE_BACK_COLOR;
            this.dropdownItemG.ForeColor = Constants.MODULE_FORE_COLOR;
            this.dropdownItemG.Font = Constants.FONT_TYPE;

            this.dropdownItemH.BackColor = Constants.MODULE_BACK_COLOR;
            this.dropdownItemH.ForeColor = Constants.MODULE_FORE_COLOR;
            this.dropdownItemH.Font = Constants.FONT_TYPE;

            this.dropdownItemI.BackColor = Constants.MODULE_BACK_COLOR;
            this.dropdownItemI.ForeColor = Constants.MODULE_FORE_COLOR;
            this.dropdownItemI.Font = Constants.FONT_TYPE;

            this.importMenuItem.BackColor = Constants.MODULE_BACK_COLOR;
            this.importMenuItem.ForeColor = Constants.MODULE_FORE_COLOR;
            this.importMenuItem.Font = Constants.FONT_TYPE;

            this.windowMenuItem.BackColor = Constants.MODULE_BACK_COLOR;
            this.windowMenuItem.ForeColor = Constants.MODULE_FORE_COLOR;
            this.windowMenuItem.Font = Constants.FONT_TYPE;

            this.contextSeparatorItem.BackColor = Constants.MODULE_BACK_COLOR;
            this.contextSeparatorItem.ForeColor = Constants.MODULE_FORE_COLOR;
            this.contextSeparatorItem.Font = Constants.FONT_TYPE;

            // extraMenuItemA, extraMenuItemL and extraMenuItemD follow as the next three top-level
            // entries. Only extraMenuItemL has its Click wired here; the other two are wired after
            // the conditional block.
            this.extraMenuItemA = new System.Windows.Forms.ToolStripMenuItem(AppResources.EmbeddedStringTable.ReadString(1067));
            this.chartContextMenu.Items.Add(this.extraMenuItemA);

            this.extraMenuItemL = new System.Windows.Forms.ToolStripMenuItem(AppResources.EmbeddedStringTable.ReadString(1090));
            this.chartContextMenu.Items.Add(this.extraMenuItemL);
            this.extraMenuItemL.Click += new System.EventHandler(this.OnExtraMenuItemLClick);

            this.extraMenuItemD = new System.Windows.Forms.ToolStripMenuItem(AppResources.EmbeddedStringTable.ReadString(1109));
            this.chartContextMenu.Items.Add(this.extraMenuItemD);

            // The menu is assigned to chartPanel before the rest of the items exist. This works
            // because the panel holds a reference to this strip, so items added to its Items
            // collection afterwards still appear when the menu opens.
            this.chartPanel.ContextMenuStrip = this.chartContextMenu;


            // The next eight items are created only when FChartPeriod is neither 'I' nor '7'. For
            // either of those two values, this method never assigns loadTemplateMenuItem, its six
            // children or aboutMenuItem. Other code that touches those fields must not assume this
            // method created them.
            if (this.FChartPeriod != 'I' && this.FChartPeriod != '7')
            {
                // loadTemplateMenuItem is a submenu parent with no Click handler of its own. It
                // takes its place on the strip immediately after extraMenuItemD.
                this.loadTemplateMenuItem = new System.Windows.Forms.ToolStripMenuItem(AppResources.EmbeddedStringTable.ReadString(1128));
                this.chartContextMenu.Items.Add(this.loadTemplateMenuItem);

                this.dailyIntervalMenuItem = new System.Windows.Forms.ToolStripMenuItem(AppResources.EmbeddedStringTable.ReadString(1155));
                this.periodSubItemB = new System.Windows.Forms.ToolStripMenuItem(AppResources.EmbeddedStringTable.ReadString(1198));
                this.monthlyIntervalMenuItem = new System.Windows.Forms.ToolStripMenuItem(AppResources.EmbeddedStringTable.ReadString(1235));
                this.minuteIntervalMenuItem = new System.Windows.Forms.ToolStripMenuItem(AppResources.EmbeddedStringTable.ReadString(1272));
                this.hourIntervalMenuItem = new System.Windows.Forms.ToolStripMenuItem(AppResources.EmbeddedStringTable.ReadString(1309));
                this.gridMenuItem = new System.Windows.Forms.ToolStripMenuItem(AppResources.EmbeddedStringTable.ReadString(1346));
                // aboutMenuItem is built alongside the six interval items but is added to the
                // strip itself, not to loadTemplateMenuItem's drop-down. It therefore shows as a
                // top-level entry directly after loadTemplateMenuItem.
                this.aboutMenuItem = new System.Windows.Forms.ToolStripMenuItem(AppResources.EmbeddedStringTable.ReadString(1383));

                this.chartContextMenu.Items.Add(this.aboutMenuItem);
                this.aboutMenuItem.Click += new EventHandler(OnClick_m_ToolBar_draw_option_06);

                // The six submenu handlers are wired before the items are attached to their
                // parent. This order is harmless because a Click can only fire once the menu is
                // shown. Note the mix of OnClick_m_menuItem_* and OnClick_m_ToolBar_* handlers,
                // kept exactly as named.
                this.dailyIntervalMenuItem.Click += new EventHandler(OnClick_m_menuItem_snap_option);
                this.periodSubItemB.Click += new EventHandler(OnClick_m_menuItem_draw_option_01);
                this.monthlyIntervalMenuItem.Click += new EventHandler(OnClick_m_menuItem_draw_option_02);
                this.minuteIntervalMenuItem.Click += new EventHandler(OnClick_m_menuItem_draw_option_03);
                this.hourIntervalMenuItem.Click += new EventHandler(OnClick_m_ToolBar_draw_option_04);
                this.gridMenuItem.Click += new EventHandler(OnClick_m_ToolBar_draw_option_05);

                // The drop-down order follows these calls: dailyIntervalMenuItem, periodSubItemB,
                // monthlyIntervalMenuItem, minuteIntervalMenuItem, hourIntervalMenuItem, then
                // gridMenuItem.
                this.loadTemplateMenuItem.DropDownItems.Add(this.dailyIntervalMenuItem);
                this.loadTemplateMenuItem.DropDownItems.Add(this.periodSubItemB);
                this.loadTemplateMenuItem.DropDownItems.Add(this.monthlyIntervalMenuItem);
                this.loadTemplateMenuItem.DropDownItems.Add(this.minuteIntervalMenuItem);
                this.loadTemplateMenuItem.DropDownItems.Add(this.hourIntervalMenuItem);
                this.loadTemplateMenuItem.DropDownItems.Add(this.gridMenuItem);
            }

            // These Click subscriptions run whatever the value of FChartPeriod, so the
            // groupMenuItemTwo children, extraMenuItemA and extraMenuItemD are always wired. Each
            // item has exactly one Click handler. The target names, such as OnClickSizeM for
            // exportCsvMenuItem, do not follow the field names, so the handler rather than the
            // field name decides what a click does.
            this.dropdownItemA.Click += new System.EventHandler(this.Onclick_Print_Setup_WndSize_chart);
            this.exportCsvMenuItem.Click += new System.EventHandler(this.OnClickSizeM);
            this.addStudyMenuItem.Click += new System.EventHandler(this.OnClickSizeS);
            this.drawTrendMenuItem.Click += new System.EventHandler(this.OnExportClick);
            this.drawFibMenuItem.Click += new System.EventHandler(this.OnResetClick);
            this.deleteDrawingMenuItem.Click += new System.EventHandler(this.OnFilterClick);
            this.colorMenuItem.Click += new System.EventHandler(this.OnAddClick);
            this.dropdownItemG.Click += new System.EventHandler(this.OnConfigureClick);
            this.dropdownItemH.Click += new System.EventHandler(this.OnGenerateClick);
            this.dropdownItemI.Click += new System.EventHandler(this.OnSaveClick);
            this.extraMenuItemA.Click += new System.EventHandler(this.OnDefaultElementClick);
            this.extraMenuItemD.Click += new System.EventHandler(this.OnRebuildClick);

            // extraMenuItemE, extraMenuItemF, compareMenuItem, extraMenuItemH and
            // autoScaleMenuItem are appended in that order after the conditional items, or after
            // extraMenuItemD when those were skipped. Each is wired to a single Click handler as
            // it is added.
            this.extraMenuItemE =
                new System.Windows.Forms.ToolStripMenuItem(AppResources.EmbeddedStringTable.ReadString(1945));
            this.chartContextMenu.Items.Add(this.extraMenuItemE);
            this.extraMenuItemE.Click += new System.EventHandler(this.OnRedrawClick);

            this.extraMenuItemF =
                new System.Windows.Forms.ToolStripMenuItem(AppResources.EmbeddedStringTable.ReadString(1578));
            this.chartContextMenu.Items.Add(this.extraMenuItemF);
            this.extraMenuItemF.Click += new System.EventHandler(this.OnToggleRowHeightClick);

            this.compareMenuItem =
                new System.Windows.Forms.ToolStripMenuItem(AppResources.EmbeddedStringTable.ReadString(1984));
            this.chartContextMenu.Items.Add(this.compareMenuItem);
            this.compareMenuItem.Click += new System.EventHandler(this.OnHelpClick);

            this.extraMenuItemH =
                new System.Windows.Forms.ToolStripMenuItem(AppResources.EmbeddedStringTable.ReadString(2001));
            this.chartContextMenu.Items.Add(this.extraMenuItemH);
            this.extraMenuItemH.Click += new System.EventHandler(this.OnApplySettingsClick);

            this.autoScaleMenuItem =
                new System.Windows.Forms.ToolStripMenuItem(AppResources.EmbeddedStringTable.ReadString(2022));
            this.chartContextMenu.Items.Add(this.autoScaleMenuItem);
            this.autoScaleMenuItem.Click += new System.EventHandler(this.OnReloadClick);

            // hiddenMenuItem is added, given a handler and only then hidden. It keeps its slot in
            // the strip's order, between autoScaleMenuItem and selectAllMenuItem, so showing it
            // later puts it back in the same place.
            this.hiddenMenuItem =
                new System.Windows.Forms.ToolStripMenuItem(AppResources.EmbeddedStringTable.ReadString(1757));
            this.chartContextMenu.Items.Add(this.hiddenMenuItem);
            this.hiddenMenuItem.Click += new System.EventHandler(this.OnExportDataClick);
            this.hiddenMenuItem.Visible = false;

            // Hover handlers come in MouseEnter/MouseLeave pairs with matching suffixes. When a
            // handler is renamed or renumbered, both halves of the pair must change together, or
            // an item can be left in its entered state after the pointer leaves.
            this.exportPngMenuItem.MouseEnter += new System.EventHandler(this.SetDropDownItemBlack1);
            this.exportPngMenuItem.MouseLeave += new System.EventHandler(this.SetDropDownItemWhite1);

            this.groupMenuItemTwo.MouseEnter += new System.EventHandler(this.SetDropDownItemBlack2);
            this.groupMenuItemTwo.MouseLeave += new System.EventHandler(this.SetDropDownItemWhite2);

            this.extraMenuItemA.MouseEnter += new System.EventHandler(this.SetDropDownItemBlack3);
            this.extraMenuItemA.MouseLeave += new System.EventHandler(this.SetDropDownItemWhite3);

            this.extraMenuItemL.MouseEnter += new System.EventHandler(this.SetDropDownItemBlack4);
            this.extraMenuItemL.MouseLeave += new System.EventHandler(this.SetDropDownItemWhite4);

            this.extraMenuItemD.MouseEnter += new System.EventHandler(this.SetDropDownItemBlack5);
            this.extraMenuItemD.MouseLeave += new System.EventHandler(this.SetDropDownItemWhite5);

            // extraMenuItemC gets the shared SetMenuItemBlack1/SetMenuItemWhite1 pair here and a
            // second pair, SetDropDownItemBlack8/White8, further down. Both run on every enter and
            // leave, in subscription order.
            this.extraMenuItemC.MouseEnter += new System.EventHandler(this.SetMenuItemBlack1);
            this.extraMenuItemC.MouseLeave += new System.EventHandler(this.SetMenuItemWhite1);

            this.hiddenMenuItem.MouseEnter += new System.EventHandler(this.SetDropDownItemBlack6);
            this.hiddenMenuItem.MouseLeave += new System.EventHandler(this.SetDropDownItemWhite6);

            this.extraMenuItemK.MouseEnter += new EventHandler(this.SetDropDownItemBlack7);
            this.extraMenuItemK.MouseLeave += new EventHandler(this.SetDropDownItemWhite7);

            this.extraMenuItemC.MouseEnter += new EventHandler(this.SetDropDownItemBlack8);
            this.extraMenuItemC.MouseLeave += new EventHandler(this.SetDropDownItemWhite8);

            // exportPngMenuItem also ends up with two hover pairs, 1 and 9. The same holds for
            // groupMenuItemTwo (2 and 11), extraMenuItemA (3 and 13), extraMenuItemL (4 and 14),
            // extraMenuItemD (5 and 15) and hiddenMenuItem (6 and 20). Each event on those items
            // runs both handlers in the order they were added.
            this.exportPngMenuItem.MouseEnter += new EventHandler(this.SetDropDownItemBlack9);
            this.exportPngMenuItem.MouseLeave += new EventHandler(this.SetDropDownItemWhite9);

            this.fileMenuItem.MouseEnter += new EventHandler(this.SetDropDownItemBlack10);
            this.fileMenuItem.MouseLeave += new EventHandler(this.SetDropDownItemWhite10);

            this.groupMenuItemTwo.MouseEnter += new EventHandler(this.SetDropDownItemBlack11);
            this.groupMenuItemTwo.MouseLeave += new EventHandler(this.SetDropDownItemWhite11);

            this.toolsMenuItem.MouseEnter += new EventHandler(this.SetDropDownItemBlack12);
            this.toolsMenuItem.MouseLeave += new EventHandler(this.SetDropDownItemWhite12);

            this.extraMenuItemA.MouseEnter += new EventHandler(this.SetDropDownItemBlack13);
            this.extraMenuItemA.MouseLeave += new EventHandler(this.SetDropDownItemWhite13);

            this.extraMenuItemL.MouseEnter += new EventHandler(this.SetDropDownItemBlack14);
            this.extraMenuItemL.MouseLeave += new EventHandler(this.SetDropDownItemWhite14);

            this.extraMenuItemD.MouseEnter += new EventHandler(this.SetDropDownItemBlack15);
            this.extraMenuItemD.MouseLeave += new EventHandler(this.SetDropDownItemWhite15);

            // extraMenuItemF, compareMenuItem, extraMenuItemH and autoScaleMenuItem each get
            // exactly one numbered pair, 16 to 19. extraMenuItemE, added just before them, is
            // given no hover handlers here.
            this.extraMenuItemF.MouseEnter += new EventHandler(this.SetDropDownItemBlack16);
            this.extraMenuItemF.MouseLeave += new EventHandler(this.SetDropDownItemWhite16);

            this.compareMenuItem.MouseEnter += new EventHandler(this.SetDropDownItemBlack17);
            this.compareMenuItem.MouseLeave += new EventHandler(this.SetDropDownItemWhite17);

            this.extraMenuItemH.MouseEnter += new EventHandler(this.SetDropDownItemBlack18);
            this.extraMenuItemH.MouseLeave += new EventHandler(this.SetDropDownItemWhite18);

            this.autoScaleMenuItem.MouseEnter += new EventHandler(this.SetDropDownItemBlack19);
            this.autoScaleMenuItem.MouseLeave += new EventHandler(this.SetDropDownItemWhite19);

            this.hiddenMenuItem.MouseEnter += new EventHandler(this.SetDropDownItemBlack20);
            this.hiddenMenuItem.MouseLeave += new EventHandler(this.SetDropDownItemWhite20);

            // The last three top-level entries are selectAllMenuItem, alertMenuItem and
            // settingsMenuItem, in that order. Each has its own Click handler, but all three reuse
            // the SetMenuItemBlack1/SetMenuItemWhite1 pair that extraMenuItemC already uses. Any
            // change to that pair affects all four items.
            this.selectAllMenuItem = new System.Windows.Forms.ToolStripMenuItem(AppResources.EmbeddedStringTable.ReadString(1434));
            this.chartContextMenu.Items.Add(this.selectAllMenuItem);
            this.selectAllMenuItem.Click += new System.EventHandler(this.OnSelectAllMenuItemClick);
            this.selectAllMenuItem.MouseEnter += new EventHandler(this.SetMenuItemBlack1);
            this.selectAllMenuItem.MouseLeave += new EventHandler(this.SetMenuItemWhite1);

            this.alertMenuItem = new System.Windows.Forms.ToolStripMenuItem(AppResources.EmbeddedStringTable.ReadString(2043));
            this.chartContextMenu.Items.Add(this.alertMenuItem);
            this.alertMenuItem.Click += new System.EventHandler(this.OnAlertMenuItemClick);
            this.alertMenuItem.MouseEnter += new EventHandler(this.SetMenuItemBlack1);
            this.alertMenuItem.MouseLeave += new EventHandler(this.SetMenuItemWhite1);

            this.settingsMenuItem = new System.Windows.Forms.ToolStripMenuItem(AppResources.EmbeddedStringTable.ReadString(2064));
            this.chartContextMenu.Items.Add(this.settingsMenuItem);
            this.settingsMenuItem.Click += new System.EventHandler(this.OnSettingsMenuItemClick);
            this.settingsMenuItem.MouseEnter += new EventHandler(this.SetMenuItemBlack1);
            this.settingsMenuItem.MouseLeave += new EventHandler(this.SetMenuItemWhite1);

            // The three toolsMenuItem children are wired last, to the Onclick_Print_Setup_Item_*
            // handlers. Because the menu cannot open until this method returns, wiring them after
            // the items were added and attached to the panel has no visible effect on behaviour.
            this.importMenuItem.Click += new System.EventHandler(this.Onclick_Print_Setup_Item_Print);
            this.windowMenuItem.Click += new System.EventHandler(this.Onclick_Print_Setup_Item_Print_Setup);
            this.contextSeparatorItem.Click += new System.EventHandler(this.Onclick_Print_Setup_Item_Print_Setup_For_Image);
        }
    }
}
