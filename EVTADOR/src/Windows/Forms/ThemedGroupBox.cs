/*
 * Paints a GroupBox with the visual style: the caption is measured, placed 8 pixels in from the
 * left or right edge depending on RightToLeft, and drawn over a themed frame. The frame is drawn
 * in up to three clipped pieces around the caption, so its line does not pass under the text. Its
 * top is lowered by half the font height, so it runs through the middle of the caption row.
 * Unthemed or failing paints use the stock GroupBox drawing.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace EVTADOR.Windows.Forms
{
	public class ThemedGroupBox : System.Windows.Forms.GroupBox
	{
		private XPThemeManager mgr;
		public ThemedGroupBox()
		{
			// Required to paint the text properly
		 	SetStyle (ControlStyles.UserPaint
				| ControlStyles.SupportsTransparentBackColor 
				| ControlStyles.DoubleBuffer, true);
			this.mgr = new XPThemeManager(this);
		}

		protected override void OnPaintBackground(PaintEventArgs pe)
		{
			// Same rule as the other themed controls: only a partly transparent BackColor shows
			// the parent's background.
			if( !XPThemeManager.IsAppThemed || this.BackColor.A == 255 )
			{
				base.OnPaintBackground(pe);
				return;
			}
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
			if (XPThemeManager.IsAppThemed)
			{
				OnPaintBackground (pe);
				// The group box has only two looks here, normal and disabled.
				GROUPBOX_STATES state = GROUPBOX_STATES.GBS_NORMAL;
				if (!Enabled)
				{
					state = GROUPBOX_STATES.GBS_DISABLED;
				}
				try
				{
					mgr.OpenThemeData("BUTTON");
				
					// Need to do our own text
					Rectangle client = this.ClientRectangle;
					StringFormat sf = GetStringFormat ();
					sf.Trimming = StringTrimming.Character;
					sf.Alignment = StringAlignment.Near;
					// The caption is measured within the client width less 8 pixels on each side,
					// so longer text wraps or is trimmed by character inside that width.
					Rectangle origin = ClientRectangle;
					origin.X += 8;
					origin.Width -= 16;

					if (this.RightToLeft == RightToLeft.Yes )
					{
						sf.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
					}

					SizeF size = pe.Graphics.MeasureString (this.Text, this.Font, origin.Size, sf);
					RectangleF textRect;
					
					// Left to right, the caption starts 8 pixels from the left edge. Right to
					// left, it ends 8 pixels from the right: client width 200 and caption width 50
					// give left = 200 - 8 - 50 = 142.
					if (this.RightToLeft == RightToLeft.No )
					{
						textRect = new RectangleF (
							new PointF (client.Left + 8, client.Top),
							size);
					}
					else
					{
						textRect = new RectangleF (
							new PointF (client.Left + client.Width - 8 - size.Width, client.Top),
							size);
						
					}


					// a is left of the caption and b right of it, both only as tall as the
					// caption. c is everything below it. The caption's own box is left out so the
					// frame is not drawn under the text. Each piece is cut to the clip rectangle,
					// and empty ones are skipped.
					Rectangle a = Rectangle.FromLTRB (client.Left, client.Top, (int)textRect.Left, (int)textRect.Bottom);
					a.Intersect (pe.ClipRectangle);
					
					Rectangle b = Rectangle.FromLTRB ((int) textRect.Right, client.Top, client.Right, (int) textRect.Bottom);
					b.Intersect (pe.ClipRectangle);

					Rectangle c = Rectangle.FromLTRB (client.Left, (int)textRect.Bottom, client.Right, client.Bottom);
					c.Intersect (pe.ClipRectangle);
              
					// A Font.Height of 13 lowers the frame top by 6 pixels, because integer
					// division truncates.
					client.Y += this.Font.Height / 2;
					client.Height -= this.Font.Height / 2;

					if (!a.IsEmpty)
					{
						mgr.DrawThemeBackground (pe.Graphics, (int) BUTTON_PARTS.BP_GROUPBOX, (int) state, client, a);
					}
					if (!b.IsEmpty)
					{
						mgr.DrawThemeBackground (pe.Graphics, (int) BUTTON_PARTS.BP_GROUPBOX, (int) state, client, b);
					}
					if (!c.IsEmpty)
					{
						mgr.DrawThemeBackground (pe.Graphics, (int) BUTTON_PARTS.BP_GROUPBOX, (int) state, client, c);
					}

					if (this.Enabled)
					{
						// The caption colour comes from the theme and is also written into
						// ForeColor, so the control's ForeColor follows the theme after a themed
						// paint.
						Color color = mgr.GetThemeColor (
							(int) BUTTON_PARTS.BP_GROUPBOX,
							(int) state,
							(int) THEME_PROPERTIES.TMT_TEXTCOLOR);
						this.ForeColor = color;
						using (Brush textBrush = new SolidBrush (color))
						{
							pe.Graphics.DrawString (this.Text,
								this.Font, 
								textBrush,
								textRect,
								sf);
						}
					}
					else
					{
						// A disabled caption ignores the theme colour and uses the system disabled
						// look against BackColor.
						ControlPaint.DrawStringDisabled (pe.Graphics,
							this.Text,
							this.Font,
							this.BackColor,
							textRect,
							sf);
					}

					mgr.CloseThemeData();
				}
				catch
				{
					// On any theme failure the stock GroupBox drawing is used instead.
					base.OnPaint (pe);
				}
			}
			else
			{
				base.OnPaint (pe);
			}
		}

		private StringFormat GetStringFormat ()
		{
			// GenericDefault is a shared instance, and OnPaint changes Trimming, Alignment and
			// FormatFlags, so a copy is returned that only this paint uses.
			return (StringFormat) StringFormat.GenericDefault.Clone (); 
		}

	}
}
