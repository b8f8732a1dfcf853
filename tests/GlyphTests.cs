/*
 * Tests of the grid's scaled glyph drawing that look only at pixels. Each glyph is drawn 4 pixels
 * inside a transparent bitmap, and drawn pixels are counted. The counts check that something
 * landed in the rect and that nothing spilled more than one pixel past it. Other tests compare
 * single rows, columns or pixels to check direction, fill and state. They also check the size and
 * colours of generated images and the rect that GetImageRectForElement returns. A pixel counts as
 * drawn when its alpha is non-zero, so the tests rely on a new Bitmap starting fully transparent.
 */
using System;
using System.Drawing;
using System.Linq;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Xunit;

namespace Infragistics.Win.UltraWinGrid.Tests
{
    public class GlyphTests
    {
        /// <summary>
        /// A delegate type is needed because the helpers take the draw params by ref, which Action
        /// cannot express.
        /// </summary>
        private delegate void Glyph(ref UIElementDrawParams drawParams, Rectangle rect);

        // Draws the glyph into a rect of the size, 4 pixels inside a transparent bitmap.
        private static Bitmap Draw(Size size, Glyph glyph)
        {
            // The 8 extra pixels leave a 4-pixel margin on each side, so strokes that overshoot
            // the rect still land in the bitmap and get counted.
            Bitmap bitmap = new Bitmap(size.Width + 8, size.Height + 8);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                Rectangle rect = new Rectangle(new Point(4, 4), size);
                // The params are disposed inside the using block, before the Graphics they wrap is
                // disposed.
                UIElementDrawParams drawParams = new UIElementDrawParams(g, rect);
                glyph(ref drawParams, rect);
                drawParams.Dispose();
            }
            return bitmap;
        }

        private static Bitmap Draw(Size size, Action<Graphics, Size> glyph)
        {
            // Adapts helpers that take a Graphics and a Size. Translating to the rect's corner
            // lets them draw from (0,0) while the pixels still land at (4,4).
            return Draw(size, (ref UIElementDrawParams p, Rectangle r) =>
            {
                p.Graphics.TranslateTransform(r.X, r.Y);
                glyph(p.Graphics, r.Size);
            });
        }

        private static bool Drawn(Bitmap bitmap, int x, int y)
        {
            return bitmap.GetPixel(x, y).A != 0;
        }

        private static int Count(Bitmap bitmap, Rectangle rect)
        {
            // Counts pixels column by column.
            return Enumerable.Range(rect.Left, rect.Width).Sum(x => Enumerable.Range(rect.Top, rect.Height).Count(y => Drawn(bitmap, x, y)));
        }

        private static int Row(Bitmap bitmap, int y)
        {
            // The row spans the whole bitmap width, so pixels drawn outside the rect are counted
            // too.
            return Count(bitmap, new Rectangle(0, y, bitmap.Width, 1));
        }

        private static Glyph Sort(bool ascending)
        {
            return (ref UIElementDrawParams p, Rectangle r) => ScaledImageDrawingHelper.DrawSortIndicator(ref p, ascending, r, Color.Black);
        }

        private static Glyph Filter(bool filled)
        {
            return (ref UIElementDrawParams p, Rectangle r) => ScaledImageDrawingHelper.DrawFilterIcon(ref p, filled, r, Color.Black);
        }

        private static Glyph Pin(bool isFixed)
        {
            return (ref UIElementDrawParams p, Rectangle r) => ScaledImageDrawingHelper.DrawFixedHeaderIndicator(ref p, isFixed, r, Color.Black);
        }

