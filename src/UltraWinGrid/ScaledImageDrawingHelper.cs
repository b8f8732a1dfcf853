/*
 * Draws small grid glyphs (sort, filter, pin, summary, row-state, error and expansion indicators)
 * from geometry computed from a target size instead of fixed bitmaps. Two methods build and return
 * a new Bitmap sized by DpiUtilities for a control. The rest paint directly into a supplied
 * Graphics or UIElementDrawParams within a given size or rectangle. Each shape is derived from
 * ratios of the available space, and several force an odd width or height so there is a single
 * center pixel row or column. GetImageRectForElement separately computes a centered square inside
 * an element's drawing rectangle. No mutable state is shared: only readonly default sizes and the
 * sigma character.
 */
using System;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using Infragistics.Win.UltraWinGrid;
using System.Resources;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing.Printing;

namespace Infragistics.Win
{
    /// <summary>
    /// The ScaledImageDrawingHelper class now supports drawing of scalable sized images for certain bitmap resources.
    /// </summary>
    internal static class ScaledImageDrawingHelper
    {
        /// <summary>
        /// The default explorerbar expansion indicator arrow size unscaled
        /// </summary>
        private static readonly Size DEFAULT_UNSCALED_EXPLORERBAR_EXPANSION_INDICATOR_ARROWSIZE = new Size(5, 4);

        /// <summary>
        /// The default explorerbar expansion indicator image size unscaled
        /// </summary>
        private static readonly Size DEFAULT_UNSCALED_EXPLORERBAR_EXPANSION_INDICATOR_IMAGESIZE = new Size(7, 10);

        /// <summary>
        /// The sigma character
        /// </summary>
        private const char sigma = 'Σ';

        #region DrawExplorerBarExpansionIndicator
        /// <summary>
        /// Creates an indicator image for explorerbar expand/collapse
        /// </summary>
        /// <returns></returns>
        public static Image DrawExplorerBarExpansionIndicator(Control control)
        {
            // Both sizes start from the unscaled defaults, 5x4 for one chevron and 7x10 for the
            // whole image, and are scaled for the control's DPI, so at 100% the method works with
            // exactly those numbers.
            Size arrowSize = DpiUtilities.ConvertToScaledDpi(control, ScaledImageDrawingHelper.DEFAULT_UNSCALED_EXPLORERBAR_EXPANSION_INDICATOR_ARROWSIZE);
            Size imageSize = DpiUtilities.ConvertToScaledDpi(control, ScaledImageDrawingHelper.DEFAULT_UNSCALED_EXPLORERBAR_EXPANSION_INDICATOR_IMAGESIZE);

            // The image is cleared to this opaque light gray rather than left transparent, so the
            // returned bitmap carries its own background; the caller owns the new Bitmap and is
            // responsible for disposing it.
            Color backgroundColor = Color.FromArgb(192, 192, 192);
            Color foregroundColor = Color.Black;

            // Make width an odd number, so the arrow is facing downward
            while (arrowSize.Width % 2 == 0)
                arrowSize.Width--;

            // Two identical chevrons are built, and the second is shifted down by one arrow height
            // so the pair stacks into a double chevron. At 5x4 the point list is
            // (0,0),(0,1),(2,3),(4,1),(4,0),(2,2), and the copy is the same shape four pixels
            // lower.
            Point[] origPoints = GetExplorerBarExpansionIndicatorArrowPoints(arrowSize);
            Point[] reflectedPoints = GetExplorerBarExpansionIndicatorArrowPoints(arrowSize);
            Point diff = new Point(0, arrowSize.Height);
            ScaledDrawingUtils.OffsetPoints(reflectedPoints, ref diff);

            // Arrow is centered in image
            int arrowW = arrowSize.Width;
            // The stacked pair is twice the arrow height tall, so centering fits 5x8 inside 7x10:
            // the offset is ((7-5)/2, (10-8)/2) = (1,1). Integer division leaves any odd leftover
            // pixel on the right or bottom.
            int arrowH = arrowSize.Height * 2;
            Point arrowOffset = new Point((imageSize.Width - arrowW) / 2, (imageSize.Height - arrowH) / 2);
            // Both chevrons get the same centering offset, which preserves their vertical
            // stacking.
            ScaledDrawingUtils.OffsetPoints(origPoints, ref arrowOffset);
            ScaledDrawingUtils.OffsetPoints(reflectedPoints, ref arrowOffset);

            Bitmap image = new Bitmap(imageSize.Width, imageSize.Height);
            using (Graphics g = Graphics.FromImage(image))
            using (Pen pen = new Pen(foregroundColor))
            using (Brush brush = new SolidBrush(foregroundColor))
            {
                g.Clear(backgroundColor);
                // Each chevron is outlined and then filled in the same color, so the polygon's
                // edge pixels are painted as well as its interior.
                g.DrawPolygon(pen, origPoints);
                g.FillPolygon(brush, origPoints);
                g.DrawPolygon(pen, reflectedPoints);
                g.FillPolygon(brush, reflectedPoints);
            }

            return image;
        }
        #endregion DrawExplorerBarExpansionIndicator

