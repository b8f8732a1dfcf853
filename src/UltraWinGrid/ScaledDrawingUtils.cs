using System;
using System.Drawing;

namespace Infragistics.Win
{
    /// <summary>
    /// The geometry the scaled glyphs are drawn with.
    /// </summary>
    internal static class ScaledDrawingUtils
    {
        /// <summary>
        /// Moves each point by the offset.
        /// </summary>
        internal static void OffsetPoints(Point[] points, ref Point offset)
        {
            for (int i = 0; i < points.Length; i++)
                points[i].Offset(offset);
        }

        /// <summary>
        /// The angle in radians.
        /// </summary>
        internal static double RadiansFromDegrees(double degrees)
        {
            return degrees * Math.PI / 180;
        }

        /// <summary>
        /// The point of the ellipse at the angle, counter-clockwise from the right as on a dial.
        /// </summary>
        internal static PointF GetPointOnEllipse(RectangleF ellipse, double radians)
        {
            double centerX = ellipse.X + ellipse.Width / 2.0;
            double centerY = ellipse.Y + ellipse.Height / 2.0;
            return new PointF((float)(centerX + ellipse.Width / 2.0 * Math.Cos(radians)), (float)(centerY - ellipse.Height / 2.0 * Math.Sin(radians)));
        }

        /// <summary>
        /// The X at which the line through the two points reaches the Y.
        /// </summary>
        internal static float CalculateLineXFromY(PointF start, PointF end, float y)
        {
            return start.X + (y - start.Y) * (end.X - start.X) / (end.Y - start.Y);
        }

        /// <summary>
        /// The point at the fraction of the way from start to end.
        /// </summary>
        internal static PointF CalculatePointOnLine(Point start, Point end, float fraction)
        {
            return new PointF(start.X + (end.X - start.X) * fraction, start.Y + (end.Y - start.Y) * fraction);
        }

        /// <summary>
        /// Turns the rect a quarter clockwise within the bounds.
        /// </summary>
        internal static void RotateRect90DegreesRight(Rectangle bounds, ref Rectangle rect)
        {
            rect = new Rectangle(bounds.Left + bounds.Bottom - rect.Bottom, bounds.Top + rect.Left - bounds.Left, rect.Height, rect.Width);
        }

        /// <summary>
        /// Turns the pixel a quarter clockwise within the bounds.
        /// </summary>
        internal static void RotatePoint90DegreesRight(Rectangle bounds, ref Point point)
        {
            point = new Point(bounds.Left + bounds.Bottom - 1 - point.Y, bounds.Top + point.X - bounds.Left);
        }

        /// <summary>
        /// The size in points of a font whose line is the height in pixels at 96 DPI.
        /// </summary>
        internal static float GetFontSizeInPointsToFitHeightInPixels(int heightInPixels)
        {
            using (Font font = new Font(FontFamily.GenericSansSerif, 72f))
                return heightInPixels * 72f / font.GetHeight(96f);
        }
    }
}
