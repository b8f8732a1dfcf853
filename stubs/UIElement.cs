// A stand-in for the maker's shared library (Infragistics.Win): the element tree the grid's elements live in.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    /// <summary>
    /// Implemented by an object that provides selection strategies.
    /// </summary>
    public interface ISelectionStrategyProvider
    {
    }

    /// <summary>
    /// The border style of an element.
    /// </summary>
    public enum UIElementBorderStyle
    {
        /// <summary>No border.</summary>
        None,
        /// <summary>A solid line of one pixel.</summary>
        Solid
    }

    #region UIElement

    /// <summary>
    /// An element of a control's element tree: it has a rect, positions its children and draws.
    /// </summary>
    public abstract class UIElement : IDisposable
    {
        private UIElement parent;
        private Rectangle rect;
        private bool childElementsDirty = true;
        private bool disposed;

        /// <summary>
        /// The child elements, or null until they are asked for.
        /// </summary>
        protected UIElementsCollection childElementsCollection;

        /// <summary>
        /// Creates an element under its parent.
        /// </summary>
        protected UIElement(UIElement parent)
        {
            this.parent = parent;
        }

        /// <summary>
        /// The parent element, null for the root.
        /// </summary>
        public UIElement Parent
        {
            get { return this.parent; }
        }

        /// <summary>
        /// The element's rect; a new rect makes the children be positioned again.
        /// </summary>
        public Rectangle Rect
        {
            get { return this.rect; }
            set
            {
                if (this.rect != value)
                {
                    this.rect = value;
                    this.childElementsDirty = true;
                }
            }
        }

        /// <summary>
        /// The rect less the thickness of the border.
        /// </summary>
        public Rectangle RectInsideBorders
        {
            get
            {
                Rectangle inside = this.rect;
                if (this.BorderStyle != UIElementBorderStyle.None)
                    inside.Inflate(-1, -1);
                return inside;
            }
        }

        /// <summary>
        /// The border style of the element.
        /// </summary>
        public virtual UIElementBorderStyle BorderStyle
        {
            get { return UIElementBorderStyle.None; }
        }

        /// <summary>
        /// The control of the tree's root.
        /// </summary>
        public virtual Control Control
        {
            get { return this.parent != null ? this.parent.Control : null; }
        }

        /// <summary>
        /// The child elements; created empty on first use.
        /// </summary>
        public UIElementsCollection ChildElements
        {
            get
            {
                if (this.childElementsCollection == null)
                    this.childElementsCollection = new UIElementsCollection();
                return this.childElementsCollection;
            }
        }

        /// <summary>
        /// True once the element is disposed.
        /// </summary>
        public bool Disposed
        {
            get { return this.disposed; }
        }

        /// <summary>
        /// This element or its nearest ancestor of the type, else null.
        /// </summary>
        public UIElement GetAncestor(Type type)
        {
            for (UIElement element = this; element != null; element = element.parent)
            {
                if (type.IsInstanceOfType(element))
                    return element;
            }
            return null;
        }

        /// <summary>
        /// The object of the type that the element stands for, else the parent's answer when asked to look further up.
        /// </summary>
        public virtual object GetContext(Type type, bool checkParentElementContexts)
        {
            return checkParentElementContexts && this.parent != null ? this.parent.GetContext(type, true) : null;
        }

        /// <summary>
        /// The first element of exactly the type in the collection, taken out of it when remove is true.
        /// </summary>
        public static UIElement ExtractExistingElement(UIElementsCollection elements, Type type, bool remove)
        {
            foreach (UIElement element in elements)
            {
                if (element.GetType() == type)
                {
                    if (remove)
                        elements.Remove(element);
                    return element;
                }
            }
            return null;
        }

        /// <summary>
        /// Positions the child elements once after the rect changed.
        /// </summary>
        public void VerifyChildElements()
        {
            if (this.childElementsDirty)
            {
                this.childElementsDirty = false;
                this.PositionChildElements();
            }
        }

        /// <summary>
        /// Draws the element and its children.
        /// </summary>
        public void Draw(Graphics graphics)
        {
            this.VerifyChildElements();
            AppearanceData appData = new AppearanceData();
            AppearancePropFlags flags = AppearancePropFlags.All;
            this.InitAppearance(ref appData, ref flags);
            UIElementDrawParams drawParams = new UIElementDrawParams(graphics, this.rect);
            drawParams.AppearanceData = appData;
            try
            {
                this.DrawBackColor(ref drawParams);
                this.DrawImageBackground(ref drawParams);
                this.DrawForeground(ref drawParams);
            }
            finally
            {
                drawParams.Dispose();
            }
            if (this.childElementsCollection != null)
            {
                foreach (UIElement child in this.childElementsCollection)
                    child.Draw(graphics);
            }
        }

        /// <summary>
        /// Disposes the element and its children.
        /// </summary>
        public void Dispose()
        {
            if (this.childElementsCollection != null)
                this.childElementsCollection.DisposeElements();
            this.disposed = true;
        }

        /// <summary>
        /// Resolves the element's appearance for the properties still asked for.
        /// </summary>
        protected internal virtual void InitAppearance(ref AppearanceData appData, ref AppearancePropFlags flags)
        {
        }

        /// <summary>
        /// Lays out the child elements.
        /// </summary>
        protected virtual void PositionChildElements()
        {
        }

        /// <summary>
        /// Fills the rect with the back colour when one is set.
        /// </summary>
        protected virtual void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            if (!drawParams.AppearanceData.BackColor.IsEmpty)
            {
                using (Brush brush = new SolidBrush(drawParams.AppearanceData.BackColor))
                    drawParams.Graphics.FillRectangle(brush, this.rect);
            }
        }

        /// <summary>
        /// Draws the background image into the rect when one is set.
        /// </summary>
        protected virtual void DrawImageBackground(ref UIElementDrawParams drawParams)
        {
            if (drawParams.AppearanceData.ImageBackground != null)
                drawParams.Graphics.DrawImage(drawParams.AppearanceData.ImageBackground, this.rect);
        }

        /// <summary>
        /// Draws the element's content.
        /// </summary>
        protected virtual void DrawForeground(ref UIElementDrawParams drawParams)
        {
        }
    }

    #endregion // UIElement

    #region ControlUIElementBase

    /// <summary>
    /// The root element of a control.
    /// </summary>
    public class ControlUIElementBase : UIElement
    {
        private Control control;

        /// <summary>
        /// Creates the root element of the control.
        /// </summary>
        public ControlUIElementBase(Control control)
            : base(null)
        {
            this.control = control;
        }

        /// <summary>
        /// The control.
        /// </summary>
        public override Control Control
        {
            get { return this.control; }
        }
    }

    #endregion // ControlUIElementBase

    #region UIElementsCollection

    /// <summary>
    /// The child elements of an element.
    /// </summary>
    public class UIElementsCollection : Collection<UIElement>
    {
        /// <summary>
        /// Disposes each element still in the collection.
        /// </summary>
        public void DisposeElements()
        {
            foreach (UIElement element in this)
                element.Dispose();
        }
    }

    #endregion // UIElementsCollection

    #region ImageUIElementBase, ImageUIElement

    /// <summary>
    /// An element that draws an image.
    /// </summary>
    public abstract class ImageUIElementBase : UIElement
    {
        /// <summary>
        /// Creates the element under its parent.
        /// </summary>
        protected ImageUIElementBase(UIElement parent, Image image)
            : base(parent)
        {
            this.Image = image;
        }

        /// <summary>
        /// The image drawn.
        /// </summary>
        public Image Image { get; set; }

        /// <summary>
        /// When true the image is drawn scaled into the rect, else at its own size.
        /// </summary>
        public bool Scaled { get; set; }

        /// <summary>
        /// Draws the image.
        /// </summary>
        protected override void DrawForeground(ref UIElementDrawParams drawParams)
        {
            if (this.Image == null)
                return;
            if (this.Scaled)
                drawParams.Graphics.DrawImage(this.Image, this.Rect);
            else
                drawParams.Graphics.DrawImage(this.Image, new Rectangle(this.Rect.Location, this.Image.Size));
        }
    }

    /// <summary>
    /// An element that draws an image.
    /// </summary>
    public class ImageUIElement : ImageUIElementBase
    {
        /// <summary>
        /// Creates the element under its parent.
        /// </summary>
        public ImageUIElement(UIElement parent, Image image)
            : base(parent, image)
        {
        }
    }

    #endregion // ImageUIElementBase, ImageUIElement

    #region DependentTextUIElement

    /// <summary>
    /// Gives the text of a DependentTextUIElement.
    /// </summary>
    public interface IUIElementTextProvider
    {
        /// <summary>
        /// The text to draw.
        /// </summary>
        string GetText();
    }

    /// <summary>
    /// Draws its provider's text in its rect with the parent element's appearance.
    /// </summary>
    public class DependentTextUIElement : UIElement
    {
        private IUIElementTextProvider provider;

        /// <summary>
        /// Creates the element under its parent.
        /// </summary>
        public DependentTextUIElement(UIElement parent, IUIElementTextProvider provider)
            : base(parent)
        {
            this.provider = provider;
        }

        /// <summary>
        /// Draws the text with the parent's fore colour and alignment.
        /// </summary>
        protected override void DrawForeground(ref UIElementDrawParams drawParams)
        {
            AppearanceData appData = new AppearanceData();
            AppearancePropFlags flags = AppearancePropFlags.ForeColor | AppearancePropFlags.TextHAlign | AppearancePropFlags.TextVAlign;
            this.Parent.InitAppearance(ref appData, ref flags);
            Control control = this.Control;
            using (StringFormat format = new StringFormat())
            {
                format.Alignment = appData.TextHAlign == HAlign.Center ? StringAlignment.Center
                    : appData.TextHAlign == HAlign.Right ? StringAlignment.Far : StringAlignment.Near;
                format.LineAlignment = appData.TextVAlign == VAlign.Middle ? StringAlignment.Center
                    : appData.TextVAlign == VAlign.Bottom ? StringAlignment.Far : StringAlignment.Near;
                DrawUtility.DrawString(drawParams.Graphics, this.provider.GetText(), control != null ? control.Font : Control.DefaultFont,
                    appData.ForeColor.IsEmpty ? SystemColors.ControlText : appData.ForeColor, this.Rect, format, GdiDrawStringFlags.SingleLine);
            }
        }
    }

    #endregion // DependentTextUIElement
}
