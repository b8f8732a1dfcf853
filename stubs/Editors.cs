// A stand-in for the maker's shared library (Infragistics.Win): the embeddable editors the grid calls.
using System;
using System.Drawing;
using System.IO;

namespace Infragistics.Win
{
    #region EmbeddableEditorBase, EmbeddableEditorOwnerBase, EmbeddableUIElementBase

    /// <summary>
    /// Base of an editor that shows an owner's value.
    /// </summary>
    public abstract class EmbeddableEditorBase
    {
    }

    /// <summary>
    /// Gives an editor the value it shows.
    /// </summary>
    public abstract class EmbeddableEditorOwnerBase
    {
        /// <summary>
        /// The value for the owner context.
        /// </summary>
        public abstract object GetValue(object ownerContext);
    }

    /// <summary>
    /// The element of an editor.
    /// </summary>
    public abstract class EmbeddableUIElementBase : UIElement
    {
        /// <summary>
        /// Creates the element for an owner.
        /// </summary>
        protected EmbeddableUIElementBase(UIElement parent, EmbeddableEditorOwnerBase owner, object ownerContext)
            : base(parent)
        {
            this.Owner = owner;
            this.OwnerContext = ownerContext;
        }

        /// <summary>The owner whose value is shown.</summary>
        public EmbeddableEditorOwnerBase Owner { get; internal set; }

        /// <summary>The owner's context.</summary>
        public object OwnerContext { get; internal set; }
    }

    #endregion // EmbeddableEditorBase, EmbeddableEditorOwnerBase, EmbeddableUIElementBase

    #region EmbeddableImageRenderer

    /// <summary>
    /// Shows an owner's value as an image: an Image, or the bytes of one.
    /// </summary>
    public class EmbeddableImageRenderer : EmbeddableEditorBase
    {
        /// <summary>
        /// The size of the owner's image, empty when the value is no image.
        /// </summary>
        public Size GetSize(EmbeddableEditorOwnerBase owner, object ownerContext, bool includeEditElements, bool resolveDefault, bool isPrinting)
        {
            Image image = EmbeddableImageRenderer.GetImage(owner, ownerContext);
            return image != null ? image.Size : Size.Empty;
        }

        /// <summary>
        /// The element that draws the owner's image: the previous element when it is one of this renderer's, else a new one.
        /// </summary>
        public EmbeddableUIElementBase GetEmbeddableElement(UIElement parent, EmbeddableEditorOwnerBase owner, object ownerContext,
            bool includeEditElements, bool reserveSpaceForEditElements, bool drawAsActive, bool isToolTip, EmbeddableUIElementBase previousElement)
        {
            ImageRendererUIElement element = previousElement as ImageRendererUIElement;
            if (element == null)
                return new ImageRendererUIElement(parent, owner, ownerContext);
            element.Owner = owner;
            element.OwnerContext = ownerContext;
            return element;
        }

        private static Image GetImage(EmbeddableEditorOwnerBase owner, object ownerContext)
        {
            object value = owner.GetValue(ownerContext);
            byte[] bytes = value as byte[];
            return bytes != null ? Image.FromStream(new MemoryStream(bytes)) : value as Image;
        }

        // Draws the owner's image scaled into its rect.
        private class ImageRendererUIElement : EmbeddableUIElementBase
        {
            internal ImageRendererUIElement(UIElement parent, EmbeddableEditorOwnerBase owner, object ownerContext)
                : base(parent, owner, ownerContext)
            {
            }

            protected override void DrawForeground(ref UIElementDrawParams drawParams)
            {
                Image image = EmbeddableImageRenderer.GetImage(this.Owner, this.OwnerContext);
                if (image != null)
                    drawParams.Graphics.DrawImage(image, this.Rect);
            }
        }
    }

    #endregion // EmbeddableImageRenderer
}
