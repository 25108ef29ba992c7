// Stand-in for Lottie.Forms (not served here): a Lottie animation view that plays without drawing.
using System;
using Xamarin.Forms;

namespace Lottie.Forms
{
    public class AnimationView : View
    {
        private bool playing;

        public object Animation { get; set; }

        public AnimationSource AnimationSource { get; set; }

        public RepeatMode RepeatMode { get; set; }

        public int RepeatCount { get; set; }

        public float Speed { get; set; }

        public event EventHandler OnFinishedAnimation;

        /// <summary>
        /// Raised when the view is tapped (by the host).
        /// </summary>
        public event EventHandler Clicked;

        /// <summary>
        /// Nothing is drawn, so the play and its RepeatCount repeats end at once: OnFinishedAnimation
        /// follows on the main thread unless the animation is stopped first.
        /// </summary>
        public void PlayAnimation()
        {
            playing = true;
            Device.BeginInvokeOnMainThread(() =>
            {
                if (!playing)
                    return;
                playing = false;
                OnFinishedAnimation?.Invoke(this, EventArgs.Empty);
            });
        }

        public void ResumeAnimation()
        {
            PlayAnimation();
        }

        public void StopAnimation()
        {
            playing = false;
        }
    }
}