        #region DrawSortIndicator

        /// <summary>
        /// Draws a triangular sort indicator.
        /// </summary>
        /// <param name="drawParams"></param>
        /// <param name="ascending"></param>
        /// <param name="imageRect"></param>
        /// <param name="color"></param>
        [SuppressMessage("Microsoft.Globalization", "CA1303")]
        public static void DrawSortIndicator(ref UIElementDrawParams drawParams, bool ascending, 
            System.Drawing.Rectangle imageRect, System.Drawing.Color color)
        {
            // Determine the coordinates of a boundary rectangle from the imageRect.
            int boundaryLeft = imageRect.Left;
            // Rectangle.Right and Bottom are exclusive, so one is subtracted to get the last
            // drawable pixel column and row.
            int boundaryRight = imageRect.Right - 1;
            int boundaryTop = imageRect.Top;
            int boundaryBottom = imageRect.Bottom - 1;
            int boundaryWidth = imageRect.Width;

            // Make the width odd if it isn't an odd number of pixels.
            // Because the discrete pixels can be a bit tricky to deal with when rendered
            // at small scales.
            if (boundaryWidth % 2 == 0)
            {
                // Dropping a column and moving the left edge right keeps the right edge fixed
                // while giving an odd width with a single center column. For a 10x10 rect at the
                // origin: width 9, left 1, middle 1 + 9/2 = 5, right 9.
                boundaryWidth--;
                boundaryLeft++;
            }

            int boundaryMiddle = boundaryLeft + boundaryWidth / 2;

            Point[] points;
            // Ascending points the apex up: with the example above the vertices are
            // (5,0),(9,9),(1,9), and descending mirrors them to (1,0),(9,0),(5,9).
            if (ascending)
            {
                points = new Point[]
                    {
                        new Point(boundaryMiddle, boundaryTop),
                        new Point(boundaryRight, boundaryBottom),
                        new Point(boundaryLeft, boundaryBottom)
                    };
            }
            else
            {
                points = new Point[]
                    {
                        new Point(boundaryLeft, boundaryTop),
                        new Point(boundaryRight, boundaryTop),
                        new Point(boundaryMiddle, boundaryBottom)
                    };
            }

            // Only the outline is drawn. The pen comes from drawParams.GetPen rather than being
            // created here, so it is not disposed in this method.
            drawParams.Graphics.DrawPolygon(drawParams.GetPen(DrawCache.PenType.Solid, color), points);
        }
        #endregion DrawSortIndicator

        #region GetExplorerBarExpansionIndicatorArrowPoints

        /// <summary>
        /// Builds a six-point, downward-pointing chevron whose stroke is arrowPointSize thick,
        /// inside a box of arrowSize with its top-left at the origin;
        /// DrawExplorerBarExpansionIndicator calls it twice and offsets the copies itself.
        /// </summary>
        private static Point[] GetExplorerBarExpansionIndicatorArrowPoints(Size arrowSize)
        {
            int minY = 0;
            int minX = 0;
            int maxX = arrowSize.Width;
            int maxY = arrowSize.Height;
            int arrowMinY = maxY - 1;
            int arrowMinX = arrowSize.Width - 1;
            int middleX = arrowSize.Width / 2;
            int middleY = arrowSize.Height / 2;
            middleY = Math.Max(middleY, 2);

            // Determine arrow point size based on arrow size scale precent
            float thicknessScale = 1.0f / ScaledImageDrawingHelper.DEFAULT_UNSCALED_EXPLORERBAR_EXPANSION_INDICATOR_ARROWSIZE.Height;
            // Thickness follows the scaled height relative to the unscaled height of 4: a height
            // of 4 gives round(4 * 0.25) = 1 pixel and 8 gives 2, while the Max keeps at least one
            // pixel when the scaled height is tiny.
            int arrowPointSize = (int)Math.Round(arrowSize.Height * thicknessScale);
            arrowPointSize = Math.Max(arrowPointSize, 1);

            Point topPoint = new Point(minX, minY);
            // The upper edge's apex is arrowPointSize rows above the last row at the horizontal
            // center; the lower edge is the same three points shifted down by arrowPointSize, so
            // its apex lands on the last row and the V has a uniform vertical thickness.
            Point middlePoint = new Point(middleX, arrowMinY - arrowPointSize);
            Point topOfPointPoint = new Point(arrowMinX, minY);

            Point bottomPoint = new Point(topPoint.X, topPoint.Y);
            Point bottomMiddlePoint = new Point(middlePoint.X, middlePoint.Y);
            Point bottomOfPointPoint = new Point(topOfPointPoint.X, topOfPointPoint.Y);

            Point offsetPoint = new Point(0, arrowPointSize);
            bottomPoint.Offset(offsetPoint);
            bottomMiddlePoint.Offset(offsetPoint);
            bottomOfPointPoint.Offset(offsetPoint);

            // The vertex order walks down the left end, along the lower edge to the right end,
            // then back along the upper edge, so the polygon closes without crossing itself.
            return new Point[] { topPoint, bottomPoint, bottomMiddlePoint, bottomOfPointPoint, topOfPointPoint, middlePoint };
            
        }
        #endregion GetExplorerBarExpansionIndicatorArrowPoints

