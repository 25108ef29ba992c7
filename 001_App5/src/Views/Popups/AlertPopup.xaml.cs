/*
 * Shows a popup whose message label holds the given text and whose action label reads "View", and
 * offers an event that passes a chosen SearchInterests_Result to subscribers.
 */
using Rg.Plugins.Popup.Extensions;
using SharedModel;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlertPopup
    {
        public delegate void TopicSelected(SearchInterests_Result selectedTopic);

        public event TopicSelected TopicIsSelected;

        public AlertPopup()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// If building the view or setting the labels throws, the exception is swallowed and the
        /// popup keeps whatever labels were already set.
        /// </summary>
        public AlertPopup(string message)
        {
            try
            {
                InitializeComponent();
                LblMsgContent.Text = message;
                LblAction.Text = "View";
            }
            catch (Exception)
            {
            }
        }

        public async Task ClosePage()
        {
            // Animates the removal of the topmost popup on the stack, which may not be this one.
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
        }
    }
}
