using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Infragistics.Win.Layout;

namespace Infragistics.Win.UltraWinGrid
{
    #region UltraGridBand Class

    /// <summary>
    /// The band's columns, settings and row layouts.
    /// </summary>
    [Serializable]
    public partial class UltraGridBand
    {
        #region Private Members

        private UltraGridLayout layout;
        private ColumnsCollection columns;
        private CardSettings cardSettings = new CardSettings();
        private LayoutContainerCalcSize cachedLayoutContainerCalcSize = new LayoutContainerCalcSize(Size.Empty);
        private GridBagLayoutManager summaryLayoutManager = new GridBagLayoutManager();
        private Dictionary<SummaryDisplayAreaContext, GridBagLayoutManager> summaryLayoutManagers = new Dictionary<SummaryDisplayAreaContext, GridBagLayoutManager>();

        // The cell area (each column) and the header area (each column's header) of the row layout.
        internal readonly GridBagLayoutManager gridBagRowLayoutManager = new GridBagLayoutManager();
        internal readonly GridBagLayoutManager gridBagHeaderLayoutManager = new GridBagLayoutManager();

        internal int synchronizedRowHeight;
        internal bool dontVerifyRowLayoutCache;

        #endregion // Private Members

        #region Constructors

        /// <summary>
        /// Creates a band of the layout.
        /// </summary>
        public UltraGridBand(string key, UltraGridLayout layout)
            : base(key)
        {
            this.layout = layout;
            this.columns = new ColumnsCollection(this);
            this.HeadersInSeparateLayoutArea = true;
        }

        /// <summary>
        /// Reads a band's key and settings back.
        /// </summary>
        protected UltraGridBand(SerializationInfo info, StreamingContext context)
            : this(info.GetString("Key"), null)
        {
            this.CardView = info.GetBoolean("CardView");
            this.cardSettings.LabelWidth = info.GetInt32("LabelWidth");
            this.cardSettings.AllowLabelSizing = info.GetBoolean("AllowLabelSizing");
            this.RowSizing = (RowSizing)info.GetValue("RowSizing", typeof(RowSizing));
            this.HeadersInSeparateLayoutArea = info.GetBoolean("HeadersInSeparateLayoutArea");
        }

        #endregion // Constructors

        #region ISerializable

        /// <summary>
        /// Writes the band's key and settings.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Key", this.Key);
            info.AddValue("CardView", this.CardView);
            info.AddValue("LabelWidth", this.cardSettings.LabelWidth);
            info.AddValue("AllowLabelSizing", this.cardSettings.AllowLabelSizing);
            info.AddValue("RowSizing", this.RowSizing);
            info.AddValue("HeadersInSeparateLayoutArea", this.HeadersInSeparateLayoutArea);
        }

        #endregion // ISerializable

        #region Properties

        /// <summary>
        /// The layout the band belongs to.
        /// </summary>
        public UltraGridLayout Layout
        {
            get { return this.layout; }
        }

        /// <summary>
        /// The band's columns, in order.
        /// </summary>
        public ColumnsCollection Columns
        {
            get { return this.columns; }
        }

        /// <summary>
        /// True when the band's rows are shown as cards.
        /// </summary>
        public bool CardView { get; set; }

        /// <summary>
        /// The settings of the cards.
        /// </summary>
        public CardSettings CardSettings
        {
            get { return this.cardSettings; }
        }

        /// <summary>
        /// How the heights of the band's rows are sized.
        /// </summary>
        public RowSizing RowSizing { get; set; }

        /// <summary>
        /// True when the column headers have their own area, the band header, laid out like the cells.
        /// </summary>
        public bool HeadersInSeparateLayoutArea { get; set; }

        internal RowSizing RowSizingResolved
        {
            get { return this.RowSizing == RowSizing.Default ? RowSizing.Fixed : this.RowSizing; }
        }

        internal bool AreColumnHeadersInSeparateLayoutArea
        {
            get { return this.HeadersInSeparateLayoutArea; }
        }

        #endregion // Properties

        #region Row Layout

