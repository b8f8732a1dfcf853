/*
 * Tests how a band resizes row-layout items: columns, headers, summary cells and per-row cells. It
 * also tests the resize range and events, how row sizing modes treat row heights, auto-fit, and
 * card label width. The constructor places four columns in a grid-bag layout through AddColumn.
 * Each test then calls ResizeLayoutItem or GetLayoutItemResizeRange with a drag delta and checks
 * preferred sizes, event arguments or row heights. Every test starts from the same fresh layout,
 * because xUnit builds a new instance for each test.
 */
using System;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.Layout;
using Infragistics.Win.UltraWinGrid;
using Xunit;

// The tests make controls, which Mono's Windows Forms wants made on one thread at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Infragistics.Win.UltraWinGrid.Tests
{
    public class RowLayoutTests
    {
        private UltraGrid grid = new UltraGrid();
        private UltraGridBand band;
        private UltraGridColumn a, b, c, d;

        // A and C share the first logical column, B spans two rows beside them, D spans both columns below.
        public RowLayoutTests()
        {
            this.band = new UltraGridBand("Band 0", this.grid.DisplayLayout);
            this.a = this.AddColumn("A", 0, 0, 1, 1, new Size(80, 20));
            this.b = this.AddColumn("B", 1, 0, 1, 2, new Size(60, 40));
            this.c = this.AddColumn("C", 0, 1, 1, 1, new Size(80, 20));
            this.d = this.AddColumn("D", 0, 2, 2, 1, new Size(130, 20));
            // D gets 5 pixels of inset on the left and right, which adds 10 to the width that D
            // needs.
            this.d.RowLayoutColumnInfo.Insets = new Insets(5, 0, 5, 0);
        }

        private UltraGridColumn AddColumn(string key, int x, int y, int spanX, int spanY, Size size)
        {
            UltraGridColumn column = this.band.Columns.Add(key);
            RowLayoutColumnInfo ci = column.RowLayoutColumnInfo;
            ci.OriginX = x;
            ci.OriginY = y;
            ci.SpanX = spanX;
            ci.SpanY = spanY;
            // Cell and label sizes start equal, so a test can tell which of the two a resize
            // changed.
            ci.PreferredCellSize = ci.PreferredLabelSize = size;
            return column;
        }

        private UIElement CellElementOf(UltraGridRow row)
        {
            // The image element has a null image. It only supplies an element whose parent is the
            // cell area of the given row, for the per-row resize calls.
            return new ImageUIElement(new RowCellAreaUIElementBase(new ControlUIElementBase(this.grid), row), null);
        }

        [Fact]
        public void ResizeMovesEveryItemOnTheSameEdgeAndRaisesTheEvents()
        {
            BeforeRowLayoutItemResizedEventArgs before = null;
            AfterRowLayoutItemResizedEventArgs after = null;
            this.grid.BeforeRowLayoutItemResized += (s, e) => before = e;
            this.grid.AfterRowLayoutItemResized += (s, e) => after = e;

            // Dragging A's right edge by -20 gives 80 - 20 = 60. C shares that edge and follows,
            // and the label changes with the cell. B and D keep their sizes. The events report
            // 80x20 before and 60x20 after.
            this.band.ResizeLayoutItem(this.a, Size.Empty, new Point(-20, 0));

            Assert.Equal(new Size(60, 20), this.a.RowLayoutColumnInfo.PreferredCellSize);
            Assert.Equal(new Size(60, 20), this.c.RowLayoutColumnInfo.PreferredCellSize);
            Assert.Equal(new Size(60, 20), this.a.RowLayoutColumnInfo.PreferredLabelSize);
            Assert.Equal(new Size(60, 40), this.b.RowLayoutColumnInfo.PreferredCellSize);
            Assert.Equal(new Size(130, 20), this.d.RowLayoutColumnInfo.PreferredCellSize);
            Assert.Equal(new Size(80, 20), before.OldSize);
            Assert.Equal(new Size(60, 20), after.NewSize);
            // Width is the larger of the first row, 60 + 60 = 120, and D, 130 + 10 insets = 140.
            // Height is three 20-pixel rows, 60.
            Assert.Equal(new Size(140, 60), this.band.PreferredRowLayoutSize);
        }

        [Fact]
        public void ResizeRangeKeepsToTheMinimumsAndMaximumsOnTheEdge()
        {
            this.a.MinimumSize = new Size(30, 10);
            this.c.MinimumSize = new Size(50, 0);
            this.c.MaximumSize = new Size(120, 0);
            int minWidth = 0, maxWidth = 0, minHeight = 0, maxHeight = 0;

            this.band.GetLayoutItemResizeRange(this.a, Size.Empty, ref minWidth, ref maxWidth, ref minHeight, ref maxHeight);

            // For the edge A and C share, the minimum width 50 is the larger of their minimums (30
            // and 50), and the maximum is C's 120. The minimum height 10 is A's. The maximum
            // height stays 0, since neither column sets a nonzero maximum height.
            Assert.Equal(new[] { 50, 120, 10, 0 }, new[] { minWidth, maxWidth, minHeight, maxHeight });
        }

        [Fact]
        public void BeforeEventCancelsOrSetsTheNewSize()
        {
            bool cancel = true;
            this.grid.BeforeRowLayoutItemResized += (s, e) =>
            {
                e.Cancel = cancel;
                e.NewSize = new Size(100, 20);
            };
            // The first drag is cancelled, so A stays 80x20. Once not cancelled, the 100x20 set in
            // the handler replaces the computed 60x20.
            this.band.ResizeLayoutItem(this.a, Size.Empty, new Point(-20, 0));
            Assert.Equal(new Size(80, 20), this.a.RowLayoutColumnInfo.PreferredCellSize);

            cancel = false;
            this.band.ResizeLayoutItem(this.a, Size.Empty, new Point(-20, 0));
            Assert.Equal(new Size(100, 20), this.a.RowLayoutColumnInfo.PreferredCellSize);
        }

        [Fact]
        public void ZeroDeltaOrAnItemTheLayoutDoesNotHoldChangesNothing()
        {
            int events = 0;
            this.grid.BeforeRowLayoutItemResized += (s, e) => events++;
            UltraGridColumn other = new UltraGridBand("Band 1", this.grid.DisplayLayout).Columns.Add("A");

            // Neither a zero delta nor a column from another band raises
            // BeforeRowLayoutItemResized or changes A.
            this.band.ResizeLayoutItem(this.a, Size.Empty, Point.Empty);
            this.band.ResizeLayoutItem(other, Size.Empty, new Point(10, 10));

            Assert.Equal(0, events);
            Assert.Equal(new Size(80, 20), this.a.RowLayoutColumnInfo.PreferredCellSize);
        }

        [Fact]
        public void ElementsChooseTheRowHeaderOrSummaryLayout()
        {
            ControlUIElementBase root = new ControlUIElementBase(this.grid);
            // Through a band headers element, only A's label grows (80 + 10 = 90); its cell stays
            // 80.
            this.band.ResizeLayoutItem(new BandHeadersUIElement(root, this.band), this.a.Header, Size.Empty, new Point(10, 0));
            Assert.Equal(new Size(90, 20), this.a.RowLayoutColumnInfo.PreferredLabelSize);
            Assert.Equal(new Size(80, 20), this.a.RowLayoutColumnInfo.PreferredCellSize);

            // Through a summary footer element, B's cell width becomes 60 + 15 = 75, and its 40
            // height is kept.
            this.band.ResizeLayoutItem(new SummaryFooterUIElement(root, new SummaryDisplayAreaContext()), this.b, Size.Empty, new Point(15, 0));
            Assert.Equal(new Size(75, 40), this.b.RowLayoutColumnInfo.PreferredCellSize);

            // A free row's own cell: only that row's height changes, and its height is measured again.
            this.band.RowSizing = RowSizing.Free;
            UltraGridRow row = new UltraGridRow(this.band, null), other = new UltraGridRow(this.band, null);
            // A new row is 60 high, the three 20-pixel logical rows of the layout.
            Assert.Equal(60, row.Height);
            ILayoutItem cell = row.RowAutoSizeLayoutManagerHolder.LayoutManager.LayoutItems[0];
            this.band.ResizeLayoutItem(this.CellElementOf(row), cell, Size.Empty, new Point(0, 10));
            Assert.Equal(30, ((RowAutoSizeLayoutManagerHolder.CellLayoutItem)cell).PreferredSizeOverride.Height);
            Assert.Equal(new Size(80, 20), this.a.RowLayoutColumnInfo.PreferredCellSize);
            // The cell's height override becomes 20 + 10 = 30, and this row grows from 60 to 70.
            // The column's preferred size and the other row are unchanged.
            Assert.Equal(70, row.Height);
            Assert.Equal(60, other.Height);
        }

        [Fact]
        public void RowsSetByHandGrowUnlessFixedAndSynchronizedRowsShareOneHeight()
        {
            foreach (RowSizing rowSizing in new[] { RowSizing.Free, RowSizing.Fixed })
            {
                this.band.RowSizing = rowSizing;
                UltraGridRow row = new UltraGridRow(this.band, null);
                row.Height = 100;
                ILayoutItem item = rowSizing == RowSizing.Free ? row.RowAutoSizeLayoutManagerHolder.LayoutManager.LayoutItems[0] : this.a;
                this.band.ResizeLayoutItem(this.CellElementOf(row), item, Size.Empty, new Point(0, 10));
                // A row set to 100 grows to 110 under Free sizing but stays at 100 under Fixed.
                Assert.Equal(rowSizing == RowSizing.Free ? 110 : 100, row.Height);
            }

            this.band.RowSizing = RowSizing.Sychronized;
            UltraGridRow first = new UltraGridRow(this.band, null), second = new UltraGridRow(this.band, null);
            this.band.ResizeRow(first, 50, false);
            // Under Sychronized sizing, resizing C's cell changes C's preferred height from 20 to
            // 30, while both rows keep the 50 set through ResizeRow.
            this.band.ResizeLayoutItem(this.CellElementOf(first), this.c, Size.Empty, new Point(0, 10));
            Assert.Equal(new[] { 50, 50 }, new[] { first.Height, second.Height });
            Assert.Equal(30, this.c.RowLayoutColumnInfo.PreferredCellSize.Height);
        }

        [Fact]
        public void AutoFitBringsTheItemToItsTargetWhileTheColumnsFillTheContainer()
        {
            this.grid.DisplayLayout.AutoFitAllColumns = true;
            Size container = new Size(300, 60);
            // The row layout cache is verified first, so gridBagRowLayoutManager is set up before
            // its dimensions are read.
            this.band.VerifyRowLayoutCache();
            int width = this.band.gridBagRowLayoutManager.GetLayoutItemDimensions(new LayoutContainerCalcSize(container), null)[this.a].Bounds.Width;

            this.band.ResizeLayoutItem(this.a, container, new Point(30, 0));

            GridBagLayoutItemDimensionsCollection dims = this.band.gridBagRowLayoutManager.GetLayoutItemDimensions(new LayoutContainerCalcSize(container), null);
            // With auto-fit on, A ends within one pixel of its starting width plus the 30 dragged.
            Assert.InRange(dims[this.a].Bounds.Width, width + 29, width + 31);
            Assert.Equal(300 - 10, dims[this.d].Bounds.Width); // D spans both columns, less its insets
        }

        [Fact]
        public void CardLabelResizeChangesTheLabelWidth()
        {
            this.band.CardView = true;
            this.band.CardSettings.LabelWidth = 100;
            // In card view, dragging a header changes the card label width from 100 to 120; once
            // AllowLabelSizing is off, a second drag leaves it at 120.
            this.band.ResizeLayoutItem(this.a.Header, Size.Empty, new Point(20, 0));
            Assert.Equal(120, this.band.CardSettings.LabelWidth);

            this.band.CardSettings.AllowLabelSizing = false;
            this.band.ResizeLayoutItem(this.a.Header, Size.Empty, new Point(20, 0));
            Assert.Equal(120, this.band.CardSettings.LabelWidth);
        }
    }
}
