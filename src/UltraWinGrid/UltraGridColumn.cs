using System;
using System.Collections.ObjectModel;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win.Layout;

namespace Infragistics.Win.UltraWinGrid
{
    #region UltraGridColumn, ColumnsCollection

    /// <summary>
    /// A column of a band; in the row layout, the item of its cell.
    /// </summary>
    public class UltraGridColumn : KeyedSubObjectBase, ILayoutItem
    {
        private UltraGridBand band;
        private ColumnHeader header;
        private RowLayoutColumnInfo rowLayoutColumnInfo;

        internal UltraGridColumn(UltraGridBand band, string key)
            : base(key)
        {
            this.band = band;
            this.header = new ColumnHeader(this);
            this.rowLayoutColumnInfo = new RowLayoutColumnInfo(this);
        }

        /// <summary>The band of the column.</summary>
        public UltraGridBand Band
        {
            get { return this.band; }
        }

        /// <summary>The column's header.</summary>
        public ColumnHeader Header
        {
            get { return this.header; }
        }

        /// <summary>The column's place and sizes in the row layout.</summary>
        public RowLayoutColumnInfo RowLayoutColumnInfo
        {
            get { return this.rowLayoutColumnInfo; }
        }

        /// <summary>The least size of the cell.</summary>
        public Size MinimumSize { get; set; }

        /// <summary>The most size of the cell; 0 is no limit.</summary>
        public Size MaximumSize { get; set; }

        /// <summary>The editor that shows the column's values.</summary>
        public EmbeddableEditorBase Editor { get; set; }

        /// <summary>The preferred size of the cell.</summary>
        public Size PreferredSize
        {
            get { return this.rowLayoutColumnInfo.ResolvePreferredSize(this.rowLayoutColumnInfo.PreferredCellSize, this.rowLayoutColumnInfo.autoFitAllColumns_preferredCellSizeOverride); }
        }
    }

    /// <summary>
    /// The columns of a band, in order.
    /// </summary>
    public class ColumnsCollection : Collection<UltraGridColumn>
    {
        private UltraGridBand band;

        internal ColumnsCollection(UltraGridBand band)
        {
            this.band = band;
        }

        /// <summary>
        /// Adds a column of the key to the band.
        /// </summary>
        public UltraGridColumn Add(string key)
        {
            UltraGridColumn column = new UltraGridColumn(this.band, key);
            this.Add(column);
            return column;
        }
    }

    #endregion // UltraGridColumn, ColumnsCollection

    #region HeaderBase, ColumnHeader

    /// <summary>
    /// A header; in the row layout, the item of its label.
    /// </summary>
    public abstract class HeaderBase : ILayoutItem
    {
        /// <summary>The row-layout settings of the header.</summary>
        public abstract RowLayoutColumnInfo RowLayoutColumnInfo { get; }

        /// <summary>The least size of the label.</summary>
        public abstract Size MinimumSize { get; }

        /// <summary>The preferred size of the label.</summary>
        public Size PreferredSize
        {
            get { return this.RowLayoutColumnInfo.ResolvePreferredSize(this.RowLayoutColumnInfo.PreferredLabelSize, this.RowLayoutColumnInfo.autoFitAllColumns_preferredLabelSizeOverride); }
        }
    }

    /// <summary>
    /// The header of a column: it is sized within its column's limits.
    /// </summary>
    public class ColumnHeader : HeaderBase
    {
        private UltraGridColumn column;

        internal ColumnHeader(UltraGridColumn column)
        {
            this.column = column;
        }

        /// <summary>The column of the header.</summary>
        public UltraGridColumn Column
        {
            get { return this.column; }
        }

        /// <summary>The row-layout settings of the column.</summary>
        public override RowLayoutColumnInfo RowLayoutColumnInfo
        {
            get { return this.column.RowLayoutColumnInfo; }
        }

        /// <summary>The column's least size.</summary>
        public override Size MinimumSize
        {
            get { return this.column.MinimumSize; }
        }

