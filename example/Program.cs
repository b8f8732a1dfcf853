/*
 * Exercises a grid band built in memory in three steps that share one band and its three columns.
 * It resizes the City column's cell by a drag delta and asks for its resize range. It draws a
 * group-by row and a strip of glyphs into one bitmap, which is saved as example.png. It then
 * round-trips the band through a BinaryFormatter. Each step prints what it got to the console.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

namespace Example
{
    /// <summary>
    /// Runs the grid on data it makes: resizes a row layout item, draws a group-by row and the glyphs, saves a band
    /// and reads it back. Prints what came back and writes what it drew to example.png.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// A custom delegate is needed because Action and Func cannot take a ref parameter, and the
        /// drawing helpers take the draw params by ref.
        /// </summary>
        private delegate void Glyph(ref UIElementDrawParams drawParams, Rectangle rect, Color color);

        private static void Main()
        {
            UltraGrid grid = new UltraGrid();
            UltraGridBand band = new UltraGridBand("Orders", grid.DisplayLayout);
            // This gives two logical rows: Customer spans both logical columns of the top row, and
            // City and Total sit side by side beneath it.
            UltraGridColumn customer = Program.AddColumn(band, "Customer", 0, 0, 2, new Size(160, 20));
            UltraGridColumn city = Program.AddColumn(band, "City", 0, 1, 1, new Size(80, 20));
            Program.AddColumn(band, "Total", 1, 1, 1, new Size(80, 20));

            // Resize a column's cell by a drag delta, and the range it may be resized to.
            Console.WriteLine("City before: {0}, row layout {1}", city.RowLayoutColumnInfo.PreferredCellSize, band.PreferredRowLayoutSize);
            band.ResizeLayoutItem(city, Size.Empty, new Point(25, 10));
            // Reading PreferredRowLayoutSize first runs VerifyRowLayoutCache, which rebuilds the
            // cell, header and summary layouts from Columns whenever their items differ from the
            // columns in order.
            Console.WriteLine("City after:  {0}, row layout {1}", city.RowLayoutColumnInfo.PreferredCellSize, band.PreferredRowLayoutSize);
            // These must be initialised before they are passed by ref; the range call overwrites
            // them.
            int minWidth = 0, maxWidth = 0, minHeight = 0, maxHeight = 0;
            // The minimum is set before the range is asked for, so the range is taken with it in
            // place.
            city.MinimumSize = new Size(30, 12);
            band.GetLayoutItemResizeRange(city, Size.Empty, ref minWidth, ref maxWidth, ref minHeight, ref maxHeight);
            Console.WriteLine("City range: width {0} to {1}, height {2} to {3} (0: no limit)", minWidth, maxWidth, minHeight, maxHeight);

            // A group-by row over a few rows, with an image from the grid's image list.
            Bitmap picture = new Bitmap(320, 110);
            Bitmap image = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(image))
                g.Clear(Color.SeaGreen);
            grid.ImageList = new ImageList();
            grid.ImageList.Images.Add(image);
            UltraGridGroupByRow row = new UltraGridGroupByRow(band, customer, "Contoso");
            for (int i = 0; i < 3; i++)
                row.Rows.Add(new UltraGridRow(band, null));
            // The appearance names the image by its index in the grid's ImageList, so 0 is the
            // green square added above.
            row.Appearance.Image = 0;
            row.Appearance.BackColor = Color.LightSteelBlue;
            // The new RowScrollRegion keeps a default ScrollbarRect, which is Rectangle.Empty.
            RowColRegionIntersectionUIElement region = new RowColRegionIntersectionUIElement(new ControlUIElementBase(grid), new RowScrollRegion());
            region.Rect = new Rectangle(0, 0, 320, 110);
            GroupByRowUIElement rowElem = new GroupByRowUIElement(region, row);
            rowElem.Rect = new Rectangle(0, 0, 320, 24);
            using (Graphics g = Graphics.FromImage(picture))
            {
                g.Clear(Color.White);
                rowElem.Draw(g);
                // GroupByRowUIElement.PositionChildElements leaves one
                // GroupByRowDescriptionUIElement as its only child, so index 0 is the description;
                // the loop lists that element's children.
                foreach (UIElement child in rowElem.ChildElements[0].ChildElements)
                    Console.WriteLine("{0}: {1}", child.GetType().Name, child.Rect);

                // The glyphs, at two sizes.
                Glyph[] glyphs =
                {
                    (ref UIElementDrawParams p, Rectangle r, Color c) => ScaledImageDrawingHelper.DrawSortIndicator(ref p, true, r, c),
                    (ref UIElementDrawParams p, Rectangle r, Color c) => ScaledImageDrawingHelper.DrawSortIndicator(ref p, false, r, c),
                    (ref UIElementDrawParams p, Rectangle r, Color c) => ScaledImageDrawingHelper.DrawFilterIcon(ref p, true, r, c),
                    (ref UIElementDrawParams p, Rectangle r, Color c) => ScaledImageDrawingHelper.DrawFixedHeaderIndicator(ref p, true, r, c),
                    (ref UIElementDrawParams p, Rectangle r, Color c) => ScaledImageDrawingHelper.DrawFixedHeaderIndicator(ref p, false, r, c),
                    (ref UIElementDrawParams p, Rectangle r, Color c) => ScaledImageDrawingHelper.DrawRowSummaryIcon(ref p, r, c),
                    (ref UIElementDrawParams p, Rectangle r, Color c) => ScaledImageDrawingHelper.DrawSwapDropdown(ref p, r, c),
                    (ref UIElementDrawParams p, Rectangle r, Color c) => ScaledImageDrawingHelper.DrawAddnewRowIndicator(p.Graphics, r.Size),
                    (ref UIElementDrawParams p, Rectangle r, Color c) => ScaledImageDrawingHelper.DrawActiveRowIndicator(p.Graphics, r.Size),
                    (ref UIElementDrawParams p, Rectangle r, Color c) => ScaledImageDrawingHelper.DrawDataChangedIndicator(p.Graphics, r.Size),
                };
                // The first strip starts at y 34, below the 24-pixel row. The second starts at 34
                // + 12 + 10 = 56 and ends at 80, inside the 110-pixel bitmap.
                int top = 34;
                foreach (int size in new[] { 12, 24 })
                {
                    for (int i = 0; i < glyphs.Length; i++)
                    {
                        // The ten glyphs step 30 pixels apart: the last starts at x 4 + 9 * 30 =
                        // 274, and at 24 pixels it ends at 298, inside the width of 320.
                        Rectangle rect = new Rectangle(4 + i * 30, top, size, size);
                        UIElementDrawParams drawParams = new UIElementDrawParams(g, rect);
                        // Each glyph is drawn in a rect at the origin, so the transform moves it
                        // to its slot. ResetTransform then stops the offsets from adding up across
                        // glyphs.
                        g.TranslateTransform(rect.X, rect.Y);
                        glyphs[i](ref drawParams, new Rectangle(Point.Empty, rect.Size), Color.Black);
                        g.ResetTransform();
                        drawParams.Dispose();
                    }
                    top += size + 10;
                }
                // This image sits after the last slot, at x 4 + 10 * 30 = 304.
                g.DrawImage(ScaledImageDrawingHelper.DrawExplorerBarExpansionIndicator(grid), 4 + glyphs.Length * 30, 34);
                g.DrawImage(ScaledImageDrawingHelper.DrawDataErrorImage(grid), 4 + glyphs.Length * 30, 60);
            }
            picture.Save("example.png");
            Console.WriteLine("Drew the group-by row and the glyphs at 12 and 24 pixels to example.png");

            // The band saved and read back.
            band.CardView = true;
            band.CardSettings.LabelWidth = 90;
            band.RowSizing = RowSizing.Free;
            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream stream = new MemoryStream();
            formatter.Serialize(stream, band);
            // The stream must be rewound after writing; otherwise Deserialize would start reading
            // at its end.
            stream.Position = 0;
            UltraGridBand read = (UltraGridBand)formatter.Deserialize(stream);
            // GetObjectData writes the key, card view, label width, row sizing and headers-apart
            // flag, and the reading constructor restores each of them.
            Console.WriteLine("Read back: {0}, card view {1}, label width {2}, row sizing {3}, headers apart {4}",
                read.Key, read.CardView, read.CardSettings.LabelWidth, read.RowSizing, read.HeadersInSeparateLayoutArea);
        }

        private static UltraGridColumn AddColumn(UltraGridBand band, string key, int x, int y, int spanX, Size size)
        {
            UltraGridColumn column = band.Columns.Add(key);
            column.RowLayoutColumnInfo.OriginX = x;
            column.RowLayoutColumnInfo.OriginY = y;
            column.RowLayoutColumnInfo.SpanX = spanX;
            // The chained assignment gives the label and the cell the same preferred size.
            column.RowLayoutColumnInfo.PreferredCellSize = column.RowLayoutColumnInfo.PreferredLabelSize = size;
            return column;
        }
    }
}
