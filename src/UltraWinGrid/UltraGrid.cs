using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Layout;

namespace Infragistics.Win.UltraWinGrid
{
    #region UltraGridBase, UltraGrid

    /// <summary>
    /// Base of the grid controls.
    /// </summary>
    public abstract class UltraGridBase : Control
    {
        private UltraGridLayout displayLayout;

        /// <summary>
        /// Creates the control with its layout.
        /// </summary>
        protected UltraGridBase()
        {
            this.displayLayout = new UltraGridLayout(this);
        }

        /// <summary>
        /// The grid's layout.
        /// </summary>
        public UltraGridLayout DisplayLayout
        {
            get { return this.displayLayout; }
        }

        /// <summary>
        /// The images that appearances name by index or key.
        /// </summary>
        public ImageList ImageList { get; set; }

        internal bool DesignerChangeNotificationsDisabled { get; set; }
    }

    /// <summary>
    /// The grid control.
    /// </summary>
    public class UltraGrid : UltraGridBase
    {
        /// <summary>
        /// Raised before an item of a row layout is resized; it may be cancelled or given another size.
        /// </summary>
        public event EventHandler<BeforeRowLayoutItemResizedEventArgs> BeforeRowLayoutItemResized;

        /// <summary>
        /// Raised after an item of a row layout was resized.
        /// </summary>
        public event EventHandler<AfterRowLayoutItemResizedEventArgs> AfterRowLayoutItemResized;

        internal void FireEvent(GridEventIds id, EventArgs e)
        {
            switch (id)
            {
                case GridEventIds.BeforeRowLayoutItemResized:
                    if (this.BeforeRowLayoutItemResized != null)
                        this.BeforeRowLayoutItemResized(this, (BeforeRowLayoutItemResizedEventArgs)e);
                    break;
                case GridEventIds.AfterRowLayoutItemResized:
                    if (this.AfterRowLayoutItemResized != null)
                        this.AfterRowLayoutItemResized(this, (AfterRowLayoutItemResizedEventArgs)e);
                    break;
            }
        }
    }

    #endregion // UltraGridBase, UltraGrid

    #region Events

    /// <summary>
    /// The grid's events.
    /// </summary>
    public enum GridEventIds
    {
        /// <summary>BeforeRowLayoutItemResized.</summary>
        BeforeRowLayoutItemResized,
        /// <summary>AfterRowLayoutItemResized.</summary>
        AfterRowLayoutItemResized
    }

    /// <summary>
    /// How an item of a row layout was resized.
    /// </summary>
    public enum RowLayoutItemResizeType
    {
        /// <summary>Its size changed.</summary>
        SizeChange
    }

    /// <summary>
    /// The item about to be resized, its old size and the size it will get.
    /// </summary>
    public class BeforeRowLayoutItemResizedEventArgs : CancelEventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public BeforeRowLayoutItemResizedEventArgs(ILayoutItem rowLayoutItem, Size oldSize, Size newSize)
        {
            this.RowLayoutItem = rowLayoutItem;
            this.OldSize = oldSize;
            this.NewSize = newSize;
        }

        /// <summary>The item resized.</summary>
        public ILayoutItem RowLayoutItem { get; private set; }

        /// <summary>The item's size before the resize.</summary>
        public Size OldSize { get; private set; }

        /// <summary>The size the item will get.</summary>
        public Size NewSize { get; set; }
    }

    /// <summary>
    /// The item resized and the size it was resized to.
    /// </summary>
    public class AfterRowLayoutItemResizedEventArgs : EventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public AfterRowLayoutItemResizedEventArgs(ILayoutItem rowLayoutItem, RowLayoutItemResizeType resizeType, Size newSize)
        {
            this.RowLayoutItem = rowLayoutItem;
            this.ResizeType = resizeType;
            this.NewSize = newSize;
        }

        /// <summary>The item resized.</summary>
        public ILayoutItem RowLayoutItem { get; private set; }

        /// <summary>How it was resized.</summary>
        public RowLayoutItemResizeType ResizeType { get; private set; }

        /// <summary>The size it was resized to.</summary>
        public Size NewSize { get; private set; }
    }

    #endregion // Events

    #region UltraGridLayout

    /// <summary>
    /// The settings of a grid's display.
    /// </summary>
    public class UltraGridLayout
    {
        /// <summary>
        /// The padding around a header's button glyph.
        /// </summary>
        internal readonly int HEADER_BUTTON_PADDING = 2;

        private UltraGridBase grid;
        private EmbeddableImageRenderer groupByRowImageRenderer;

        internal UltraGridLayout(UltraGridBase grid)
        {
            this.grid = grid;
        }

        /// <summary>
        /// The grid the layout belongs to.
        /// </summary>
        public UltraGridBase Grid
        {
            get { return this.grid; }
        }

        /// <summary>
        /// True when the columns are sized to fill the grid's width.
        /// </summary>
        public bool AutoFitAllColumns { get; set; }

        internal int VerticalScrollBarWidthResolved
        {
            get { return ScaledSystemInformation.GetVerticalScrollBarWidth(this.grid); }
        }

        // Draws a group-by row's image from a cell's data.
        internal EmbeddableImageRenderer GroupByRowImageRenderer
        {
            get
            {
                if (this.groupByRowImageRenderer == null)
                    this.groupByRowImageRenderer = new EmbeddableImageRenderer();
                return this.groupByRowImageRenderer;
            }
        }

        internal int GetBorderThickness(UIElementBorderStyle borderStyle)
        {
            return borderStyle == UIElementBorderStyle.None ? 0 : 1;
        }
    }

    #endregion // UltraGridLayout
}
