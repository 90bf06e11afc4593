using System.Drawing;

using System.Drawing.Drawing2D;



namespace EVTADOR.Windows.Forms
{
	/// <summary>
	/// Provides subroutines for drawing shapes that GDI+ does not offer directly.
	/// </summary>
	public class GraphicsHelper
	{
		private GraphicsHelper()
		{
		}

        public static GraphicsPath GetRoundedRectanglePath(Rectangle rect, int radius)
        {
            // Each corner arc is drawn inside a square with side 2 * radius. For a 100x50 rect at
            // the origin with radius 10, the squares sit at (0,0), (80,0), (80,30) and (0,30),
            // each 20x20.
            int d = 2 * radius;

            Rectangle corner = new Rectangle(rect.Location, new Size(d, d));

            GraphicsPath path = new GraphicsPath();

            path.AddArc(corner, 180, 90); //upper left corner


            // The same corner rectangle is moved one coordinate at a time, so the corners must
            // stay in this clockwise order.
            corner.X = rect.Right - d;    //upper right corner

            path.AddArc(corner, 270, 90);


            corner.Y = rect.Bottom - d;   //lower right corner

            path.AddArc(corner, 0, 90);


            corner.X = rect.Left;         //lower left corner

            path.AddArc(corner, 90, 90);


            path.CloseFigure();

            return path;
        }

	}
}
