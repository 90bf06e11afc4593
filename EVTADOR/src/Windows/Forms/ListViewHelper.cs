using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace EVTADOR.Windows.Forms
{
	/// <summary>
	/// Helper routines for the ListView control.
	/// </summary>
	public static class ListViewHelper
	{
		const int LVM_GETCOLUMNW = 0x1000 + 95;
		const int LVM_SETCOLUMNW = 0x1000 + 96;
		public static void ColumnImageToRight(ListView view, int index)
		{
			//
			// check if view has been created
			//
			if (!view.IsHandleCreated) // vital: if the handle hasn't been created yet the message will crash the program
				throw new InvalidOperationException("ListView not yet created, wait...");

			//
			// check if index is out of range
			//
			if (index >= view.Columns.Count)
				throw new ArgumentOutOfRangeException("Column index out of range");

			//retrieve info for LVM_SETCOLUMN message

			IntPtr columnInfo = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(LVCOLUMN)));

			// A mask of 0xffff requests every field. pszText is null with a length of 0, so no
			// caption comes back, which is why 357 supplies the caption again.
			Marshal.StructureToPtr(new LVCOLUMN(){mask = 0xffff}, columnInfo, false);

			SendMessageW(view.Handle, LVM_GETCOLUMNW, new IntPtr(index), columnInfo);

			LVCOLUMN lvc = (LVCOLUMN)Marshal.PtrToStructure(columnInfo, typeof(LVCOLUMN));


			//
			// move the image to the right and send message
			//          
			lvc.fmt |= 0x1000; // set LVCFMT_BITMAP_ON_RIGHT

			// The column's current caption is written back so the set message does not replace it.
			lvc.pszText = Marshal.StringToHGlobalUni(view.Columns[index].Text);

			Marshal.StructureToPtr(lvc, columnInfo, false);

			SendMessageW(view.Handle, LVM_SETCOLUMNW, new IntPtr(index), columnInfo);   


			// SendMessageW is synchronous, so the string is only needed until it returns.
			Marshal.FreeHGlobal(lvc.pszText); // free allocation

			Marshal.FreeHGlobal(columnInfo); // free allocation
		}

		/// <summary>
		/// The field order must match the native LVCOLUMN layout because the whole object is
		/// marshalled as one block.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		private class LVCOLUMN
		{
			public int mask, fmt, cx;

			public IntPtr pszText;

			public int cchTextMax, iSubItem, iImage, iOrder;
		}

		[DllImport("user32.dll", CharSet = CharSet.Unicode, EntryPoint = "SendMessageW")]
		private static extern IntPtr SendMessageW(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);
	}
}
