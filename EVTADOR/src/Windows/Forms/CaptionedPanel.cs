/*
 * Draws a panel with a caption bar along its top, a one-pixel border and an optional gradient
 * body. The caption bar's height is the caption font's height plus 6. DisplayRectangle is pushed
 * down by that height, so docked children fill only the area below the bar. OnPaintBackground
 * fills the whole client area first, either with the gradient or the normal background. OnPaint
 * then paints the bar, its text and the border over it, so the gradient shows only below the
 * caption.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace EVTADOR.Windows.Forms
{
	/// <summary>
	/// Panel with a caption bar along its top edge and a border. With EnableGradient the body is
	/// filled from LeftColor to RightColor in Direction, the way TileLabel fills its background.
	/// </summary>
	public class CaptionedPanel : Panel
	{
		#region Member Variables
		private string m_captionText = "";
		private Font m_captionFont = new Font("Tahoma", 8.25F);
		private Color m_captionForeColor = SystemColors.ActiveCaptionText;
		private Color m_leftColor = SystemColors.Window;
		private Color m_rightColor = SystemColors.Control;
		private LinearGradientMode m_direction = LinearGradientMode.Horizontal;
		private bool m_enableGradient;
		#endregion //Member Variables

		#region Construction
		public CaptionedPanel()
		{
			// Painting the background and foreground in one double-buffered pass avoids flicker,
			// and ResizeRedraw repaints the whole panel on resize so the border and gradient
			// follow the new size.
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
		}
		#endregion //Construction

		#region Properties
		[Category("Appearance")]
		public string CaptionText
		{
			get { return m_captionText; }
			set { m_captionText = value; Invalidate(); }
		}

		[Category("Appearance")]
		public Font CaptionFont
		{
			get { return m_captionFont; }
			// The caption height follows the font, so DisplayRectangle changes and docked children
			// must be laid out again.
			set { m_captionFont = value; PerformLayout(); Invalidate(); }
		}

		[Category("Appearance")]
		public Color CaptionForeColor
		{
			get { return m_captionForeColor; }
			set { m_captionForeColor = value; Invalidate(); }
		}

		[Category("Appearance")]
		public Color LeftColor
		{
			get { return m_leftColor; }
			set { m_leftColor = value; Invalidate(); }
		}

		[Category("Appearance")]
		public Color RightColor
		{
			get { return m_rightColor; }
			set { m_rightColor = value; Invalidate(); }
		}

		[Category("Appearance")]
		public LinearGradientMode Direction
		{
			get { return m_direction; }
			set { m_direction = value; Invalidate(); }
		}

		[Category("Appearance")]
		public bool EnableGradient
		{
			get { return m_enableGradient; }
			set { m_enableGradient = value; Invalidate(); }
		}

		/// <summary>
		/// Docked children fill the area below the caption bar.
		/// </summary>
		public override Rectangle DisplayRectangle
		{
			get
			{
				Rectangle r = base.DisplayRectangle;
				int caption = CaptionHeight;
				// For a font whose Height is 13, the caption is 19 pixels, so a 200-pixel-high
				// base rectangle leaves children 181 pixels starting 19 pixels lower.
				return new Rectangle(r.X, r.Y + caption, r.Width, r.Height - caption);
			}
		}

		private int CaptionHeight
		{
			get { return m_captionFont.Height + 6; }
		}
		#endregion //Properties

		#region Overrides
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			Rectangle body = this.ClientRectangle;
			// Skips the gradient when the panel is collapsed to a line or less, where the brush
			// rectangle would be degenerate.
			if (m_enableGradient && body.Width > 1 && body.Height > 1)
			{
				using (LinearGradientBrush brush = new LinearGradientBrush(body, m_leftColor, m_rightColor, m_direction))
					e.Graphics.FillRectangle(brush, body);
			}
			else
			{
				base.OnPaintBackground(e);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle caption = new Rectangle(0, 0, this.Width, CaptionHeight);
			using (Brush back = new SolidBrush(SystemColors.ActiveCaption))
				e.Graphics.FillRectangle(back, caption);
			// The text is inset 4 pixels on each side, and a long caption is cut with an ellipsis.
			TextRenderer.DrawText(e.Graphics, m_captionText, m_captionFont, new Rectangle(4, 0, this.Width - 8, CaptionHeight),
				m_captionForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
			// The outline is drawn one pixel in from the right and bottom so it stays inside the
			// client area.
			using (Pen border = new Pen(SystemColors.ControlDark))
				e.Graphics.DrawRectangle(border, 0, 0, this.Width - 1, this.Height - 1);
			// The base runs last, so Paint handlers draw over the caption and border.
			base.OnPaint(e);
		}
		#endregion //Overrides
	}
}
