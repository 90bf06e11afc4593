/*
 * Draws a radio button through the shared theme manager when the application is themed, and falls
 * back to the stock RadioButton painting otherwise or whenever a themed call throws. The mouse
 * overrides keep two flags, which OnPaint combines with Checked and Enabled to choose a theme
 * state. That state sizes the glyph, which GetBackgroundRectangle places by CheckAlign. The text
 * is then laid out with GetStringFormat and shifted clear of the glyph and image, and PaintImage
 * draws Image last. Each themed paint opens the "BUTTON" theme data, draws, then closes it, so
 * nothing theme-related stays open between paints.
 */
namespace EVTADOR.Windows.Forms
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	/// <summary>
	/// Themed RadioButton
	/// </summary>
	public class ThemedRadioButton : RadioButton
	{
		/// <summary>
		/// Set by the mouse overrides and read only by OnPaint; pressed needs both flags true,
		/// while hot needs either one.
		/// </summary>
		private bool mouseDown; 
		private bool mouseOver;
		/// <summary>
		/// One manager per control, reopened and closed on every paint rather than kept open.
		/// </summary>
		private XPThemeManager mgr;

		/// <summary>
		/// Constructor
		/// </summary>
		public ThemedRadioButton ()
		{
			// SupportsTransparentBackColor lets BackColor carry alpha below 255, which
			// OnPaintBackground tests; AllPaintingInWmPaint moves background erasing into the
			// paint message.
			SetStyle ( ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint, true );
			mgr = new XPThemeManager ( this );
		}

		/// <summary>
		/// Paints the background.
		/// </summary>
		/// <param name="pe">The <see cref="T:System.Windows.Forms.PaintEventArgs"></see> instance containing the event data.</param>
		protected override void OnPaintBackground( PaintEventArgs pe )
		{
			// An opaque BackColor (alpha 255) is filled by the base class; only a translucent
			// colour under a theme needs the parent drawn behind it.
			if ( ! XPThemeManager.IsAppThemed || BackColor.A == 255 )
			{
				base.OnPaintBackground ( pe );
				return;
			}

			// Any failure in the themed calls drops back to the base fill, so the control still
			// gets a background.
			try
			{
				mgr.OpenThemeData ( "BUTTON" );
				mgr.DrawThemeParentBackground ( pe.Graphics, ClientRectangle );
				mgr.CloseThemeData();
			}
			catch
			{
				base.OnPaintBackground ( pe );
			}
		}


		/// <summary>
		/// Paints the radionbutton.
		/// </summary>
		/// <param name="pe">The <see cref="T:System.Windows.Forms.PaintEventArgs"></see> instance containing the event data.</param>
		protected override void OnPaint ( PaintEventArgs pe )
		{
			// Starts from a default, but every themed path below overwrites it; the unthemed
			// branch never reads it.
			RADIOBUTTON_STATES state = RADIOBUTTON_STATES.RBS_CHECKEDNORMAL;
			if ( XPThemeManager.IsAppThemed )
			{
				// Called directly because OnPaint paints the whole surface itself and needs the
				// parent background first.
				OnPaintBackground ( pe );
				if ( Checked )
				{
					// Disabled wins over mouse state. Holding the button and dragging off the
					// control leaves mouseDown true and mouseOver false, so it shows hot rather
					// than pressed.
					if ( !Enabled )
						state = RADIOBUTTON_STATES.RBS_CHECKEDDISABLED;
					else if ( mouseOver && mouseDown )
						state = RADIOBUTTON_STATES.RBS_CHECKEDPRESSED;
					else if ( mouseOver || mouseDown )
						state = RADIOBUTTON_STATES.RBS_CHECKEDHOT;
					else
						state = RADIOBUTTON_STATES.RBS_CHECKEDNORMAL;
				}
				else 
				{
					if ( !Enabled )
						state = RADIOBUTTON_STATES.RBS_UNCHECKEDDISABLED;
					else if ( mouseOver && mouseDown )
						state = RADIOBUTTON_STATES.RBS_UNCHECKEDPRESSED;
					else if ( mouseOver || mouseDown )
						state = RADIOBUTTON_STATES.RBS_UNCHECKEDHOT;
					else
						state = RADIOBUTTON_STATES.RBS_UNCHECKEDNORMAL;
				}
				try
				{
					mgr.OpenThemeData ( "BUTTON" );
					mgr.DrawThemeParentBackground ( pe.Graphics, ClientRectangle );
					// The theme gives the glyph's drawing size for this state, and CheckAlign
					// positions it in the client area; with a 100x20 client, a 13x13 glyph and
					// MiddleLeft it lands at (0,3).
					Rectangle target = GetBackgroundRectangle ( mgr.GetThemePartSize ( pe.Graphics, (int)THEMEPART.BP_RADIOBUTTON, (int)state, ClientRectangle, THEMESIZE.TS_DRAW ) );
					mgr.DrawThemeBackground ( pe.Graphics, (int)THEMEPART.BP_RADIOBUTTON, (int)state, target, pe.ClipRectangle );
					// The theme's content area for the whole client rectangle is the starting text
					// box; the checks below slide it horizontally, and because setting X keeps the
					// width the right edge moves too.
					Rectangle content = mgr.GetThemeBackgroundContentRect ( pe.Graphics, (int)THEMEPART.BP_RADIOBUTTON, (int)state, ClientRectangle );
					if ( CheckAlign == ContentAlignment.BottomLeft || CheckAlign == ContentAlignment.MiddleLeft || CheckAlign == ContentAlignment.TopLeft )
					{
						if ( TextAlign == ContentAlignment.BottomLeft || TextAlign == ContentAlignment.MiddleLeft || TextAlign == ContentAlignment.TopLeft )
						{
							// Glyph and text both on the left: text starts one pixel past the
							// glyph, e.g. target 0..13 puts content.X at 14.
							content.X = target.Right + 1;
						}
					}
					if ( CheckAlign == ContentAlignment.BottomRight || CheckAlign == ContentAlignment.MiddleRight || CheckAlign == ContentAlignment.TopRight )
					{
						if ( TextAlign == ContentAlignment.BottomRight || TextAlign == ContentAlignment.MiddleRight || TextAlign == ContentAlignment.TopRight )
						{
							// Glyph and text both on the right: text moves left by the glyph width
							// plus one, e.g. 14 for a 13-pixel glyph.
							content.X -= target.Width + 1;
						}
					}
					// An image on the same side as the text pushes the text a further image width
					// plus one pixel.
					if ( Image != null && ( ImageAlign == ContentAlignment.BottomLeft || ImageAlign == ContentAlignment.MiddleLeft || ImageAlign == ContentAlignment.TopLeft ) )
					{
						if ( TextAlign == ContentAlignment.BottomLeft || TextAlign == ContentAlignment.MiddleLeft || TextAlign == ContentAlignment.TopLeft )
						{
							content.X += Image.Width + 1;
						}
					}
					if ( Image != null && ( ImageAlign == ContentAlignment.BottomRight || ImageAlign == ContentAlignment.MiddleRight || ImageAlign == ContentAlignment.TopRight ) )
					{
						if ( TextAlign == ContentAlignment.BottomRight || TextAlign == ContentAlignment.MiddleRight || TextAlign == ContentAlignment.TopRight )
						{
							content.X -= Image.Width + 1;
						}
					}
					// Built from TextAlign and shows hotkey underlines.
					StringFormat sformat = GetStringFormat();
					using(Brush b = new SolidBrush ( ForeColor ))
					{
						if ( Enabled )
						{
							pe.Graphics.DrawString ( Text, Font, b, content, sformat );
						}
						else
						{
							// Disabled text is drawn grayed against BackColor instead of with
							// ForeColor.
							ControlPaint.DrawStringDisabled ( pe.Graphics, Text, Font, BackColor, content, sformat );
						}
					}
					if ( Image != null )
					{
						// Drawn after the text; the image gets the same state and the glyph
						// rectangle so it can be offset past the glyph.
						PaintImage ( pe, (int)state, target );
					}
					mgr.CloseThemeData();
				}
				catch
				{
					// Falls back to the stock rendering if any theme call throws.
					base.OnPaint ( pe );
				}
			}
			else
			{
				// Without a theme, the control's Region is replaced by an infinite one before the
				// base class paints.
				System.Drawing.Region rgn = new System.Drawing.Region();
				rgn.MakeInfinite();
				Region = rgn;
				base.OnPaint ( pe );
			}
		}

		/// <summary>
		/// Paints the image
		/// </summary>
		/// <param name="pe">PaintEventArgs</param>
		/// <param name="state">Current State</param>
		/// <param name="target">Target Rectangle</param>
		private void PaintImage ( PaintEventArgs pe, int state, Rectangle target ) 
		{
			// Starts from the theme content rectangle and aligns the image inside it by
			// ImageAlign; TopLeft keeps the rectangle's own corner.
			Rectangle imgRectangle = mgr.GetThemeBackgroundContentRect ( pe.Graphics, (int)THEMEPART.BP_RADIOBUTTON, state, ClientRectangle  );
			switch ( ImageAlign ) 
			{
				case ContentAlignment.MiddleCenter:
					// Centering uses integer halves: a 20-high area and a 16-high image give an
					// offset of 2.
					imgRectangle.Y = imgRectangle.Top + ( imgRectangle.Height - Image.Height ) / 2;
					imgRectangle.X = imgRectangle.Left + ( imgRectangle.Width - Image.Width ) / 2;
					break;
				case (ContentAlignment.MiddleLeft):
					imgRectangle.Y = imgRectangle.Top + ( imgRectangle.Height - Image.Height ) / 2;
					break;
				case (ContentAlignment.MiddleRight):
					imgRectangle.Y = imgRectangle.Top + ( imgRectangle.Height - Image.Height ) / 2;
					imgRectangle.X = imgRectangle.Right - Image.Width;
					break;
				case (ContentAlignment.TopCenter):
					imgRectangle.X = imgRectangle.Left + ( imgRectangle.Width - Image.Width ) / 2;
					break;
				case (ContentAlignment.TopLeft):
					break;
				case (ContentAlignment.TopRight):
					imgRectangle.X = imgRectangle.Right - Image.Width;
					break;
				case (ContentAlignment.BottomCenter):
					imgRectangle.Y = imgRectangle.Bottom - Image.Height;
					imgRectangle.X = imgRectangle.Left + ( imgRectangle.Width - Image.Width ) / 2;
					break;
				case (ContentAlignment.BottomLeft):
					imgRectangle.Y = imgRectangle.Bottom - Image.Height;
					break;
				case (ContentAlignment.BottomRight):
					imgRectangle.Y = imgRectangle.Bottom - Image.Height;
					imgRectangle.X = imgRectangle.Right - Image.Width;
					break;
					
			}
			// An image on the glyph's side moves past the glyph by its width plus one, matching
			// the text shift in OnPaint.
			if ( CheckAlign == ContentAlignment.BottomLeft || CheckAlign == ContentAlignment.MiddleLeft || CheckAlign == ContentAlignment.TopLeft )
			{
				if ( ImageAlign == ContentAlignment.BottomLeft || ImageAlign == ContentAlignment.MiddleLeft || ImageAlign == ContentAlignment.TopLeft )
				{
					imgRectangle.X += target.Width + 1;
				}
			}
			if ( CheckAlign == ContentAlignment.BottomRight || CheckAlign == ContentAlignment.MiddleRight || CheckAlign == ContentAlignment.TopRight )
			{
				if ( ImageAlign == ContentAlignment.BottomRight || ImageAlign == ContentAlignment.MiddleRight || ImageAlign == ContentAlignment.TopRight )
				{
					imgRectangle.X -= target.Width + 1;
				}
			}
			// Draws at native size; only the rectangle's location matters.
			pe.Graphics.DrawImageUnscaled ( Image, imgRectangle );
		}

		/// <summary>
		/// Raises the MouseUp event.
		/// </summary>
		/// <param name="mevent">A <see cref="T:System.Windows.Forms.MouseEventArgs"></see> that contains the event data.</param>
		protected override void OnMouseUp ( MouseEventArgs mevent )
		{
			// Clearing the flag here ends the pressed state on the next repaint.
			mouseDown = false;
			base.OnMouseUp ( mevent );
		}

		/// <summary>
		/// Raises the MouseDown event.
		/// </summary>
		/// <param name="mevent">A <see cref="T:System.Windows.Forms.MouseEventArgs"></see> that contains the event data.</param>
		protected override void OnMouseDown ( MouseEventArgs mevent )
		{
			mouseDown = true;
			base.OnMouseDown ( mevent );
		}

		/// <summary>
		/// Raises the MouseEnter event.
		/// </summary>
		/// <param name="eventargs">An <see cref="T:System.EventArgs"></see> that contains the event data.</param>
		protected override void OnMouseEnter( EventArgs eventargs)
		{
			// Repaints at once so the hot state shows on entry; OnMouseLeave does the same for the
			// normal state.
			mouseOver = true;
			base.OnMouseEnter ( eventargs );
			Invalidate();
		}

		/// <summary>
		/// Raises the MouseLeave event.
		/// </summary>
		/// <param name="eventargs">An <see cref="T:System.EventArgs"></see> that contains the event data.</param>
		protected override void OnMouseLeave ( EventArgs eventargs )
		{
			mouseOver = false;
			base.OnMouseLeave ( eventargs );
			Invalidate();
		}

		/// <summary>
		/// Gets the stringformat for the text
		/// </summary>
		/// <returns>The stringformat</returns>
		private StringFormat GetStringFormat ()
		{
			// Maps the horizontal part of TextAlign to Alignment and the vertical part to
			// LineAlignment, e.g. BottomRight gives Far/Far.
			StringFormat sformat = new StringFormat();
			// An ampersand in Text underlines the next character instead of being drawn.
			sformat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			switch ( TextAlign ) 
			{
				case ( ContentAlignment.BottomCenter ):
					sformat.Alignment = StringAlignment.Center;
					sformat.LineAlignment = StringAlignment.Far;
					break;
				case ( ContentAlignment.BottomLeft ):
					sformat.Alignment = StringAlignment.Near;
					sformat.LineAlignment = StringAlignment.Far;
					break;
				case ( ContentAlignment.BottomRight ):
					sformat.Alignment = StringAlignment.Far;
					sformat.LineAlignment = StringAlignment.Far;
					break;
				case ( ContentAlignment.MiddleCenter ):
					sformat.Alignment = StringAlignment.Center;
					sformat.LineAlignment = StringAlignment.Center;
					break;
				case ( ContentAlignment.MiddleLeft ):
					sformat.Alignment = StringAlignment.Near;
					sformat.LineAlignment = StringAlignment.Center;
					break;
				case ( ContentAlignment.MiddleRight ):
					sformat.Alignment = StringAlignment.Far;
					sformat.LineAlignment = StringAlignment.Center;
					break;
				case ( ContentAlignment.TopCenter ):
					sformat.Alignment = StringAlignment.Center;
					sformat.LineAlignment = StringAlignment.Near;
					break;
				case ( ContentAlignment.TopLeft ):
					sformat.Alignment = StringAlignment.Near;
					sformat.LineAlignment = StringAlignment.Near;
					break;
				case ( ContentAlignment.TopRight ):
					sformat.Alignment = StringAlignment.Far;
					sformat.LineAlignment = StringAlignment.Near;
					break;
			}
			return sformat;
		}

		/// <summary>
		/// Returns the background rectangle of the radiobutton
		/// </summary>
		/// <param name="size">Size of the radiobutton</param>
		/// <returns>Backgroundrectangle</returns>
		private Rectangle GetBackgroundRectangle ( Size size )
		{
			// Starts at the client origin with the glyph size; each CheckAlign case moves only the
			// axes that differ from top-left.
			Rectangle target = new Rectangle ( new Point ( 0, 0 ), size );
			switch ( CheckAlign ) 
			{
				case (ContentAlignment.BottomCenter):
					// Bottom edge alignment: a 20-high client and a 13-high glyph put Y at 7.
					target.Y = ClientRectangle.Bottom - size.Height;
					target.X = target.Left + ( ClientRectangle.Width - size.Width ) / 2;
					break;
				case (ContentAlignment.BottomLeft):
					target.Y = ClientRectangle.Bottom - size.Height;
					break;
				case (ContentAlignment.BottomRight):
					target.Y = ClientRectangle.Bottom - size.Height;
					target.X = ClientRectangle.Right - size.Width;
					break;
				case (ContentAlignment.MiddleCenter):
					target.Y = target.Top + ( ClientRectangle.Height - size.Height ) / 2;
					target.X = target.Left + ( ClientRectangle.Width - size.Width ) / 2;
					break;
				case (ContentAlignment.MiddleLeft):
					target.Y = target.Top + ( ClientRectangle.Height - size.Height ) / 2;
					break;
				case (ContentAlignment.MiddleRight):
					target.Y = target.Top + ( ClientRectangle.Height - size.Height ) / 2;
					target.X = ClientRectangle.Right - size.Width;
					break;
				case (ContentAlignment.TopCenter):
					target.X = target.Left + ( ClientRectangle.Width - size.Width ) / 2;
					break;
				case (ContentAlignment.TopLeft):
					break;
				case (ContentAlignment.TopRight):
					target.X = ClientRectangle.Right - size.Width;
					break;
				
			}
			return target;
		}

		/// <summary>
		/// While the mouse is captured, move events still arrive after the pointer leaves, so hover
		/// is rechecked against the client area here.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs mevent)
		{
			base.OnMouseMove(mevent);
			if(ClientRectangle.Contains(mevent.X, mevent.Y))
			{
				// Invalidates only when the hover flag actually changes, not on every move.
				if (!mouseOver)
				{
					mouseOver = true;
					Invalidate();
				}
			}
			else if (mouseOver)
			{
				mouseOver = false;
				Invalidate();
			}
		}
	}
}
