/*
 * Owner-draws a ListBox whose entries are ImageListBoxItem objects. Each item's image from the
 * assigned ImageList goes at the row's left edge, with its text just to the right. Setting
 * ImageList makes each row one pixel taller than the images. Entries that are not ImageListBoxItem
 * fall back to their ToString text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace EVTADOR.Windows.Forms
{
	/// <summary>
	/// A listbox with an ImageList to create nice looking image listbox.
	/// </summary>
	public class ImageListBox : System.Windows.Forms.ListBox
	{
		public ImageListBox()
		{
			// Reading Handle forces the native list window to be created now, inside the
			// constructor.
			_ = Handle;
			// Fixed owner draw: every row has height ItemHeight and is rendered by OnDrawItem.
			this.DrawMode = DrawMode.OwnerDrawFixed; 
		}
		private System.Windows.Forms.ImageList m_imageList;
		protected override void OnDrawItem(System.Windows.Forms.DrawItemEventArgs e)
		{
			if(!this.DesignMode)
			{
				e.DrawBackground();
				e.DrawFocusRectangle();
				
				Rectangle itemrect = e.Bounds;
				
				try
				{
					// This cast throws when the entry is not an ImageListBoxItem, and Items[-1]
					// throws when the list is empty; the catch below draws plain text for both
					// cases.
					ImageListBoxItem item = (ImageListBoxItem)Items[e.Index];
				    	     
					// An ImageIndex of -1 means no image, so the text starts at the left edge.
					if(m_imageList != null && item.ImageIndex != -1)
					{
						Size imagesize = m_imageList.ImageSize;
						m_imageList.Draw(e.Graphics, itemrect.Left, itemrect.Top,item.ImageIndex);
						// Text is shifted right by the image width; for example, 16x16 images put
						// the text 16 pixels past itemrect.Left.
						e.Graphics.DrawString(item.Text, e.Font, new SolidBrush(e.ForeColor), itemrect.Left + imagesize.Width, itemrect.Top); 
					}
					else
					{
						e.Graphics.DrawString(item.Text, e.Font, new SolidBrush(e.ForeColor), itemrect.Left, itemrect.Top); 
					}
					
				}
				catch
				{
					if(e.Index != -1)
					{
						e.Graphics.DrawString(Items[e.Index].ToString(), e.Font, new SolidBrush(e.ForeColor), 
						itemrect.Left, itemrect.Top);
						
					}
					else
					{
						// With no valid index, the control's own Text is drawn instead.
						e.Graphics.DrawString(Text, e.Font, new SolidBrush(e.ForeColor), itemrect.Left, itemrect.Top);
					}
				}
			}
			
			base.OnDrawItem (e);
		}
		
		[Browsable(true), Category("Behavior"), 
		 Description("The ImageList object associated with the ImageListBox.")]
		public ImageList ImageList
		{
			get{return m_imageList;}
			set
			{
				m_imageList = value;
				// Row height follows the images: 16-pixel-high images give an ItemHeight of 17.
				if(m_imageList != null)
					ItemHeight = m_imageList.ImageSize.Height + 1; 
			}
		}
	}
	
	
	/// <summary>
	/// The item that is stored in the ImageListBox. Contains the displayed text and the associated image of an    
	/// item in the ImageList of the ImageListBox
	/// </summary>
	public class ImageListBoxItem
	{
		/// <summary>
		/// -1 marks an item with no image, matching the check in OnDrawItem.
		/// </summary>
		private int m_imageIndex = -1;
		private string m_text = "";
		private object m_item;

		public ImageListBoxItem() : this("", -1)
		{						
		}
		public ImageListBoxItem(string Text) : this(Text, -1)
		{						
		}
		public ImageListBoxItem(string Text, int imageIndex)
		{
			m_text = Text;
			m_imageIndex = imageIndex; 
		}

		/// <summary>
		/// Text is copied from item.ToString() once, so later changes to the object do not show
		/// until Item is set again.
		/// </summary>
		public ImageListBoxItem(object item, int imageIndex) : this(item.ToString(), imageIndex)
		{
			this.m_item = item;  
		}

		public int ImageIndex
		{
			get{return m_imageIndex;} 
			set{m_imageIndex = value;}
		}  
		public string Text
		{
			get{return m_text;}
			set{m_text = value;}  
		}

		public object Item
		{
			get{return m_item;}
			set
			{
				m_item = value;
				m_text = m_item.ToString(); 
			}
		}
	}
}