        #region DrawAddnewRowIndicator

        /// <summary>
        /// Draws an add-new row indicator for merged cells.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="imageSize"></param>
        public static void DrawAddnewRowIndicator(Graphics g, Size imageSize)
        {
            // Use 75% of the height and width.
            float scale = 0.75f;
            // Worked example for 16x16: plusWidth and plusHeight are round(12) = 12, made odd
            // below to 11, so each radius is 5.
            int width = imageSize.Width;
            int height = imageSize.Height;
            int plusWidth = (int)Math.Round(width * scale);
            int plusHeight = (int)Math.Round(height * scale);
            // An odd extent gives the plus a single center row and column, so each of the
            // horizontal and vertical strokes sits on exactly one pixel line.
            if (plusWidth % 2 == 0)
                plusWidth--;
            if (plusHeight % 2 == 0)
                plusHeight--;
            int plusRadX = (int)(plusWidth / 2f);
            int plusRadY = (int)(plusHeight / 2f);
            int extraWidth = width - plusWidth;
            int extraHeight = height - plusHeight;

            // Center the plus X and Y
            int plusLeft = extraWidth / 2 + extraWidth % 2;
            // Adding the remainder puts an odd leftover pixel before the shape rather than after
            // it: with 5 spare pixels the plus starts at 2 + 1 = 3, giving center (8,8) and far
            // edges at 13 for the 16x16 example.
            int plusTop = extraHeight / 2 + extraHeight % 2;

            Point plusCenter = new Point(plusLeft + plusRadX, plusTop + plusRadY);
            int plusRight = plusLeft + plusWidth - 1;
            int plusBottom = plusTop + plusHeight - 1;

            // Pens.Red is a shared system pen, so it is used without a using block and must not be
            // disposed.
            Pen pen = Pens.Red;

            // Draw Horizontal plus line.
            Point p1 = new Point(plusLeft, plusCenter.Y);
            Point p2 = new Point(plusRight, plusCenter.Y);
            g.DrawLine(pen, p1, p2);

            // Draw vertical plus line.
            p1 = new Point(plusCenter.X, plusTop);
            p2 = new Point(plusCenter.X, plusBottom);
            g.DrawLine(pen, p1, p2);

            // Draw the X of the plus.
            RectangleF ellipse = new RectangleF(plusLeft, plusTop, plusWidth - 1, plusHeight - 1);

            // The diagonals join the points that ScaledDrawingUtils.GetPointOnEllipse returns at
            // 225 and 45 degrees, then at 135 and 315 degrees, on the ellipse spanning the plus
            // bounds (3,3,10,10 in the example). Point.Round snaps each point to a pixel, so the
            // four lines form an eight-armed asterisk.
            double angle1 = ScaledDrawingUtils.RadiansFromDegrees(225);
            double angle2 = ScaledDrawingUtils.RadiansFromDegrees(45);
            PointF pointOnEllipse1 = ScaledDrawingUtils.GetPointOnEllipse(ellipse, angle1);
            PointF pointOnEllipse2 = ScaledDrawingUtils.GetPointOnEllipse(ellipse, angle2);
            p1 = Point.Round(pointOnEllipse1);
            p2 = Point.Round(pointOnEllipse2);
            g.DrawLine(pen, p1, p2);

            angle1 = ScaledDrawingUtils.RadiansFromDegrees(135);
            angle2 = ScaledDrawingUtils.RadiansFromDegrees(315);
            pointOnEllipse1 = ScaledDrawingUtils.GetPointOnEllipse(ellipse, angle1);
            pointOnEllipse2 = ScaledDrawingUtils.GetPointOnEllipse(ellipse, angle2);
            p1 = Point.Round(pointOnEllipse1);
            p2 = Point.Round(pointOnEllipse2);
            g.DrawLine(pen, p1, p2);
        }
        #endregion DrawAddnewRowIndicator

        #region DrawActiveRowIndicator