        /// <summary>The column's most size; 0 is no limit.</summary>
        public Size MaximumSize
        {
            get { return this.column.MaximumSize; }
        }
    }

    /// <summary>
    /// Base of a group of items in a row layout.
    /// </summary>
    public abstract class GroupLayoutItemBase
    {
    }

    #endregion // HeaderBase, ColumnHeader

    #region RowLayoutColumnInfo

    /// <summary>
    /// A column's place and sizes in the row layout: the constraint of its cell and its header.
    /// </summary>
    public class RowLayoutColumnInfo : IGridBagConstraint
    {
        private UltraGridColumn column;
        private Size preferredCellSize;
        private Size preferredLabelSize;

        // While the layout auto-fits its columns, an item's preferred size is its override when one is set.
        internal Size autoFitAllColumns_preferredCellSizeOverride;
        internal Size autoFitAllColumns_preferredLabelSizeOverride;

        internal RowLayoutColumnInfo(UltraGridColumn column)
        {
            this.column = column;
            this.SpanX = 1;
            this.SpanY = 1;
        }

        /// <summary>The first logical column.</summary>
        public int OriginX { get; set; }

        /// <summary>The first logical row.</summary>
        public int OriginY { get; set; }

        /// <summary>The number of logical columns.</summary>
        public int SpanX { get; set; }

        /// <summary>The number of logical rows.</summary>
        public int SpanY { get; set; }

        /// <summary>The space kept around the cell and the label.</summary>
        public Insets Insets { get; set; }

        /// <summary>The preferred size of the cell.</summary>
        public Size PreferredCellSize
        {
            get { return this.preferredCellSize; }
            set
            {
                this.preferredCellSize = value;
                this.autoFitAllColumns_preferredCellSizeOverride = Size.Empty;
            }
        }

        /// <summary>The preferred size of the label.</summary>
        public Size PreferredLabelSize
        {
            get { return this.preferredLabelSize; }
            set
            {
                this.preferredLabelSize = value;
                this.autoFitAllColumns_preferredLabelSizeOverride = Size.Empty;
            }
        }

        internal Size ResolvePreferredSize(Size preferredSize, Size autoFitOverride)
        {
            return this.column.Band.Layout.AutoFitAllColumns && !autoFitOverride.IsEmpty ? autoFitOverride : preferredSize;
        }

        internal static Insets GetItemInsetsHelper(ILayoutItem item)
        {
            UltraGridColumn column = RowLayoutColumnInfo.GetColumnFromLayoutItem(item);
            return column != null ? column.RowLayoutColumnInfo.Insets : new Insets();
        }

        internal static UltraGridColumn GetColumnFromLayoutItem(ILayoutItem item)
        {
            if (item is ColumnHeader)
                return ((ColumnHeader)item).Column;
            if (item is RowAutoSizeLayoutManagerHolder.CellLayoutItem)
                return ((RowAutoSizeLayoutManagerHolder.CellLayoutItem)item).Column;
            return item as UltraGridColumn;
        }
    }

    #endregion // RowLayoutColumnInfo

    #region CardSettings, RowSizing

    /// <summary>
    /// The settings of a band's cards.
    /// </summary>
    public class CardSettings
    {
        /// <summary>Creates the settings.</summary>
        public CardSettings()
        {
            this.AllowLabelSizing = true;
        }

        /// <summary>The width of the cards' label area; 0 sizes it to the labels.</summary>
        public int LabelWidth { get; set; }

        /// <summary>True when the user may resize the labels.</summary>
        public bool AllowLabelSizing { get; set; }
    }

    /// <summary>
    /// How the heights of a band's rows are sized.
    /// </summary>
    public enum RowSizing
    {
        /// <summary>Resolves to Fixed.</summary>
        Default,
        /// <summary>A height set by hand stays when the layout changes.</summary>
        Fixed,
        /// <summary>Each row is sized on its own.</summary>
        Free,
        /// <summary>Every row has the synchronized height.</summary>
        Sychronized
    }

    #endregion // CardSettings, RowSizing
}
