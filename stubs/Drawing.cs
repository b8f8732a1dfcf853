// A stand-in for the maker's shared library (Infragistics.Win): drawing parameters and drawing utilities.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    #region DrawCache

    /// <summary>
    /// Keeps the pens of one draw and disposes them after it.
    /// </summary>
    public class DrawCache : IDisposable
    {
        /// <summary>
        /// The kinds of pen.
        /// </summary>
        public enum PenType
        {
            /// <summary>A solid pen of one pixel.</summary>
            Solid
        }

        private Dictionary<KeyValuePair<PenType, Color>, Pen> pens = new Dictionary<KeyValuePair<PenType, Color>, Pen>();

        /// <summary>
        /// The pen of the type and colour, made once for the draw.
        /// </summary>
        public Pen GetPen(PenType penType, Color color)
        {
            KeyValuePair<PenType, Color> key = new KeyValuePair<PenType, Color>(penType, color);
            Pen pen;
            if (!this.pens.TryGetValue(key, out pen))
                this.pens[key] = pen = new Pen(color);
            return pen;
        }

        /// <summary>
        /// Disposes the pens.
        /// </summary>
        public void Dispose()
        {
            foreach (Pen pen in this.pens.Values)
                pen.Dispose();
            this.pens.Clear();
        }
    }

    #endregion // DrawCache

    #region UIElementDrawParams

    /// <summary>
    /// What an element draws with.
    /// </summary>
    public struct UIElementDrawParams : IDisposable
    {
        private DrawCache drawCache;

        /// <summary>
        /// Creates the parameters for a draw into the rect.
        /// </summary>
        public UIElementDrawParams(Graphics graphics, Rectangle elementDrawingRect)
            : this()
        {
            this.Graphics = graphics;
            this.ElementDrawingRect = elementDrawingRect;
            this.drawCache = new DrawCache();
        }

        /// <summary>The graphics drawn on.</summary>
        public Graphics Graphics { get; private set; }

        /// <summary>The rect of the element drawn.</summary>
        public Rectangle ElementDrawingRect { get; private set; }

        /// <summary>The element's resolved appearance.</summary>
        public AppearanceData AppearanceData { get; set; }

        /// <summary>
        /// A pen of the type and colour, disposed after the draw.
        /// </summary>
        public Pen GetPen(DrawCache.PenType penType, Color color)
        {
            return this.drawCache.GetPen(penType, color);
        }

        /// <summary>
        /// Disposes what the draw kept.
        /// </summary>
        public void Dispose()
        {
            this.drawCache.Dispose();
        }
    }

    #endregion // UIElementDrawParams

    #region DrawUtility

    /// <summary>
    /// How a string is drawn.
    /// </summary>
    [Flags]
    public enum GdiDrawStringFlags
    {
        /// <summary>Nothing special.</summary>
        None = 0,
        /// <summary>Text that does not fit ends with an ellipsis.</summary>
        EndEllipsis = 1,
        /// <summary>The text stays on one line.</summary>
        SingleLine = 2
    }

    /// <summary>
    /// Drawing utilities.
    /// </summary>
    public static class DrawUtility
    {
        /// <summary>
        /// Places the rect left, centred or right in another.
        /// </summary>
        public static void AdjustHAlign(HAlign align, ref Rectangle rect, Rectangle within)
        {
            if (align == HAlign.Center)
                rect.X = within.X + (within.Width - rect.Width) / 2;
            else if (align == HAlign.Right)
                rect.X = within.Right - rect.Width;
            else
                rect.X = within.X;
        }

        /// <summary>
        /// Places the rect at the top, middle or bottom of another.
        /// </summary>
        public static void AdjustVAlign(VAlign align, ref Rectangle rect, Rectangle within)
        {
            if (align == VAlign.Middle)
                rect.Y = within.Y + (within.Height - rect.Height) / 2;
            else if (align == VAlign.Bottom)
                rect.Y = within.Bottom - rect.Height;
            else
                rect.Y = within.Y;
        }

        /// <summary>
        /// Draws the string in the rect, with the flags applied to the format.
        /// </summary>
        public static void DrawString(Graphics graphics, string text, Font font, Color color, Rectangle rect, StringFormat format, GdiDrawStringFlags flags)
        {
            using (StringFormat applied = (StringFormat)format.Clone())
            using (Brush brush = new SolidBrush(color))
            {
                if ((flags & GdiDrawStringFlags.EndEllipsis) != 0)
                    applied.Trimming = StringTrimming.EllipsisCharacter;
                if ((flags & GdiDrawStringFlags.SingleLine) != 0)
                    applied.FormatFlags |= StringFormatFlags.NoWrap;
                graphics.DrawString(text, font, brush, rect, applied);
            }
        }
    }

    #endregion // DrawUtility

    #region DpiUtilities, ScaledSystemInformation

    /// <summary>
    /// Sizes at a control's DPI.
    /// </summary>
    public static class DpiUtilities
    {
        /// <summary>
        /// The size at the control's DPI (96 is 1:1).
        /// </summary>
        public static Size ConvertToScaledDpi(Control control, Size size)
        {
            float dpi;
            using (Graphics graphics = control.CreateGraphics())
                dpi = graphics.DpiX;
            return new Size((int)Math.Round(size.Width * dpi / 96f), (int)Math.Round(size.Height * dpi / 96f));
        }
    }

    /// <summary>
    /// System metrics at a control's DPI.
    /// </summary>
    public static class ScaledSystemInformation
    {
        /// <summary>
        /// The system's vertical scroll bar width at the control's DPI.
        /// </summary>
        public static int GetVerticalScrollBarWidth(Control control)
        {
            return DpiUtilities.ConvertToScaledDpi(control, new Size(SystemInformation.VerticalScrollBarWidth, 0)).Width;
        }
    }

    #endregion // DpiUtilities, ScaledSystemInformation
}