        /// <summary>
        /// Draws an active row indicator.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="imageSize"></param>
        public static void DrawActiveRowIndicator(Graphics g, Size imageSize, bool isAddOn = false)
        {
            // The triangle is a fraction of the image: 5/12 wide and 3/4 high normally, or 1/4
            // wide and 5/12 high when isAddOn, in which case it is pinned to the top-left corner
            // instead of centered.
            int width = imageSize.Width;
            int height = imageSize.Height;

            float scaleWidth;
            float scaleHeight;
            if (isAddOn)
            {
                scaleWidth = 0.25f;
                scaleHeight = 0.41666666f;
            }
            else
            {
                scaleWidth = 0.41666666666666f;
                scaleHeight = 0.75f;
            }

            int triWidth = (int)Math.Round(width * scaleWidth);
            int triHeight = (int)Math.Round(height * scaleHeight);
            // Only the height is forced odd, so triMiddle is an exact center row and the tip lands
            // on it. For 16x16 the width is round(6.67) = 7, and the height is 12, made 11.
            if (triHeight % 2 == 0)
                triHeight--;

            int extraWidth = width - triWidth;
            int extraHeight = height - triHeight;
            int triLeft;
            int triTop;
            if (isAddOn)
            {
                triLeft = 0;
                triTop = 0;
            }
            else
            {
                // Center the triangle X and Y
                triLeft = extraWidth / 2 + extraWidth % 2;
                // With 9 and 5 spare pixels, the left is 4 + 1 = 5 and the top 2 + 1 = 3, giving
                // vertices (5,3),(11,8),(5,13), a right-pointing triangle; the isAddOn case at
                // 16x16 gives (0,0),(3,3),(0,6).
                triTop = extraHeight / 2 + extraHeight % 2;
            }
            int triRight = triLeft + triWidth - 1;
            int triMiddle = triTop + (triHeight / 2);
            int triBottom = triTop + triHeight - 1;

            Point[] points = new Point[]
                {
                    new Point(triLeft, triTop),
                    new Point(triRight, triMiddle),
                    new Point(triLeft, triBottom)
                };

            Brush brush = Brushes.Red;
            Pen pen = Pens.Red;
            // The triangle is outlined and then filled with the shared red pen and brush, which
            // are not disposed here.
            g.DrawPolygon(pen, points);
            g.FillPolygon(brush, points);
        }
        #endregion DrawActiveRowIndicator

        #region DrawDataChangedIndicator

