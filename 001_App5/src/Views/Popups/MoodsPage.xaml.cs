/*
 * Shows a popup listing every entry in AppHelper.AllMoodsList as a row holding a smiley image and
 * a label. The constructor builds all rows once. A tap on a label raises MoodIsSelected with that
 * mood, then pops the topmost popup from the Rg popup stack. Handlers must be attached to
 * MoodIsSelected before the tap to receive it.
 */
using FFImageLoading.Forms;
using Rg.Plugins.Popup.Pages;
using SharedModel;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MoodsPage : PopupPage
    {
        public delegate void MoodSelected(MoodType selectedMood);
        public event MoodSelected MoodIsSelected;
        public MoodsPage()
        {
            try
            {
                InitializeComponent();
                // The alpha of 0.85 keeps the white backdrop slightly see-through.
                LytContainer.BackgroundColor = Color.FromRgba(255, 255, 255, 0.85);
                LoadMoods();
            }
            catch (Exception)
            {
            }
        }

        public async Task ClosePage()
        {
            try
            {
                // Checking the stack first avoids calling PopAsync when no popup is open.
                if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Any())
                {
                    await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
                }
            }
            catch
            {}
        }

        private void LoadMoods()
        {
            // Each row is 100 wide by default. When the screen width is known, a row gets half of
            // it minus 40, with integer division: 720 gives 320.
            int width = 100;
            if (App.CurrentAndroidOptions.CurrentScreenWidth != null)
            {
                width = (App.CurrentAndroidOptions.CurrentScreenWidth.Value / 2) - 40;
            }
            for(int i=0; i < AppHelper.AllMoodsList.Count; i++)
            {
                StackLayout stackLayout = new StackLayout() { Margin = new Thickness(5)};
                stackLayout.Padding = 10;
                stackLayout.WidthRequest = width;
                stackLayout.Orientation = StackOrientation.Horizontal;
                Label lbl = new Label() { HorizontalTextAlignment = TextAlignment.Start, VerticalTextAlignment = TextAlignment.Center};
                lbl.HorizontalOptions = LayoutOptions.Start;
                lbl.ClassId = AppHelper.AllMoodsList[i].Id;
                lbl.Text = AppHelper.AllMoodsList[i].Type;
                lbl.TextColor = Color.FromHex("#065fd4");
                CachedImage image = new CachedImage();
                image.WidthRequest = 40;
                // The file name is the mood type with "#" removed, so "#calm" becomes
                // "smiley_calm.png".
                image.Source = "smiley_" + AppHelper.AllMoodsList[i].Type.Replace("#","") + ".png";
                image.DownsampleToViewSize = true;
                image.Aspect = Aspect.AspectFit;
                var tapGestureRecognizer = new TapGestureRecognizer();
                // Copying i gives each handler its own index. Capturing the loop variable would
                // leave every handler reading i == Count.
                var d = i;
                tapGestureRecognizer.Tapped += async (s, e) => {
                    await SelectMood(AppHelper.AllMoodsList[d]);
                };
                // Only the label gets the recognizer, so tapping the image selects nothing.
                lbl.GestureRecognizers.Add(tapGestureRecognizer);
                stackLayout.Children.Add(image);
                stackLayout.Children.Add(lbl);
                FlMoods.Children.Add(stackLayout);
            }
        }

        private async Task SelectMood(MoodType mood)
        {
            // Listeners are notified before the popup closes. The call is skipped when there are
            // none.
            MoodIsSelected?.Invoke(mood);
            await ClosePage();
        }
    }
}
