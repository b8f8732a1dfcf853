using System;
using Infragistics.Win;
using System.Drawing;
using Infragistics.Win.Layout;


namespace Infragistics.Win.UltraWinGrid
{
	#region GroupByRowDescriptionUIElement

	/// <summary>
	/// AN Infragistics.Win.UIElement derived object used to represent the 
	/// description area of an UltraGridGroupByRow. This object's parent will 
	/// always be its row's element (an Infragistics.Win.UltraWinGrid.GroupByRowUIElement).
	/// </summary>
	public class GroupByRowDescriptionUIElement : Infragistics.Win.UIElement
	{
		#region Constructors
		
		internal GroupByRowDescriptionUIElement(UIElement parent) 
            : 
            base(parent)
		{}

		#endregion Constructors


		#region Properties 
		//	(public)


		/// <summary>
		///	The UltraGridGroupByRow represented by this UIElement.
		/// </summary>
        public UltraGridGroupByRow GroupByRow
		{
			get
			{
				// The row is found through the parent's context and not stored, so the element
				// always reflects the row its parent element currently shows.
				return (UltraGridGroupByRow)this.Parent.GetContext( typeof( UltraGridGroupByRow ), true );
			}
		}
		#endregion Properties 
		//	(public)

        
        #region BorderStyle


