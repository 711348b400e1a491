/*
 * Menu and toolbar click handlers for the chart form. Seven of them (Export, Reset, Filter, Add,
 * Configure, Generate, Save) share one pattern. They do nothing while HasLoadedCursor reports
 * true. Otherwise they pass a one-letter code to StoreScrip, keep its result in a per-action bool
 * field, show colorDialog, and call SetCursorFromResource on OK. Export and Reset first show the
 * chartScale dialog and may stop there. The other handlers forward to single form methods or flip
 * compactMode, and the numbered Black/White pairs recolor the text of whichever menu item raised
 * the event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ColorPickerUi;

namespace CalmeTra
{
	public partial class FrmChartNew : System.Windows.Forms.Form
	{
		/// <summary>
		/// Export action with code 'E' and flag exportPending. A false result from StoreScrip ends
		/// the handler before any dialog opens. A true result shows chartScale modally, owned by
		/// this form. After chartScale closes, its active control's text is compared with two
		/// strings from EmbeddedStringTable. A match clears exportPending and skips colorDialog.
		/// Otherwise colorDialog is shown; OK calls SetCursorFromResource, while any other result
		/// leaves exportPending true.
		/// </summary>
		private void OnExportClick(object sender, EventArgs e)
		{
			// When HasLoadedCursor returns true the handler is a no-op: no flag is written and no
			// dialog opens.
			bool nnoIt = HasLoadedCursor();
			if (!nnoIt)
			{
				exportPending = StoreScrip('E');
				if (!exportPending)
				{
					return;
				}
				DialogResult pickedDataType = chartScale.ShowDialog(this);
				// The branch depends on which control was active when chartScale closed, not on
				// the DialogResult. Matching either table string counts the same.
				if (chartScale.ActiveControl.Text == EmbeddedStringTable.ReadString(2311) || chartScale.ActiveControl.Text == EmbeddedStringTable.ReadString(9825))
				{
					exportPending = false;
				}
				else
				{
					if (colorDialog.ShowDialog() == DialogResult.OK)
					{
						SetCursorFromResource();
					}
				}
			}
		}
		
		/// <summary>
		/// Same sequence as OnExportClick, but with code 'R' and the hasMarkers flag. A chartScale
		/// active-control text matching either table string clears hasMarkers, and a colorDialog
		/// result other than OK leaves it true.
		/// </summary>
		private void OnResetClick(object sender, EventArgs e)
		{
			bool nnoIt = HasLoadedCursor();
			if (!nnoIt)
			{
				hasMarkers = StoreScrip('R');
				if (!hasMarkers)
				{
					return;
				}
				DialogResult pickedDataType = chartScale.ShowDialog(this);
				// The same two table indices as in OnExportClick, so both handlers treat the same
				// chartScale controls as the ending case.
				if (chartScale.ActiveControl.Text == EmbeddedStringTable.ReadString(2311) || chartScale.ActiveControl.Text == EmbeddedStringTable.ReadString(9825))
				{
					hasMarkers = false;
				}
				else
				{
					if (colorDialog.ShowDialog() == DialogResult.OK)
					{
						SetCursorFromResource();
					}
				}
			}
		}
		
		/// <summary>
		/// Filter action with code 'F' and flag filterPending. There is no chartScale step here. A
		/// colorDialog result other than OK clears filterPending and returns.
		/// </summary>
		private void OnFilterClick(object sender, EventArgs e)
		{
			bool nnoIt = HasLoadedCursor();
			if (!nnoIt)
			{
				filterPending = StoreScrip('F');
				if (!filterPending)
				{
					return;
				}
				if (colorDialog.ShowDialog() == DialogResult.OK)
				{
					SetCursorFromResource();
				}
				else
				{
					filterPending = false;
					return;
				}
				// Reached only when StoreScrip('F') returned true and colorDialog returned OK, so
				// autoScale is never set by a cancelled filter.
				autoScale = true;
			}
		}
		
		/// <summary>
		/// Add action with code 'A' and flag addPending. After a true StoreScrip result,
		/// colorDialog decides the outcome: OK calls SetCursorFromResource and keeps addPending
		/// true, while any other result sets it false.
		/// </summary>
		private void OnAddClick(object sender, EventArgs e)
		{
			bool nnoIt = HasLoadedCursor();
			if (!nnoIt)
			{
				addPending = StoreScrip('A');
				if (!addPending)
				{
					return;
				}
				
				if (colorDialog.ShowDialog() == DialogResult.OK)
				{
					SetCursorFromResource();
				}
				else
				{
					addPending = false;
				}
			}
		}
		
		/// <summary>
		/// Configure action with code 'C'. colorDialog is shown whatever StoreScrip returned.
		/// configurePending keeps that return value on OK and is set false on any other result.
		/// </summary>
		private void OnConfigureClick(object sender, EventArgs e)
		{
			bool nnoIt = HasLoadedCursor();
			if (!nnoIt)
			{
				configurePending = StoreScrip('C');
				if (colorDialog.ShowDialog() == DialogResult.OK)
				{
					SetCursorFromResource();
				}
				else
				{
					configurePending = false;
				}
			}
		}
		
		/// <summary>
		/// Generate action with code 'G'; its result is stored in canDragRange. A false result
		/// returns before colorDialog. A colorDialog result other than OK resets canDragRange to
		/// false, and OK calls SetCursorFromResource.
		/// </summary>
		private void OnGenerateClick(object sender, EventArgs e)
		{
			bool nnoIt = HasLoadedCursor();
			if (!nnoIt)
			{
				canDragRange = StoreScrip('G');
				if (!canDragRange)
				{
					return;
				}
				if (colorDialog.ShowDialog() == DialogResult.OK)
				{
					SetCursorFromResource();
				}
				else
				{
					canDragRange = false;
				}
			}
		}
		
		/// <summary>
		/// Save action with lowercase code 's'; its result is stored in isResizing. As in
		/// OnConfigureClick, colorDialog opens without checking the StoreScrip result, and a result
		/// other than OK sets isResizing false.
		/// </summary>
		private void OnSaveClick(object sender, EventArgs e)
		{
			bool nnoIt = HasLoadedCursor();
			if (!nnoIt)
			{
				isResizing = StoreScrip('s');
				if (colorDialog.ShowDialog() == DialogResult.OK)
				{
					SetCursorFromResource();
				}
				else
				{
					isResizing = false;
				}
			}
		}
		
		/// <summary>
		/// Both assignments run before FillMatchingStudies, so anything that method reads from
		/// CurrElement or chartAxisPainter.Text already holds the new table strings.
		/// </summary>
		private void OnDefaultElementClick(object sender, EventArgs e)
		{
			CurrElement = EmbeddedStringTable.ReadString(13673);
			chartAxisPainter.Text = EmbeddedStringTable.ReadString(13682);
			FillMatchingStudies();
		}
		
		private void OnRebuildClick(object sender, EventArgs e)
		{
			ToggleScaleType();
		}
		
		private void OnRedrawClick(object sender, EventArgs e)
		{
			ClearPanel();
		}
		
		/// <summary>
		/// The margin is chosen from compactMode before it is flipped. For example, with
		/// compactMode false, rightMargin becomes 110 and compactMode becomes true. The next click
		/// sets rightMargin to 50 and compactMode back to false. The two values alternate on every
		/// click.
		/// </summary>
		private void OnToggleRowHeightClick(object sender, EventArgs e)
		{
			if (!compactMode)
			{
				rightMargin = 110;
			}
			else
			{
				rightMargin = 50;
			}
			compactMode = !compactMode;
		}
		
		/// <summary>
		/// chartLegend is shown modally with this form as owner; its DialogResult is not read.
		/// </summary>
		private void OnHelpClick(object sender, EventArgs e)
		{
			chartLegend.ShowDialog(this);
		}
		
		/// <summary>
		/// Forwards directly to SaveChartFile with no HasLoadedCursor check, unlike the action
		/// handlers above.
		/// </summary>
		private void OnApplySettingsClick(object sender, EventArgs e)
		{
			SaveChartFile();
		}
		
		/// <summary>
		/// Forwards directly to OpenSavedChart; the event arguments are not used.
		/// </summary>
		private void OnReloadClick(object sender, EventArgs e)
		{
			OpenSavedChart();
		}
		
		/// <summary>
		/// Forwards directly to OpenStudyChart.
		/// </summary>
		private void OnExportDataClick(object sender, EventArgs e)
		{
			OpenStudyChart();
		}
		
		/// <summary>
		/// First of the numbered color pairs. Each Black method sets the sender's ForeColor to
		/// Black and its White partner sets White, so wiring them to opposite events makes the text
		/// swap colors. The cast throws InvalidCastException if the sender is not a
		/// ToolStripDropDownItem.
		/// </summary>
		private void SetDropDownItemBlack1(object sender, EventArgs e)
		{
			ToolStripDropDownItem obj = (ToolStripDropDownItem) sender;
			obj.ForeColor = System.Drawing.Color.Black;
		}
		
		/// <summary>
		/// Partner of SetDropDownItemBlack1. It uses the same cast and so the same sender
		/// requirement.
		/// </summary>
		private void SetDropDownItemWhite1(object sender, EventArgs e)
		{
			ToolStripDropDownItem obj = (ToolStripDropDownItem) sender;
			obj.ForeColor = System.Drawing.Color.White;
		}
		
		private void SetDropDownItemBlack2(object sender, EventArgs e)
		{
			ToolStripDropDownItem obj = (ToolStripDropDownItem) sender;
			obj.ForeColor = System.Drawing.Color.Black;
		}
		
		private void SetDropDownItemWhite2(object sender, EventArgs e)
		{
			ToolStripDropDownItem obj = (ToolStripDropDownItem) sender;
			obj.ForeColor = System.Drawing.Color.White;
		}
		
		private void SetDropDownItemBlack3(object sender, EventArgs e)
		{
			ToolStripDropDownItem obj = (ToolStripDropDownItem) sender;
			obj.ForeColor = System.Drawing.Color.Black;
		}
		
		private void SetDropDownItemWhite3(object sender, EventArgs e)
		{
			ToolStripDropDownItem obj = (ToolStripDropDownItem) sender;
			obj.ForeColor = System.Drawing.Color.White;
		}
		
		private void SetDropDownItemBlack4(object sender, EventArgs e)
		{
			ToolStripDropDownItem obj = (ToolStripDropDownItem) sender;
			obj.ForeColor = System.Drawing.Color.Black;
		}
		
		private void SetDropDownItemWhite4(object sender, EventArgs e)
		{
			ToolStripDropDownItem obj = (ToolStripDropDownItem) sender;
			obj.ForeColor = System.Drawing.Color.White;
		}
		
		private void SetDropDownItemBlack5(object sender, EventArgs e)
		{
			ToolStripDropDownItem obj = (ToolStripDropDownItem) sender;
			obj.ForeColor = System.Drawing.Color.Black;
		}
		
		private void SetDropDownItemWhite5(object sender, EventArgs e)
		{
			ToolStripDropDownItem obj = (ToolStripDropDownItem) sender;
			obj.ForeColor = System.Drawing.Color.White;
		}
		
		/// <summary>
		/// This pair casts to ToolStripMenuItem instead of ToolStripDropDownItem. Its sender must
		/// be a menu item, not merely any drop-down item, or the cast throws.
		/// </summary>
		private void SetMenuItemBlack1(object sender, EventArgs e)
		{
			ToolStripMenuItem obj = (ToolStripMenuItem) sender;
			obj.ForeColor = System.Drawing.Color.Black;
		}
		
		private void SetMenuItemWhite1(object sender, EventArgs e)
		{
			ToolStripMenuItem obj = (ToolStripMenuItem) sender;
			obj.ForeColor = System.Drawing.Color.White;
		}
		
		/// <summary>
		/// Pairs 6 through 20 repeat the bodies of pairs 1 to 5 exactly; only the method names
		/// differ, so each can be bound to a separate item's events.
		/// </summary>
		private void SetDropDownItemBlack6(object sender, EventArgs e)
		{
			ToolStripDropDownItem obj = (ToolStripDropDownItem) sender;
			obj.ForeColor = System.Drawing.Color.Black;
		}
		
		private void SetDropDownItemWhite6(object sender, EventArgs e)
		{
			ToolStripDropDownItem obj = (ToolStripDropDownItem) sender;
			obj.ForeColor = System.Drawing.Color.White;
		}
		
		private void SetDropDownItemBlack7(object sender, EventArgs e)
		{
			ToolStripDropDownItem obj = (ToolStripDropDownItem) sender;
			obj.ForeColor = System.Drawing.Color.Black;
		}
		
		private void SetDropDownItemWhite7(object sender, EventArgs e)
		{
			ToolStripDropDownItem obj = (ToolStripDropDownItem) sender;
			obj.ForeColor = System.Drawing.Color.White;
		}
		
		private void SetDropDownItemBlack8(object sender, EventArgs e)
		{
			ToolStripDropDownItem obj = (ToolStripDropDownItem) sender;
			obj.ForeColor = System.Drawing.Color.Black;
		}
		
		private void SetDropDownItemWhite8(object sender, EventArgs e)
		{
			ToolStripDropDownItem obj = (ToolStripDropDownItem) sender;
			obj.ForeColor = System.Drawing.Color.White;
		}
		
		private void SetDropDownItemBlack9(object sender, EventArgs e)
		{
			ToolStripDropDownItem obj = (ToolStripDropDownItem) sender;
			obj.ForeColor = System.Drawing.Color.Black;
		}
		
		private void SetDropDownItemWhite9(object sender, EventArgs e)
		{
			ToolStripDropDownItem obj = (ToolStripDropDownItem) sender;
			obj.ForeColor = System.Drawing.Color.White;
		}
		
		private void SetDropDownItemBlack10(object sender, EventArgs e)
		{
			ToolStripDropDownItem obj = (ToolStripDropDownItem) sender;
			obj.ForeColor = System.Drawing.Color.Black;
		}
		
		/// <summary>
		/// Like every White handler here, it changes only ForeColor; BackColor and other item state
		/// are left as they were.
		/// </summary>
		private void SetDropDownItemWhite10(object sender, EventArgs e)
		{
			ToolStripDropDownItem obj = (ToolStripDropDownItem) sender;
			obj.ForeColor = System.Drawing.Color.White;
		}
		
		private void SetDropDownItemBlack11(object sender, EventArgs e)
		{
			ToolStripDropDownItem obj = (ToolStripDropDownItem) sender;
			obj.ForeColor = System.Drawing.Color.Black;
		}
		
		private void SetDropDownItemWhite11(object sender, EventArgs e)
		{
			ToolStripDropDownItem obj = (ToolStripDropDownItem) sender;
			obj.ForeColor = System.Drawing.Color.White;
		}
		
		private void SetDropDownItemBlack12(object sender, EventArgs e)
		{
			ToolStripDropDownItem obj = (ToolStripDropDownItem) sender;
			obj.ForeColor = System.Drawing.Color.Black;
		}
		
		private void SetDropDownItemWhite12(object sender, EventArgs e)
		{
			ToolStripDropDownItem obj = (ToolStripDropDownItem) sender;
			obj.ForeColor = System.Drawing.Color.White;
		}
		
		private void SetDropDownItemBlack13(object sender, EventArgs e)
		{
			ToolStripDropDownItem obj = (ToolStripDropDownItem) sender;
			obj.ForeColor = System.Drawing.Color.Black;
		}
		
		private void SetDropDownItemWhite13(object sender, EventArgs e)
		{
			ToolStripDropDownItem obj = (ToolStripDropDownItem) sender;
			obj.ForeColor = System.Drawing.Color.White;
		}
		
		private void SetDropDownItemBlack14(object sender, EventArgs e)
		{
			ToolStripDropDownItem obj = (ToolStripDropDownItem) sender;
			obj.ForeColor = System.Drawing.Color.Black;
		}
		
		private void SetDropDownItemWhite14(object sender, EventArgs e)
		{
			ToolStripDropDownItem obj = (ToolStripDropDownItem) sender;
			obj.ForeColor = System.Drawing.Color.White;
		}
		
		private void SetDropDownItemBlack15(object sender, EventArgs e)
		{
			ToolStripDropDownItem obj = (ToolStripDropDownItem) sender;
			obj.ForeColor = System.Drawing.Color.Black;
		}
		
		private void SetDropDownItemWhite15(object sender, EventArgs e)
		{
			ToolStripDropDownItem obj = (ToolStripDropDownItem) sender;
			obj.ForeColor = System.Drawing.Color.White;
		}
		
		private void SetDropDownItemBlack16(object sender, EventArgs e)
		{
			ToolStripDropDownItem obj = (ToolStripDropDownItem) sender;
			obj.ForeColor = System.Drawing.Color.Black;
		}
		
		private void SetDropDownItemWhite16(object sender, EventArgs e)
		{
			ToolStripDropDownItem obj = (ToolStripDropDownItem) sender;
			obj.ForeColor = System.Drawing.Color.White;
		}
		
		private void SetDropDownItemBlack17(object sender, EventArgs e)
		{
			ToolStripDropDownItem obj = (ToolStripDropDownItem) sender;
			obj.ForeColor = System.Drawing.Color.Black;
		}
		
		private void SetDropDownItemWhite17(object sender, EventArgs e)
		{
			ToolStripDropDownItem obj = (ToolStripDropDownItem) sender;
			obj.ForeColor = System.Drawing.Color.White;
		}
		
		private void SetDropDownItemBlack18(object sender, EventArgs e)
		{
			ToolStripDropDownItem obj = (ToolStripDropDownItem) sender;
			obj.ForeColor = System.Drawing.Color.Black;
		}
		
		private void SetDropDownItemWhite18(object sender, EventArgs e)
		{
			ToolStripDropDownItem obj = (ToolStripDropDownItem) sender;
			obj.ForeColor = System.Drawing.Color.White;
		}
		
		private void SetDropDownItemBlack19(object sender, EventArgs e)
		{
			ToolStripDropDownItem obj = (ToolStripDropDownItem) sender;
			obj.ForeColor = System.Drawing.Color.Black;
		}
		
		private void SetDropDownItemWhite19(object sender, EventArgs e)
		{
			ToolStripDropDownItem obj = (ToolStripDropDownItem) sender;
			obj.ForeColor = System.Drawing.Color.White;
		}
		
		private void SetDropDownItemBlack20(object sender, EventArgs e)
		{
			ToolStripDropDownItem obj = (ToolStripDropDownItem) sender;
			obj.ForeColor = System.Drawing.Color.Black;
		}
		
		/// <summary>
		/// Last White handler; its body is identical to SetDropDownItemWhite1 and carries the same
		/// cast requirement on sender.
		/// </summary>
		private void SetDropDownItemWhite20(object sender, EventArgs e)
		{
			ToolStripDropDownItem obj = (ToolStripDropDownItem) sender;
			obj.ForeColor = System.Drawing.Color.White;
		}
	}
}
