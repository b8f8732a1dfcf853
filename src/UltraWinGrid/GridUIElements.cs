using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    #region Row layout elements

    /// <summary>
    /// The element of a row's cell area.
    /// </summary>
    public class RowCellAreaUIElementBase : UIElement
    {
        private UltraGridRow row;

        internal RowCellAreaUIElementBase(UIElement parent, UltraGridRow row)
            : base(parent)
        {
            this.row = row;
        }

        /// <summary>The row whose cells the element shows.</summary>
        public UltraGridRow Row
        {
            get { return this.row; }
        }
    }

    /// <summary>
    /// The element of a band's column headers.
    /// </summary>
    public class BandHeadersUIElement : UIElement
    {
        private UltraGridBand band;

        internal BandHeadersUIElement(UIElement parent, UltraGridBand band)
            : base(parent)
        {
            this.band = band;
        }

        /// <summary>The band whose headers the element shows.</summary>
        public UltraGridBand Band
        {
            get { return this.band; }
        }
    }

    /// <summary>
    /// Which summary area a footer shows.
    /// </summary>
    public class SummaryDisplayAreaContext
    {
    }

    /// <summary>
    /// The element of a summary footer.
    /// </summary>
    public class SummaryFooterUIElement : UIElement
    {
        private SummaryDisplayAreaContext summaryDisplayAreaContext;

        internal SummaryFooterUIElement(UIElement parent, SummaryDisplayAreaContext summaryDisplayAreaContext)
            : base(parent)
        {
            this.summaryDisplayAreaContext = summaryDisplayAreaContext;
        }

        /// <summary>The summary area the footer shows.</summary>
        public SummaryDisplayAreaContext SummaryDisplayAreaContext
        {
            get { return this.summaryDisplayAreaContext; }
        }
    }

    /// <summary>
    /// Base of the element of a cell.
    /// </summary>
    public abstract class CellUIElementBase : UIElement
    {
        /// <summary>Creates the element under its parent.</summary>
        protected CellUIElementBase(UIElement parent)
            : base(parent)
        {
        }

        // The first editor element in the collection, taken out of it when remove is true.
        internal static EmbeddableUIElementBase FindEmbeddableUIElement(UIElementsCollection elements, bool remove)
        {
            foreach (UIElement element in elements)
            {
                EmbeddableUIElementBase embeddableElement = element as EmbeddableUIElementBase;
                if (embeddableElement != null)
                {
                    if (remove)
                        elements.Remove(embeddableElement);
                    return embeddableElement;
                }
            }
            return null;
        }
    }

    #endregion // Row layout elements

    #region Scroll regions

    /// <summary>
    /// A region of rows that scrolls on its own.
    /// </summary>
    public class RowScrollRegion
    {
        /// <summary>The rect of the region's vertical scroll bar; empty when it shows none.</summary>
        public Rectangle ScrollbarRect { get; internal set; }
    }

    /// <summary>
    /// The element where a row scroll region and a column scroll region meet.
    /// </summary>
    public class RowColRegionIntersectionUIElement : UIElement
    {
        private RowScrollRegion rowScrollRegion;

        internal RowColRegionIntersectionUIElement(UIElement parent, RowScrollRegion rowScrollRegion)
            : base(parent)
        {
            this.rowScrollRegion = rowScrollRegion;
        }

        /// <summary>The row scroll region shown.</summary>
        public RowScrollRegion RowScrollRegion
        {
            get { return this.rowScrollRegion; }
        }
    }

    #endregion // Scroll regions

    #region Group-by rows

    /// <summary>
    /// The element of an UltraGridGroupByRow: it draws the row's back colour and holds its description.
    /// </summary>
    public class GroupByRowUIElement : UIElement
    {
        private UltraGridGroupByRow row;

        internal GroupByRowUIElement(UIElement parent, UltraGridGroupByRow row)
            : base(parent)
        {
            this.row = row;
        }

        /// <summary>
        /// The row when it is asked for, else what the parents answer.
        /// </summary>
        public override object GetContext(Type type, bool checkParentElementContexts)
        {
            return type.IsInstanceOfType(this.row) ? this.row : base.GetContext(type, checkParentElementContexts);
        }

        /// <summary>
        /// Resolves the row's appearance, taking hot tracking into account.
        /// </summary>
        protected override void InitAppearance(ref AppearanceData appData, ref AppearancePropFlags flags)
        {
            this.row.ResolveAppearance(ref appData, ref flags, GridUtils.IsGroupByRowHotTracking(this));
        }

        /// <summary>
        /// Positions the description element over the rect inside the borders.
        /// </summary>
        protected override void PositionChildElements()
        {
            UIElement descriptionElem = UIElement.ExtractExistingElement(this.ChildElements, typeof(GroupByRowDescriptionUIElement), true);
            if (descriptionElem == null)
                descriptionElem = new GroupByRowDescriptionUIElement(this);
            this.ChildElements.DisposeElements();
            this.ChildElements.Clear();
            this.ChildElements.Add(descriptionElem);
            descriptionElem.Rect = this.RectInsideBorders;
        }
    }

    /// <summary>
    /// Gives a group-by row's description to its text element.
    /// </summary>
    internal class GroupByRowDescriptionProvider : IUIElementTextProvider
    {
        private GroupByRowDescriptionUIElement element;

        internal GroupByRowDescriptionProvider(GroupByRowDescriptionUIElement element)
        {
            this.element = element;
        }

        public string GetText()
        {
            return this.element.GroupByRow.Description;
        }
    }

    /// <summary>
    /// An editor owner whose value is the one it was given.
    /// </summary>
    internal class ValueEmbeddableEditorOwner : EmbeddableEditorOwnerBase
    {
        private object value;

        internal ValueEmbeddableEditorOwner(object value)
        {
            this.value = value;
        }

        public override object GetValue(object ownerContext)
        {
            return this.value;
        }
    }

    /// <summary>
    /// Helpers of the grid's elements.
    /// </summary>
    internal static class GridUtils
    {
        // True when the mouse is over the group-by row element that the element is, or is in.
        internal static bool IsGroupByRowHotTracking(UIElement element)
        {
            UIElement rowElem = element != null ? element.GetAncestor(typeof(GroupByRowUIElement)) : null;
            Control control = rowElem != null ? rowElem.Control : null;
            return control != null && rowElem.Rect.Contains(control.PointToClient(Control.MousePosition));
        }
    }

    #endregion // Group-by rows
}