        /// <summary>
        ///     Gets the element border style. 
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                return UIElementBorderStyle.None;
            }
        }
        #endregion BorderStyle

        #region InitAppearance

        /// <summary>
        ///		Sets initial values of appearance properties that will be used
        /// by the draw phase methods. The appearance is resolved from the
        /// group-by row, taking hot tracking into account.
        /// </summary>
        protected override void InitAppearance( ref AppearanceData appData, ref AppearancePropFlags flags )
        {
            GroupByRow.ResolveAppearance(ref appData, ref flags, GridUtils.IsGroupByRowHotTracking(this));

            // always use middle alignment
            appData.TextVAlign = Infragistics.Win.VAlign.Middle;
        }
        #endregion InitAppearance

        #region CalcImageSize
        /// <summary>
        /// Measures only. Because there is no container element, no child element is created and no
        /// scroll bar adjustment applies. The result is the image size after it is scaled to fit
        /// availableHeight.
        /// </summary>
        internal static Size CalcImageSize(UltraGridGroupByRow row, int availableHeight)
        {
            Rectangle workRect = Rectangle.Empty;
            workRect.Height = availableHeight;
            return GroupByRowDescriptionUIElement.PositionImageHelper(row, ref workRect, null, null);
        }
        #endregion // CalcImageSize

        #region PositionImageHelper
        /// <summary>
        /// Places the row's image inside workRect and narrows workRect to the space left for the
        /// text. Returns the placed image size, or Size.Empty when no image is set or its size is
        /// not positive. With a null containerElem nothing is added, so the call only measures.
        /// </summary>
        internal static Size PositionImageHelper( UltraGridGroupByRow row, 
                                                  ref Rectangle workRect, 
                                                  GroupByRowDescriptionUIElement containerElem, 
                                                  UIElementsCollection oldElements )
		{
            UltraGridLayout layout = row.Layout;

			//
			// Get the Image from the appearance data
			//
			AppearanceData appData = new AppearanceData();
                
			AppearancePropFlags flags = 
				AppearancePropFlags.Image |
				AppearancePropFlags.ImageHAlign |
				AppearancePropFlags.ImageVAlign;

			row.ResolveAppearance(ref appData, ref flags, GridUtils.IsGroupByRowHotTracking(containerElem));
			
			Image image = null;
			Size imageSize = Size.Empty;
			Rectangle imageRect = Rectangle.Empty;

			if ( appData.HasPropertyBeenSet(AppearancePropFlags.Image) )
			{

                RowColRegionIntersectionUIElement rowColIntersectionElem
                    = containerElem == null
                    ? null
                    : (RowColRegionIntersectionUIElement)containerElem.GetAncestor(typeof(RowColRegionIntersectionUIElement));

                // The ancestor is looked up only when a container element exists, so the scroll
                // bar never reduces a measured width.
                if (rowColIntersectionElem != null)
                {
                    // We need to take into account the vertical scroll bar width in case where
                    // the workrect extends beyond the right edge of the row-col intersection
                    // element and there is a vertical scroll bar which overlaps its right
                    // edge. This can happen if row-col intersection extends completely to the
                    // right off the edge of the control.
                    //
                    if (workRect.Right > rowColIntersectionElem.Rect.Right)
                    {
                        RowScrollRegion rsr = rowColIntersectionElem.RowScrollRegion;
                        if (rsr != null && !rsr.ScrollbarRect.IsEmpty)
                            workRect.Width -= null != layout
                                ? layout.VerticalScrollBarWidthResolved
                                : ScaledSystemInformation.GetVerticalScrollBarWidth( rowColIntersectionElem.Control );
                    }
                }

                // get the size of the image
                //
                UIElement imageElem = null;

                // Check if this row has the image set instead of checking if the corresponding column
                // has its image set.
                //
                if (appData.Image is UltraGridGroupByRow.UseCellDataAsImage)
                {
                    #region External Image is used as image

					if (row.Column.Editor is EmbeddableImageRenderer)
					{
						EmbeddableImageRenderer renderer = layout.GroupByRowImageRenderer;
                        UltraGridRow childRow = row.FindFirstRegularRow();

						if (null != childRow)
						{
							EmbeddableEditorOwnerBase editorOwner = new ValueEmbeddableEditorOwner(childRow.GetCellValue( row.Column ));

							Object context = null;

							// The image is not resized here; the element scales it without
							// altering the size of the image itself.
							imageSize = renderer.GetSize(editorOwner, context, true, true, false);
							
	                        if (!imageSize.IsEmpty && null != containerElem)
	                            imageElem = renderer.GetEmbeddableElement(containerElem, editorOwner, context, false, false, false, false, CellUIElementBase.FindEmbeddableUIElement(oldElements, true));
						}
                    }
                    #endregion  // External Image is used as image
                }
                else
                {
                    #region Image in the ImageList is used as image

                    // get the image and size;
                    //
                    image = appData.GetImage(layout.Grid.ImageList);


                    if (null != image)
                    {
                        imageSize = image.Size;

                        if (null != containerElem)
                        {
                            // Reusing an element from the previous layout keeps the existing
                            // instance instead of building a new one on each pass.
                            imageElem = UIElement.ExtractExistingElement(oldElements, typeof(ImageUIElement), true);

                            if (null == imageElem)
                                imageElem = new ImageUIElement(containerElem, image);
                            else
                                ((ImageUIElementBase)imageElem).Image = image;

							// Since this is an ImageUIElement, we should use the
							// scaling capabilities
							((ImageUIElementBase)imageElem).Scaled = true;
                        }
                    }

                    #endregion // Image in the ImageList is used as image
                }

                if (imageSize.Width > 0 && imageSize.Height > 0)
                {
					// adjusted to keep proper aspect ratio.
					imageRect = new Rectangle(workRect.Location, imageSize);
					// Images only shrink, never grow, and keep their aspect ratio. For example, a
					// 32x16 image in an 8-pixel height gets ratio 0.5 and becomes 16x8.
					if (imageRect.Height > workRect.Height)
					{
						double aspectRatio = (double)workRect.Height / imageRect.Height;
						imageRect.Height = workRect.Height;
						imageRect.Width = (int)(imageRect.Width * aspectRatio);
					}

					// use alignment attributes to determine placement of image
					switch ( appData.ImageHAlign )
					{
						case HAlign.Left:
						case HAlign.Default:
							// The text starts 2 pixels past the image. For example, with
							// workRect.X 0 and a 16-wide image, adjust is 18, so the text starts
							// at 18 and loses 18 of its width.
							int adjust = 2 + imageRect.Right - workRect.X;
							workRect.X += adjust;
							workRect.Width -= adjust;
							break;
						case HAlign.Right:
							// The text is cut off at the image's left edge.
							imageRect.X = workRect.Right - imageRect.Width;
							workRect.Width = imageRect.Left - workRect.Left;
							break;
						default:
							// A centered image does not narrow workRect, so the text keeps the
							// full width under the image.
							imageRect.X += ( workRect.Width - imageRect.Width ) / 2;
							break;
					}
						
					switch ( appData.ImageVAlign )
					{
						case VAlign.Bottom:
							imageRect.Y = workRect.Bottom - imageRect.Height;
							break;

						// Default and Top leave the image at workRect.Y.
						case VAlign.Default:
						case VAlign.Top:
							break;

						default:
							imageRect.Y += ( workRect.Height - imageRect.Height )/ 2;
							break;
					}

                    if (null != containerElem && null != imageElem)
                    {
                        // In measure mode no element exists, but the size is still returned below.
                        imageElem.Rect = imageRect;
                        containerElem.ChildElements.Add(imageElem);
                    }

                    return imageRect.Size;
				}
			}

            return Size.Empty;
		}
		#endregion // PositionImageHelper

		#region PositionChildElements

		/// <summary>
		///  Lay out child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
            UltraGridGroupByRow row = this.GroupByRow;
            Rectangle workRect = this.RectInsideBorders;
			UIElementsCollection oldElements = this.ChildElements;

            // Set childElementsCollection to null. Normally this is set to null in
            // ElementsDirty call, however because of the optimizations in the
            // ChildElements override in UIElement, we have to set it to null manually.
            // Otherwise, we won't get a proper element back from ChildElements.
            //
            this.childElementsCollection = null;

			// The image is positioned first because it narrows workRect, and the text gets what is
			// left.
			PositionImageHelper( row, 
                                 ref workRect,
                                 this,
                                 oldElements );

			DependentTextUIElement textElem = 
                (DependentTextUIElement)ExtractExistingElement( oldElements, typeof(DependentTextUIElement), true );

            if ( null == textElem )
                textElem = new DependentTextUIElement(this, new GroupByRowDescriptionProvider(this) );


			// add the text element as a child
			//
			this.ChildElements.Add(textElem);

            textElem.Rect = workRect;


				// get rid of any unused child elements and empty the old children
			// collection since we won't need it anymore
			//
			oldElements.DisposeElements();
			// Unused old children are disposed before the list is cleared.
			oldElements.Clear();

		}  // PositionChildElements
		#endregion // PositionChildElements

        #region DrawBackColor

        /// <summary>
        /// Draws the back color
        /// </summary>
        /// <param name="drawParams">Draw parameters</param>
        protected override void DrawBackColor( ref UIElementDrawParams drawParams )
        {
			// don't do anything here
        }
		#endregion // DrawBackColor

        #region DrawImageBackground

        /// <summary>
        /// Draws the image background
        /// </summary>
        /// <param name="drawParams">Draw parameters</param>
        protected override void DrawImageBackground( ref UIElementDrawParams drawParams )
        {
			// don't do anything here
        }
		#endregion // DrawImageBackground

    }

	#endregion GroupByRowDescriptionUIElement
}
