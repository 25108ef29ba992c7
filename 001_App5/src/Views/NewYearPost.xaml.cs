/*
 * Shows the current character's animation and, for a moving character, slides it across the
 * screen, then resets it and plays a fade-and-bounce entrance. The constructor works out start and
 * end offsets from the character's direction and the screen width. It then sets a binding context,
 * which runs OnBindingContextChanged to start the slide. Tapping the animation replays the slide,
 * panning drags the content within bounds, and the button records that the posting rules were
 * understood.
 */
using App5.LocalDB;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewYearPost : ContentView
    {
        private HomePageCharacter character;
        private double startPos;
        private double endPos;
        private FlowDirection flowDirection;
        private double x;

        public NewYearPost()
        {
            try
            {
                InitializeComponent();
                character = AppHelper.GetCurrentCharacter();
                if(character != null)
                {
                    if (character.IsFromRtl)
                    {
                        flowDirection = FlowDirection.RightToLeft;
                        // Right-to-left characters start 110 short of the right edge and end at
                        // -100; a width of 400 gives a run from 290 to -100.
                        startPos = App.CurrentAndroidOptions.CurrentScreenWidth.Value - 110;
                        endPos = -100;
                    }
                    else
                    {
                        flowDirection = FlowDirection.LeftToRight;
                        startPos = 0;
                        endPos = App.CurrentAndroidOptions.CurrentScreenWidth.Value;
                    }
                    // A character that does not move is centered instead of sliding.
                    if(character.IsMoving == false)
                    {
                        AnimNewFeedback.HorizontalOptions = LayoutOptions.Center;
                    }
                    // Setting a binding context fires OnBindingContextChanged; with no character
                    // it stays unset.
                    BindingContext = "ss";
                }
            }
            catch (Exception ex)
            {

            }
        }
        protected override void OnBindingContextChanged()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (character == null)
                    return;

                AnimNewFeedback.Animation = character.FileName;

                if (character.IsMoving == true)
                {
                    AnimNewFeedback.TranslationX = startPos;
                    // The slide lasts 3600 ms, and the await means the timer starts only once it
                    // has finished.
                    await AnimNewFeedback.TranslateTo(endPos, 0, 3600, Easing.Linear);
                    // Polls once a second until it returns false; an offset of 0 ends polling with
                    // no reset.
                    Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                    {
                        if (AnimNewFeedback.TranslationX == 0)
                            return false;

                        if (AnimNewFeedback.TranslationX == endPos)
                        {
                            // Hiding first keeps the jump back to startPos from being seen before
                            // the fade-in.
                            AnimNewFeedback.Opacity = 0;
                            AnimNewFeedback.TranslationX = startPos;
                            AnimNewFeedback.StopAnimation();
                            AnimNewFeedback.HorizontalOptions = LayoutOptions.Start;
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await AnimNewFeedback.FadeTo(1, 250);
                                await AnimNewFeedback.ScaleTo(1.1, 250);
                                await AnimNewFeedback.ScaleTo(1, 250, Easing.BounceOut);
                            });
                            return false;
                        }
                        return true;
                    });
                }
            });
        }
        private void BtnUnderstand_Clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
            if (App.CurrentAndroidOptions != null)
            {
                App.CurrentAndroidOptions.UnderstoodFeedRules = true;
                // The flag is saved to the UserLocalInfo table before the rules layout fades out.
                App.CurrentDb.SaveChanges(LocalDBTables.UserLocalInfo);
                await LytPostingRules.FadeTo(0, 250);
                LytPostingRules.IsVisible = false;
                // When the current page is a PostsControl, its understanding cell is removed as
                // well.
                if (PagesInstances.CurrentPage != null && PagesInstances.CurrentPage.GetType() == typeof(PostsControl))
                {
                    ((PostsControl)PagesInstances.CurrentPage).RemoveUnderstandingCell();
                }
            }
            });
        }
        private void AnimNewFeedback_Clicked(object sender, EventArgs e)
        {
            AnimNewFeedback.ResumeAnimation();
            // Calling the handler directly reruns the slide from startPos.
            OnBindingContextChanged();
        }
        private void animSanta_PanUpdated(object sender, PanUpdatedEventArgs e)
        {
            switch (e.StatusType)
            {
                case GestureStatus.Started:
                    AnimNewFeedback.ResumeAnimation();
                    break;
                case GestureStatus.Running:
                    // Limits the offset to between -|Content.Width - screen width| and 0; with a
                    // width of 600, a screen of 400, x of 0 and a drag of -300, the offset is
                    // -200.
                    Content.TranslationX = Math.Max(Math.Min(0, x + e.TotalX), -Math.Abs(Content.Width - App.CurrentAndroidOptions.CurrentScreenWidth.Value));
                    break;
                case GestureStatus.Completed:
                    AnimNewFeedback.StopAnimation();
                    // TotalX restarts with each gesture, so the final offset is stored for the
                    // next drag to build on.
                    x = Content.TranslationX;
                    break;
            }
        }
    }
}
