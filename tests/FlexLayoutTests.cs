/*
 * Checks where the flex layout places boxes in a 100-wide area. One helper builds the boxes and
 * another lays them out and returns their bounds. The tests assert the expected rectangles for
 * wrapping, padding, vertical alignment, oversized children and hidden children.
 */
using System.Linq;
using Xamarin.Forms;
using Xunit;

public class FlexLayoutTests
{
	// As the example does: views are enabled before they are added, and the layout, 100 wide,
	// is given its bounds by hand.
	static BoxView Box(double width, double height, LayoutAlignment alignment = LayoutAlignment.Start, bool visible = true)
	{
		return new BoxView { IsPlatformEnabled = true, WidthRequest = width, HeightRequest = height, VerticalOptions = new LayoutOptions(alignment, false), IsVisible = visible };
	}

	static Rectangle[] Lay(params View[] views)
	{
		var layout = new Naxam.Layouts.FlexLayout();
		foreach (var view in views)
		{
			layout.Children.Add(view);
		}
		layout.Layout(new Rectangle(0, 0, 100, 300));
		// Bounds come back in argument order, so index i matches the i-th view passed.
		return views.Select(d => d.Bounds).ToArray();
	}

	[Fact]
	public void ChildrenWrapIntoRowsStackedUnderTheTallestChildOfEachRow()
	{
		// 60+30 fits in 100, but adding 50 gives 140, so the third box starts a new row at y 40,
		// the tallest height so far; 50+60 is 110, so the last box wraps to 40+50 = 90.
		var bounds = Lay(Box(60, 20), Box(30, 40), Box(50, 50), Box(60, 10));

		Assert.Equal(new[]
		{
			new Rectangle(0, 0, 60, 20),
			new Rectangle(60, 0, 30, 40),
			new Rectangle(0, 40, 50, 50),
			new Rectangle(0, 90, 60, 10),
		}, bounds);
	}

	[Fact]
	public void PaddingOffsetsAndNarrowsTheRows()
	{
		// Padding leaves 80 of the 100 for rows, so 60+30 = 90 wraps the second box to 5+20 = 25.
		var layout = new Naxam.Layouts.FlexLayout { Padding = new Thickness(10, 5) };
		layout.Children.Add(Box(60, 20));
		layout.Children.Add(Box(30, 10));
		layout.Layout(new Rectangle(0, 0, 100, 300));

		Assert.Equal(new Rectangle(10, 5, 60, 20), layout.Children[0].Bounds);
		Assert.Equal(new Rectangle(10, 25, 30, 10), layout.Children[1].Bounds);
	}

	[Theory]
	[InlineData(LayoutAlignment.Start, 0, 10)]
	[InlineData(LayoutAlignment.Center, 15, 10)]
	[InlineData(LayoutAlignment.End, 30, 10)]
	[InlineData(LayoutAlignment.Fill, 0, 40)]
	public void ChildSitsInItsRowByItsVerticalOptions(LayoutAlignment alignment, double y, double height)
	{
		// The 40-high first box sets the row height: Center gives (40-10)/2 = 15, and End gives
		// 40-10 = 30.
		var bounds = Lay(Box(30, 40), Box(30, 10, alignment));

		Assert.Equal(new Rectangle(30, y, 30, height), bounds[1]);
	}

	[Fact]
	public void ChildWiderThanTheRowSitsAloneOnItsRow()
	{
		var bounds = Lay(Box(150, 20), Box(30, 10));

		Assert.Equal(new Rectangle(0, 0, 150, 20), bounds[0]);
		Assert.Equal(new Rectangle(0, 20, 30, 10), bounds[1]);
	}

	[Fact]
	public void HiddenChildrenTakeNoPlace()
	{
		// Had the hidden 60-wide box taken space, the row would reach 120 and wrap; instead the
		// third box sits at x 60.
		var bounds = Lay(Box(60, 20), Box(60, 50, visible: false), Box(30, 10), Box(10, 10, visible: false));

		Assert.Equal(new Rectangle(0, 0, 60, 20), bounds[0]);
		Assert.Equal(new Rectangle(60, 0, 30, 10), bounds[2]);
	}
}