        /// <summary>
        /// Draws a data changed indicator.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="imageSize"></param>
        internal static void DrawDataChangedIndicator(Graphics g, Size imageSize)
        {
            // The glyph is a five-point arrow outline, a tick line across it and two small
            // rectangles beside its bottom vertex. Every coordinate is a ratio of imageSize,
            // traced below for 16x16, where maxX and maxY are 15.
            int width = imageSize.Width;
            int height = imageSize.Height;
            int maxX = width - 1; // Allows for drawing on min and max coordinates.
            int maxY = height - 1; // Allows for drawing on min and max coordinates.

            // Arrow Head
            float citationScaleWidth = 1f / 12;  // NVIEWS
            // At 16 pixels the citation size is round(16/12) = 1 in each direction; the Max keeps
            // it at least 1 for very small images.
            int citationWidth = (int)Math.Round(citationScaleWidth * width);
            citationWidth = Math.Max(citationWidth, 1);

            float citationScaleHeight = 1f / 12; // NVIEWS
            int citationHeight = (int)Math.Round(citationScaleHeight * height);
            citationHeight = Math.Max(citationHeight, 1);

            Point citationPoint1 = new Point(0, citationHeight);

            // Body
            float arrowScaleWidth = 7f / 8;  // NVIEWS
            int arrowWidth = (int)Math.Round(arrowScaleWidth * width);
            arrowWidth = Math.Min((width - 3), arrowWidth); // Don't scale too large if the width is less then widthy by scale
            // For 16x16 the body width is min(13, round(14)) = 13, so the upper-right corner of
            // the body is (13,1).
            Point arrowBodyPoint1 = new Point(arrowWidth, citationHeight);

            float arrowTipScaleX = 1f / 2;  // NVIEWS
            float arrowTipScaleY = 1f / 4;  // NVIEWS
            int arrowTipX = (int)Math.Round(arrowTipScaleX * width);
            int arrowTipY = maxY - (int)Math.Round(arrowTipScaleY * width);
            // The tip is at (round(8), 15 - round(4)) = (8,11) for 16x16.
            Point arrowTipPoint = new Point(arrowTipX, arrowTipY);

            int arrowLowerRightX = maxX;
            int arrowLowerRightY = arrowBodyPoint1.Y + citationHeight;
            // The lower-right corner sits one citation height below the body corner on the right
            // edge: (15,2).
            Point arrowLowerRightPoint = new Point(arrowLowerRightX, arrowLowerRightY);
            
            int arrowIntersectionX = (arrowLowerRightX - arrowBodyPoint1.X);
            // The lower-left corner is the tip shifted right by the gap between the two right-hand
            // corners and down by one citation height: (8 + 2, 11 + 1) = (10,12).
            int arrowLowerLeftX = arrowTipPoint.X + (arrowIntersectionX);
            int arrowLowerLeftY = arrowTipPoint.Y + citationHeight;
            Point arrowLowerLeftPoint = new Point(arrowLowerLeftX, arrowLowerLeftY);

            // The sums are integers, so each halving truncates before conversion to PointF: the
            // upper midpoint is ((13+15)/2, (1+2)/2) = (14,1) and the lower one is (9,11).
            PointF averageArrowStart = new PointF((arrowBodyPoint1.X + arrowLowerRightPoint.X) / 2, (arrowBodyPoint1.Y + arrowLowerRightPoint.Y) / 2);
            PointF averageArrowEnd = new PointF((arrowTipPoint.X + arrowLowerLeftPoint.X) / 2, (arrowTipPoint.Y + arrowLowerLeftPoint.Y) / 2);
            int arrowLowerY = maxY;
            // The fifth vertex takes maxY as its Y and takes its X from
            // ScaledDrawingUtils.CalculateLineXFromY, given the two midpoints, so it sits on the
            // bottom row.
            int arrowLowerX = (int)Math.Round(ScaledDrawingUtils.CalculateLineXFromY(averageArrowStart, averageArrowEnd, arrowLowerY));
            Point arrowLowerPoint = new Point(arrowLowerX, arrowLowerY);

            // These points are only passed to DrawPolygon, so the arrow stays an outline, and the
            // last point closes back to the tip.
            Point[] points = new Point[] 
                {
                    arrowTipPoint, arrowBodyPoint1, arrowLowerRightPoint, arrowLowerLeftPoint, arrowLowerPoint 
                };

            float percentScaleOfLine = .1f; // NVIEWS
            // Both ends of the tick come from ScaledDrawingUtils.CalculatePointOnLine with a 0.1
            // fraction, one on the body-to-tip edge and one on the lower-right to lower-left edge,
            // and Point.Ceiling rounds each up to whole pixels.
            Point tickMarkPoint1 = Point.Ceiling(ScaledDrawingUtils.CalculatePointOnLine(arrowBodyPoint1, arrowTipPoint, percentScaleOfLine));
            Point tickMarkPoint2 = Point.Ceiling(ScaledDrawingUtils.CalculatePointOnLine(arrowLowerRightPoint, arrowLowerLeftPoint, percentScaleOfLine));

            Pen pen = Pens.Red;
            g.DrawPolygon(pen, points);
            g.DrawLine(pen, tickMarkPoint1, tickMarkPoint2);

            // Draw the citation.
            int citationDiff = citationWidth + 2;
            // The loop runs for i = 1 and 2, placing two rectangles citationWidth + 2 apart to the
            // left of the bottom vertex, starting on the bottom row; with a citation width of 1
            // their X values are 3 and 6 pixels left of that vertex.
            for (int i = 1; i < 3; ++i)
            {
                int citationRectX = arrowLowerPoint.X - (i * citationDiff);
                Rectangle citationRect = new Rectangle(citationRectX, maxY, citationWidth, maxY);
                g.DrawRectangle(pen, citationRect);
            }
        }
        #endregion DrawDataChangedIndicator

        #region DrawDataErrorImage
        /// <summary>
        /// Draw an unscaled red circle with a white X to indicate an error.
        /// </summary>
        public static Image DrawDataErrorImage(Control control)
        {
            Size defaultImageSize = new Size(12, 12);
            // The 12x12 default is scaled for the control's DPI, and the ratios below are taken
            // against that default so the mark scales with the image; the caller owns the returned
            // Bitmap.
            Size imageSize = DpiUtilities.ConvertToScaledDpi(control, defaultImageSize);
            Rectangle imageRect = new Rectangle(Point.Empty, imageSize);

            // One pixel is taken off the width and height because DrawEllipse paints its outline
            // up to the rectangle's Right and Bottom, which would otherwise fall outside the
            // bitmap.
            Rectangle ellipseRect = imageRect;
            ellipseRect.Width--;
            ellipseRect.Height--;

            float widthRatio = 2.0f / defaultImageSize.Width;
            // At 12x12 the white mark is round(12 * 2/12) = 2 wide and round(12 * 8/12) = 8 high,
            // then centered in the image.
            int lineWidth = (int)Math.Round(imageSize.Width * widthRatio);
            float heightRatio = 8.0f / defaultImageSize.Height;
            int lineHeight = (int)Math.Round(imageSize.Height * heightRatio);
            Rectangle lineRect = new Rectangle(0, 0, lineWidth, lineHeight);

            DrawUtility.AdjustHAlign(Infragistics.Win.HAlign.Center, ref lineRect, imageRect);
            DrawUtility.AdjustVAlign(Infragistics.Win.VAlign.Middle, ref lineRect, imageRect);

            Rectangle topRect = lineRect;
            // The mark is split into a bar from the top half of lineRect (2x4 at the default size)
            // and a block half that height (2x2) aligned to lineRect's bottom, leaving a 2-pixel
            // gap between them.
            topRect.Height /= 2;

            Rectangle bottomRect = topRect;
            bottomRect.Height /= 2;
            DrawUtility.AdjustVAlign(Infragistics.Win.VAlign.Bottom, ref bottomRect, lineRect);

            // An explicit 32bpp ARGB format keeps the pixels outside the circle transparent.
            Bitmap image = new Bitmap(imageSize.Width, imageSize.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(image))
            {
                // The circle is filled and outlined in the same red, then both white parts are
                // painted over it.
                g.FillEllipse(Brushes.Red, ellipseRect);
                g.DrawEllipse(Pens.Red, ellipseRect);
                g.FillRectangle(Brushes.White, topRect);
                g.FillRectangle(Brushes.White, bottomRect);
            }

            return image;
        }

