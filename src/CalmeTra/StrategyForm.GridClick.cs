/*
 * Opens a parameter window for the strategy group whose row was clicked in ParamGrid. The group
 * code in column 0 keys a StrategyParamSettings window in ParamSettingsByCode, which is reused if
 * present and otherwise created and registered. Each click refreshes the window's row position and
 * title from the clicked row and shows it. Only a newly created window has its own ParamGrid
 * filled, with one to three rows for each order book in the group whose study type is handled
 * below. A reopened window keeps the rows from its first opening.
 */
using System;
using WeifenLuo.WinFormsUI.Docking;
using System.Windows.Forms;
using IntellectServer;
using ICSharpCode.SharpZipLib.Zip;
using System.Media;
using MTLib;
using CnnMetatraderEA;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace CalmeTra
{
	public partial class StrategyForm : DockContent
	{
		private void HandleGridCellClick(object sender, DataGridViewCellEventArgs args)
		{
			// Header cells report a row index of -1, so clicks on them are ignored before any tab
			// switch or lookup.
			if (args.RowIndex < 0) 
			{
				return;
			}
			int groupIndex = -1;
			MainTabs.SelectedIndex = 3;
			bool isNew = false;
			// The value in column 0 serves both as the key into ParamSettingsByCode and as the
			// index into Groups below, so the two must agree.
			groupIndex = Convert.ToInt32(ParamGrid[0, args.RowIndex].Value);
			StrategyParamSettings settings = ParamSettingsByCode[groupIndex] as StrategyParamSettings;
			// A null result from the `as` cast, or a stored object of another type, leads to a new
			// window being created and added under this code.
			if (settings == null) 
			{
				settings = new StrategyParamSettings();
				ParamSettingsByCode.Add(groupIndex, settings);
				isNew = true;
			}
			// Row position and title are reassigned on every click, even for a reused window, so
			// they follow the row that was clicked last.
			settings.RowPos = args.RowIndex;
			settings.Text = ParamGrid[1, args.RowIndex].Value.ToString();
			settings.thisText = settings.Text;
			settings.Show(this);
			settings.dgv = ParamGrid;
			// A reused window returns here, so its parameter rows are never added a second time.
			if (!isNew) 
			{
				return;
			}
			// The row number runs across every order book of the group and starts at 1. For
			// example, an ATR_Band book followed by a Super_Trend book yields rows 1 to 3 and then
			// rows 4 and 5.
			int rowNumber = 0;
			for (int bookIndex = 0; bookIndex < Groups[groupIndex].OrderBooks.Length; bookIndex++) 
			{
				// StudyType is cast to TNewStudies, and its enum name becomes the first part of
				// most labels through String.Concat.
				TNewStudies study = (TNewStudies)Groups[groupIndex].OrderBooks[bookIndex].Info.StudyType;
				switch (study) 
				{
					case TNewStudies.ATR_Percent:
					{
						// The label is built from the Title character array exactly as stored,
						// with no trimming.
						string studyName = new string(Groups[groupIndex].OrderBooks[bookIndex].Info.Title);
						rowNumber++;
						// Every added row has the same layout: group code, book index, running
						// number, a false flag, the label, the study's current value, and then the
						// constants 1, 10, 1, false and 0.
						settings.ParamGrid.Rows.Add(new object[]{groupIndex, bookIndex, rowNumber, false, 
						String.Concat(study, "/", studyName), 
							Groups[groupIndex].OrderBooks[bookIndex].Info.Variant243F.Param1, 1, 10, 1, false, 0});
					}
					break;
					case TNewStudies.Volatility_Trail_Stoploss_in_Pcnt:
					{
						string studyName = new string(Groups[groupIndex].OrderBooks[bookIndex].Info.Title);
						rowNumber++;
						settings.ParamGrid.Rows.Add(new object[]{groupIndex, bookIndex, rowNumber, false, 
						String.Concat(study, "/", studyName), 
						Groups[groupIndex].OrderBooks[bookIndex].Info.Variant243G.Multiplier, 1, 10, 1, false, 0});
					}
					break;
					case TNewStudies.Super_Trend_Buy_Sell_Lines:
					{
						string studyName = new string(Groups[groupIndex].OrderBooks[bookIndex].Info.Title);
						rowNumber++;
						settings.ParamGrid.Rows.Add(new object[]{groupIndex, bookIndex, rowNumber, false, 
						String.Concat(study, "/", studyName, "/Buy"), 
						Groups[groupIndex].OrderBooks[bookIndex].Info.Variant243G.Period, 1, 10, 1, false, 0});
						rowNumber++;
						settings.ParamGrid.Rows.Add(new object[]{groupIndex, bookIndex, rowNumber, false, 
						String.Concat(study, "/", studyName, "/Sell"), 
						Groups[groupIndex].OrderBooks[bookIndex].Info.Variant243G.Multiplier, 1, 10, 1, false, 0});
						rowNumber++;
						settings.ParamGrid.Rows.Add(new object[]{groupIndex, bookIndex, rowNumber, false, 
						String.Concat(study, "/", studyName, "/Flat"), 
						Groups[groupIndex].OrderBooks[bookIndex].Info.Variant243G.Step, 1, 10, 1, false, 0});
					}
					break;
					// This case uses a fixed label, so the book's Title is not read.
					case TNewStudies.Strategy_Pro:
					{
						rowNumber++;
						settings.ParamGrid.Rows.Add(new object[]{groupIndex, bookIndex, rowNumber, false, "StrategyPro Signal", 
						Groups[groupIndex].OrderBooks[bookIndex].Info.Variant243H.High, 1, 10, 1, false, 0});
					}

						break;
					case TNewStudies.Super_Trend:
					{
						string studyName = new string(Groups[groupIndex].OrderBooks[bookIndex].Info.Title);
						rowNumber++;
						settings.ParamGrid.Rows.Add(new object[]{groupIndex, bookIndex, rowNumber, false, 
						String.Concat(study, "/", studyName, "/Buy"), 
						Groups[groupIndex].OrderBooks[bookIndex].Info.Variant243D.Minimum, 1, 10, 1, false, 0});
						rowNumber++;
						settings.ParamGrid.Rows.Add(new object[]{groupIndex, bookIndex, rowNumber, false, 
						String.Concat(study, "/", studyName, "/SignalBuy"), 
						Groups[groupIndex].OrderBooks[bookIndex].Info.Variant243D.Ratio, 1, 10, 1, false, 0});

					}
					break;
					// Both range studies share one row that shows their period.
					case TNewStudies.Range_Highest:
					case TNewStudies.Range_Lowest:
					{
						string studyName = new string(Groups[groupIndex].OrderBooks[bookIndex].Info.Title);
						rowNumber++;
						settings.ParamGrid.Rows.Add(new object[]{groupIndex, bookIndex, rowNumber, false, 
						String.Concat(study, "/", studyName), 
						Groups[groupIndex].OrderBooks[bookIndex].Info.Variant243C.Period, 1, 10, 1, false, 0});
					}
					break;
					case TNewStudies.ATR_Band:
					{
						string studyName = new string(Groups[groupIndex].OrderBooks[bookIndex].Info.Title);
						rowNumber++;
						settings.ParamGrid.Rows.Add(new object[]{groupIndex, bookIndex, rowNumber, false, 
						String.Concat(study, "/", studyName, "/Regular"), 
						Groups[groupIndex].OrderBooks[bookIndex].Info.Variant243A.FastPeriod, 1, 10, 1, false, 0});
						rowNumber++;
						settings.ParamGrid.Rows.Add(new object[]{groupIndex, bookIndex, rowNumber, false, 
						String.Concat(study, "/", studyName, "/Buy"), 
						Groups[groupIndex].OrderBooks[bookIndex].Info.Variant243A.SlowPeriod, 1, 10, 1, false, 0});
						rowNumber++;
						settings.ParamGrid.Rows.Add(new object[]{groupIndex, bookIndex, rowNumber, false, 
						String.Concat(study, "/", studyName, "/Sell"), 
						Groups[groupIndex].OrderBooks[bookIndex].Info.Variant243A.APerChange, 1, 10, 1, false, 0});
					}
						break;
					case TNewStudies.Binary_Operations:
					{
						string studyName = new string(Groups[groupIndex].OrderBooks[bookIndex].Info.Title);
						rowNumber++;
						settings.ParamGrid.Rows.Add(new object[]{groupIndex, bookIndex, rowNumber, false, 
						String.Concat(study, "/", studyName), 
						Groups[groupIndex].OrderBooks[bookIndex].Info.Variant243G.Level1, 1, 10, 1, false, 0});
					}
					break;
					case TNewStudies.Above_Level:
					{
						string studyName = new string(Groups[groupIndex].OrderBooks[bookIndex].Info.Title);
						rowNumber++;
						settings.ParamGrid.Rows.Add(new object[]{groupIndex, bookIndex, rowNumber, false, 
						String.Concat(study, "/", studyName, ColorPickerUi.EmbeddedStringTable.ReadString(33024)), 
						Groups[groupIndex].OrderBooks[bookIndex].Info.Variant243G.Level1, 1, 10, 1, false, 0});
						rowNumber++;
						settings.ParamGrid.Rows.Add(new object[]{groupIndex, bookIndex, rowNumber, false, 
						String.Concat(study, "/", studyName, "/Level"), 
						Groups[groupIndex].OrderBooks[bookIndex].Info.Variant243G.Length, 1, 10, 1, false, 0});
					}
					break;
					// Study types not listed here add no rows and leave the row number unchanged.
					default:
						break;
				}
			}
		}
	}
}
