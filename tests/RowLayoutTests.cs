using System;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.Layout;
using Infragistics.Win.UltraWinGrid;
using Xunit;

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
            ci.PreferredCellSize = ci.PreferredLabelSize = size;
            return column;
        }

        private UIElement CellElementOf(UltraGridRow row)
        {
            return new ImageUIElement(new RowCellAreaUIElementBase(new ControlUIElementBase(this.grid), row), null);
        }

        [Fact]
        public void ResizeMovesEveryItemOnTheSameEdgeAndRaisesTheEvents()
        {
            BeforeRowLayoutItemResizedEventArgs before = null;
            AfterRowLayoutItemResizedEventArgs after = null;
            this.grid.BeforeRowLayoutItemResized += (s, e) => before = e;
            this.grid.AfterRowLayoutItemResized += (s, e) => after = e;

            this.band.ResizeLayoutItem(this.a, Size.Empty, new Point(-20, 0));

            Assert.Equal(new Size(60, 20), this.a.RowLayoutColumnInfo.PreferredCellSize);
            Assert.Equal(new Size(60, 20), this.c.RowLayoutColumnInfo.PreferredCellSize);
            Assert.Equal(new Size(60, 20), this.a.RowLayoutColumnInfo.PreferredLabelSize);
            Assert.Equal(new Size(60, 40), this.b.RowLayoutColumnInfo.PreferredCellSize);
            Assert.Equal(new Size(130, 20), this.d.RowLayoutColumnInfo.PreferredCellSize);
            Assert.Equal(new Size(80, 20), before.OldSize);
            Assert.Equal(new Size(60, 20), after.NewSize);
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

            Assert.Equal(new[] { 50, 120, 10, 0 }, new[] { minWidth, maxWidth, minHeight, maxHeight });
        }
    }
}
