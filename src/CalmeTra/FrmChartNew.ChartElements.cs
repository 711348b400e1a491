/*
 * Paints two overlay layers onto the chart's Graphics: a crosshair readout while the user drags,
 * and the saved drawing objects that belong to the current code and period. During a drag it draws
 * crosshair lines through dragOrigin, finds the first visible pane under the point, and labels the
 * price and bar date. When the floating data window is on, it also lists OHLC, volume and
 * per-study values for the bar under the cursor. It then walks the series array, keeps the entries
 * that pass its filters, and dispatches on Flag2 to draw each one in pane coordinates using
 * RecordToX, FindBarIndex2 and PriceToY. Painting has side effects: it writes polygonPoints and
 * chartSize, raises axes[].Top values as readout lines are written, and can advance a RightSpread
 * level counter.
 */
using StringLookup = ColorPickerUi;
using System;
using System.Linq;
using System.IO.Compression;
using WeifenLuo.WinFormsUI.Docking;
using System.Windows.Forms;
using System.Drawing;
using nsoftware;

namespace CalmeTra
{
	public partial class FrmChartNew : Form
	{
		/// <summary>
		/// Reads form state (isDragging, dragOrigin, Bars, Series, Indicators, series, axes) and
		/// draws onto the supplied Graphics. Scratch coordinates tx..ty3 and lvl1..lvl5 are reused
		/// by every object kind, so each case assigns the ones it draws before using them.
		/// </summary>
		private void DrawChartElements (Graphics mychartgraph)
		{
			int tx;
			int ty;
			int tx1;
			int ty1;
			int tx2;
			int ty2;
			int tx3;
			int ty3;
			int lvl1;
			int lvl2;
			int lvl3;
			int lvl4;
			int lvl5;
			int rightEdge;
			// Numbers the objects that pass the filters, in array order; that number is drawn
			// beside each object as its label. For example, if only series[0] and series[2] match,
			// they are labelled 0 and 1.
			int i = 0;		
			DateTime TempDate;
			// Counts study-type 32002 style entries across every study during one paint, starting
			// at -1 so the first one seen is 0. The switch below picks a label by this ordinal:
			// positions 3, 4 and 6 draw text; 0 and 1 do nothing; any other position matches no
			// case.
			int cntr = -1;
			// Studies whose StudyType is in this list print only their description in the readout
			// and never a numeric value.
			int [] valid_arr = {13011, 13012, 13003, 13004, 13005, 13006, 13013, 13014};
			// Its height is the extra amount added to a study axis Top when one of the 32002
			// labels is drawn.
			Size mysize = TextRenderer.MeasureText("d/M/yyyy", Font);
			
			
			if (isDragging == true)
			{
				// The vertical line runs from the top of the first pane down to just above the
				// period display strip. The horizontal line runs from the left edge to the start
				// of the right margin.
				mychartgraph.DrawLine (gridPen, new PointF (dragOrigin.X, axes[0].Bounds.Top), new PointF (dragOrigin.X, chartPanel.Height - PeriodDisplayHeight));
				mychartgraph.DrawLine (gridPen, new PointF (0, dragOrigin.Y), new PointF (chartPanel.Width - rightMargin, dragOrigin.Y));
				int thisarea = -1; 
				// The first visible pane whose bar area contains the cursor wins. If none does,
				// thisarea stays -1 and no readout is drawn at all.
				for (int cntr2 = 0; cntr2 < studyCount; cntr2++)
				{
					if (axes [cntr2].IsVisible && IsPointInBar (dragOrigin.X, dragOrigin.Y, cntr2))
					{
						thisarea = cntr2;
						break;
					}
				}
				if (thisarea != -1)
				{
					// The price label sits 20 px above the cursor at the left edge and is boxed by
					// a rectangle as wide as the measured text and 20 px tall.
					float gap = ConvertToPrice (dragOrigin.Y, thisarea);
					mychartgraph.DrawString (gap.ToString ("0.00"), Font, Brushes.Yellow, new PointF (0, dragOrigin.Y - 20));
					chartSize = TextRenderer.MeasureText (gap.ToString ("0.00"), Font);
					polygonPoints [0].X = 0;
					polygonPoints [0].Y = dragOrigin.Y;
					polygonPoints [1].X = chartSize.Width;
					polygonPoints [1].Y = dragOrigin.Y;
					polygonPoints [2].X = chartSize.Width;
					polygonPoints [2].Y = dragOrigin.Y - 20;
					polygonPoints [3].X = 0;
					polygonPoints [3].Y = dragOrigin.Y - 20;
					
					mychartgraph.DrawPolygon (gridPen, polygonPoints);
					
					// Clamps the bar index to the range FirstVisibleRecord..FNextRHSBarTick, so a
					// cursor left of the first bar or past the last bar reads that edge bar
					// instead. Every Bars, Widths and date lookup below depends on this clamp.
					int i1 = XToVisibleIndex (dragOrigin.X);
					if (i1 < FirstVisibleRecord)
					{
						i1 = FirstVisibleRecord;
					}
					if (i1 > FNextRHSBarTick)
					{
						i1 = FNextRHSBarTick;
					}
					
					try
					{
						// Daily and longer periods store Id as an OLE Automation date. Every other
						// period stores seconds after BaseDate, so an Id of 3600 becomes BaseDate
						// plus one hour. Periods 'I' and '7' show only the time of day.
						if (FChartPeriod == 'D' || FChartPeriod == 'W' || FChartPeriod == 'M' || FChartPeriod == 'Q' || FChartPeriod == 'H' || FChartPeriod == 'Y')
						{
							TempDate = DateTime.FromOADate (Bars [i1].Id);
							mychartgraph.DrawString (TempDate.ToString ("d/M/yyyy"), Font, Brushes.Yellow, new PointF (dragOrigin.X, 30));
						} else
						{
							TempDate = BaseDate.AddSeconds (Bars [i1].Id);
							if (FChartPeriod == 'I' || FChartPeriod == '7')
							{
								mychartgraph.DrawString (TempDate.ToString ("HH:mm"), Font, Brushes.Yellow, new PointF (dragOrigin.X, 30));
							} else
							{
								mychartgraph.DrawString (TempDate.ToString ("d/M/yyyy"), Font, Brushes.Yellow, new PointF (dragOrigin.X, 30));
							}
						}
					} catch (Exception e)
					{
						// A failed date conversion or format is logged, and painting carries on
						// without the date label.
						StringLookup.ErrorLogger.LogError (e);
					}
					// The date box spans from y = 30 down to 30 plus the measured text height,
					// starting at the cursor x.
					chartSize = TextRenderer.MeasureText (Bars [i1].Id.ToString ("d/M/yyyy"), Font);
					polygonPoints [0].X = dragOrigin.X;
					polygonPoints [0].Y = chartSize.Height + 30;
					polygonPoints [1].X = dragOrigin.X + chartSize.Width;
					polygonPoints [1].Y = chartSize.Height + 30;
					polygonPoints [2].X = dragOrigin.X + chartSize.Width;
					polygonPoints [2].Y = 30;
					polygonPoints [3].X = dragOrigin.X;
					polygonPoints [3].Y = 30;
					mychartgraph.DrawPolygon (gridPen, polygonPoints);
					if (floatingDataWindow == true)
					{
						// Readout lines stack 15 px apart, starting 10 px right of and below the
						// cursor. myctr tracks the last used offset, so the first study line lands
						// at +115.
						float price = ConvertToPrice (dragOrigin.Y, thisarea);
						mychartgraph.DrawString (price.ToString ("0.00"), Font, Brushes.Yellow, new PointF (dragOrigin.X + 10, dragOrigin.Y + 10));
						// The bar's Altitude, Longitude, Latitude and Heading values are shown
						// under the Open, High, Low and Close labels.
						mychartgraph.DrawString ("Open  : " + Bars [i1].Altitude.ToString ("0.00"), Font, Brushes.LimeGreen, new PointF (dragOrigin.X + 10, dragOrigin.Y + 25));
						mychartgraph.DrawString ("High  : " + Bars [i1].Longitude.ToString ("0.00"), Font, Brushes.Red, new PointF (dragOrigin.X + 10, dragOrigin.Y + 40));
						mychartgraph.DrawString ("Low   : " + Bars [i1].Latitude.ToString ("0.00"), Font, textBrush, new PointF (dragOrigin.X + 10, dragOrigin.Y + 55));
						mychartgraph.DrawString ("Close : " + Bars [i1].Heading.ToString ("0.00"), Font, textBrush, new PointF (dragOrigin.X + 10, dragOrigin.Y + 70));
						if ((FChartPeriod == 'I') || (FChartPeriod == '7'))
						{
							// For periods 'I' and '7', an extra stop-loss line is drawn from the
							// current scrip record, and axes[0].Top grows by one text height on
							// each such paint.
							mychartgraph.DrawString ("Stop Loss : " + Exchanges [FExchPos].ScripRecords [FScripPos].StopLossValue.ToString ("0.00"), Font, Brushes.Yellow, new PointF (dragOrigin.X + 10, dragOrigin.Y + 85));
							axes [0].Top = axes [0].Top + TextRenderer.MeasureText ("0.00", Font).Height;
						}
						if (optionsPanel.ShowHighLow.Checked)
						{
							mychartgraph.DrawString ("Volume : " + Bars [i1].Ticks, Font, Brushes.LimeGreen, new PointF (dragOrigin.X + 10, dragOrigin.Y + 100));
							// Unlike the other axis updates, this one assigns axes[1].Top outright
							// to one text height instead of adding to it.
							axes [1].Top = TextRenderer.MeasureText ("0.00", Font).Height;
						}
						int myctr = 100;
						// Entries 0 and 1 are skipped. A study is listed only if Flag10 and Flag14
						// are both true and its indicator has a Styles array.
						for (int myctr1 = 2; myctr1 < Series.Length; myctr1++)
						{
							if (Series [myctr1].Flag10 == false)
							{
								continue;
							}
							if (Series [myctr1].Flag14 == false)
							{
								continue;
							}
							if (Indicators [myctr1].Styles == null)
							{
								continue;
							}
							var desc = MakeStudyDesc (myctr1);
							
							// Each style of a study produces one readout line. The first style
							// with a null Widths array ends that study's lines, and Widths is read
							// at the clamped bar index i1.
							for (int myctr2 = 0; myctr2 < Indicators [myctr1].Styles.Length; myctr2++)
							{
								if (Indicators [myctr1].Styles [myctr2].Widths == null)
								{
									break;
								}
								// A new brush in the style's ForeColor is created for every style
								// line.
								SolidBrush myb = new SolidBrush ((Indicators [myctr1].Styles [myctr2].ForeColor));
								if (valid_arr.Contains (Series [myctr1].StudyType))
								{
									// Both branches print the same description text; only the
									// trailing space differs, and the value in Widths is never
									// shown for these types.
									if (Indicators [myctr1].Styles [myctr2].Widths [i1] > 0)
									{
										mychartgraph.DrawString (desc [0].ToString () + desc [1].ToString () + ":", Font, myb, new PointF (dragOrigin.X + 10, dragOrigin.Y + myctr + 15));
										myctr = myctr + 15;
									} else
									{
										mychartgraph.DrawString (desc [0].ToString () + desc [1].ToString () + ": ", Font, myb, new PointF (dragOrigin.X + 10, dragOrigin.Y + myctr + 15));
										myctr = myctr + 15;
									}
								} else
								{
									// 32002 entries are labelled by their ordinal cntr across all
									// studies, not by myctr2, so the same style can get a
									// different label if earlier studies add 32002 entries.
									if (Series [myctr1].StudyType == 32002)
									{
										cntr++;
										switch (cntr)
										{
										case 0		:
											break;
										case 1		:
											break;
										case 6		:
											// Position 6 prints text from embedded string table
											// entry 9338 in red, followed by the value, unless
											// LeftOption6 on the strategy form is checked.
											if (strategyDisplayForm.LeftOption6.Checked == false)
											{
												chartSize = TextRenderer.MeasureText (StringLookup.EmbeddedStringTable.ReadString (9338), Font);
												mychartgraph.DrawString (StringLookup.EmbeddedStringTable.ReadString (9338), Font, Brushes.Red, new PointF (dragOrigin.X + 10, dragOrigin.Y + myctr + 15));
												// Byte8 selects which pane's axis is pushed down, by
												// the date-text height measured at the start.
												axes [(int)Series [myctr1].Byte8].Top = axes [(int)Series [myctr1].Byte8].Top + mysize.Height;
												mychartgraph.DrawString (Indicators [myctr1].Styles [myctr2].Widths [i1].ToString ("0.00"), Font, Brushes.Red, new PointF (dragOrigin.X + 10 + chartSize.Width, dragOrigin.Y + myctr + 15));
												myctr = myctr + 15;
											}
											break;
										case 3		:
											// Position 3 prints a fixed label and the value in
											// green unless LeftOption3 is checked.
											if (strategyDisplayForm.LeftOption3.Checked == false)
											{
												chartSize = TextRenderer.MeasureText ("HASP", Font);
												mychartgraph.DrawString ("HASP", Font, Brushes.LimeGreen, new PointF (dragOrigin.X + 10, dragOrigin.Y + myctr + 15));
												axes [(int)Series [myctr1].Byte8].Top = axes [(int)Series [myctr1].Byte8].Top + mysize.Height;
												mychartgraph.DrawString (Indicators [myctr1].Styles [myctr2].Widths [i1].ToString ("0.00"), Font, Brushes.LimeGreen, new PointF (dragOrigin.X + 10 + chartSize.Width, dragOrigin.Y + myctr + 15));
												myctr = myctr + 15;
											}
											break;
										case 4		:
											if (strategyDisplayForm.LeftOption4.Checked == false)
											{
												string s1;
												// Position 4 chooses the shorter label when the
												// series period is 1, and the longer one otherwise.
												// It draws in sky blue unless LeftOption4 is
												// checked.
												if (Series [myctr1].Variant243G.Period == 1)
												{
													s1 = "  LASP";
												} else
												{
													s1 = "  CLLASP";
												}
												
												chartSize = TextRenderer.MeasureText (s1, Font);
												mychartgraph.DrawString (s1, Font, Brushes.DeepSkyBlue, new PointF (dragOrigin.X + 10, dragOrigin.Y + myctr + 15));
												axes [(int)Series [myctr1].Byte8].Top = axes [(int)Series [myctr1].Byte8].Top + mysize.Height;
												mychartgraph.DrawString (Indicators [myctr1].Styles [myctr2].Widths [i1].ToString ("0.00"), Font, Brushes.DeepSkyBlue, new PointF (dragOrigin.X + 10 + chartSize.Width, dragOrigin.Y + myctr + 15));
												myctr = myctr + 15;
											}
											break;
										}
									} else
									{
										// All other study types print their description and the
										// bar's value, for example "desc: 12.34".
										mychartgraph.DrawString (desc [0].ToString () + desc [1].ToString () + ": " + Indicators [myctr1].Styles [myctr2].Widths [i1].ToString ("0.00"), Font, myb, new PointF (dragOrigin.X + 10, dragOrigin.Y + myctr + 15));
										myctr = myctr + 15;
									}
								}
								
								// Runs after every style line whatever branch was taken, so a
								// 32002 label that was drawn pushes its axis down twice: once by
								// the date-text height and once here.
								axes [(int)Series [myctr1].Byte8].Top = axes [(int)Series [myctr1].Byte8].Top + TextRenderer.MeasureText ("0.00", Font).Height;
							}
						}
						// Fills polygonPoints with a box 120 px wide, from the cursor down to 15
						// px below the last readout line.
						chartSize = TextRenderer.MeasureText (Bars [i1].Id.ToString ("d/M/yyyy"), Font);
						polygonPoints [0].X = dragOrigin.X;
						polygonPoints [0].Y = dragOrigin.Y;
						polygonPoints [1].X = dragOrigin.X + 120;
						polygonPoints [1].Y = dragOrigin.Y;
						polygonPoints [2].X = dragOrigin.X + 120;
						polygonPoints [2].Y = dragOrigin.Y + myctr + 15;
						polygonPoints [3].X = dragOrigin.X;
						polygonPoints [3].Y = dragOrigin.Y + myctr + 15;
					}
				}
			}


			int icntr1;
			// Draws each stored chart object that is ready, belongs to the current code (FCode)
			// and matches the current period (FChartPeriod).
			for (icntr1 = 0; icntr1 < series.Length; icntr1++)
			{
				if (series [icntr1].IsReady == false)
				{
					continue;
				}
				if (series [icntr1].Number != FCode)
				{
					continue;
				}
				if (series [icntr1].Flag1 != FChartPeriod)
				{
					continue;
				}
				// With autoScale on, every matching object is drawn. Otherwise only objects marked
				// IsClosed are drawn.
				if (!(autoScale || series [icntr1].IsClosed))
				{
					continue;
				}
				// Status1..Status3 give the pen's red, green and blue. Color.FromArgb throws
				// ArgumentException if any of them falls outside 0..255.
				Pen apen = new Pen (Color.FromArgb ((int)series [icntr1].Status1, (int)series [icntr1].Status2, (int)series [icntr1].Status3));
				// Flag2, read as a character, selects the shape. Letters that draw nothing,
				// whether listed below or not, still consume a label number, because i is
				// incremented after the switch.
				switch ((char)series [icntr1].Flag2)
				{
				case 'A'		:
					// 'A': with one level, only the Bid-to-Offer segment is drawn. Otherwise a
					// third point, BidDeep, is added, and a median line plus two parallels are
					// built from the three points.
					tx1 = (RecordToX (FindBarIndex2 (series [icntr1].LeftSpread.Bid.BarId)));
					ty1 = (PriceToY (series [icntr1].LeftSpread.Bid.Price, series [icntr1].Count));
					tx2 = (RecordToX (FindBarIndex2 (series [icntr1].LeftSpread.Offer.BarId)));
					ty2 = (PriceToY (series [icntr1].LeftSpread.Offer.Price, series [icntr1].Count));
					
					if (series [icntr1].LeftSpread.Levels == 1)
					{
						mychartgraph.DrawLine (apen, tx1, ty1, tx2, ty2);
					} else
					{
						tx3 = (RecordToX (FindBarIndex2 (series [icntr1].LeftSpread.BidDeep.BarId)));
						ty3 = (PriceToY (series [icntr1].LeftSpread.BidDeep.Price, series [icntr1].Count));
						
						mychartgraph.DrawLine (apen, tx2, ty2, tx3, ty3);
						
						// Midpoint of the second and third points, truncated. For example, tx2 =
						// 100 and tx3 = 141 give 120.5, which becomes 120.
						tx = (int)Math.Truncate ((double) ((tx2 + tx3) / 2.0));
						ty = (int)Math.Truncate ((double) ((ty2 + ty3) / 2.0));
						
						DrawTrendLine (tx1, ty1, tx, ty, mychartgraph, series [icntr1].Count, apen);
						// Slope of the line from the first point to the midpoint. Each parallel
						// then uses y = slope·x + const through its own point. For example,
						// (50,200) to (120,130) gives slope -1, and through (100,150) const is
						// 250. If tx equals tx1, float division yields Infinity or NaN rather than
						// throwing.
						float tslope = (float)(ty - ty1) / (float)(tx - tx1);
						float tconst = ty2 - tslope * tx2;
						DrawTrendLineClipped (tx2, ty2, tslope, tconst, mychartgraph, series [icntr1].Count, apen);
						tconst = ty3 - tslope * tx3;
						DrawTrendLineClipped (tx3, ty3, tslope, tconst, mychartgraph, series [icntr1].Count, apen);
						mychartgraph.DrawString (i.ToString (), Font, textBrush, tx1, ty1 + 3);
					}
					break;
				case 'C'		:
					
					// 'C': the first segment always goes from RightSpread Bid to Offer. The
					// scratch point values are zeroed first because not every branch sets them.
					tx = 0;
					ty = 0;
					tx1 = 0;
					ty1 = 0;
					tx2 = (RecordToX (FindBarIndex2 (series [icntr1].RightSpread.Bid.BarId)));
					ty2 = (PriceToY (series [icntr1].RightSpread.Bid.Price, series [icntr1].Count));
					tx3 = (RecordToX (FindBarIndex2 (series [icntr1].RightSpread.Offer.BarId)));
					ty3 = (PriceToY (series [icntr1].RightSpread.Offer.Price, series [icntr1].Count));
					mychartgraph.DrawLine (apen, tx2, ty2, tx3, ty3);
					// At level 2, a second segment is projected by repeating the first segment's
					// step from its end. For example, (100,200) to (130,180) adds (160,160).
					// Levels is then raised to 3 inside the stored object, so later paints take
					// the else branch.
					if (series [icntr1].RightSpread.Levels == 2)
					{
						series [icntr1].RightSpread.Levels++;
						tx = tx3;
						ty = ty3;
						tx1 = tx3 + (tx3 - tx2);
						ty1 = ty3 + (ty3 - ty2);
						mychartgraph.DrawLine (apen, tx, ty, tx1, ty1);
					} else
					{
						tx = (RecordToX (FindBarIndex2 (series [icntr1].RightSpread.BidDeep.BarId)));
						ty = (PriceToY (series [icntr1].RightSpread.BidDeep.Price, series [icntr1].Count));
						tx1 = (RecordToX (FindBarIndex2 (series [icntr1].RightSpread.OfferDeep.BarId)));
						ty1 = (PriceToY (series [icntr1].RightSpread.OfferDeep.Price, series [icntr1].Count));
						mychartgraph.DrawLine (apen, tx, ty, tx1, ty1);
						// At level 4, both segments are also handed to DrawTrendLine. At level 3,
						// they are drawn only between their stored points.
						if (series [icntr1].RightSpread.Levels == 4)
						{
							DrawTrendLine (tx2, ty2, tx3, ty3, mychartgraph, series [icntr1].Count, apen);
							DrawTrendLine (tx, ty, tx1, ty1, mychartgraph, series [icntr1].Count, apen);
						}
					}
					mychartgraph.DrawString (i.ToString (), Font, textBrush, tx2, ty2 + 3);
					break;
				case 'D'		:
					
					tx1 = (RecordToX (FindBarIndex2 (series [icntr1].Pair.Start.BarId)));
					ty1 = (PriceToY (series [icntr1].Pair.Start.Price, series [icntr1].Count));
					// 'D' uses a 2 px pen. The two head strokes rise 5 px on each side of the
					// price point and a 10 px stem rises above it. Screen y grows downward, so the
					// arrow points down at the price.
					apen = new Pen (Color.FromArgb ((int)series [icntr1].Status1, (int)series [icntr1].Status2, (int)series [icntr1].Status3), 2);
					mychartgraph.DrawLine (apen, tx1, ty1, tx1 - 5, ty1 - 5);
					mychartgraph.DrawLine (apen, tx1, ty1, tx1 + 5, ty1 - 5);
					mychartgraph.DrawLine (apen, tx1, ty1 - 10, tx1, ty1);
					break;
				case 'E'		:
					
					tx = 0;
					ty = 0;
					tx1 = 0;
					ty1 = 0;
					tx2 = (RecordToX (FindBarIndex2 (series [icntr1].Extra.Bid.BarId)));
					ty2 = (PriceToY (series [icntr1].Extra.Bid.Price, series [icntr1].Count));
					tx3 = (RecordToX (FindBarIndex2 (series [icntr1].Extra.Offer.BarId)));
					ty3 = (PriceToY (series [icntr1].Extra.Offer.Price, series [icntr1].Count));
					mychartgraph.DrawLine (apen, tx2, ty2, tx3, ty3);
					// 'E': State 2 adds a segment to BidDeep. State above 2 draws the
					// three-segment path plus five horizontal levels from tx2 to the pane's right
					// edge, each labelled with its price and, 15 px higher, its percent. State
					// below 2 draws only the first segment.
					if (series [icntr1].Extra.State == 2)
					{
						tx = (RecordToX (FindBarIndex2 (series [icntr1].Extra.BidDeep.BarId)));
						ty = (PriceToY (series [icntr1].Extra.BidDeep.Price, series [icntr1].Count));
						mychartgraph.DrawLine (apen, tx3, ty3, tx, ty);
					} else
					{
						if (series [icntr1].Extra.State > 2)
						{
							tx = (RecordToX (FindBarIndex2 (series [icntr1].Extra.BidDeep.BarId)));
							ty = (PriceToY (series [icntr1].Extra.BidDeep.Price, series [icntr1].Count));
							tx1 = (RecordToX (FindBarIndex2 (series [icntr1].Extra.OfferDeep.BarId)));
							ty1 = (PriceToY (series [icntr1].Extra.OfferDeep.Price, series [icntr1].Count));
							mychartgraph.DrawLine (apen, tx2, ty2, tx3, ty3);
							mychartgraph.DrawLine (apen, tx3, ty3, tx, ty);
							mychartgraph.DrawLine (apen, tx, ty, tx1, ty1);
							lvl1 = (PriceToY (series [icntr1].Extra.Level1Point.Price, series [icntr1].Count));
							rightEdge = axes [series [icntr1].Count].Bounds.Right;
							lvl2 = (PriceToY (series [icntr1].Extra.Level2Point.Price, series [icntr1].Count));
							lvl3 = (PriceToY (series [icntr1].Extra.Level3Point.Price, series [icntr1].Count));
							lvl4 = (PriceToY (series [icntr1].Extra.Level4Point.Price, series [icntr1].Count));
							lvl5 = (PriceToY (series [icntr1].Extra.Level5Point.Price, series [icntr1].Count));
							mychartgraph.DrawLine (apen, tx2, lvl1, rightEdge, lvl1);
							mychartgraph.DrawString (series [icntr1].Extra.Level1Point.Price.ToString ("0.00"), Font, textBrush, tx2, lvl1);
							mychartgraph.DrawString (series [icntr1].Extra.Level1Percent.ToString () + "%", Font, textBrush, tx2, lvl1 - 15);
							mychartgraph.DrawLine (apen, tx2, lvl2, rightEdge, lvl2);
							mychartgraph.DrawString (series [icntr1].Extra.Level2Point.Price.ToString ("0.00"), Font, textBrush, tx2, lvl2);
							mychartgraph.DrawString (series [icntr1].Extra.Level2Percent.ToString () + "%", Font, textBrush, tx2, lvl2 - 15);
							mychartgraph.DrawLine (apen, tx2, lvl3, rightEdge, lvl3);
							mychartgraph.DrawString (series [icntr1].Extra.Level3Point.Price.ToString ("0.00"), Font, textBrush, tx2, lvl3);
							mychartgraph.DrawString (series [icntr1].Extra.Level3Percent.ToString () + "%", Font, textBrush, tx2, lvl3 - 15);
							mychartgraph.DrawLine (apen, tx2, lvl4, rightEdge, lvl4);
							mychartgraph.DrawString (series [icntr1].Extra.Level4Point.Price.ToString ("0.00"), Font, textBrush, tx2, lvl4);
							mychartgraph.DrawString (series [icntr1].Extra.Level4Percent.ToString () + "%", Font, textBrush, tx2, lvl4 - 15);
							mychartgraph.DrawLine (apen, tx2, lvl5, rightEdge, lvl5);
							mychartgraph.DrawString (series [icntr1].Extra.Level5Point.Price.ToString ("0.00"), Font, textBrush, tx2, lvl5);
							mychartgraph.DrawString (series [icntr1].Extra.Level5Percent.ToString () + "%", Font, textBrush, tx2, lvl5 - 15);
						}
					}
					mychartgraph.DrawString (i.ToString (), Font, textBrush, tx2 + 3, ty2 + 3);
					break;
				case 'F'		:
					// 'F': each fiboSequence entry is a bar offset from one bar after the anchor.
					// The first two lines are always drawn in yellow; later lines are drawn only
					// if they fall inside the pane's left and right bounds.
					for (int cntr1 = 0; cntr1 < fiboSequence.Count; cntr1++)
					{
						tx = (IndexToPaneX (FindBarIndex2 (series [icntr1].Alt.Bid.BarId) + 1 + fiboSequence [cntr1]));
						if (cntr1 == 0 || cntr1 == 1)
						{
							mychartgraph.DrawLine (Pens.Yellow, tx, axes [series [icntr1].Count].Bounds.Bottom, tx, axes [series [icntr1].Count].Bounds.Top);
						} else
						{
							if (tx <= axes [series [icntr1].Count].Bounds.Right && tx >= axes [series [icntr1].Count].Bounds.Left)
							{
								mychartgraph.DrawLine (apen, tx, axes [series [icntr1].Count].Bounds.Bottom, tx, axes [series [icntr1].Count].Bounds.Top);
							}
						}
					}
					// The label is placed at the anchor bar itself, 20 px above the pane bottom.
					tx = (IndexToPaneX (FindBarIndex2 (series [icntr1].Alt.Bid.BarId)));
					mychartgraph.DrawString (i.ToString (), Font, textBrush, tx, axes [series [icntr1].Count].Bounds.Bottom - 20);
					break;
				case 'G'		:
					
					tx1 = (RecordToX (FindBarIndex2 (series [icntr1].Stamp.Bid1.BarId)));
					ty1 = (PriceToY (series [icntr1].Stamp.Bid1.Price, series [icntr1].Count));
					tx2 = (RecordToX (FindBarIndex2 (series [icntr1].Stamp.Offer1.BarId)));
					ty2 = (PriceToY (series [icntr1].Stamp.Offer1.Price, series [icntr1].Count));
					DrawTrendLine (tx1, ty1, tx2, ty2, mychartgraph, series [icntr1].Count, apen);
					
					mychartgraph.DrawString (i.ToString (), Font, textBrush, tx1, ty1 + 3);
					// 'G': when Bid2.Price is zero, only the first line is drawn. Otherwise eight
					// more lines fan out from the first point to Bid2's x position, one at each of
					// the eight stored Bid and Offer prices.
					if (series [icntr1].Stamp.Bid2.Price != 0)
					{
						tx2 = (RecordToX (FindBarIndex2 (series [icntr1].Stamp.Bid2.BarId)));
						ty2 = (PriceToY (series [icntr1].Stamp.Bid2.Price, series [icntr1].Count));
						DrawTrendLine (tx1, ty1, tx2, ty2, mychartgraph, series [icntr1].Count, apen);
						
						ty2 = (PriceToY (series [icntr1].Stamp.Offer2.Price, series [icntr1].Count));
						DrawTrendLine (tx1, ty1, tx2, ty2, mychartgraph, series [icntr1].Count, apen);
						
						ty2 = (PriceToY (series [icntr1].Stamp.Bid3.Price, series [icntr1].Count));
						DrawTrendLine (tx1, ty1, tx2, ty2, mychartgraph, series [icntr1].Count, apen);
						
						ty2 = (PriceToY (series [icntr1].Stamp.Offer3.Price, series [icntr1].Count));
						DrawTrendLine (tx1, ty1, tx2, ty2, mychartgraph, series [icntr1].Count, apen);
						
						ty2 = (PriceToY (series [icntr1].Stamp.Bid4.Price, series [icntr1].Count));
						DrawTrendLine (tx1, ty1, tx2, ty2, mychartgraph, series [icntr1].Count, apen);
						
						ty2 = (PriceToY (series [icntr1].Stamp.Offer4.Price, series [icntr1].Count));
						DrawTrendLine (tx1, ty1, tx2, ty2, mychartgraph, series [icntr1].Count, apen);
						
						ty2 = (PriceToY (series [icntr1].Stamp.Bid5.Price, series [icntr1].Count));
						DrawTrendLine (tx1, ty1, tx2, ty2, mychartgraph, series [icntr1].Count, apen);
						
						ty2 = (PriceToY (series [icntr1].Stamp.Offer5.Price, series [icntr1].Count));
						DrawTrendLine (tx1, ty1, tx2, ty2, mychartgraph, series [icntr1].Count, apen);
					}
					break;
					
				case 'R'		:
					// 'R': a segment joins Alt Bid and Offer. Five horizontal levels then run from
					// the Bid x to the pane's right edge, labelled with the Bid2..Bid4 and
					// Offer2..Offer3 prices and, 15 px above, the Alt Open, High, Low, Close and
					// Average values as percents.
					tx1 = (RecordToX (FindBarIndex2 (series [icntr1].Alt.Bid.BarId)));
					ty1 = (PriceToY (series [icntr1].Alt.Bid.Price, series [icntr1].Count));
					tx2 = (RecordToX (FindBarIndex2 (series [icntr1].Alt.Offer.BarId)));
					ty2 = (PriceToY (series [icntr1].Alt.Offer.Price, series [icntr1].Count));
					lvl1 = (PriceToY (series [icntr1].Alt.Bid2.Price, series [icntr1].Count));
					rightEdge = axes [series [icntr1].Count].Bounds.Right;
					lvl2 = (PriceToY (series [icntr1].Alt.Offer2.Price, series [icntr1].Count));
					lvl3 = (PriceToY (series [icntr1].Alt.Bid3.Price, series [icntr1].Count));
					lvl4 = (PriceToY (series [icntr1].Alt.Offer3.Price, series [icntr1].Count));
					lvl5 = (PriceToY (series [icntr1].Alt.Bid4.Price, series [icntr1].Count));
					mychartgraph.DrawLine (apen, tx1, ty1, tx2, ty2);
					mychartgraph.DrawLine (apen, tx1, lvl1, rightEdge, lvl1);
					mychartgraph.DrawString (series [icntr1].Alt.Open.ToString () + "%", Font, textBrush, tx1, lvl1 - 15);
					mychartgraph.DrawString (series [icntr1].Alt.Bid2.Price.ToString ("0.00"), Font, textBrush, tx1, lvl1);
					mychartgraph.DrawLine (apen, tx1, lvl2, rightEdge, lvl2);
					mychartgraph.DrawString (series [icntr1].Alt.Offer2.Price.ToString ("0.00"), Font, textBrush, tx1, lvl2);
					mychartgraph.DrawString (series [icntr1].Alt.High.ToString () + "%", Font, textBrush, tx1, lvl2 - 15);
					mychartgraph.DrawLine (apen, tx1, lvl3, rightEdge, lvl3);
					mychartgraph.DrawString (series [icntr1].Alt.Bid3.Price.ToString ("0.00"), Font, textBrush, tx1, lvl3);
					mychartgraph.DrawString (series [icntr1].Alt.Low.ToString () + "%", Font, textBrush, tx1, lvl3 - 15);
					mychartgraph.DrawLine (apen, tx1, lvl4, rightEdge, lvl4);
					mychartgraph.DrawString (series [icntr1].Alt.Offer3.Price.ToString ("0.00"), Font, textBrush, tx1, lvl4);
					mychartgraph.DrawString (series [icntr1].Alt.Close.ToString () + "%", Font, textBrush, tx1, lvl4 - 15);
					mychartgraph.DrawLine (apen, tx1, lvl5, rightEdge, lvl5);
					mychartgraph.DrawString (series [icntr1].Alt.Bid4.Price.ToString ("0.00"), Font, textBrush, tx1, lvl5);
					mychartgraph.DrawString (series [icntr1].Alt.Average.ToString () + "%", Font, textBrush, tx1, lvl5 - 15);
					mychartgraph.DrawString (i.ToString (), Font, textBrush, tx1 - 20, ty1);
					break;
				case 's'		:
					
					tx1 = (RecordToX (FindBarIndex2 (series [icntr1].Pair.Start.BarId)));
					ty1 = (PriceToY (series [icntr1].Pair.Start.Price, series [icntr1].Count));
					tx2 = (RecordToX (FindBarIndex2 (series [icntr1].Pair.End.BarId)));
					ty2 = (PriceToY (series [icntr1].Pair.End.Price, series [icntr1].Count));
					DrawTrendLine (tx1, ty1, tx2, ty2, mychartgraph, series [icntr1].Count, apen);
					// 's': besides the main Start-to-End line, three more lines run from Start to
					// End's x at End plus 1/3, 1/2 and 2/3 of the price range. For example, Start
					// 120 and End 90 give about 99.99, 105 and 110.01.
					var dif = series [icntr1].Pair.Start.Price - series [icntr1].Pair.End.Price;
					float xchng = series [icntr1].Pair.End.Price + dif * 0.333f;
					ty2 = (PriceToY (xchng, series [icntr1].Count));
					DrawTrendLine (tx1, ty1, tx2, ty2, mychartgraph, series [icntr1].Count, apen);
					dif = series [icntr1].Pair.Start.Price - series [icntr1].Pair.End.Price;
					xchng = series [icntr1].Pair.End.Price + dif * 0.5f;
					ty2 = (PriceToY (xchng, series [icntr1].Count));
					DrawTrendLine (tx1, ty1, tx2, ty2, mychartgraph, series [icntr1].Count, apen);
					dif = series [icntr1].Pair.Start.Price - series [icntr1].Pair.End.Price;
					xchng = series [icntr1].Pair.End.Price + dif * 0.667f;
					ty2 = (PriceToY (xchng, series [icntr1].Count));
					DrawTrendLine (tx1, ty1, tx2, ty2, mychartgraph, series [icntr1].Count, apen);
					mychartgraph.DrawString (i.ToString (), Font, textBrush, tx1, ty1 + 3);
					break;
				case 'T'		:
					// 'T' hands the Start-to-End pair to DrawTrendLine, while 'N' below draws a
					// plain segment between the same two points.
					tx1 = (RecordToX (FindBarIndex2 (series [icntr1].Pair.Start.BarId)));
					ty1 = (PriceToY (series [icntr1].Pair.Start.Price, series [icntr1].Count));
					tx2 = (RecordToX (FindBarIndex2 (series [icntr1].Pair.End.BarId)));
					ty2 = (PriceToY (series [icntr1].Pair.End.Price, series [icntr1].Count));
					DrawTrendLine (tx1, ty1, tx2, ty2, mychartgraph, series [icntr1].Count, apen);
					mychartgraph.DrawString (i.ToString (), Font, textBrush, tx1, ty1 + 3);
					break;
				case 'N'		:
					tx1 = (RecordToX (FindBarIndex2 (series [icntr1].Pair.Start.BarId)));
					ty1 = (PriceToY (series [icntr1].Pair.Start.Price, series [icntr1].Count));
					tx2 = (RecordToX (FindBarIndex2 (series [icntr1].Pair.End.BarId)));
					ty2 = (PriceToY (series [icntr1].Pair.End.Price, series [icntr1].Count));
					mychartgraph.DrawLine (apen, tx1, ty1, tx2, ty2);
					break;
				case 'S'		:
					// 'S': a horizontal line spans the whole pane at the Pair.End price, while the
					// text printed under it is the Pair.Start price.
					tx2 = axes [series [icntr1].Count].Bounds.Left;
					tx3 = axes [series [icntr1].Count].Bounds.Right;
					ty1 = (PriceToY (series [icntr1].Pair.End.Price, series [icntr1].Count));
					mychartgraph.DrawLine (apen, tx2, ty1, tx3, ty1);
					mychartgraph.DrawString (series [icntr1].Pair.Start.Price.ToString ("0.00"), Font, textBrush, tx2, ty1 + 10);
					mychartgraph.DrawString (i.ToString (), Font, textBrush, tx3 - 15, ty1);
					
					break;
				case 'U'		:
					// 'U' mirrors 'D': the head strokes drop 5 px below the price point and the
					// stem extends 10 px down, so the arrow points up at the price.
					tx1 = (RecordToX (FindBarIndex2 (series [icntr1].Pair.Start.BarId)));
					ty1 = (PriceToY (series [icntr1].Pair.Start.Price, series [icntr1].Count));
					apen = new Pen (Color.FromArgb ((int)series [icntr1].Status1, (int)series [icntr1].Status2, (int)series [icntr1].Status3), 2);
					mychartgraph.DrawLine (apen, tx1, ty1, tx1 - 5, ty1 + 5);
					mychartgraph.DrawLine (apen, tx1, ty1, tx1 + 5, ty1 + 5);
					mychartgraph.DrawLine (apen, tx1, ty1 + 10, tx1, ty1);
					break;
				case 'B'		:
					break;
				case 'H'		:
					break;
				case 'I'		:
					break;
				case 'J'		:
					break;
				case 'K'		:
					break;
				case 'L'		:
					break;
				case 'M'		:
					break;
				case 'O'		:
					break;
				case 'P'		:
					break;
				case 'Q'		:
					break;
				}
				
				
				// Reached only by objects that passed every filter, so the label numbering skips
				// filtered entries.
				i++;
			}
		}
	}
}