        [Fact]
        public void EachGlyphDrawsInItsRectAtTwoSizes()
        {
            Glyph[] glyphs =
            {
                Sort(true), Sort(false), Filter(false), Filter(true), Pin(true), Pin(false),
                (ref UIElementDrawParams p, Rectangle r) => ScaledImageDrawingHelper.DrawRowSummaryIcon(ref p, r, Color.Black),
                (ref UIElementDrawParams p, Rectangle r) => ScaledImageDrawingHelper.DrawSwapDropdown(ref p, r, Color.Black),
            };
            Action<Graphics, Size>[] indicators =
            {
                (g, s) => ScaledImageDrawingHelper.DrawAddnewRowIndicator(g, s),
                (g, s) => ScaledImageDrawingHelper.DrawActiveRowIndicator(g, s),
                (g, s) => ScaledImageDrawingHelper.DrawActiveRowIndicator(g, s, true),
            };
            foreach (int n in new[] { 12, 24 })
            {
                // edge is the rect grown by one pixel on each side. For n = 12 it runs from (3,3)
                // with size 14x14. If the whole-bitmap count equals the edge count, no pixel lies
                // further out.
                Rectangle rect = new Rectangle(4, 4, n, n), edge = Rectangle.Inflate(rect, 1, 1);
                foreach (Bitmap bitmap in glyphs.Select(glyph => Draw(rect.Size, glyph)).Concat(indicators.Select(glyph => Draw(rect.Size, glyph))))
                {
                    Assert.True(Count(bitmap, rect) > 0);
                    Assert.Equal(Count(bitmap, new Rectangle(Point.Empty, bitmap.Size)), Count(bitmap, edge));
                }
                // The data-changed mark draws its citation marks below its size.
                Assert.True(Count(Draw(rect.Size, (g, s) => ScaledImageDrawingHelper.DrawDataChangedIndicator(g, s)), rect) > 0);
            }

            using (UltraGrid grid = new UltraGrid())
            {
                Bitmap arrows = (Bitmap)ScaledImageDrawingHelper.DrawExplorerBarExpansionIndicator(grid);
                // The expected size is the 7x10 base scaled to the grid's DPI, so the check holds
                // at any display scaling.
                Assert.Equal(DpiUtilities.ConvertToScaledDpi(grid, new Size(7, 10)), arrows.Size);
                Assert.Equal(Color.Black.ToArgb(), arrows.GetPixel(arrows.Width / 2, arrows.Height / 2 - 1).ToArgb());
                Assert.Equal(Color.FromArgb(192, 192, 192).ToArgb(), arrows.GetPixel(0, 0).ToArgb());

                Bitmap error = (Bitmap)ScaledImageDrawingHelper.DrawDataErrorImage(grid);
                Assert.Equal(DpiUtilities.ConvertToScaledDpi(grid, new Size(12, 12)), error.Size);
                Assert.Equal(Color.White.ToArgb(), error.GetPixel(error.Width / 2, error.Height / 3).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), error.GetPixel(2, error.Height / 2).ToArgb());
                // The corner of the error image must be fully transparent.
                Assert.Equal(0, error.GetPixel(0, 0).A);
            }
        }

        [Fact]
        public void SortPointsItsWayAndThePinTurnsWhenNotFixed()
        {
            Bitmap ascending = Draw(new Size(12, 12), Sort(true)), descending = Draw(new Size(12, 12), Sort(false));
            // With a 12-pixel rect at 4, rows 4 and 15 are its top and bottom rows. An ascending
            // sort must be narrow at the top and wide at the bottom, and a descending one the
            // reverse.
            Assert.True(Row(ascending, 4) < 3 && Row(ascending, 15) >= 10);
            Assert.True(Row(descending, 4) >= 10 && Row(descending, 15) < 3);

            Bitmap upright = Draw(new Size(12, 12), Pin(true)), turned = Draw(new Size(12, 12), Pin(false));
            // Column 4 is the rect's left edge. The fixed pin reaches the bottom row but never the
            // left edge, and the unfixed pin the reverse.
            Rectangle left = new Rectangle(4, 4, 1, 12);
            Assert.True(Row(upright, 15) > 0 && Count(upright, left) == 0);
            Assert.True(Row(turned, 15) == 0 && Count(turned, left) > 0);
        }

        [Fact]
        public void PlusCrossesInTheMiddleOfANonSquareSize()
        {
            Bitmap plus = Draw(new Size(24, 12), (g, s) => ScaledImageDrawingHelper.DrawAddnewRowIndicator(g, s));
            // In a 24x12 rect at (4,4), the middle column is 16. The vertical stroke must cover
            // rows 6 through 14, and the horizontal stroke row 10 from x 8 through 24.
            Assert.All(Enumerable.Range(4 + 2, 9), y => Assert.True(Drawn(plus, 4 + 12, y)));
            Assert.All(Enumerable.Range(4 + 4, 17), x => Assert.True(Drawn(plus, x, 4 + 6)));
        }

        [Fact]
        public void FunnelIsFilledOnlyWhenAsked()
        {
            // Pixel (16,6) lies inside the funnel, so it stays empty unless fill is asked for.
            Assert.False(Drawn(Draw(new Size(24, 24), Filter(false)), 16, 6));
            Assert.Equal(Color.FromArgb(0, 0, 240).ToArgb(), Draw(new Size(24, 24), Filter(true)).GetPixel(16, 6).ToArgb());
        }

        [Fact]
        public void ImageRectIsACentredSquareLessThePadding()
        {
            UltraGridLayout layout = new UltraGrid().DisplayLayout;
            UIElementDrawParams drawParams = new UIElementDrawParams(null, new Rectangle(10, 10, 20, 30));
            // The 20x30 rect gives a 20-pixel square centred vertically at y 10 + (30 - 20) / 2 =
            // 15. With padding, 2 pixels come off each side, giving (12,17,16,16). The overload
            // passing false returns the square without padding.
            Assert.Equal(new Rectangle(12, 17, 16, 16), ScaledImageDrawingHelper.GetImageRectForElement(ref drawParams, layout));
            Assert.Equal(new Rectangle(10, 15, 20, 20), ScaledImageDrawingHelper.GetImageRectForElement(ref drawParams, layout, false));
        }
    }
}