        #endregion DrawDataErrorImage

        #region DrawFilterIcon

        /// <summary>
        /// Draw an unscaled funnel with or without fill depending on the condition of the filter.
        /// </summary>
        public static void DrawFilterIcon(ref UIElementDrawParams drawParams, bool filled,
            System.Drawing.Rectangle imageRect, System.Drawing.Color color)
        {
            // These ratios were derived from the original funnel image that was available for the filter
            // icon.
            float rightEdgeToNarrowWidthRatio = 0.25f; // UNSCALEABLE IMAGE UI ICON
            // For a 12x12 rect at the origin: neck height ceil(6) = 6, neck start Y 11 - (12 - 6)
            // = 5, margin round(3) = 3, so the neck is inset (12 - 3)/2 = 4 on each side.
            // Math.Round rounds halves to even, so a width of 10 gives a margin of round(2.5) = 2.
            float narrowHeightToTotalHeightRatio = 0.5f; // UNSCALEABLE IMAGE UI ICON

            int boundaryLeft = imageRect.Left;
            int boundaryRight = imageRect.Right - 1;
            int boundaryTop = imageRect.Top;
            int boundaryBottom = imageRect.Bottom - 1;
            int boundaryWidth = imageRect.Width;
            int boundaryHeight = imageRect.Height;

            // The height of the funnel neck
            int narrowHeight = (int)Math.Ceiling(boundaryHeight * narrowHeightToTotalHeightRatio);
            int narrowStartY = boundaryBottom - (boundaryHeight - narrowHeight);
            int narrowRightMargin = (int)Math.Round(boundaryWidth * rightEdgeToNarrowWidthRatio, 0);
            int narrowBoundaryWidth = boundaryWidth - narrowRightMargin;
            int narrowBoundaryMargin = narrowBoundaryWidth / 2;

            // The vertices trace the funnel clockwise; in the example they are
            // (0,0),(11,0),(7,5),(7,11),(4,11),(4,5), a wide top narrowing to a neck four pixels
            // wide.
            Point[] filterPoints = new Point[]
                {
                    new Point(boundaryLeft, boundaryTop),
                    new Point(boundaryRight, boundaryTop),
                    new Point(boundaryRight - narrowBoundaryMargin, narrowStartY),
                    new Point(boundaryRight - narrowBoundaryMargin, boundaryBottom),
                    new Point(boundaryLeft + narrowBoundaryMargin, boundaryBottom),
                    new Point(boundaryLeft + narrowBoundaryMargin, narrowStartY)
                };

            // Draw the outline of the funnel and optionally fill it.
            Graphics g = drawParams.Graphics;
            g.DrawPolygon(drawParams.GetPen(DrawCache.PenType.Solid, color), filterPoints);
            // The fill is a fixed blue regardless of the color argument and is painted after the
            // outline; the brush is created and disposed here, while the pen belongs to
            // drawParams.
            if (filled)
            {
                Color fillColor = Color.FromArgb(0, 0, 240);
                using (Brush fillBrush = new SolidBrush(fillColor))
                {
                    g.FillPolygon(fillBrush, filterPoints);
                }
            }
        }
        #endregion DrawFilterIcon

