// A stand-in for the maker's shared library (Infragistics.Win.Layout): a grid-bag layout of items by their constraints.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Infragistics.Win.Layout
{
    #region ILayoutItem, ILayoutGroup, IGridBagConstraint, Insets

    /// <summary>
    /// An item laid out by a layout manager.
    /// </summary>
    public interface ILayoutItem
    {
        /// <summary>The least size of the item.</summary>
        Size MinimumSize { get; }

        /// <summary>The size the item would like.</summary>
        Size PreferredSize { get; }
    }

    /// <summary>
    /// An object whose items are laid out as a group.
    /// </summary>
    public interface ILayoutGroup
    {
    }

    /// <summary>
    /// Where an item stands in a grid-bag: the logical columns and rows it spans, and its insets.
    /// </summary>
    public interface IGridBagConstraint
    {
        /// <summary>The first logical column.</summary>
        int OriginX { get; }
        /// <summary>The first logical row.</summary>
        int OriginY { get; }
        /// <summary>The number of logical columns.</summary>
        int SpanX { get; }
        /// <summary>The number of logical rows.</summary>
        int SpanY { get; }
        /// <summary>The space kept around the item.</summary>
        Insets Insets { get; }
    }

    /// <summary>
    /// The space kept around an item.
    /// </summary>
    public struct Insets
    {
        /// <summary>Creates the insets.</summary>
        public Insets(int left, int top, int right, int bottom)
        {
            this.Left = left;
            this.Top = top;
            this.Right = right;
            this.Bottom = bottom;
        }

        /// <summary>The space at the left.</summary>
        public int Left;
        /// <summary>The space at the top.</summary>
        public int Top;
        /// <summary>The space at the right.</summary>
        public int Right;
        /// <summary>The space at the bottom.</summary>
        public int Bottom;
    }

    #endregion // ILayoutItem, ILayoutGroup, IGridBagConstraint, Insets

    #region LayoutItemsCollection, LayoutManagerBase

    /// <summary>
    /// The items of a layout manager, each with its constraint.
    /// </summary>
    public class LayoutItemsCollection : IEnumerable<ILayoutItem>
    {
        private List<ILayoutItem> items = new List<ILayoutItem>();
        private Dictionary<ILayoutItem, IGridBagConstraint> constraints = new Dictionary<ILayoutItem, IGridBagConstraint>();

        /// <summary>Adds the item with its constraint.</summary>
        public void Add(ILayoutItem item, IGridBagConstraint constraint)
        {
            this.items.Add(item);
            this.constraints[item] = constraint;
        }

        /// <summary>Removes every item.</summary>
        public void Clear()
        {
            this.items.Clear();
            this.constraints.Clear();
        }

        /// <summary>True when the collection holds the item.</summary>
        public bool Contains(ILayoutItem item)
        {
            return this.constraints.ContainsKey(item);
        }

        /// <summary>The number of items.</summary>
        public int Count
        {
            get { return this.items.Count; }
        }

        /// <summary>The item at the index.</summary>
        public ILayoutItem this[int index]
        {
            get { return this.items[index]; }
        }

        internal IGridBagConstraint GetConstraint(ILayoutItem item)
        {
            return this.constraints[item];
        }

        /// <summary>Enumerates the items in order.</summary>
        public IEnumerator<ILayoutItem> GetEnumerator()
        {
            return this.items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.items.GetEnumerator();
        }
    }

    /// <summary>
    /// Base of a layout manager.
    /// </summary>
    public abstract class LayoutManagerBase
    {
        private LayoutItemsCollection layoutItems = new LayoutItemsCollection();

        /// <summary>The items laid out.</summary>
        public LayoutItemsCollection LayoutItems
        {
            get { return this.layoutItems; }
        }

        /// <summary>
        /// Drops whatever the manager keeps of its items' sizes.
        /// </summary>
        public virtual void InvalidateLayout()
        {
        }
    }

    #endregion // LayoutItemsCollection, LayoutManagerBase

    #region GridBagLayoutManager

    /// <summary>
    /// Lays items out in the logical columns and rows their constraints span. Items are measured afresh at each
    /// call, so it keeps nothing that InvalidateLayout would have to drop.
    /// </summary>
    public class GridBagLayoutManager : LayoutManagerBase
    {
        /// <summary>The least width of each logical column.</summary>
        public int[] MinColumnWidths
        {
            get { return this.Measure(true, false); }
        }

        /// <summary>The least height of each logical row.</summary>
        public int[] MinRowHeights
        {
            get { return this.Measure(false, false); }
        }

        /// <summary>
        /// The sums of the preferred column widths and row heights.
        /// </summary>
        public Size CalculatePreferredSize(LayoutContainerCalcSize containerSize, object containerContext)
        {
            return new Size(this.Measure(true, true).Sum(), this.Measure(false, true).Sum());
        }

        /// <summary>
        /// The preferred column widths and row heights fitted to the container, then each item's dimensions: its rect
        /// inside its insets within the columns and rows it spans.
        /// </summary>
        public GridBagLayoutItemDimensionsCollection GetLayoutItemDimensions(LayoutContainerCalcSize containerSize, object containerContext)
        {
            int[] widths = GridBagLayoutManager.Fit(this.Measure(true, true), this.Measure(true, false), containerSize.ContainerSize.Width);
            int[] heights = GridBagLayoutManager.Fit(this.Measure(false, true), this.Measure(false, false), containerSize.ContainerSize.Height);
            GridBagLayoutItemDimensionsCollection dims = new GridBagLayoutItemDimensionsCollection();
            foreach (ILayoutItem item in this.LayoutItems)
            {
                IGridBagConstraint c = this.LayoutItems.GetConstraint(item);
                Insets insets = c.Insets;
                Rectangle bounds = new Rectangle(
                    GridBagLayoutManager.Sum(widths, 0, c.OriginX) + insets.Left, GridBagLayoutManager.Sum(heights, 0, c.OriginY) + insets.Top,
                    GridBagLayoutManager.Sum(widths, c.OriginX, c.SpanX) - insets.Left - insets.Right,
                    GridBagLayoutManager.Sum(heights, c.OriginY, c.SpanY) - insets.Top - insets.Bottom);
                dims.Add(item, new GridBagLayoutItemDimensions(c.OriginX, c.OriginY, c.SpanX, c.SpanY, bounds));
            }
            return dims;
        }

        // The widths of the logical columns (or heights of the rows) that the items need: an item needs its size
        // plus its insets, and where the columns it spans are too narrow together, the last of them takes the rest.
        private int[] Measure(bool horizontal, bool preferred)
        {
            List<ILayoutItem> items = this.LayoutItems.OrderBy(item => this.GetSpan(item, horizontal)).ToList();
            int[] sizes = new int[items.Count == 0 ? 0 : items.Max(item => this.GetOrigin(item, horizontal) + this.GetSpan(item, horizontal))];
            foreach (ILayoutItem item in items)
            {
                Insets insets = this.LayoutItems.GetConstraint(item).Insets;
                Size size = item.MinimumSize;
                if (preferred)
                    size = new Size(Math.Max(size.Width, item.PreferredSize.Width), Math.Max(size.Height, item.PreferredSize.Height));
                int origin = this.GetOrigin(item, horizontal);
                int span = this.GetSpan(item, horizontal);
                int need = horizontal ? size.Width + insets.Left + insets.Right : size.Height + insets.Top + insets.Bottom;
                int have = GridBagLayoutManager.Sum(sizes, origin, span);
                if (have < need)
                    sizes[origin + span - 1] += need - have;
            }
            return sizes;
        }

        private int GetOrigin(ILayoutItem item, bool horizontal)
        {
            IGridBagConstraint c = this.LayoutItems.GetConstraint(item);
            return horizontal ? c.OriginX : c.OriginY;
        }

        private int GetSpan(ILayoutItem item, bool horizontal)
        {
            IGridBagConstraint c = this.LayoutItems.GetConstraint(item);
            return horizontal ? c.SpanX : c.SpanY;
        }

        private static int Sum(int[] sizes, int start, int count)
        {
            int sum = 0;
            for (int i = start; i < start + count; i++)
                sum += sizes[i];
            return sum;
        }

        // The preferred sizes grown or shrunk to the total in proportion to them; a size that would fall below its
        // minimum keeps the minimum, and the others share what is left.
        private static int[] Fit(int[] preferred, int[] minimum, int total)
        {
            int[] sizes = (int[])preferred.Clone();
            bool[] atMinimum = new bool[sizes.Length];
            for (bool changed = true; changed; )
            {
                changed = false;
                int free = total, freePreferred = 0, last = -1;
                for (int i = 0; i < sizes.Length; i++)
                {
                    if (atMinimum[i])
                        free -= minimum[i];
                    else
                    {
                        freePreferred += preferred[i];
                        last = i;
                    }
                }
                if (freePreferred == 0)
                    break;
                int given = 0;
                for (int i = 0; i < sizes.Length; i++)
                {
                    if (!atMinimum[i])
                        given += sizes[i] = (int)((long)preferred[i] * free / freePreferred);
                }
                sizes[last] += free - given;
                for (int i = 0; i < sizes.Length; i++)
                {
                    if (!atMinimum[i] && sizes[i] < minimum[i])
                    {
                        sizes[i] = minimum[i];
                        atMinimum[i] = changed = true;
                    }
                }
            }
            return sizes;
        }
    }

    #endregion // GridBagLayoutManager

    #region GridBagLayoutItemDimensions, GridBagLayoutItemDimensionsCollection, LayoutContainerCalcSize

    /// <summary>
    /// Where an item was laid out: its logical columns and rows, and its rect there inside its insets.
    /// </summary>
    public class GridBagLayoutItemDimensions
    {
        internal GridBagLayoutItemDimensions(int originX, int originY, int spanX, int spanY, Rectangle bounds)
        {
            this.OriginX = originX;
            this.OriginY = originY;
            this.SpanX = spanX;
            this.SpanY = spanY;
            this.Bounds = bounds;
        }

        /// <summary>The first logical column.</summary>
        public int OriginX { get; private set; }
        /// <summary>The first logical row.</summary>
        public int OriginY { get; private set; }
        /// <summary>The number of logical columns.</summary>
        public int SpanX { get; private set; }
        /// <summary>The number of logical rows.</summary>
        public int SpanY { get; private set; }
        /// <summary>The item's rect: the columns and rows spanned, less its insets.</summary>
        public Rectangle Bounds { get; private set; }
    }

    /// <summary>
    /// The dimensions of each item of a layout.
    /// </summary>
    public class GridBagLayoutItemDimensionsCollection
    {
        private Dictionary<ILayoutItem, GridBagLayoutItemDimensions> dims = new Dictionary<ILayoutItem, GridBagLayoutItemDimensions>();

        internal void Add(ILayoutItem item, GridBagLayoutItemDimensions dim)
        {
            this.dims[item] = dim;
        }

        /// <summary>True when the item was laid out.</summary>
        public bool Exists(ILayoutItem item)
        {
            return this.dims.ContainsKey(item);
        }

        /// <summary>The dimensions of the item.</summary>
        public GridBagLayoutItemDimensions this[ILayoutItem item]
        {
            get { return this.dims[item]; }
        }
    }

    /// <summary>
    /// The size of the container that items are laid out in.
    /// </summary>
    public class LayoutContainerCalcSize
    {
        /// <summary>Creates it for the container's size.</summary>
        public LayoutContainerCalcSize(Size containerSize)
        {
            this.ContainerSize = containerSize;
        }

        /// <summary>The container's size.</summary>
        public Size ContainerSize { get; private set; }
    }

    #endregion // GridBagLayoutItemDimensions, GridBagLayoutItemDimensionsCollection, LayoutContainerCalcSize

    #region LayoutUtility

    /// <summary>
    /// Layout helpers.
    /// </summary>
    public static class LayoutUtility
    {
        /// <summary>
        /// The item of the manager that an element's drag is about: the given item when the manager holds it, else null.
        /// </summary>
        public static ILayoutItem GetAssociatedLayoutItem(LayoutManagerBase layoutManager, UIElement element, ILayoutItem item)
        {
            return layoutManager.LayoutItems.Contains(item) ? item : null;
        }
    }

    #endregion // LayoutUtility
}
