/*
 * Computes and applies resizes of items (headers, columns, auto-size cells and groups) in a band's
 * grid-bag row layout. GetLayoutResizeItems finds the layout manager and the preferred and actual
 * item dimensions for an item. It starts from the UI element's ancestors and falls back to the
 * band's header or row layout manager. GetLayoutItemResizeRange turns those dimensions and the
 * manager's minimum column widths and row heights into width and height limits.
 * ResizeLayoutItemHelper turns a delta or target size into new preferred sizes through
 * SetLayoutItemPreferredSize, raising before and after events. While it runs, it sets
 * dontVerifyRowLayoutCache and the grid's designer-notification flag, and it restores both in a
 * finally block.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Windows.Forms;

using Infragistics.Shared;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.Layout;
using System.Drawing.Design;
using System.Diagnostics.CodeAnalysis;

namespace Infragistics.Win.UltraWinGrid
{
	#region UltraGridBand Class

    /// <summary>
    /// A class that contains settings which will be applied to different rows
    /// in a <b>UltraGrid</b>.
    /// </summary>
    /// <remarks>
    /// <p class="body">
    /// Bands contain column settings which will be shared by every row in the band. Additionally,
    /// a band provides control of sorting behavior, row filtering, hidden rows, and hierarchical
    /// band relationships. 
	/// </p>
    /// </remarks>
    public partial class UltraGridBand : KeyedSubObjectBase, ISelectionStrategyProvider, ISerializable, ILayoutGroup
    {		
		#region Layout Manager helper methods
		/// <summary>
		/// Acts only for headers, columns, auto-size cell items and group items; for any other item
		/// every output stays empty or null. When the element resolves to a grid-bag item,
		/// preferred dims are computed fresh from the cached container calc size. Otherwise the
		/// band's header or row manager and its cached dims are used, with actual dims equal to
		/// preferred. recalcPreferredItemDims forces a fresh preferred calculation and clears
		/// actual dims, so they are rebuilt below.
		/// </summary>
		internal void GetLayoutResizeItems( UIElement elem,
				ref Infragistics.Win.Layout.ILayoutItem resizeItem,
				System.Drawing.Size containerSize,
				out Infragistics.Win.Layout.GridBagLayoutManager gridBagLM,
				out System.Drawing.Size preferredLayoutSize,
				out Infragistics.Win.Layout.GridBagLayoutItemDimensionsCollection preferredItemDims,
				out Infragistics.Win.Layout.GridBagLayoutItemDimensionsCollection actualItemDims,
				bool recalcPreferredItemDims )
		{
			// Outputs start empty so callers can test for null when the item type does not qualify
			// or no manager is found.
			preferredLayoutSize = Size.Empty;
			gridBagLM = null;
			preferredItemDims = null;
			actualItemDims = null;
			if( resizeItem is Infragistics.Win.UltraWinGrid.HeaderBase ||
				resizeItem is Infragistics.Win.UltraWinGrid.UltraGridColumn ||
				resizeItem is Infragistics.Win.UltraWinGrid.RowAutoSizeLayoutManagerHolder.CellLayoutItem ||
				resizeItem is Infragistics.Win.UltraWinGrid.GroupLayoutItemBase)
			{
				// resizeItem is ref and is replaced by the item the element maps to, so callers go
				// on with the item the layout manager actually holds.
				Infragistics.Win.Layout.ILayoutItem tmp = elem != null ? this.GetLayoutItemFromElem(elem, out gridBagLM, resizeItem) : null;
				if ( tmp != null && gridBagLM != null ) 
				{
					resizeItem = tmp;
					// actualItemDims is left null on this path, so the block at the end always
					// computes it for containerSize.
					preferredLayoutSize = gridBagLM.CalculatePreferredSize(this.GetCachedLayoutContainerCalcSize(), null);
					preferredItemDims = gridBagLM.GetLayoutItemDimensions(new LayoutContainerCalcSize(preferredLayoutSize), null);
				}
				else if ( resizeItem is Infragistics.Win.UltraWinGrid.HeaderBase && this.AreColumnHeadersInSeparateLayoutArea ) 
				{
					gridBagLM = this.gridBagHeaderLayoutManager;
					actualItemDims = preferredItemDims = this.LayoutItemDimensionsHeaderArea;
					preferredLayoutSize = this.PreferredHeaderLayoutSize;
				}
				else
				{
					gridBagLM = this.gridBagRowLayoutManager;
					actualItemDims = preferredItemDims = this.LayoutItemDimensionsCellArea;
					preferredLayoutSize = this.PreferredRowLayoutSize;
				}
				if ( recalcPreferredItemDims && gridBagLM != null ) 
				{
					preferredLayoutSize = gridBagLM.CalculatePreferredSize(this.GetCachedLayoutContainerCalcSize(), null);
					preferredItemDims = gridBagLM.GetLayoutItemDimensions(new LayoutContainerCalcSize(preferredLayoutSize), null);
					actualItemDims = null;
				}

				// A zero container dimension means "use the preferred one". Example: container (0,
				// 40) with preferred (300, 38) gives (300, 40). The height gap of 2 is not above
				// 10, so cached actual dims, if any, are kept.
				if ( containerSize.Width == 0 )
					containerSize.Width = preferredLayoutSize.Width;
				if ( containerSize.Height == 0 )
					containerSize.Height = preferredLayoutSize.Height;
					
				// Recalculate the actual dims if the container size differs from the preferred
				// size by more than 10 in either direction, or if there are none yet.
				if ( ( Math.Abs(containerSize.Width - preferredLayoutSize.Width) > 10 || 
					Math.Abs(containerSize.Height - preferredLayoutSize.Height) > 10 ||
					actualItemDims == null ) )
				{
					actualItemDims = gridBagLM.GetLayoutItemDimensions(new LayoutContainerCalcSize(containerSize), null);
				}
			}			
		}


		/// <summary>
		/// Only column headers and columns report a MaximumSize; any other item gets (0,0), and
		/// callers treat a zero component as "no maximum".
		/// </summary>
		private static Size GetLayoutItemMaxSize(Infragistics.Win.Layout.ILayoutItem item)
		{
			System.Drawing.Size size = new System.Drawing.Size(0,0);
			if ( item is Infragistics.Win.UltraWinGrid.ColumnHeader )
				size = ((Infragistics.Win.UltraWinGrid.ColumnHeader)item).MaximumSize;
			else if ( item is Infragistics.Win.UltraWinGrid.UltraGridColumn )
				size = ((Infragistics.Win.UltraWinGrid.UltraGridColumn)item).MaximumSize;
			return size;
		}

		/// <summary>
		/// Convenience overload with no UI element, so the header or row manager fallback in
		/// GetLayoutResizeItems is used.
		/// </summary>
		internal void GetLayoutItemResizeRange(
			Infragistics.Win.Layout.ILayoutItem resizeItem,
			System.Drawing.Size containerSize,
			ref int minWidth, ref int maxWidth,
			ref int minHeight, ref int maxHeight )
		{
			Size size;
			this.GetLayoutItemResizeRange(null, resizeItem,
				containerSize, ref minWidth, ref maxWidth, ref minHeight, ref maxHeight, out size);
		}
		internal void GetLayoutItemResizeRange(
			UIElement elem,
			Infragistics.Win.Layout.ILayoutItem resizeItem,
			System.Drawing.Size containerSize,
			ref int minWidth, ref int maxWidth,
			ref int minHeight, ref int maxHeight )
		{
			Size size;
			this.GetLayoutItemResizeRange( elem, resizeItem,
				containerSize, ref minWidth, ref maxWidth, ref minHeight, ref maxHeight, out size);
		}
		/// <summary>
		/// Outputs edges first: rLeft/rTop are the smallest allowed right/bottom edges, and
		/// rRight/rBottom the largest. Each laid-out item that ends on the same column (or row)
		/// edge as the resized item raises the minimum by its own minimum size and lowers the
		/// maximum by its maximum size. An item ending strictly inside the resized span limits only
		/// the minimum. Edges are converted back to sizes at the end.
		/// </summary>
		internal void GetLayoutItemResizeRange(
			UIElement elem,
			Infragistics.Win.Layout.ILayoutItem resizeItem,
			System.Drawing.Size containerSize,
			ref int minWidth, ref int maxWidth,
			ref int minHeight, ref int maxHeight,
			out Size currSize)
		{
			currSize = Size.Empty;
			// The ref values passed in are discarded; all four stay 0 when the guard below
			// returns, and a max of 0 means unbounded.
			minWidth = maxWidth = minHeight = maxHeight = 0;
			Infragistics.Win.Layout.GridBagLayoutItemDimensionsCollection preferredItemDims = null, actualItemDims = null;
			Infragistics.Win.Layout.GridBagLayoutManager gbLM;
			Size preferredLayoutSize;
			this.GetLayoutResizeItems(elem, ref resizeItem, containerSize, out gbLM, out preferredLayoutSize, out preferredItemDims, out actualItemDims, false );
			if ( gbLM == null ||	preferredItemDims == null || actualItemDims == null || resizeItem == null || !actualItemDims.Exists( resizeItem ) )
				return;
			Infragistics.Win.Layout.GridBagLayoutItemDimensions rsDim = actualItemDims[ resizeItem ];
			int ox = rsDim.OriginX;
			int sx = rsDim.SpanX;
			int oy = rsDim.OriginY;
			int sy = rsDim.SpanY;
			// Starting edges come from the resized item's own minimum size; the loop can only push
			// them outward.
			int rLeft = rsDim.Bounds.Left + resizeItem.MinimumSize.Width;	// Right Edge of Min Size
			int rTop = rsDim.Bounds.Top + resizeItem.MinimumSize.Height;	// Bottom Edge of Min Size
			currSize = rsDim.Bounds.Size;
			minWidth = resizeItem.MinimumSize.Width;
			minHeight = resizeItem.MinimumSize.Height;

			Size maxSize = GetLayoutItemMaxSize(resizeItem);
			// Int32.MaxValue marks "no maximum", so Math.Min below can only tighten the bound.
			int rRight = maxSize.Width > 0 ? rsDim.Bounds.Left + maxSize.Width : Int32.MaxValue;
			int rBottom = maxSize.Height > 0 ? rsDim.Bounds.Top + maxSize.Height : Int32.MaxValue;
			for( int i=0; i<gbLM.LayoutItems.Count; i++ )
			{
				Infragistics.Win.Layout.ILayoutItem item = gbLM.LayoutItems[i];
				Infragistics.Win.Layout.GridBagLayoutItemDimensions itemDim = actualItemDims.Exists( item ) ? actualItemDims[item] : null;
				if ( itemDim != null)
				{
					int dimOx = itemDim.OriginX;
					int dimSx = itemDim.SpanX;
					int dimOy = itemDim.OriginY;
					int dimSy = itemDim.SpanY;
					Infragistics.Win.UltraWinGrid.UltraGridBand.MinBounds minBounds = this.GetMinBounds( gbLM, dimOx, dimSx, dimOy, dimSy );
					Insets padding = RowLayoutColumnInfo.GetItemInsetsHelper( item );
					Size size = GetLayoutItemMaxSize(item);

					// Items sharing the right edge move with it, so the edge cannot go left of
					// where they reach their minimum width plus right inset.
					if ( dimOx + dimSx == ox + sx ) 
					{
						rLeft =  Math.Max( rLeft, minBounds.MinLeft + item.MinimumSize.Width + padding.Right );
						if ( size.Width > 0 )
							rRight = Math.Min( rRight, itemDim.Bounds.Left + size.Width + padding.Right );
					}
					else if ( dimOx + dimSx < ox + sx && dimOx + dimSx > ox ) 
					{
						// An item whose columns end inside the resized item's span keeps the edge
						// to the right of the minimum widths of all columns up to its end.
						rLeft =  Math.Max( rLeft, minBounds.MinRight + padding.Right );
					}
					if ( dimOy + dimSy == oy + sy ) 
					{
						rTop =  Math.Max( rTop, minBounds.MinTop + item.MinimumSize.Height + padding.Bottom );
						if ( size.Height > 0 )
							rBottom = Math.Min( rBottom, itemDim.Bounds.Top + size.Height + padding.Bottom );
					}
					else if ( dimOy + dimSy < oy + sy && dimOy + dimSy > oy ) 
					{
						rTop =  Math.Max( rTop, minBounds.MinBottom + padding.Bottom );
					}
				}
			}
			// Example: Bounds.Left 100, own minimum width 20 gives rLeft 120. A same-edge item
			// with MinLeft 90, minimum width 40 and right inset 2 raises rLeft to 132. The resized
			// item's right inset of 2 then gives minWidth 132-100-2 = 30.
			Insets itemPadding = RowLayoutColumnInfo.GetItemInsetsHelper( resizeItem );
			minWidth = Math.Max( 0, rLeft - rsDim.Bounds.Left - itemPadding.Right );
			minHeight = Math.Max( 0, rTop - rsDim.Bounds.Top - itemPadding.Bottom );
			// Without a maximum anywhere, maxWidth/maxHeight stay 0.
			if ( rRight != Int32.MaxValue )
				maxWidth = rRight - rsDim.Bounds.Left - itemPadding.Right;
			if ( rBottom != Int32.MaxValue )
				maxHeight = rBottom - rsDim.Bounds.Top - itemPadding.Bottom;
		}

		/// <summary>
		/// Overload that reads the origin and span out of an item's grid-bag dimensions.
		/// </summary>
		private MinBounds GetMinBounds( Infragistics.Win.Layout.GridBagLayoutManager gblm, Infragistics.Win.Layout.GridBagLayoutItemDimensions gbItemDim )
		{
			int ox = gbItemDim.OriginX;
			int sx = gbItemDim.SpanX;
			int oy = gbItemDim.OriginY;
			int sy = gbItemDim.SpanY;
			return this.GetMinBounds( gblm, ox, sx, oy, sy );
		}

		/// <summary>
		/// Sums the manager's minimum column widths before originX, and also up to originX+spanX;
		/// rows are summed the same way. Example: MinColumnWidths {10,20,30}, originX 1, spanX 2
		/// gives 10 and 60. The four sums are passed to MinBounds in the order before-X, before-Y,
		/// through-X, through-Y.
		/// </summary>
		private MinBounds GetMinBounds( Infragistics.Win.Layout.GridBagLayoutManager gblm, int originX, int spanX, int originY, int spanY )
		{
			int minWidthCell = 0;	
			int minHeightCell = 0;	
			int minWidthRowCol = 0;	
			int minHeightRowCol = 0;	
			int x = originX;
			int y = originY;
			int endX = x + spanX;
			int endY = y + spanY;
			int[] minColWidths = gblm.MinColumnWidths;
			int[] minRowHeights = gblm.MinRowHeights;
			for ( int i=0; i<minColWidths.Length; i++ ) 
			{
				if ( i < x )
					minWidthCell +=  minColWidths[i];
				if ( i < endX )
					minWidthRowCol += minColWidths[i];
			}
			for ( int i=0; i<minRowHeights.Length; i++ ) 
			{
				if ( i < y )
					minHeightCell +=  minRowHeights[i];
				if ( i < endY )
					minHeightRowCol += minRowHeights[i];
			}
			return new MinBounds( minWidthCell, minHeightCell, minWidthRowCol, minHeightRowCol );
		}

		internal static System.Drawing.Size GetLayoutItemPreferredSize(Infragistics.Win.Layout.ILayoutItem item)
		{
			return item.PreferredSize;
		}

		/// <summary>
		/// Overload that writes the real preferred sizes rather than the autofit override sizes.
		/// </summary>
		internal void SetLayoutItemPreferredSize(Infragistics.Win.Layout.ILayoutItem item,
			System.Drawing.Size size,
			bool modifyWidth, bool modifyHeight )
		{
			this.SetLayoutItemPreferredSize(item, size, modifyWidth, modifyHeight, false);
		}

		/// <summary>
		/// Headers store into the label size and columns into the cell size. A dimension not being
		/// modified is reset to the stored value, so only the requested side changes. When headers
		/// are in a separate layout area, the partner size (cell for a header, label for a column)
		/// is capped in the modified dimension: height in card view, width otherwise. Auto-size
		/// cell items split the change: height into the cell's own override, width into the
		/// column's cell size.
		/// </summary>
		internal void SetLayoutItemPreferredSize(Infragistics.Win.Layout.ILayoutItem item,
			System.Drawing.Size size,
			bool modifyWidth, bool modifyHeight,
			bool onlySetAutoFitAllColumnsOverrideSize )
		{
			UltraGridColumn column = null;
			if ( item is Infragistics.Win.UltraWinGrid.HeaderBase )
			{
				RowLayoutColumnInfo ci = ((Infragistics.Win.UltraWinGrid.HeaderBase)item).RowLayoutColumnInfo;
				if ( !modifyWidth )
					size.Width = ci.PreferredLabelSize.Width;
				if ( !modifyHeight )
					size.Height = ci.PreferredLabelSize.Height;
				if( onlySetAutoFitAllColumnsOverrideSize )
					ci.autoFitAllColumns_preferredLabelSizeOverride = size;
				else
					ci.PreferredLabelSize = size;
				if ( this.AreColumnHeadersInSeparateLayoutArea ) 
				{
					// Example outside card view: modifyWidth with a new label width of 80 and a
					// cell width of 120 gives a cell width of 80; a cell width of 60 stays
					// unchanged.
					System.Drawing.Size size2 = ci.PreferredCellSize;
					if( this.CardView )
					{
						if( modifyHeight && size2.Height > size.Height )
							size2.Height = size.Height;
					}
					else 
					{
						if ( modifyWidth && size2.Width > size.Width )
							size2.Width = size.Width;
					}
					if( onlySetAutoFitAllColumnsOverrideSize )
						ci.autoFitAllColumns_preferredCellSizeOverride = size2;
					else
						ci.PreferredCellSize = size2;
				}
            }
			else if ( item is Infragistics.Win.UltraWinGrid.UltraGridColumn )
			{
				column = (Infragistics.Win.UltraWinGrid.UltraGridColumn)item;
				if ( !modifyWidth )
					size.Width = column.RowLayoutColumnInfo.PreferredCellSize.Width;
				if ( !modifyHeight )
					size.Height = column.RowLayoutColumnInfo.PreferredCellSize.Height;
				// while autofitting all resizeable columns, we need to store
				// the new size as an override size
				if( onlySetAutoFitAllColumnsOverrideSize )
					column.RowLayoutColumnInfo.autoFitAllColumns_preferredCellSizeOverride = size;
				else
					column.RowLayoutColumnInfo.PreferredCellSize = size;
				if ( this.AreColumnHeadersInSeparateLayoutArea ) 
				{
					System.Drawing.Size size2 = column.RowLayoutColumnInfo.PreferredLabelSize;
					if( this.CardView )
					{
						if( modifyHeight && size2.Height > size.Height )
							size2.Height = size.Height;
					}
					else 
					{
						if ( modifyWidth && size2.Width > size.Width )
							size2.Width = size.Width;
					}
					if( onlySetAutoFitAllColumnsOverrideSize )
						column.RowLayoutColumnInfo.autoFitAllColumns_preferredLabelSizeOverride = size2;
					else
						column.RowLayoutColumnInfo.PreferredLabelSize = size2;
				}
			}
			else if ( item is RowAutoSizeLayoutManagerHolder.CellLayoutItem )
			{
				RowAutoSizeLayoutManagerHolder.CellLayoutItem cli = (RowAutoSizeLayoutManagerHolder.CellLayoutItem)item;
				System.Drawing.Size size2;
				if ( modifyHeight )
				{
					size2 = cli.PreferredSizeOverride;
					size2.Height = size.Height;
					cli.PreferredSizeOverride = size2;
				}
				if ( modifyWidth )
				{
					// Width is written to the column's RowLayoutColumnInfo, not the cell, so it
					// applies to the whole column.
					size2 = cli.Column.RowLayoutColumnInfo.PreferredCellSize;
					size2.Width  = size.Width;
					cli.Column.RowLayoutColumnInfo.PreferredCellSize = size2;
				}
			}
		
		}
		/// <summary>
		/// Looks for a layout manager among the element's ancestors in a fixed order: row cell area
		/// (the row's manager), band headers, then summary footer; the first one found wins.
		/// Returns null when none is found. gridBagLayoutManager is null when the found manager is
		/// not a grid-bag one.
		/// </summary>
		internal Infragistics.Win.Layout.ILayoutItem GetLayoutItemFromElem( 
			UIElement elem,
			out Infragistics.Win.Layout.GridBagLayoutManager gridBagLayoutManager,
			Infragistics.Win.Layout.ILayoutItem layoutItem )
		{
			gridBagLayoutManager = null;
			Infragistics.Win.Layout.LayoutManagerBase lm = null;
			if ( lm == null ) 
			{
				// elem is dereferenced here, so callers must pass a non-null element;
				// GetLayoutResizeItems checks that before calling.
				RowCellAreaUIElementBase rowCellAreaElem = (RowCellAreaUIElementBase)elem.GetAncestor( typeof(RowCellAreaUIElementBase) );
				UltraGridRow row = rowCellAreaElem != null ? rowCellAreaElem.Row : null;
				if ( row != null ) 
				{
					if ( RowSizing.Sychronized != row.Band.RowSizingResolved && RowSizing.Fixed != row.Band.RowSizingResolved )
					{
						RowAutoSizeLayoutManagerHolder rowAutoSizeLMH = row.RowAutoSizeLayoutManagerHolder;
					}
					lm = row.LayoutManager;
				}
			}
			if ( lm == null ) 
			{
				BandHeadersUIElement bandHdrUIElem = (BandHeadersUIElement)elem.GetAncestor( typeof( BandHeadersUIElement ) );
				if ( bandHdrUIElem != null && bandHdrUIElem.Band != null )
					lm = bandHdrUIElem.Band.HeaderLayoutManager;
			}
			if ( lm == null )
			{
				SummaryFooterUIElement summaryFooterElem = (SummaryFooterUIElement)elem.GetAncestor( typeof( SummaryFooterUIElement ) );

				// A footer with a display-area context uses that context's summary manager;
				// otherwise the band's default SummaryLayoutManager is used.
				if (summaryFooterElem != null)
					lm = summaryFooterElem.SummaryDisplayAreaContext != null
						? this.GetSummaryLayoutManager(summaryFooterElem.SummaryDisplayAreaContext)
						: this.SummaryLayoutManager;
			}
			layoutItem = lm != null ? LayoutUtility.GetAssociatedLayoutItem( lm, elem, layoutItem ) : null;
			gridBagLayoutManager = lm as Infragistics.Win.Layout.GridBagLayoutManager;
			return layoutItem;
		}
	
		/// <summary>
		/// Set column sizes to their autofit sizes. To be used when all the columns
		/// are autofit.
		/// </summary>
		private void SetAutoFitColumnsPreferredSizeOverrides( Infragistics.Win.Layout.GridBagLayoutManager gblm,
			Infragistics.Win.Layout.GridBagLayoutItemDimensionsCollection itemDims,
			Infragistics.Win.Layout.ILayoutItem exception,
			bool modifyWidth,
			bool modifyHeight,
			bool onlySetAutoFitAllColumnsOverrideSize )
		{
			// Copies each item's current bounds into its preferred size (or autofit override),
			// freezing the present layout before further changes. Items with no column, no
			// dimensions, or equal to the exception are skipped.
			foreach ( Infragistics.Win.Layout.ILayoutItem item in gblm.LayoutItems ) 
			{
				if ( item != exception ) 
				{
					Infragistics.Win.Layout.GridBagLayoutItemDimensions itemDim = itemDims.Exists( item ) ? itemDims[item] : null;
					UltraGridColumn column = RowLayoutColumnInfo.GetColumnFromLayoutItem( item );
					RowLayoutColumnInfo ci = column != null ? column.RowLayoutColumnInfo : null; 
					if ( ci != null && itemDim != null )
						this.SetLayoutItemPreferredSize( item, itemDim.Bounds.Size, modifyWidth, modifyHeight, onlySetAutoFitAllColumnsOverrideSize );
				}
			}
		}
		#endregion // Layout Manager helper methods
                		
		#region Internal Resizing

		#region RowLayout Resizing
		/// <summary>
		/// Overload with no UI element, so the header or row manager fallback is used.
		/// </summary>
		internal void ResizeLayoutItem( 
			Infragistics.Win.Layout.ILayoutItem resizeItem,
			System.Drawing.Size containerSize,
			System.Drawing.Point delta )
		{
			this.ResizeLayoutItem(null, resizeItem, containerSize, delta);
		}
		/// <summary>
		/// Works out the target size, then raises BeforeRowLayoutItemResized, which can cancel it
		/// or change the size. It then rewrites the preferred sizes of every item that shares the
		/// resized item's right or bottom edge. When widths change with AutoFitAllColumns it
		/// recalculates and retries up to 20 passes. Afterwards it adjusts the card label width or
		/// the row height, and finally raises AfterRowLayoutItemResized.
		/// </summary>
		internal void ResizeLayoutItemHelper( 
			UIElement elem,
			Infragistics.Win.Layout.ILayoutItem resizeItem,
			System.Drawing.Size containerSize,
			System.Drawing.Size itemTargetSize,
			System.Drawing.Point delta,
			bool raiseResizeNotification,
			bool modifyWidthDimension,
			bool modifyHeightDimension )
		{
			// Nothing to do when neither dimension changes.
			if ( !(modifyHeightDimension || modifyWidthDimension) )
				return;
			Infragistics.Win.Layout.GridBagLayoutItemDimensionsCollection preferredItemDims = null, actualItemDims = null;
			Infragistics.Win.Layout.GridBagLayoutManager gbLM;
			Size preferredLayoutSize;

			// get the layout manager etc. BEFORE the manual row resize below!
			this.GetLayoutResizeItems( elem, ref resizeItem, containerSize, out gbLM, out preferredLayoutSize,
				out preferredItemDims, out actualItemDims, false );

			// With synchronized row sizing, current heights are frozen into preferred sizes, the
			// layout is recomputed, and all rows are resized to the synchronized height, before
			// the item's own change.
			if ( modifyHeightDimension && this.synchronizedRowHeight > 0 && this.RowSizingResolved == RowSizing.Sychronized ) 
			{
				this.SetAutoFitColumnsPreferredSizeOverrides( gbLM, actualItemDims, null, false, true, false );
				gbLM.InvalidateLayout();
				this.GetLayoutResizeItems( elem, ref resizeItem, containerSize, out gbLM, out preferredLayoutSize,
					out preferredItemDims, out actualItemDims, true );
				this.ResizeRow( null, this.synchronizedRowHeight, false );
			}
			// For free row sizing inside a row, heights are likewise frozen and the dims
			// recomputed, so later height deltas start from what is on screen.
			if ( elem != null && modifyHeightDimension && RowSizing.Sychronized != this.RowSizingResolved )
			{
				RowCellAreaUIElementBase rowCellAreaElem = (RowCellAreaUIElementBase)elem.GetAncestor( typeof(RowCellAreaUIElementBase) );
				UltraGridRow row = rowCellAreaElem != null ? rowCellAreaElem.Row : null;
				if ( row != null ) 
				{
					this.SetAutoFitColumnsPreferredSizeOverrides( gbLM, actualItemDims, null, false, true, false );
					gbLM.InvalidateLayout();
					this.GetLayoutResizeItems( elem, ref resizeItem, containerSize, out gbLM, out preferredLayoutSize,
						out preferredItemDims, out actualItemDims, true );
				}
			}
			
			if ( gbLM == null || preferredItemDims == null || actualItemDims == null || resizeItem == null || !actualItemDims.Exists( resizeItem ) )
				return;
			Infragistics.Win.Layout.GridBagLayoutItemDimensions rsDim = actualItemDims[ resizeItem ];
			int ox = rsDim.OriginX;
			int sx = rsDim.SpanX;
			int oy = rsDim.OriginY;
			int sy = rsDim.SpanY;
			Size rsSize = rsDim.Bounds.Size;

			// based on preferred size set delta
			if ( itemTargetSize.IsEmpty ) 
			{
				itemTargetSize.Width = rsSize.Width + delta.X;
				itemTargetSize.Height = rsSize.Height + delta.Y;
			}
			// ensure we only modify one dimension at a time
			if ( !modifyWidthDimension )
				itemTargetSize.Width = rsSize.Width;
			if ( !modifyHeightDimension )
				itemTargetSize.Height = rsSize.Height;

			UltraGridLayout layout = this.Layout;
			UltraGrid grid = layout.Grid as UltraGrid;
			if ( grid != null && raiseResizeNotification ) 
			{
				BeforeRowLayoutItemResizedEventArgs e = new BeforeRowLayoutItemResizedEventArgs( resizeItem, rsSize, itemTargetSize );
				grid.FireEvent( GridEventIds.BeforeRowLayoutItemResized, e );
				// A cancelled event leaves the layout untouched, and no After event is raised.
				if ( e.Cancel )
					return;
				itemTargetSize = e.NewSize;
			}
			UltraGridBase grdBase = layout.Grid;
			// Saves the grid's designer-notification setting; the finally block puts it back even
			// if an exception is thrown.
			bool dontNotifyDesignerValue = grdBase != null && grdBase.DesignerChangeNotificationsDisabled;
			try
			{
				if ( grdBase != null )
					grdBase.DesignerChangeNotificationsDisabled = true;

				this.dontVerifyRowLayoutCache = true;

				bool autoFit = layout.AutoFitAllColumns;

				// Multiple passes only when widths change under AutoFitAllColumns; each later pass
				// rechecks whether the item reached the target width.
				int loop = modifyWidthDimension && autoFit ? 20 : 1;	
				int deltaWidth = modifyWidthDimension ? itemTargetSize.Width - rsDim.Bounds.Width : 0;
				int deltaHeight = modifyHeightDimension ? itemTargetSize.Height - rsDim.Bounds.Height : 0;
				for( int iLoop = 0; iLoop < loop; iLoop++ )
				{
					// The dimensions at the start of the pass are the base for the item loop, even
					// though later passes refresh actualItemDims before it runs.
					Infragistics.Win.Layout.GridBagLayoutItemDimensionsCollection preferredDims = actualItemDims;
					if( iLoop > 0 )
					{
						gbLM.InvalidateLayout();
						this.GetLayoutResizeItems( elem, ref resizeItem, containerSize, out gbLM, out preferredLayoutSize,
							out preferredItemDims, out actualItemDims, true );
						if( autoFit )
						{
							this.SetAutoFitColumnsPreferredSizeOverrides( gbLM, actualItemDims, null, true, false, true );
							gbLM.InvalidateLayout();
							this.GetLayoutResizeItems( elem, ref resizeItem, containerSize, out gbLM, out preferredLayoutSize,
								out preferredItemDims, out actualItemDims, true );
						}
						rsDim = actualItemDims[ resizeItem ];
						// Exits when the target width is reached, or after the last pass even if
						// it was not reached.
						if ( itemTargetSize.Width == rsDim.Bounds.Width ) break;			// resized properly, exit loop
						if ( 1+iLoop == loop ) break;									// last loop, resizing failed

						// Let's subtract the deltas of prev and current
						// to determine how much we are trying to resize
						// by. If our resize fails we'll continue to increase
						// by double (should help in case anchor/minsizes/min-
						// column width reach max)
						//
						int deltaWidth2 = itemTargetSize.Width - rsDim.Bounds.Width;
						// If the shortfall equals the delta just applied, the pass had no effect
						// and the delta is doubled. Example: previous delta 10, target 150, width
						// still 140, so the next delta is 20. Otherwise the remaining shortfall is
						// used.
						if ( deltaWidth2 == deltaWidth )
							deltaWidth2 = deltaWidth * 2;
						deltaWidth = modifyWidthDimension ? deltaWidth2 : 0;
						deltaHeight = modifyHeightDimension ? itemTargetSize.Height - rsDim.Bounds.Height : 0;
					}
					for( int i=0; i<gbLM.LayoutItems.Count; i++ )
					{
						Infragistics.Win.Layout.ILayoutItem item = gbLM.LayoutItems[i];
						Infragistics.Win.Layout.GridBagLayoutItemDimensions itemDim = preferredDims.Exists( item ) ? preferredDims[item] : null;
						if ( itemDim != null )
						{
							int dimOx = itemDim.OriginX;
							int dimSx = itemDim.SpanX;
							int dimOy = itemDim.OriginY;
							int dimSy = itemDim.SpanY;
							float scaleWidth = 1;
							float scaleHeight = 1;
							int currWidth = preferredItemDims[ item ].Bounds.Width, currHeight = preferredItemDims[ item ].Bounds.Height;
							int compWidth = itemDim.Bounds.Width, compHeight = itemDim.Bounds.Height;
							// Scale maps actual pixels to preferred units. Example: preferred
							// width 120 and actual 100 give 1.2, so a delta of 10 becomes 120+12 =
							// 132.
							if ( currWidth != compWidth ) scaleWidth = (float)currWidth/compWidth;
							if ( currHeight != compHeight ) scaleHeight = (float)currHeight/compHeight;
							// Only items whose right (or bottom) grid edge coincides with the
							// resized item's edge are changed.
							bool modWidth = deltaWidth != 0 && dimOx + dimSx == ox + sx;
							bool modHeight = deltaHeight != 0 && dimOy + dimSy == oy + sy;
							if ( modWidth || modHeight )
							{
								System.Drawing.Size prefSize = GetLayoutItemPreferredSize(item);
								System.Drawing.Size minSize = item.MinimumSize;
								if ( modWidth ) 
								{
									// Shrinking never widens an item and growing never narrows it;
									// the result is then raised to the item's minimum size.
									if ( deltaWidth < 0 )
										prefSize.Width = Math.Min( prefSize.Width, (int)(currWidth + deltaWidth*scaleWidth) );
									else
										prefSize.Width = Math.Max( prefSize.Width, (int)(currWidth + deltaWidth*scaleWidth) );

									if ( prefSize.Width < minSize.Width )
										prefSize.Width = minSize.Width;
								}
								if ( modHeight ) 
								{
									if ( deltaHeight < 0 )
										prefSize.Height = Math.Min( prefSize.Height, (int) (currHeight + deltaHeight*scaleHeight) );
									else
										prefSize.Height = Math.Max( prefSize.Height, (int)(currHeight + deltaHeight*scaleHeight) );

									if ( prefSize.Height < minSize.Height )
										prefSize.Height = minSize.Height;
								}
								// Uses the four-argument overload, so real preferred sizes are
								// written, not autofit overrides.
								this.SetLayoutItemPreferredSize( item, prefSize, modWidth, modHeight );
							}
						}
					}
				}
				// set row height after all is well and good
				System.Drawing.Size postResizeSize = preferredLayoutSize;
				// The difference from the earlier preferredLayoutSize is how much the whole layout
				// grew or shrank. Example: 40 to 52 in height adds 12.
				System.Drawing.Size postResizePreferredSize = gbLM.CalculatePreferredSize(this.GetCachedLayoutContainerCalcSize(), null);
				
				// note, when in card view we will modify
				// the label width proportionally
				if ( this.CardView )
				{
					// In card view the label width grows or shrinks by the layout width change,
					// only when a label width is set and label sizing is allowed.
					if ( this.CardSettings.LabelWidth > 0 && this.CardSettings.AllowLabelSizing )
						this.CardSettings.LabelWidth += postResizePreferredSize.Width - postResizeSize.Width;
				}
				else if ( modifyHeightDimension && elem != null ) 
				{
					RowCellAreaUIElementBase rowCellAreaElem = (RowCellAreaUIElementBase)elem.GetAncestor( typeof(RowCellAreaUIElementBase) );
					UltraGridRow row = rowCellAreaElem != null ? rowCellAreaElem.Row : null;
					if ( row != null ) 
					{
						RowSizing rzing = this.RowSizingResolved;
						if ( RowSizing.Sychronized != rzing ) 
						{
							// Rows not sized by hand are marked for height recalculation;
							// hand-sized rows under non-fixed sizing take the height change
							// directly, e.g. 45 + 12 = 57.
							if ( ! row.heightSetManually ) 
								row.InternalDirtyRowHeight();
							else if ( RowSizing.Fixed != rzing )
								row.Height += postResizePreferredSize.Height - postResizeSize.Height;
						}
					}
				}
			}
			finally
			{
				// Resets the flag set before the loop, so the row layout cache is verified again
				// after the resize.
				this.dontVerifyRowLayoutCache = false;
				if ( grdBase != null )
					grdBase.DesignerChangeNotificationsDisabled = dontNotifyDesignerValue;
			}

			// Reports the final target size, including any change made by the Before event
			// handler.
			if ( grid != null && raiseResizeNotification ) 
			{
				grid.FireEvent( GridEventIds.AfterRowLayoutItemResized, 
					new AfterRowLayoutItemResizedEventArgs( resizeItem, RowLayoutItemResizeType.SizeChange, itemTargetSize ) );
			}
		}
		/// <summary>
		/// Resizes by a mouse delta: a nonzero X changes width and a nonzero Y changes height.
		/// Resize events are raised.
		/// </summary>
		internal void ResizeLayoutItem( 
			UIElement elem,
			Infragistics.Win.Layout.ILayoutItem resizeItem,
			System.Drawing.Size containerSize,
			System.Drawing.Point delta )
		{
			this.ResizeLayoutItemHelper( elem, resizeItem, containerSize, Size.Empty, delta, true, delta.X != 0, delta.Y != 0 ); 
		}

		#endregion // RowLayout Resizing
		#endregion // Internal Resizing
	}
	#endregion // UltraGridBand Class
}
