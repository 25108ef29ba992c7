// Stand-in for FormsAppCompatActivity: runs a Forms Application on the stand-in Android, follows the page shown, its renderers, alerts and back.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Android.App;
using Android.Host;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : Activity
    {
        readonly ConditionalWeakTable<VisualElement, IElementRenderer> renderers = new ConditionalWeakTable<VisualElement, IElementRenderer>();
        List<Page> shown = new List<Page>();
        bool appStarted;

        /// <summary>
        /// TabLayoutResource and ToolbarResource are only stored in this stub, while the Android
        /// FormsAppCompatActivity inflates these layouts for its tab bar and toolbar.
        /// </summary>
        public static int TabLayoutResource { get; set; }

        public static int ToolbarResource { get; set; }

        internal Application FormsApplication { get; private set; }

        protected void LoadApplication(Application application)
        {
            FormsApplication = application;
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, args) => ShowAlert(args));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, args) => ShowActionSheet(args));
            MainLoop.Idle += Update;
        }

        protected override void OnStart()
        {
            base.OnStart();
            if (FormsApplication != null && appStarted)
            {
                FormsApplication.SendResume();
            }
            else if (FormsApplication != null)
            {
                appStarted = true;
                FormsApplication.SendStart();
            }
        }

        protected override void OnStop()
        {
            base.OnStop();
            FormsApplication?.SendSleep();
        }

        protected override void OnDestroy()
        {
            MainLoop.Idle -= Update;
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
            base.OnDestroy();
        }

        /// <summary>Back as the Android platform takes it: a popup, then the shown page (and its navigation), then the top modal page, then the activity.</summary>
        public override void OnBackPressed()
        {
            if (Overlays.PopupBack?.Invoke() == true)
            {
                return;
            }
            var modals = FormsApplication?.MainPage?.Navigation.ModalStack;
            var root = modals?.Count > 0 ? modals[modals.Count - 1] : FormsApplication?.MainPage;
            if (root != null && root.SendBackButtonPressed())
            {
                return;
            }
            if (modals?.Count > 0)
            {
                FormsApplication.MainPage.Navigation.PopModalAsync();
                return;
            }
            base.OnBackPressed();
        }

        /// <summary>The pages on the screen: the top modal page (else MainPage), the page each container shows, down to the last; then the popups.</summary>
        internal List<Page> ShownPages()
        {
            var pages = new List<Page>();
            var modals = FormsApplication?.MainPage?.Navigation.ModalStack;
            for (var page = modals?.Count > 0 ? modals[modals.Count - 1] : FormsApplication?.MainPage; page != null; page = Child(page))
            {
                pages.Add(page);
            }
            pages.AddRange(Overlays.Popups?.Invoke() ?? Enumerable.Empty<Page>());
            return pages;
        }

        static Page Child(Page page)
        {
            if (page is Shell shell)
            {
                (shell.CurrentItem?.CurrentItem?.CurrentItem as IShellContentController)?.GetOrCreateContent();
                return shell.CurrentPage;
            }
            return page is FlyoutPage flyout ? flyout.Detail : (page as IPageContainer<Page>)?.CurrentPage;
        }

        /// <summary>On each idle main loop: Appearing/Disappearing when the shown pages change, and the platform's part for new elements.</summary>
        void Update()
        {
            if (Phone.Top != this)
            {
                return;
            }
            var now = ShownPages();
            // The popup stand-in sends its pages' Appearing and Disappearing itself.
            var pages = now.Except(Overlays.Popups?.Invoke() ?? Enumerable.Empty<Page>()).ToList();
            foreach (var page in shown.Except(pages).Reverse())
            {
                page.SendDisappearing();
            }
            foreach (var page in pages.Except(shown))
            {
                page.SendAppearing();
            }
            shown = pages;
            now.ForEach(Attach);
        }

        /// <summary>Puts the element and those below it on the platform: each gets the renderer registered for its type, once.</summary>
        void Attach(Element element)
        {
            if (element is VisualElement visual && !renderers.TryGetValue(visual, out _))
            {
                var type = Registrar.Registered.GetHandlerType(visual.GetType());
                var renderer = type != null && typeof(IElementRenderer).IsAssignableFrom(type) ? (IElementRenderer)System.Activator.CreateInstance(type, this) : null;
                renderers.Add(visual, renderer);
                visual.IsPlatformEnabled = true;
                renderer?.SetElement(visual);
            }
            foreach (var child in ((IElementController)element).LogicalChildren)
            {
                Attach(child);
            }
        }

        void ShowAlert(AlertArguments args)
        {
            var builder = new AlertDialog.Builder(this).SetTitle(args.Title).SetMessage(args.Message);
            if (args.Accept != null)
            {
                builder.SetPositiveButton(args.Accept, (s, e) => args.SetResult(true));
            }
            builder.SetNegativeButton(args.Cancel, (s, e) => args.SetResult(false));
            var dialog = builder.Create();
            dialog.CancelEvent += (s, e) => args.SetResult(false);
            dialog.Show();
        }

        void ShowActionSheet(ActionSheetArguments args)
        {
            var buttons = args.Buttons.ToArray();
            var builder = new AlertDialog.Builder(this).SetTitle(args.Title).SetItems(buttons, (s, e) => args.SetResult(buttons[e.Which]));
            if (args.Cancel != null)
            {
                builder.SetPositiveButton(args.Cancel, (s, e) => args.SetResult(args.Cancel));
            }
            if (args.Destruction != null)
            {
                builder.SetNegativeButton(args.Destruction, (s, e) => args.SetResult(args.Destruction));
            }
            var dialog = builder.Create();
            dialog.CancelEvent += (s, e) => args.SetResult(null);
            dialog.Show();
        }
    }
}
