/*
 * Animates an expandable cell's details grid on each expander tap: it flips and fades in when
 * expanded and flips and fades out when collapsed.
 */
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views.Users
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InterestCell : ContentView
    {
        public delegate void OptionSelected();
        public event OptionSelected OptionIsClicked;

        public InterestCell()
        {
            InitializeComponent();
        }

        private async void MainExpander_Tapped(object sender, System.EventArgs e)
        {
            var expander = sender as Expander;

            // The details grid is looked up by the name "DetailsView" in the tapped expander's
            // scope.
            var detailsview = expander.FindByName<Grid>("DetailsView");

            if(expander.IsExpanded)
            {
                await OpenAnimation(detailsview);
            }
            else
            {
                await CloseAnimation(detailsview);
            }
        }

        private async System.Threading.Tasks.Task OpenAnimation(View view, uint length = 250)
        {
            // The start pose is set before the view is shown, edge-on and transparent, so it never
            // flashes at full size.
            view.RotationX = -90;
            view.IsVisible = true;
            view.Opacity = 0;
            // The fade is not awaited, so it runs alongside the rotation over the same length.
            view.FadeTo(1, length);
            await view.RotateXTo(0, length);
        }

        private async System.Threading.Tasks.Task CloseAnimation(View view, uint length = 250)
        {
            view.FadeTo(0, length);
            await view.RotateXTo(-90, length);
            // The view is hidden only after the rotation finishes, so the closing flip stays
            // visible.
            view.IsVisible = false;
        }

    }
}
