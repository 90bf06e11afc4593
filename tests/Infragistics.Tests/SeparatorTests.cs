/*
 * Renders toolbar separator elements into small bitmaps and checks single pixels. Draw clears the
 * bitmap to magenta, sets the element's bounds and calls its Draw, so any pixel still magenta was
 * not painted. The cases are a vertical Office XP separator with no parent, which uses system
 * colours, and a horizontal Office 2003 separator on a toolbar, which uses the manager's colour
 * until a custom property overrides it. The last case is a ribbon separator whose second line
 * takes a custom colour.
 */
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Xunit;

namespace Infragistics.Tests
{
    public class SeparatorTests
    {
        /// <summary>
        /// A colour no separator paints, so untouched pixels are easy to tell apart.
        /// </summary>
        private static readonly Color Background = Color.Magenta;

        private static Bitmap Draw(UIElement element, Rectangle rect)
        {
            Bitmap bitmap = new Bitmap(rect.Width, rect.Height);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Background);
                element.Rect = rect;
                element.Draw(graphics);
            }
            return bitmap;
        }

        private static void AssertPixel(Color expected, Bitmap bitmap, int x, int y)
        {
            // ARGB values are compared because Color equality also checks whether a colour is a
            // named or known colour, and system colours are.
            Assert.Equal(expected.ToArgb(), bitmap.GetPixel(x, y).ToArgb());
        }

        [Fact]
        public void AVerticalOfficeXPSeparatorWithoutAManagerDrawsTwoSystemColouredLines()
        {
            // A null parent leaves the element with no manager to take colours from.
            ToolSeparatorUIElement separator = new ToolSeparatorUIElement(null);
            separator.Initialize(true, ToolbarStyle.OfficeXP);

            using (Bitmap bitmap = Draw(separator, new Rectangle(0, 0, 6, 20)))
            {
                // The dark line runs at X = 2 from Y = 4 to 13, the light one a pixel right and down.
                AssertPixel(SystemColors.ControlDark, bitmap, 2, 8);
                AssertPixel(SystemColors.ControlLightLight, bitmap, 3, 8);
                // (2, 1) lies above the start of the line at Y = 4, and (2, 17) lies below the end
                // of the light line at Y = 14.
                AssertPixel(Background, bitmap, 2, 1);
                AssertPixel(Background, bitmap, 2, 17);
                AssertPixel(Background, bitmap, 0, 8);
            }
        }

        [Fact]
        public void AHorizontalOffice2003SeparatorOnAToolbarDrawsOneLineInTheManagersColour()
        {
            UltraToolbarsManager manager = new UltraToolbarsManager();
            ToolbarUIElement toolbarElement = new ToolbarUIElement(new ControlUIElementBase(manager), new UltraToolbarBase("Main") { ToolbarsManager = manager });
            ToolSeparatorUIElement separator = new ToolSeparatorUIElement(toolbarElement);
            separator.Initialize(false, ToolbarStyle.Office2003);

            using (Bitmap bitmap = Draw(separator, new Rectangle(0, 0, 40, 6)))
            {
                // X = 9 to 31 at Y = 2.
                AssertPixel(manager.MSColors.SeparatorDark, bitmap, 20, 2);
                // Y = 3 is below the one-pixel line, and X = 4 and X = 36 lie outside 9 to 31.
                AssertPixel(Background, bitmap, 20, 3);
                AssertPixel(Background, bitmap, 4, 2);
                AssertPixel(Background, bitmap, 36, 2);
            }

            // The same element is drawn again after the custom colour is set, so the colour is
            // read at draw time.
            manager.CustomProperties[StyleUtils.CustomProperty.ToolSeparatorColor] = Color.Red;
            using (Bitmap bitmap = Draw(separator, new Rectangle(0, 0, 40, 6)))
                AssertPixel(Color.Red, bitmap, 20, 2);
        }

        [Fact]
        public void ARibbonSeparatorDrawsTheManagersThemeColourAndACustomSecondColour()
        {
            UltraToolbarsManager manager = new UltraToolbarsManager { Style = ToolbarStyle.Office2007 };
            // The custom colour is set before the element is created; only the second line takes
            // it, and the first keeps the theme colour.
            manager.CustomProperties[StyleUtils.CustomProperty.RibbonToolSeparatorColor2] = Color.Red;
            RibbonToolSeparatorUIElement separator = new RibbonToolSeparatorUIElement(new ControlUIElementBase(manager));

            using (Bitmap bitmap = Draw(separator, new Rectangle(0, 0, 4, 30)))
            {
                // X = 1 then X = 2, from Y = 4 to 26.
                AssertPixel(manager.MSColors.SeparatorDark, bitmap, 1, 15);
                AssertPixel(Color.Red, bitmap, 2, 15);
                // (1, 2) lies above Y = 4, and (0, 15) lies left of both lines.
                AssertPixel(Background, bitmap, 1, 2);
                AssertPixel(Background, bitmap, 0, 15);
            }
        }
    }
}