        /// <summary>
        /// Draw an unscaled fixed icon, or unfixed draw a rotated 90 degess icon.
        /// </summary>
        public static void DrawFixedHeaderIndicator(ref UIElementDrawParams drawParams, bool isFixed,
            System.Drawing.Rectangle imageRect, System.Drawing.Color color)
        {
            // These ratios were derived from the original fixed image.
            float pinHeightToTotalHeightRatio = 0.5f; // UNSCALEABLE IMAGE UI ICON
            // The steps below are traced for a 9x9 rect at the origin.
            float pinAnglePercentageOffset = 0.5f; //UNSCALEABLE IMAGE UI ICON

            int boundaryLeft = imageRect.Left;
            int boundaryRight = imageRect.Right - 1;
            int boundaryTop = imageRect.Top;
            int boundaryBottom = imageRect.Bottom - 1;
            int boundaryWidth = imageRect.Width;
            int boundaryHeight = imageRect.Height;

            // The thickness needs to be relative to the image, it can be wider without issues, but smaller when scaled down.
            // 1/9 is the original image unscaled.
            float tWidthUnscaled = 0.11111111f;
            float tWidth = tWidthUnscaled* boundaryWidth; 
            int lineThickness = (int)Math.Round(tWidth, 0);
            // The thickness is one ninth of the width, with a minimum of one pixel: a width of 9
            // gives 1 and 18 gives 2.
            lineThickness = Math.Max(lineThickness, 1);

            int dWidth = boundaryWidth - 2;
            int lineIntersectionWidth = (int)Math.Ceiling(boundaryWidth * pinAnglePercentageOffset);
            // The crossbar runs from lineIntersectionLeft to lineIntersectionLeft +
            // lineIntersectionWidth, so capping the width at boundaryWidth - 2 keeps that end
            // inside the rectangle. For 9 pixels the width is ceil(4.5) = 5, already odd.
            if (lineIntersectionWidth > dWidth)
                lineIntersectionWidth = dWidth;
            // Set the line width to odd thus, there is one middle line.
            if (lineIntersectionWidth % 2 == 0)
                lineIntersectionWidth--;

            // The crossbar is centered at left (9 - 5)/2 = 2; the head rectangle is inset by the
            // thickness on each side, so it starts at 3 and is 5 - 2 = 3 wide.
            int lineIntersectionLeft = boundaryLeft + (boundaryWidth - lineIntersectionWidth) / 2;
            int lineIntersectionBoundaryWidth = lineIntersectionWidth - lineThickness * 2;
            int lineIntersectionCenterX = lineIntersectionLeft + lineThickness;

            // The head is ceil(9 * 0.5) = 5 high from the top, so its Bottom, where the crossbar
            // and the needle start, is 5.
            int lineHeight = (int)Math.Ceiling(boundaryHeight * pinHeightToTotalHeightRatio);
            int lineOffsetTop = boundaryHeight - lineHeight;

            // The needle runs down the center column, 2 + 5/2 = 4, from the head's bottom to the
            // last row: (4,5) to (4,8).
            int pinDivot = lineIntersectionLeft + lineIntersectionWidth / 2;
            int pinOffset = lineThickness;

            // Line Intersections.
            Rectangle lineIntersectionRect = new Rectangle(lineIntersectionCenterX, boundaryTop, 
                lineIntersectionBoundaryWidth, lineHeight);

            // Pin Divot.
            Point pinDivotPoint1 = new Point(pinDivot, lineIntersectionRect.Bottom);
            Point pinDivotPoint2 = new Point(pinDivot, boundaryBottom);

            // Angled lines at the bottom of the small pin handle
            Point pinAngle1 = new Point(lineIntersectionLeft, lineIntersectionRect.Bottom);
            Point pinAngle2 = new Point(lineIntersectionLeft + lineIntersectionWidth, lineIntersectionRect.Bottom);

            // Vertical line.
            Rectangle pinVertRect = new Rectangle(lineIntersectionRect.Right - pinOffset, lineIntersectionRect.Top, 
                pinOffset, lineIntersectionRect.Height);

            // Most will rotate the image.
            if (!isFixed)
            {
                // Rotate the rectangle clockwise.
                ScaledDrawingUtils.RotateRect90DegreesRight(imageRect, ref lineIntersectionRect);

                // Rotate points 90 degess right.
                ScaledDrawingUtils.RotatePoint90DegreesRight(imageRect, ref pinDivotPoint1);
                // Every shape is rotated within imageRect by ScaledDrawingUtils, so the unfixed
                // glyph is the same pin turned clockwise; the rectangle and all four points are
                // rotated together so the parts keep their relative positions.
                ScaledDrawingUtils.RotatePoint90DegreesRight(imageRect, ref pinDivotPoint2);
                ScaledDrawingUtils.RotatePoint90DegreesRight(imageRect, ref pinAngle1);
                ScaledDrawingUtils.RotatePoint90DegreesRight(imageRect, ref pinAngle2);

                // Rotate the rectangle clockwise.
                ScaledDrawingUtils.RotateRect90DegreesRight(imageRect, ref pinVertRect);
            }

            // Colors
            Pen pen = drawParams.GetPen(DrawCache.PenType.Solid, color);
            // The pen is borrowed from drawParams and not disposed; the brush for the strip is
            // created and disposed below.
            Graphics g = drawParams.Graphics;

            // Drawings
            g.DrawRectangle(pen, lineIntersectionRect.X, lineIntersectionRect.Y, 
                lineIntersectionRect.Width, lineIntersectionRect.Height); // Lines Intersection

            g.DrawLine(pen, pinDivotPoint1, pinDivotPoint2); // Pin Divot

            g.DrawLine(pen, pinAngle1, pinAngle2); // Angled lines at the bottom of the small pin handle

            using (Brush brush = new SolidBrush(color))
            {
                g.FillRectangle(brush, pinVertRect.X, pinVertRect.Y, pinVertRect.Width, pinVertRect.Height); // Vertical line
            }
        }

