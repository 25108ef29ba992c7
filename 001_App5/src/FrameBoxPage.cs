/*
 * Builds a page that lists four named colors. Each color gets a framed horizontal row with a
 * swatch, its name, and two text lines: hex RGB and hue/saturation/luminosity. The constructor
 * fills a list of ColorObj records and passes only each record's color and name to
 * CreateColorView. CreateColorView formats both strings again from the color it is given and
 * returns the finished frame.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace App5
{
	public partial class FrameBoxPage : ContentPage
	{
		public FrameBoxPage()
		{
			// Must run before the loop below because it creates the XAML-declared controls,
			// including colorStack.
			InitializeComponent();

			var ColorList = new List<ColorObj>();

			// Worked example: Color.Red has R=1, G=0, B=0, so the RGB string is "FF-00-00" and the
			// HSL string is "0.00, 1.00, 0.50".
			ColorList.Add(new ColorObj
			{
				name = "Red",
				color = Color.Red,
				RGB = String.Format("{0:X2}-{1:X2}-{2:X2}", (int)(255 * Color.Red.R), (int)(255 * Color.Red.G), (int)(255 * Color.Red.B)),
				HRGB = String.Format("{0:F2}, {1:F2}, {2:F2}", Color.Red.Hue, Color.Red.Saturation, Color.Red.Luminosity)
			});

			ColorList.Add(new ColorObj
			{
				name = "Blue",
				color = Color.Blue,
			RGB = String.Format("{0:X2}-{1:X2}-{2:X2}", (int)(255 * Color.Blue.R), (int)(255 * Color.Blue.G), (int)(255 * Color.Blue.B)),
				HRGB = String.Format("{0:F2}, {1:F2}, {2:F2}", Color.Blue.Hue, Color.Blue.Saturation, Color.Blue.Luminosity)
			});

			ColorList.Add(new ColorObj
			{
				name = "Green",
				color = Color.Green,
				RGB = String.Format("{0:X2}-{1:X2}-{2:X2}", (int)(255 * Color.Green.R), (int)(255 * Color.Green.G), (int)(255 * Color.Green.B)),
				HRGB = String.Format("{0:F2}, {1:F2}, {2:F2}", Color.Green.Hue, Color.Green.Saturation, Color.Green.Luminosity)
			});

			ColorList.Add(new ColorObj
			{
				name = "Aqua",
				color = Color.Aqua,
				RGB = String.Format("{0:X2}-{1:X2}-{2:X2}", (int)(255 * Color.Aqua.R), (int)(255 * Color.Aqua.G), (int)(255 * Color.Aqua.B)),
				HRGB = String.Format("{0:F2}, {1:F2}, {2:F2}", Color.Aqua.Hue, Color.Aqua.Saturation, Color.Aqua.Luminosity)
			});

			foreach (var colorObj in ColorList)
			{
				// Rows are appended in list order, so the page shows Red, Blue, Green, Aqua from
				// top to bottom.
				colorStack.Children.Add(CreateColorView(colorObj.color, colorObj.name));
			}
		}

		View CreateColorView(Color color, String name)
		{
			var frame = new Frame
			{
				OutlineColor = Color.Accent,
				Padding = new Thickness(5)
			};

			var stackLayout = new StackLayout { 
				Orientation = StackOrientation.Horizontal,
				Spacing = 15
			};

			// The (int) cast truncates rather than rounds, so a component of 0.5 gives 127.5, then
			// 127, shown as "7F".
			var rgb = String.Format("{0:X2}-{1:X2}-{2:X2}", (int)(255 * color.R), (int)(255 * color.G), (int)(255 * color.B));
			var hsl = String.Format("{0:F2}, {1:F2}, {2:F2}", color.Hue, color.Saturation, color.Luminosity);

			stackLayout.Children.Add(new BoxView { Color = color });

			stackLayout.Children.Add(new Label
			{
				Text = name,
				FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
				FontAttributes = FontAttributes.Bold,
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.StartAndExpand
			});

			// The inner vertical stack sits at the row's end. The name label's StartAndExpand
			// takes up the space between the swatch and these values.
			stackLayout.Children.Add(new StackLayout
			{
				Children =
				{
					new Label
					{
						// Both value labels are hidden when the color is Color.Default. None of
						// the four colors built above is Color.Default, so they all show.
						VerticalOptions = LayoutOptions.CenterAndExpand,
						Text = rgb,
						IsVisible = color != Color.Default
					},
					new Label
					{
						VerticalOptions = LayoutOptions.CenterAndExpand,
						Text = hsl,
						IsVisible = color != Color.Default
					},
				},
				HorizontalOptions = LayoutOptions.End
			});

			frame.Content = stackLayout;
			return frame;
		}
	}

	/// <summary>
	/// Plain record pairing a display name with a color and its two preformatted strings. It is
	/// filled only in the page constructor.
	/// </summary>
	public class ColorObj
	{
		public string name { get; set; }
		public Color color { get; set; }
		public string RGB { get; set; }
		public string HRGB { get; set; }

	}
}
