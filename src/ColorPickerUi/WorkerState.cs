/*
 * Bundles a job's counters and text with a BackgroundWorker, an extractor array, a message list
 * and file names. A copy of the struct shares Worker, Items, Messages and Files with the original,
 * but gets its own Progress and Status, so changes made to those on a copy stay local.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using WeifenLuo.WinFormsUI.Docking;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CalmeTra.Properties;
namespace ColorPickerUi
{
	[StructLayoutAttribute(LayoutKind.Sequential, Pack=1)]
	internal struct WorkerState
	{
		public int JobId;
		public int RowCount;
		public int ColumnCount;
		public string Title;
		public BackgroundWorker Worker;
		public SampleFeatureExtractor[] Items;
		public List<string> Messages;
		public int Progress;
		public string Status;
		public string[] Files;
	}
}