        internal GridBagLayoutManager HeaderLayoutManager
        {
            get
            {
                this.VerifyRowLayoutCache();
                return this.gridBagHeaderLayoutManager;
            }
        }

        internal GridBagLayoutManager SummaryLayoutManager
        {
            get
            {
                this.VerifyRowLayoutCache();
                return this.summaryLayoutManager;
            }
        }

        // Summaries line up under their columns: each summary area is a grid-bag of the columns.
        internal GridBagLayoutManager GetSummaryLayoutManager(SummaryDisplayAreaContext context)
        {
            GridBagLayoutManager lm;
            if (!this.summaryLayoutManagers.TryGetValue(context, out lm))
                this.summaryLayoutManagers[context] = lm = new GridBagLayoutManager();
            this.VerifyRowLayoutCache();
            return lm;
        }

        internal Size PreferredRowLayoutSize
        {
            get
            {
                this.VerifyRowLayoutCache();
                return this.gridBagRowLayoutManager.CalculatePreferredSize(this.GetCachedLayoutContainerCalcSize(), null);
            }
        }

        internal Size PreferredHeaderLayoutSize
        {
            get
            {
                this.VerifyRowLayoutCache();
                return this.gridBagHeaderLayoutManager.CalculatePreferredSize(this.GetCachedLayoutContainerCalcSize(), null);
            }
        }

        internal GridBagLayoutItemDimensionsCollection LayoutItemDimensionsCellArea
        {
            get { return this.gridBagRowLayoutManager.GetLayoutItemDimensions(new LayoutContainerCalcSize(this.PreferredRowLayoutSize), null); }
        }

        internal GridBagLayoutItemDimensionsCollection LayoutItemDimensionsHeaderArea
        {
            get { return this.gridBagHeaderLayoutManager.GetLayoutItemDimensions(new LayoutContainerCalcSize(this.PreferredHeaderLayoutSize), null); }
        }

        internal LayoutContainerCalcSize GetCachedLayoutContainerCalcSize()
        {
            return this.cachedLayoutContainerCalcSize;
        }

        // Puts the band's columns into the layouts that are out of step with Columns; not while a resize is under way.
        internal void VerifyRowLayoutCache()
        {
            if (this.dontVerifyRowLayoutCache)
                return;
            this.VerifyLayoutItems(this.gridBagRowLayoutManager, false);
            this.VerifyLayoutItems(this.gridBagHeaderLayoutManager, true);
            this.VerifyLayoutItems(this.summaryLayoutManager, false);
            foreach (GridBagLayoutManager lm in this.summaryLayoutManagers.Values)
                this.VerifyLayoutItems(lm, false);
        }

        private void VerifyLayoutItems(GridBagLayoutManager lm, bool headers)
        {
            bool inStep = lm.LayoutItems.Count == this.columns.Count;
            for (int i = 0; inStep && i < this.columns.Count; i++)
                inStep = lm.LayoutItems[i] == (headers ? (ILayoutItem)this.columns[i].Header : this.columns[i]);
            if (inStep)
                return;
            lm.LayoutItems.Clear();
            foreach (UltraGridColumn column in this.columns)
                lm.LayoutItems.Add(headers ? (ILayoutItem)column.Header : column, column.RowLayoutColumnInfo);
        }

        /// <summary>
        /// Sets the row's height; with synchronized rows, the height of them all.
        /// </summary>
        internal void ResizeRow(UltraGridRow row, int height, bool setManually)
        {
            if (this.RowSizingResolved == RowSizing.Sychronized)
                this.synchronizedRowHeight = height;
            else
            {
                row.Height = height;
                row.heightSetManually = setManually;
            }
        }

        // The least left, top, right and bottom edges of a span of logical columns and rows.
        private struct MinBounds
        {
            internal readonly int MinLeft;
            internal readonly int MinTop;
            internal readonly int MinRight;
            internal readonly int MinBottom;

            internal MinBounds(int minLeft, int minTop, int minRight, int minBottom)
            {
                this.MinLeft = minLeft;
                this.MinTop = minTop;
                this.MinRight = minRight;
                this.MinBottom = minBottom;
            }
        }

        #endregion // Row Layout
    }

    #endregion // UltraGridBand Class
}
