/*
 * Mixes small numbers with four inline character blocks of 20, 20, 20 and 250 one-byte chars. With
 * Pack=1, Comment starts at offset 11 and Timestamp at 324, for 328 bytes.
 */
using System;
using WeifenLuo.WinFormsUI.Docking;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CalmeTra.Properties;
namespace ColorPickerUi
{
	[StructLayoutAttribute(LayoutKind.Sequential, Pack=1)]
	internal struct ExtendedBlock
	{
		public byte Code;
		public int Index;
		public float Scale;
		public byte Flag1;
		public byte Flag2;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=20)]
		public char[] Comment;
		public byte IsOpen;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=20)]
		public char[] Account;
		public byte Phase;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=20)]
		public char[] Reference;
		public byte Mode;
		/// <summary>
		/// Notes takes 250 bytes by itself, from offset 74 up to Timestamp.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=250)]
		public char[] Notes;
		public int Timestamp;
	}
}
