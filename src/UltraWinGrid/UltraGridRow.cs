using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Infragistics.Win.Layout;

namespace Infragistics.Win.UltraWinGrid
{
    #region UltraGridRow

    /// <summary>
    /// A row of a band, made for one list object of the band's data.
    /// </summary>
    public class UltraGridRow
    {
        private UltraGridBand band;
        private object listObject;
        private RowAutoSizeLayoutManagerHolder rowAutoSizeLayoutManagerHolder;
        private int height;
        internal bool heightSetManually;

        /// <summary>
        /// Creates the row of the list object.
        /// </summary>
        public UltraGridRow(UltraGridBand band, object listObject)
        {
            this.band = band;
            this.listObject = listObject;
        }

        /// <summary>The band of the row.</summary>
        public UltraGridBand Band
        {
            get { return this.band; }
        }

        /// <summary>The layout of the row's band.</summary>
        public UltraGridLayout Layout
        {
            get { return this.band.Layout; }
        }

        /// <summary>
        /// The row's height: the synchronized height, the height set by hand, or the preferred height of its layout.
        /// </summary>
        public int Height
        {
            get
            {
                if (this.band.RowSizingResolved == RowSizing.Sychronized && this.band.synchronizedRowHeight > 0)
                    return this.band.synchronizedRowHeight;
                if (this.height <= 0)
                    this.height = this.LayoutManager.CalculatePreferredSize(this.band.GetCachedLayoutContainerCalcSize(), null).Height;
                return this.height;
            }
            set
            {
                this.height = value;
                this.heightSetManually = true;
            }
        }

        /// <summary>
        /// The value of the column's cell: the list object's property of the column's key.
        /// </summary>
        public object GetCellValue(UltraGridColumn column)
        {
            return TypeDescriptor.GetProperties(this.listObject)[column.Key].GetValue(this.listObject);
        }

        // The row's own layout, for rows that size one by one.
        internal RowAutoSizeLayoutManagerHolder RowAutoSizeLayoutManagerHolder
        {
            get
            {
                if (this.rowAutoSizeLayoutManagerHolder == null)
                    this.rowAutoSizeLayoutManagerHolder = new RowAutoSizeLayoutManagerHolder(this);
                return this.rowAutoSizeLayoutManagerHolder;
            }
        }

        // The row's own layout when it has one, else the band's cell area.
        internal GridBagLayoutManager LayoutManager
        {
            get
            {
                if (this.rowAutoSizeLayoutManagerHolder != null)
                    return this.rowAutoSizeLayoutManagerHolder.LayoutManager;
                this.band.VerifyRowLayoutCache();
                return this.band.gridBagRowLayoutManager;
            }
        }

        // The row's height is measured again from its layout when next asked for.
        internal void InternalDirtyRowHeight()
        {
            this.height = 0;
        }
    }

    #endregion // UltraGridRow

    #region RowAutoSizeLayoutManagerHolder

    /// <summary>
    /// A row's own layout: a grid-bag of one cell item a column, with the columns' constraints.
    /// </summary>
    internal class RowAutoSizeLayoutManagerHolder
    {
        private GridBagLayoutManager layoutManager = new GridBagLayoutManager();

        internal RowAutoSizeLayoutManagerHolder(UltraGridRow row)
        {
            foreach (UltraGridColumn column in row.Band.Columns)
                this.layoutManager.LayoutItems.Add(new CellLayoutItem(column), column.RowLayoutColumnInfo);
        }

        internal GridBagLayoutManager LayoutManager
        {
            get { return this.layoutManager; }
        }

        /// <summary>
        /// A cell of the row: the column's width, and the row's own height when one is set.
        /// </summary>
        public class CellLayoutItem : ILayoutItem
        {
            private UltraGridColumn column;

            internal CellLayoutItem(UltraGridColumn column)
            {
                this.column = column;
            }

            /// <summary>The column of the cell.</summary>
            public UltraGridColumn Column
            {
                get { return this.column; }
            }

            /// <summary>The row's own cell height; 0 takes the column's.</summary>
            public Size PreferredSizeOverride { get; set; }

            /// <summary>The column's least size.</summary>
            public Size MinimumSize
            {
                get { return this.column.MinimumSize; }
            }

            /// <summary>The column's preferred width and the row's own height when one is set.</summary>
            public Size PreferredSize
            {
                get
                {
                    Size size = this.column.PreferredSize;
                    if (this.PreferredSizeOverride.Height > 0)
                        size.Height = this.PreferredSizeOverride.Height;
                    return size;
                }
            }
        }
    }

    #endregion // RowAutoSizeLayoutManagerHolder

    #region UltraGridGroupByRow

    /// <summary>
    /// A row that groups the rows of one value of a column.
    /// </summary>
    public class UltraGridGroupByRow : UltraGridRow
    {
        private UltraGridColumn column;
        private object value;
        private List<UltraGridRow> rows = new List<UltraGridRow>();
        private Appearance appearance;
        private Appearance hotTrackAppearance;

        /// <summary>
        /// Creates the group-by row of the column's value.
        /// </summary>
        public UltraGridGroupByRow(UltraGridBand band, UltraGridColumn column, object value)
            : base(band, null)
        {
            this.column = column;
            this.value = value;
        }

        /// <summary>The column the rows are grouped by.</summary>
        public UltraGridColumn Column
        {
            get { return this.column; }
        }

        /// <summary>The value the rows share.</summary>
        public object Value
        {
            get { return this.value; }
        }

        /// <summary>The rows under this row.</summary>
        public List<UltraGridRow> Rows
        {
            get { return this.rows; }
        }

        /// <summary>The text the row shows: the column, the value and the count of rows.</summary>
        public string Description
        {
            get { return string.Format("{0}: {1} ({2} items)", this.column.Key, this.value, this.rows.Count); }
        }

        /// <summary>The row's appearance.</summary>
        public Appearance Appearance
        {
            get
            {
                if (this.appearance == null)
                    this.appearance = new Appearance();
                return this.appearance;
            }
        }

        /// <summary>The row's appearance while the mouse is over it.</summary>
        public Appearance HotTrackAppearance
        {
            get
            {
                if (this.hotTrackAppearance == null)
                    this.hotTrackAppearance = new Appearance();
                return this.hotTrackAppearance;
            }
        }

        // The hot-track appearance first when hot tracking, then the row's.
        internal void ResolveAppearance(ref AppearanceData appData, ref AppearancePropFlags flags, bool hotTracking)
        {
            if (hotTracking)
                this.HotTrackAppearance.MergeData(ref appData, ref flags);
            this.Appearance.MergeData(ref appData, ref flags);
        }

        // The first row under this one that is not a group-by row.
        internal UltraGridRow FindFirstRegularRow()
        {
            foreach (UltraGridRow row in this.rows)
            {
                UltraGridGroupByRow groupByRow = row as UltraGridGroupByRow;
                UltraGridRow regularRow = groupByRow != null ? groupByRow.FindFirstRegularRow() : row;
                if (regularRow != null)
                    return regularRow;
            }
            return null;
        }

        /// <summary>
        /// Set as an appearance's image: the row shows the image in its first regular row's cell of its column.
        /// </summary>
        public sealed class UseCellDataAsImage
        {
        }
    }

    #endregion // UltraGridGroupByRow
}
