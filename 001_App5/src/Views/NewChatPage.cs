using App5.CustomControls;
using Xamarin.Forms;

namespace App5.Views
{
    /// <summary>
    /// The chat page of the shell (route "ChatPage?id=&amp;name="): ChatPage, which chats with the
    /// user App.CurrentTargetedUserId/Name, told its user by the route's query.
    /// </summary>
    [QueryProperty(nameof(CurrentTargetedUserId), "id")]
    [QueryProperty(nameof(CurrentTargetedUserName), "name")]
    public class NewChatPage : ChatPage
    {
        // Runs before ChatPage's constructor, so that it loads no earlier chat; the chat loads
        // once the route gives its user.
        readonly bool _targetCleared = ClearTarget();

        public string CurrentTargetedUserId
        {
            get => App.CurrentTargetedUserId;
            set
            {
                App.CurrentTargetedUserId = value;
                LoadConvos();
            }
        }

        public string CurrentTargetedUserName
        {
            get => App.CurrentTargetedUserName;
            set
            {
                App.CurrentTargetedUserName = value;
                this.FindByName<ChatNavigationBar>("NavBar").ChatToName = value;
            }
        }

        /// <summary>
        /// This page shows no interests question, so there is none to close.
        /// </summary>
        public bool CloseInterestsQuestion()
        {
            return false;
        }

        protected override void OnAppearing()
        {
            PagesInstances.CurrentPage = this;
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            PagesInstances.CurrentPage = null;
            base.OnDisappearing();
        }

        static bool ClearTarget()
        {
            App.CurrentTargetedUserId = null;
            App.CurrentTargetedUserName = null;
            App.CurrentConversationId = null;
            return true;
        }
    }
}
