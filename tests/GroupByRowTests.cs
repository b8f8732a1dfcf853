/*
 * Tests how a group-by row lays out and paints the image and text inside its description element.
 * The constructor builds one grid with a band whose Photo column uses an image renderer, and a
 * group-by row holding one child row whose Photo is a 10x8 bitmap. It also builds a 300x100
 * row-column region and the row element under it. Each test sets the row's appearance, then calls
 * LayOut at a width. LayOut sizes the row element, builds its children, then builds the
 * description's children, and the test checks the rectangles or pixels of what comes back.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Xunit;

namespace Infragistics.Win.UltraWinGrid.Tests
{
    public class GroupByRowTests
    {
        public class Item
        {
            public object Photo { get; set; }
        }

        private UltraGrid grid = new UltraGrid();
        private UltraGridGroupByRow row;
        private RowColRegionIntersectionUIElement region;
        private GroupByRowUIElement rowElem;

        public GroupByRowTests()
        {
            // The 40x40 list image is larger than the 20-pixel row height, so the first test can
            // check that it is scaled down.
            this.grid.ImageList = new ImageList();
            this.grid.ImageList.ImageSize = new Size(40, 40);
            this.grid.ImageList.Images.Add("big", new Bitmap(40, 40));
            UltraGridBand band = new UltraGridBand("Band 0", this.grid.DisplayLayout);
            UltraGridColumn photo = band.Columns.Add("Photo");
            photo.Editor = new EmbeddableImageRenderer();
            this.row = new UltraGridGroupByRow(band, photo, "x");
            // This child row's 10x8 Photo bitmap is the cell data that the UseCellDataAsImage test
            // expects as the image size.
            this.row.Rows.Add(new UltraGridRow(band, new Item { Photo = new Bitmap(10, 8) }));
            this.region = new RowColRegionIntersectionUIElement(new ControlUIElementBase(this.grid), new RowScrollRegion());
            // The region is 300 wide, so a 300-wide layout does not run past it;
            // ScrollBarNarrowsAnAreaThatRunsPastTheRegion shrinks it to 200.
            this.region.Rect = new Rectangle(0, 0, 300, 100);
            this.rowElem = new GroupByRowUIElement(this.region, this.row);
        }

        // The description element's children after the row element is laid out in the rect.
        private UIElement[] LayOut(int width)
        {
            this.rowElem.Rect = new Rectangle(0, 0, width, 20);
            this.rowElem.VerifyChildElements();
            // Single also asserts that the row element has exactly one child, the description
            // element.
            UIElement description = Assert.IsType<GroupByRowDescriptionUIElement>(this.rowElem.ChildElements.Single());
            description.VerifyChildElements();
            return description.ChildElements.ToArray();
        }

        [Fact]
        public void ImageListImageIsScaledToTheRowAndTheTextFollowsIt()
        {
            this.row.Appearance.Image = "big";
            UIElement[] children = this.LayOut(300);
            ImageUIElement image = Assert.IsType<ImageUIElement>(children[0]);
            Assert.True(image.Scaled);
            // The 40x40 image is scaled to the 20-pixel height at x 0. The text starts at 22, the
            // image width plus a 2-pixel gap, and takes the remaining 300 - 22 = 278.
            Assert.Equal(new Rectangle(0, 0, 20, 20), image.Rect);
            Assert.Equal(new Rectangle(22, 0, 278, 20), Assert.IsType<DependentTextUIElement>(children[1]).Rect);
            // At height 20 the size comes out as 20x20, and at height 60 it stays 40x40, so the
            // image is never enlarged past the list's image size.
            Assert.Equal(new Size(20, 20), GroupByRowDescriptionUIElement.CalcImageSize(this.row, 20));
            Assert.Equal(new Size(40, 40), GroupByRowDescriptionUIElement.CalcImageSize(this.row, 60));
        }

        [Fact]
        public void ImageAlignmentPlacesTheImageAndRightKeepsTheTextOffIt()
        {
            this.row.Appearance.Image = new Bitmap(16, 16);
            this.row.Appearance.ImageHAlign = HAlign.Right;
            this.row.Appearance.ImageVAlign = VAlign.Bottom;
            UIElement[] children = this.LayOut(300);
            // Right and bottom alignment: x = 300 - 16 = 284 and y = 20 - 16 = 4.
            Assert.Equal(new Rectangle(284, 4, 16, 16), children[0].Rect);
            Assert.True(children[1].Rect.Right <= children[0].Rect.Left);

            this.row.Appearance.ImageHAlign = HAlign.Center;
            this.row.Appearance.ImageVAlign = VAlign.Middle;
            children = this.LayOut(301);
            // Centred in 301 x 20: x = (301 - 16) / 2 = 142 after rounding down, and y = (20 - 16)
            // / 2 = 2.
            Assert.Equal(new Rectangle(142, 2, 16, 16), children[0].Rect);
        }

        [Fact]
        public void ScrollBarNarrowsAnAreaThatRunsPastTheRegion()
        {
            this.row.Appearance.Image = new Bitmap(16, 16);
            this.row.Appearance.ImageHAlign = HAlign.Right;
            this.region.Rect = new Rectangle(0, 0, 200, 100);
            // The region is now narrower than the 300-wide row, but with no scrollbar rect set,
            // the image still sits at 300 - 16.
            Assert.Equal(284, this.LayOut(300)[0].Rect.X);

            this.region.RowScrollRegion.ScrollbarRect = new Rectangle(180, 0, 20, 100);
            int scrollBarWidth = this.grid.DisplayLayout.VerticalScrollBarWidthResolved;
            Assert.True(scrollBarWidth > 0);
            // With a scrollbar rect set, the right-aligned image moves left by the resolved scroll
            // bar width: 301 - width - 16.
            Assert.Equal(301 - scrollBarWidth - 16, this.LayOut(301)[0].Rect.X);
        }

        [Fact]
        public void CellDataImageOrNoImage()
        {
            this.row.Appearance.Image = new UltraGridGroupByRow.UseCellDataAsImage();
            UIElement[] children = this.LayOut(300);
            Assert.IsAssignableFrom<EmbeddableUIElementBase>(children[0]);
            // The image element takes the child row's 10x8 cell bitmap, and the text starts at 10
            // + 2 = 12.
            Assert.Equal(new Rectangle(0, 0, 10, 8), children[0].Rect);
            Assert.Equal(12, children[1].Rect.X);

            // A second layout reuses the text element and disposes the image element it no longer needs.
            this.row.Appearance.Image = null;
            UIElement[] again = this.LayOut(250);
            Assert.Same(children[1], again.Single());
            // With no image, the text element fills the whole 250x20 layout from x 0.
            Assert.Equal(new Rectangle(0, 0, 250, 20), again[0].Rect);
            Assert.True(children[0].Disposed);
        }

        [Fact]
        public void RowPaintsItsBackColorAndTheDescriptionNone()
        {
            this.row.Appearance.BackColor = Color.Red;
            this.row.HotTrackAppearance.BackColor = Color.Blue;
            this.LayOut(300);
            using (Bitmap bitmap = new Bitmap(300, 20))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                this.rowElem.ChildElements[0].Draw(g);
                // Drawing only the description leaves the top-right pixel white, so the
                // description paints no back color.
                Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(290, 1).ToArgb());
                // Some pixel on the middle line is not white, so the description does draw its
                // content.
                Assert.Contains(Enumerable.Range(0, 300), x => bitmap.GetPixel(x, 10).ToArgb() != Color.White.ToArgb());

                this.rowElem.Draw(g);
                // Drawing the row element itself paints the row's red back color under the
                // description.
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(290, 1).ToArgb());

                // This moves the real mouse pointer over the row so that the hot-track appearance
                // applies on the next draw.
                Cursor.Position = this.grid.PointToScreen(new Point(290, 1));
                this.rowElem.Draw(g);
                Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(290, 1).ToArgb());
            }
        }
    }
}
