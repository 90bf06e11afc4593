/*
 * Paints a push button through the XP theme manager when the application is themed, and falls back
 * to standard Button painting when it is not or when a theme call throws. The mouse overrides keep
 * two flags, pressed and hovering, which OnPaint reads to pick a push-button state: normal,
 * disabled, defaulted, hot or pressed. That state is passed to the theme background, the content
 * rectangle and the image placement so all three agree. Text goes in the theme's content
 * rectangle, laid out by a StringFormat built from TextAlign and shifted to clear a left- or
 * right-aligned image, then the image and focus rectangle are drawn on top.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace EVTADOR.Windows.Forms
{
	public class ThemedButton : System.Windows.Forms.Button
	{
		#region private members
		/// <summary>
		/// Set by a mouse press and cleared on release; changing it does not by itself trigger a
		/// repaint.
		/// </summary>
		private bool mouseDown;
		/// <summary>
		/// True while the pointer is over the client area; enter, leave and move keep it current
		/// and repaint when it changes.
		/// </summary>
		private bool mouseOver;

		/// <summary>
		/// Theme helper bound to this control; each paint opens the BUTTON theme data before
		/// drawing and closes it afterwards.
		/// </summary>
		private XPThemeManager mgr;
		#endregion

		public ThemedButton()
		{
			// SupportsTransparentBackColor lets OnPaintBackground draw the parent behind a partly
			// transparent button.
			this.SetStyle ( ControlStyles.SupportsTransparentBackColor |
				ControlStyles.AllPaintingInWmPaint, true );
		
			mgr = new XPThemeManager(this);
		}

		
		protected override void OnPaintBackground(PaintEventArgs pe)
		{
			// An unthemed application or a fully opaque BackColor (alpha 255) needs no parent
			// drawing, so the base fill is enough.
			if ( !XPThemeManager.IsAppThemed || this.BackColor.A == 255 )
			{
				base.OnPaintBackground (pe);
				return;
			}

			// Any failure in the theme calls falls back to the base background fill.
			try
			{
				this.mgr.OpenThemeData ( "BUTTON" );
				this.mgr.DrawThemeParentBackground ( pe.Graphics, this.ClientRectangle ) ;
				this.mgr.CloseThemeData();
			}
			catch
			{
				base.OnPaintBackground ( pe );				
				return;
			}
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			if ( XPThemeManager.IsAppThemed )
			{
				// The themed path never calls base.OnPaint, so the background has to be painted
				// here before the button face.
				this.OnPaintBackground ( pe );
				//Init state
				PUSHBUTTON_STATES State = PUSHBUTTON_STATES.PBS_NORMAL;

				if(!Enabled)
				{
					State = PUSHBUTTON_STATES.PBS_DISABLED;
				}
				else
				{
					// The flags can be stale, so hot and pressed also require the current pointer
					// position to lie inside the button's screen rectangle.
					Rectangle mouseOwnerRectangle =
						RectangleToScreen(ClientRectangle);

					// The checks below can overwrite this, so pressed or hot wins over defaulted.
					if(IsDefault)
					{
						State = PUSHBUTTON_STATES.PBS_DEFAULTED;
					}
				
					// Pressed needs both flags and the pointer inside; dragging out with the
					// button held falls back to normal or defaulted.
					if(mouseDown && mouseOver && 
						mouseOwnerRectangle.Contains(Control.MousePosition))
					{
						State = PUSHBUTTON_STATES.PBS_PRESSED;
					}
					else if(mouseOver || mouseDown)
					{
						// Either flag alone, with the pointer inside, gives the hot look.
						if(mouseOwnerRectangle.Contains(Control.MousePosition))
						{
							State = PUSHBUTTON_STATES.PBS_HOT;
						}
					}
				}

				

				try
				{			
					mgr.OpenThemeData ( "BUTTON" );
					mgr.DrawThemeBackground ( pe.Graphics, (int)BP_PARTS.BP_PUSHBUTTON, (int)State, 
						ClientRectangle, pe.ClipRectangle );

					// Text is placed in the content rectangle for the same part and state;
					// baseRect keeps an unshifted copy for the focus rectangle.
					Rectangle contentRect = 
						mgr.GetThemeBackgroundContentRect ( pe.Graphics, (int)BP_PARTS.BP_PUSHBUTTON, (int)State, 
						ClientRectangle );

					Rectangle baseRect = contentRect;

					StringFormat strFormat = this.GetStringFormat();

					using(Brush brush = new SolidBrush(this.ForeColor))
					{ 
						// Pressed text moves one pixel right and down; the image and the focus
						// rectangle do not move.
						if(mouseDown && mouseOver)
						{
							//Move text
							contentRect.Offset(1, 1);
						}
						// When image and text share the left edge, the text start moves right by
						// the image width plus one, so a 16-pixel image moves it 17 pixels; the
						// right-side block below moves it left by the same amount.
						if ( this.ImageAlign == ContentAlignment.BottomLeft ||
							this.ImageAlign == ContentAlignment.MiddleLeft ||
							this.ImageAlign == ContentAlignment.TopLeft )
						{
							if ( this.TextAlign == ContentAlignment.BottomLeft ||
								this.TextAlign == ContentAlignment.MiddleLeft ||
								this.TextAlign == ContentAlignment.TopLeft )
							{
									contentRect.X += this.Image.Width+1;
							}
						}

						if ( this.ImageAlign == ContentAlignment.BottomRight ||
							this.ImageAlign == ContentAlignment.MiddleRight ||
							this.ImageAlign == ContentAlignment.TopRight )
						{
							if ( this.TextAlign == ContentAlignment.BottomRight ||
								this.TextAlign == ContentAlignment.MiddleRight ||
								this.TextAlign == ContentAlignment.TopRight )
							{
								contentRect.X -= this.Image.Width+1;
							}
						}

						// Disabled text uses ControlPaint's disabled drawing against BackColor
						// instead of the ForeColor brush.
						if ( this.Enabled )
							pe.Graphics.DrawString ( this.Text, this.Font, brush, contentRect, strFormat );
						else
							ControlPaint.DrawStringDisabled ( pe.Graphics, this.Text, this.Font, this.BackColor,
								contentRect, strFormat );
					}
					
					// The image is drawn after the text, so it lies on top where they overlap.
					if ( this.Image != null ) this.PaintImage ( pe, (int)State );

					if(this.Focused)
					{
						ControlPaint.DrawFocusRectangle(pe.Graphics, baseRect);
					}				

					mgr.CloseThemeData();
				}
				catch
				{
					// On any theme failure the whole button is repainted by the standard Button
					// code.
					base.OnPaint(pe);
					return;
				}
			}
			else
			{
				// Unthemed painting first gives the control an infinite region, so no earlier
				// region clips the base painting.
				Region region = new Region();
				region.MakeInfinite();
				this.Region = region;
				base.OnPaint(pe);
			}
		}

		/// <summary>
		/// Places Image inside the theme content rectangle for the given state according to
		/// ImageAlign, with a 2-pixel inset for left and right alignments, then draws it at its
		/// native size. Example: content 100 wide at X=4 and a centered 16-pixel image gives X = 4
		/// + (100-16)/2 = 46. Top alignments keep the rectangle's top edge.
		/// </summary>
		private void PaintImage ( PaintEventArgs e, int state )
		{
			Rectangle imgP = mgr.GetThemeBackgroundContentRect ( e.Graphics, (int)BP_PARTS.BP_PUSHBUTTON, (int)state, 
				ClientRectangle );

			switch ( this.ImageAlign )
			{
				case ContentAlignment.BottomCenter:
					imgP.Y=imgP.Bottom - this.Image.Height;
					imgP.X=imgP.Left + (imgP.Width - this.Image.Width)/2;
					break;
				case ContentAlignment.BottomLeft:
					imgP.Y=imgP.Bottom - this.Image.Height;
					imgP.X+=2;
					break;
				case ContentAlignment.BottomRight:
					imgP.Y=imgP.Bottom - this.Image.Height;
					imgP.X = imgP.Right - this.Image.Width-2;
					break;
				case ContentAlignment.MiddleCenter:
					imgP.Y=imgP.Top + (imgP.Height - this.Image.Height)/2;
					imgP.X=imgP.Left + (imgP.Width - this.Image.Width)/2;
					break;
				case ContentAlignment.MiddleLeft:
					imgP.Y=imgP.Top + (imgP.Height - this.Image.Height)/2;
					imgP.X+=2;
					break;
				case ContentAlignment.MiddleRight:
					imgP.Y=imgP.Top + (imgP.Height - this.Image.Height)/2;
					imgP.X = imgP.Right - this.Image.Width-2;
					break;
				case ContentAlignment.TopCenter:					
					imgP.X=imgP.Left + (imgP.Width - this.Image.Width)/2;
					break;
				case ContentAlignment.TopLeft:
					imgP.X+=2;
					break;
				case ContentAlignment.TopRight:					
					imgP.X = imgP.Right - this.Image.Width-2;
					break;
			}
			e.Graphics.DrawImageUnscaled ( this.Image, imgP );
		}

		#region Mouse events override
		protected override void OnMouseUp(MouseEventArgs mevent)
		{
			// Release only clears the flag; the base Button handles the click and the repaint.
			this.mouseDown = false;
			base.OnMouseUp (mevent);
		}

		protected override void OnMouseDown(MouseEventArgs mevent)
		{
			mouseDown=true;
			base.OnMouseDown (mevent);
		}

		protected override void OnMouseEnter(EventArgs eventargs)
		{
			// Invalidate so the hot look appears as soon as the pointer enters; OnMouseLeave does
			// the same when it leaves.
			this.mouseOver=true;
			base.OnMouseEnter (eventargs);
			this.Invalidate();
		}

		protected override void OnMouseLeave(EventArgs eventargs)
		{
			this.mouseOver=false;
			base.OnMouseLeave (eventargs);
			this.Invalidate();
		}

		#endregion
		
		/// <summary>
		/// Builds a new StringFormat on each paint, mapping TextAlign to horizontal (Alignment) and
		/// vertical (LineAlignment) placement; HotkeyPrefix.Show draws an ampersand-marked mnemonic
		/// as an underlined letter.
		/// </summary>
		StringFormat GetStringFormat ()
		{
			StringFormat strFormat = new StringFormat();
			strFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			switch ( this.TextAlign )
			{
				case ContentAlignment.BottomCenter:					
					strFormat.Alignment = StringAlignment.Center;
					strFormat.LineAlignment = StringAlignment.Far;
					break;
				case ContentAlignment.BottomLeft:
					strFormat.Alignment = StringAlignment.Near;
					strFormat.LineAlignment = StringAlignment.Center;
					break;
				case ContentAlignment.BottomRight:
					strFormat.Alignment = StringAlignment.Far;
					strFormat.LineAlignment = StringAlignment.Far;
					break;
				case ContentAlignment.MiddleCenter:
					strFormat.Alignment = StringAlignment.Center;
					strFormat.LineAlignment = StringAlignment.Center;
					break;
				case ContentAlignment.MiddleLeft:
					strFormat.Alignment = StringAlignment.Near ;
					strFormat.LineAlignment = StringAlignment.Center;
					break;
				case ContentAlignment.MiddleRight:					
					strFormat.Alignment = StringAlignment.Far;
					strFormat.LineAlignment = StringAlignment.Center;
					break;
				case ContentAlignment.TopCenter:
					strFormat.Alignment = StringAlignment.Center;
					strFormat.LineAlignment = StringAlignment.Near;
					break;
				case ContentAlignment.TopLeft:
					strFormat.Alignment = StringAlignment.Near;
					strFormat.LineAlignment = StringAlignment.Near;
					break;
				case ContentAlignment.TopRight:
					strFormat.Alignment = StringAlignment.Far;
					strFormat.LineAlignment = StringAlignment.Near;
					break;
			}

			return strFormat;
		}

			
		/// <summary>
		/// Catches enter and leave that the enter and leave events missed by testing the pointer
		/// against the client area on each move; it repaints only when the flag changes.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs mevent)
		{
			//Mouse has just moved over window and we haven't been told about it
			base.OnMouseMove(mevent);
			if(ClientRectangle.Contains(mevent.X, mevent.Y))
			{
				if(!mouseOver)
				{
					mouseOver=true;
					this.Invalidate();
				}
			}
			else if(mouseOver)
			{
				//Mouse has left window and we haven't been told about it
				mouseOver=false;
				this.Invalidate();
			}
		}
	}
}
