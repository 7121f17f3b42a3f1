using System;
using Xamarin.Forms;

// Xamarin.Forms' platforms don't run here: as a platform's renderer would, each view is
// enabled before it is added, and the layout is given its bounds by hand.
var layout = new Naxam.Layouts.FlexLayout();
(string Name, double Width, double Height, LayoutOptions Options)[] boxes =
{
	("wide", 150, 25, LayoutOptions.Fill),
	("center", 40, 20, LayoutOptions.Center),
	("fill", 50, 40, LayoutOptions.Fill),
	("end", 30, 10, LayoutOptions.End),
	("start", 60, 30, LayoutOptions.Start),
};
foreach (var box in boxes)
{
	layout.Children.Add(new BoxView { IsPlatformEnabled = true, WidthRequest = box.Width, HeightRequest = box.Height, VerticalOptions = box.Options });
}
layout.Layout(new Rectangle(0, 0, 100, 300));
for (var i = 0; i < boxes.Length; i++)
{
	Console.WriteLine($"{boxes[i].Name}: {layout.Children[i].Bounds}");
}