        /// <summary>
        /// Draw an unscaled sigma and a border around it.
        /// </summary>
        public static void DrawRowSummaryIcon(ref UIElementDrawParams drawParams, 
            System.Drawing.Rectangle imageRect, System.Drawing.Color color)
        {
            int boundaryWidth = imageRect.Width;
            // One pixel is taken off the height before picking the smaller side, and
            // ScaledDrawingUtils.GetFontSizeInPointsToFitHeightInPixels turns that pixel size into
            // a point size for the font.
            int boundaryHeight = imageRect.Height - 1;
            int minDimension = Math.Min(boundaryWidth, boundaryHeight);
            // In points.
            float sigmaFontSize = ScaledDrawingUtils.GetFontSizeInPointsToFitHeightInPixels(minDimension);

            Graphics g = drawParams.Graphics;
            // The font and the cloned StringFormat are both disposed by the using blocks; the
            // clone is the instance whose alignment is changed.
            using (Font font = new Font("Arial", sigmaFontSize))
            using (StringFormat sf = (StringFormat)System.Drawing.StringFormat.GenericTypographic.Clone())
            {
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                GdiDrawStringFlags flags = GdiDrawStringFlags.EndEllipsis | GdiDrawStringFlags.SingleLine;
                // With both alignments centered, the sigma is drawn in the middle of imageRect on
                // a single line, with an end ellipsis if it does not fit.
                DrawUtility.DrawString(g, sigma.ToString(), font, color, imageRect, sf, flags);
            }
        }

        #region DrawSwapDropDown
        /// <summary>
        /// Draw an unscaled swap column dropdown.
        /// </summary>
        public static void DrawSwapDropdown(ref UIElementDrawParams drawParams, System.Drawing.Rectangle imageRect,
            System.Drawing.Color color)
        {
            int boundaryLeft = imageRect.Left;
            int boundaryRight = imageRect.Right - 1;
            int boundaryTop = imageRect.Top;
            int boundaryBottom = imageRect.Bottom - 1;
            int boundaryWidth = imageRect.Width;
            int boundaryHeight = imageRect.Height;

            // This is the same odd-width adjustment as in the sort indicator, giving a single
            // middle column. For 10x10 at the origin: left 1, middle 5, right 9.
            if (boundaryWidth % 2 == 0)
            {
                boundaryWidth--;
                boundaryLeft++;
            }

            int boundaryMiddle = boundaryLeft + boundaryWidth / 2;
            // The triangle takes half the height and is vertically centered: minHeight is 5, and
            // the 5 spare rows put 5/2 = 2 above it, so the base is at Y 2 and the apex at 7.
            int minHeight = boundaryHeight / 2;
            int indentY = boundaryHeight - minHeight;
            int topY = boundaryTop + indentY / 2;
            int middleTopY = topY + minHeight;

            // The apex points down; the triangle is only filled, not outlined, with a brush
            // created and disposed here.
            Point[] points = new Point[]
                {
                    new Point(boundaryLeft, topY),
                    new Point(boundaryRight, topY),
                    new Point(boundaryMiddle, middleTopY)
                };

            using (Brush brush = new SolidBrush(color))
            {
                drawParams.Graphics.FillPolygon(brush, points);
            }
        }
        #endregion DrawSwapDropDown

        #region Helpers

        /// <summary>
        /// Adjusts the centering and size of an image rectangle.
        /// </summary>
        internal static Rectangle GetImageRectForElement(ref UIElementDrawParams drawParams, UltraGridLayout layout, bool useButtonPadding = true)
        {
            Rectangle letterRect = drawParams.ElementDrawingRect;
            
            // The image is a square as large as the element's smaller side, so the glyph is never
            // stretched.
            int minDimension = Math.Min(letterRect.Width, letterRect.Height);

            if (useButtonPadding)
            {
                int border = layout.GetBorderThickness(UIElementBorderStyle.Solid);
                // With button padding, the header padding and a solid border on both sides are
                // subtracted from that side.
                minDimension -= (layout.HEADER_BUTTON_PADDING + border * 2);
            }

            // The square is built at the origin and then centered horizontally and vertically in
            // the element's drawing rect; a 20x16 element without padding yields a 16x16 square
            // placed 2 pixels in from its left edge.
            Rectangle imageRect = new Rectangle(0, 0, minDimension, minDimension);

            DrawUtility.AdjustHAlign(HAlign.Center, ref imageRect, letterRect);
            DrawUtility.AdjustVAlign(VAlign.Middle, ref imageRect, letterRect);

            return imageRect;
        }
        #endregion Helpers
    }
}
