/*
 * Lays out visible children left to right and wraps to a new row when the next child would
 * overflow the width. A first pass measures the children and records each row's tallest height.
 * The layout pass repeats the same wrapping rule so that row indices line up, stacks the rows by
 * summing the heights above them, and then aligns each child vertically within its row according
 * to its VerticalOptions.
 */
using System.Linq;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Naxam.Layouts
{
	[ContentProperty("Children")]
	public class FlexLayout : Layout<View>
	{
		protected override void LayoutChildren(double x, double y, double width, double height)
		{
			var rowCount = 0;
			double currentWidth = 0;
			var maxHeights = CalMaxHeight(width, height);

			foreach(var child in Children.Where(d => d.IsVisible))
			{
				if (child == null) continue;
				var childSize = child.Measure(width, height, MeasureFlags.IncludeMargins);
				double newWidth = currentWidth + childSize.Request.Width;
				double childX = 0;
				double childY = 0;
				// A child wraps only if the row already holds something, so a lone child wider
				// than the row stays on it. With width 100 and children of 60 and 50, 110 > 100
				// puts the 50 on row 1.
				if (newWidth > width && currentWidth > 0)
				{
					currentWidth = childSize.Request.Width;
					rowCount++;
				}
				else
				{
					currentWidth = newWidth;
				}

				// currentWidth is the row's right edge after this child, so subtracting the
				// child's width gives its left edge.
				childX = x + currentWidth - childSize.Request.Width;
				// The row top is y plus the sum of the heights of the rows above it; rows of 40 and 30
				// put row 2 at y + 70.
				childY = y + maxHeights.Take(rowCount).Sum(d => d);
				var childBounds = GetRectangleFromLayoutOption(child.VerticalOptions, childX, childY, childSize.Request.Width, childSize.Request.Height, maxHeights[rowCount % maxHeights.Count]);
				LayoutChildIntoBoundingRegion(child, childBounds);
			}
		}

		IList<double> CalMaxHeight(double width, double height)
		{
			double currentWidth = 0;
			IList<double> result = new List<double>();
			List<double> heights = new List<double>();
			foreach(var child in Children.Where(d => d.IsVisible))
			{
				if (child == null) continue;
				var childSize = child.Measure(width, height, MeasureFlags.IncludeMargins);
				double newWidth = currentWidth + childSize.Request.Width;

				heights.Add(childSize.Request.Height);

				if (newWidth > width && currentWidth > 0)
				{
					currentWidth = childSize.Request.Width;
					// The overflowing child belongs to the next row, so its height is removed
					// before the finished row's maximum is taken, then re-added to start the new
					// row.
					heights.RemoveAt(heights.Count - 1);
					result.Add(heights.Max());
					heights.Clear();
					heights.Add(childSize.Request.Height);
				}
				else
				{
					currentWidth = newWidth;
				}

				// The last visible child closes the final row, which otherwise would never be
				// recorded.
				if (Children.LastOrDefault(d => d.IsVisible) == child)
				{
					result.Add(heights.Max());
				}
			}

			return result;
		}

		Rectangle GetRectangleFromLayoutOption(LayoutOptions option, double x, double y, double w, double h, double maxHeight)
		{
			// With maxHeight 40 and h 10, Center gives y + 15 and End gives y + 30.
			switch (option.Alignment)
			{
				case LayoutAlignment.Center:
					return new Rectangle(x, y + (maxHeight - h)/2, w, h);
				case LayoutAlignment.End:
					return new Rectangle(x, y + maxHeight - h, w, h);
				case LayoutAlignment.Fill:
					return new Rectangle(x, y, w, maxHeight);
				default:
					return new Rectangle(x, y, w, h);
			}
		}
	}
}
