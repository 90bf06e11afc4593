/*
 * Draws a CheckBox with the current visual style when the application is themed, and falls back to
 * stock painting when it is not or when a theme call throws. The mouse handlers keep the mouseOver
 * and mouseDown flags. OnPaint combines these with CheckState and Enabled to pick a
 * CHECKBOX_STATES value. That state is passed to the theme manager to size, place and draw the box
 * glyph, and the text and image are then laid out to clear the glyph. Each drawing pass opens the
 * "BUTTON" theme class before the theme calls and closes it afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace EVTADOR.Windows.Forms
{
	public class ThemedCheckBox : System.Windows.Forms.CheckBox
	{
		/// <summary>
		/// Set on MouseDown and cleared on MouseUp, with no repaint of its own. It only changes the
		/// look when combined with mouseOver in OnPaint.
		/// </summary>
		private bool mouseDown;
		/// <summary>
		/// Set by enter, leave and move events, each of which invalidates, so the hot look follows
		/// the pointer.
		/// </summary>
		private bool mouseOver;
		/// <summary>
		/// Theme manager bound to this control; every paint opens it on "BUTTON" and closes it
		/// again.
		/// </summary>
		private XPThemeManager mgr;
		public ThemedCheckBox()
		{
			// SupportsTransparentBackColor allows a BackColor with alpha below 255, which is what
			// makes OnPaintBackground draw the parent's background.
			SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint, true);
			this.mgr = new XPThemeManager(this);
		}

		protected override void OnPaintBackground(PaintEventArgs pe)
		{
			// An opaque or unthemed control gets the stock fill; only a partly transparent
			// BackColor shows the parent through.
			if( !XPThemeManager.IsAppThemed || this.BackColor.A == 255 )
			{
				base.OnPaintBackground(pe);
				return;
			}
			// Any exception from the theme calls drops back to the stock background.
			try
			{
				mgr.OpenThemeData("BUTTON");
				mgr.DrawThemeParentBackground(pe.Graphics, ClientRectangle);
				mgr.CloseThemeData();
			}
			catch
			{
				base.OnPaintBackground (pe);
			}
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			// The switch below overwrites this for each of the three CheckState values.
			CHECKBOX_STATES state = CHECKBOX_STATES.CBS_MIXEDDISABLED;

			if (XPThemeManager.IsAppThemed)
			{
				OnPaintBackground (pe);
				switch (this.CheckState)
				{
					case CheckState.Checked:
						// Pressed needs both flags. Either flag alone gives hot: after pressing
						// and dragging off the control, mouseDown is true and mouseOver is false,
						// so the glyph stays hot rather than pressed.
						if (!Enabled)
						{
							state = CHECKBOX_STATES.CBS_CHECKEDDISABLED;
						}
						else if( mouseOver && mouseDown )
						{
							state = CHECKBOX_STATES.CBS_CHECKEDPRESSED;
						}
						else if ( mouseOver || mouseDown )
						{
							state = CHECKBOX_STATES.CBS_CHECKEDHOT;
						}
						else
						{
							state = CHECKBOX_STATES.CBS_CHECKEDNORMAL;
						}
						break;
					case CheckState.Unchecked:
						if (!Enabled)
						{
							state = CHECKBOX_STATES.CBS_UNCHECKEDDISABLED;
						}
						else if( mouseOver && mouseDown )
						{
							state = CHECKBOX_STATES.CBS_UNCHECKEDPRESSED;
						}
						else if ( mouseOver || mouseDown )
						{
							state = CHECKBOX_STATES.CBS_UNCHECKEDHOT;
						}
						else
						{
							state = CHECKBOX_STATES.CBS_UNCHECKEDNORMAL;
						}
						break;
					case CheckState.Indeterminate:
						if (!Enabled)
						{
							state = CHECKBOX_STATES.CBS_MIXEDDISABLED;
						}
						else if( mouseOver && mouseDown )
						{
							state = CHECKBOX_STATES.CBS_MIXEDPRESSED;
						}
						else if ( mouseOver || mouseDown )
						{
							state = CHECKBOX_STATES.CBS_MIXEDHOT;
						}
						else
						{
							state = CHECKBOX_STATES.CBS_MIXEDNORMAL;
						}
						break;
				}
				try
				{
					mgr.OpenThemeData("BUTTON");
				
					// This repaints the parent background over the whole client area whatever the
					// BackColor alpha, before the glyph goes on top.
					mgr.DrawThemeParentBackground(pe.Graphics, this.ClientRectangle);
					// The theme reports the glyph's draw size for this state, and
					// GetBackgroundRectangle places a rectangle of that size according to
					// CheckAlign.
					Rectangle background = this.GetBackgroundRectangle (
						mgr.GetThemePartSize (pe.Graphics, 
						(int)BUTTON_PARTS.BP_CHECKBOX,
						(int) state,
						ClientRectangle,
						THEMESIZE.TS_DRAW));

					// The glyph is drawn clipped to the invalidated area.
					mgr.DrawThemeBackground(pe.Graphics, 
						(int)  BUTTON_PARTS.BP_CHECKBOX, (int) state,
						background,
						pe.ClipRectangle);
					// The text area starts as the theme's content rectangle for the whole client
					// area, then moves to clear the glyph.
					Rectangle r = mgr.GetThemeBackgroundContentRect(pe.Graphics, 
						(int)  BUTTON_PARTS.BP_CHECKBOX, (int) state,
						this.ClientRectangle);
					// Glyph and text both on the left: the text starts one pixel past the glyph. A
					// 13-wide glyph at X=0 gives Right=13, so r.X=14; the width is kept, so the
					// right edge moves too.
					if ((this.CheckAlign == ContentAlignment.BottomLeft || this.CheckAlign ==  ContentAlignment.MiddleLeft || this.CheckAlign ==  ContentAlignment.TopLeft))
					{
						if ((this.TextAlign == ContentAlignment.BottomLeft || this.TextAlign ==  ContentAlignment.MiddleLeft|| this.TextAlign ==  ContentAlignment.TopLeft))
						{
							r.X = background.Right + 1;
						}
					}
					// Glyph and text both on the right: the text moves left by the glyph width
					// plus one.
					if ((this.CheckAlign == ContentAlignment.BottomRight || this.CheckAlign ==  ContentAlignment.MiddleRight || this.CheckAlign ==  ContentAlignment.TopRight))
					{
						if ((this.TextAlign == ContentAlignment.BottomRight || this.TextAlign ==  ContentAlignment.MiddleRight|| this.TextAlign ==  ContentAlignment.TopRight))
						{
							r.X -= background.Width + 1;
						}
					}
					// A left image beside left text pushes the text further right by the image
					// width plus one, on top of any glyph shift.
					if (this.Image != null && (this.ImageAlign == ContentAlignment.BottomLeft || this.ImageAlign ==  ContentAlignment.MiddleLeft || this.ImageAlign ==  ContentAlignment.TopLeft))
					{
						if (this.TextAlign == ContentAlignment.BottomLeft || this.TextAlign ==  ContentAlignment.MiddleLeft|| this.TextAlign ==  ContentAlignment.TopLeft)
						{
							r.X += this.Image.Width + 1;
						}
					}
					if (this.Image != null && (this.ImageAlign == ContentAlignment.BottomRight || this.ImageAlign ==  ContentAlignment.MiddleRight || this.ImageAlign ==  ContentAlignment.TopRight))
					{
						if (this.TextAlign == ContentAlignment.BottomRight || this.TextAlign ==  ContentAlignment.MiddleRight|| this.TextAlign ==  ContentAlignment.TopRight)
						{
							r.X -= this.Image.Width + 1;
						}
					}


					// The alignment flags and hotkey underlining come from TextAlign.
					StringFormat sf = this.GetStringFormat();
					using (Brush b = new SolidBrush (this.ForeColor))
					{
						if (this.Enabled)
						{
							pe.Graphics.DrawString(
								this.Text, this.Font, b, r, sf);
						}
						else
						{
							// Disabled text is drawn in the system's disabled look against
							// BackColor instead of ForeColor.
							ControlPaint.DrawStringDisabled (pe.Graphics,
								this.Text, this.Font, this.BackColor, r, sf);
						}
					}

					if (this.Image != null)
					{
						// The image goes on after the text; the glyph rectangle is passed so the
						// image can be moved clear of it.
						this.PaintImage (pe, (int) state, background);
					}

					mgr.CloseThemeData();
				}
				catch
				{
					// On any theme failure the whole control is painted the stock way.
					base.OnPaint (pe);
				}
			}
			else
			{
				// Unthemed: the control's Region is replaced with an infinite one before stock
				// painting, on every such paint.
				Region region = new Region();
				region.MakeInfinite();
				this.Region = region;
				base.OnPaint (pe);
			}
		}

		/// <summary>
		/// Places Image inside the theme content rectangle according to ImageAlign, then moves it
		/// off the glyph (target) when they share a side. For example, with a content height of 17
		/// and an image of 16, MiddleLeft gives Y = Top + 1/2 = Top, because integer division
		/// truncates.
		/// </summary>
		private void PaintImage (PaintEventArgs pe, int state, Rectangle target)
		{
			Rectangle r = mgr.GetThemeBackgroundContentRect(pe.Graphics, (int) BUTTON_PARTS.BP_CHECKBOX, state, this.ClientRectangle);
			switch (this.ImageAlign)
			{
				case ContentAlignment.BottomCenter:
					r.Y = r.Bottom - this.Image.Height;
					r.X = r.Left + (r.Width - this.Image.Width) / 2;
					break;
				case ContentAlignment.BottomLeft:
					r.Y = r.Bottom - this.Image.Height;
					break;
				case ContentAlignment.BottomRight:
					r.Y = r.Bottom - this.Image.Height;
					r.X = r.Right - this.Image.Width;
					break;
				case ContentAlignment.MiddleCenter:
					r.Y = r.Top + (r.Height - this.Image.Height) / 2;
					r.X = r.Left + (r.Width - this.Image.Width) / 2;
					break;
				case ContentAlignment.MiddleLeft:
					r.Y = r.Top + (r.Height - this.Image.Height) / 2;
					break;
				case ContentAlignment.MiddleRight:
					r.Y = r.Top + (r.Height - this.Image.Height) / 2;
					r.X = r.Right - this.Image.Width;
					break;
				case ContentAlignment.TopCenter:
					r.X = r.Left + (r.Width - this.Image.Width) / 2;
					break;
				case ContentAlignment.TopLeft:
					break;
				case ContentAlignment.TopRight:
					r.X = r.Right - this.Image.Width;
					break;
			}

			// The shift only happens when glyph and image are on the same side, and moves the
			// image by the glyph width plus one.
			if ((this.CheckAlign == ContentAlignment.BottomLeft || this.CheckAlign ==  ContentAlignment.MiddleLeft || this.CheckAlign ==  ContentAlignment.TopLeft))
			{
				if (this.ImageAlign == ContentAlignment.BottomLeft || this.ImageAlign ==  ContentAlignment.MiddleLeft || this.ImageAlign ==  ContentAlignment.TopLeft)
				{
					r.X += target.Width + 1;
				}
			}
			if ((this.CheckAlign == ContentAlignment.BottomRight || this.CheckAlign ==  ContentAlignment.MiddleRight || this.CheckAlign ==  ContentAlignment.TopRight))
			{
				if (this.ImageAlign == ContentAlignment.BottomRight || this.ImageAlign ==  ContentAlignment.MiddleRight || this.ImageAlign ==  ContentAlignment.TopRight)
				{
					r.X -= target.Width + 1;
				}
			}

			// Only the location of r is used; the image keeps its own size.
			pe.Graphics.DrawImageUnscaled (this.Image, r);
		}

		protected override void OnMouseUp(MouseEventArgs mevent)
		{
			mouseDown = false;
			base.OnMouseUp (mevent);
		}

		protected override void OnMouseDown(MouseEventArgs mevent)
		{
			mouseDown = true;		
			base.OnMouseDown (mevent);
		}

		/// <summary>
		/// The pointer entering turns on the hot look and forces a repaint.
		/// </summary>
		protected override void OnMouseEnter(EventArgs eventargs)
		{
			mouseOver = true;
			base.OnMouseEnter(eventargs);
			this.Invalidate ();
		}

		protected override void OnMouseLeave(EventArgs eventargs)
		{
			mouseOver = false;
			base.OnMouseLeave(eventargs);
			this.Invalidate ();
		}


		/// <summary>
		/// Maps TextAlign to horizontal Alignment and vertical LineAlignment. HotkeyPrefix.Show
		/// underlines the character after '&amp;'. A new StringFormat is built on each call.
		/// </summary>
		private StringFormat GetStringFormat ()
		{
			StringFormat sf = new StringFormat();
			sf.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			switch (this.TextAlign)
			{
				case ContentAlignment.BottomCenter:
					sf.Alignment = StringAlignment.Center;
					sf.LineAlignment = StringAlignment.Far;
					break;
				case ContentAlignment.BottomLeft:
					sf.Alignment = StringAlignment.Near;
					sf.LineAlignment = StringAlignment.Far;
					break;
				case ContentAlignment.BottomRight:
					sf.Alignment = StringAlignment.Far;
					sf.LineAlignment = StringAlignment.Far;
					break;
				case ContentAlignment.MiddleCenter:
					sf.Alignment = StringAlignment.Center;
					sf.LineAlignment = StringAlignment.Center;
					break;
				case ContentAlignment.MiddleLeft:
					sf.Alignment = StringAlignment.Near;
					sf.LineAlignment = StringAlignment.Center;
					break;
				case ContentAlignment.MiddleRight:
					sf.Alignment = StringAlignment.Far;
					sf.LineAlignment = StringAlignment.Center;
					break;
				case ContentAlignment.TopCenter:
					sf.Alignment = StringAlignment.Center;
					sf.LineAlignment = StringAlignment.Near;
					break;
				case ContentAlignment.TopLeft:
					sf.Alignment = StringAlignment.Near;
					sf.LineAlignment = StringAlignment.Near;
					break;
				case ContentAlignment.TopRight:
					sf.Alignment = StringAlignment.Far;
					sf.LineAlignment = StringAlignment.Near;
					break;						
			}
			return sf;
		}

		/// <summary>
		/// Positions a rectangle of the glyph size inside the client area according to CheckAlign.
		/// r starts at (0,0), so r.Top and r.Left are zero and the Left and Top cases keep them.
		/// For example, a client height of 17 and a glyph of 13 gives MiddleLeft Y = (17-13)/2 = 2.
		/// </summary>
		private Rectangle GetBackgroundRectangle(Size size)
		{
			Rectangle r = new Rectangle(new Point(0,0), size);
			switch (this.CheckAlign)
			{
				case ContentAlignment.BottomCenter:
					r.Y = this.ClientRectangle.Bottom - size.Height;
					r.X = r.Left + (this.ClientRectangle.Width - size.Width) / 2;
					break;
				case ContentAlignment.BottomLeft:
					r.Y = this.ClientRectangle.Bottom - size.Height;
					break;
				case ContentAlignment.BottomRight:
					r.Y = this.ClientRectangle.Bottom - size.Height;
					r.X = this.ClientRectangle.Right - size.Width;
					break;
				case ContentAlignment.MiddleCenter:
					r.Y = r.Top + (this.ClientRectangle.Height - size.Height) / 2;
					r.X = r.Left + (this.ClientRectangle.Width - size.Width) / 2;
					break;
				case ContentAlignment.MiddleLeft:
					r.Y = r.Top + (this.ClientRectangle.Height - size.Height) / 2;
					break;
				case ContentAlignment.MiddleRight:
					r.Y = r.Top + (this.ClientRectangle.Height - size.Height) / 2;
					r.X = this.ClientRectangle.Right - size.Width;
					break;
				case ContentAlignment.TopCenter:
					r.X = r.Left + (this.ClientRectangle.Width - size.Width) / 2;
					break;
				case ContentAlignment.TopLeft:
					break;
				case ContentAlignment.TopRight:
					r.X = this.ClientRectangle.Right - size.Width;
					break;
			}	
			return r;	
		}

		/// <summary>
		/// The pointer is tested against the client area again so that dragging out with the button
		/// held clears mouseOver. A repaint only happens when the flag actually changes, not on
		/// every move.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs mevent)
		{
			base.OnMouseMove (mevent);
			if (this.ClientRectangle.Contains (mevent.X, mevent.Y))
			{
				if (!mouseOver)
				{
					mouseOver = true;
					this.Invalidate();
				}
			}
			else
			{
				if (mouseOver)
				{
					mouseOver = false;
					this.Invalidate ();
				}
			}
		}
	}
}
