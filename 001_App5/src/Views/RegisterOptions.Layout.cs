/*
 * Builds a sign-up entry page in code and animates it from an agreement panel to a panel of
 * account options. InitializeComponent creates every view and stores the ones needed later in
 * fields, with most of them starting fully transparent so they can be faded in. Options hides the
 * agreement panel, shows the options panel and starts the button animation. It then chains into
 * HandShake and PushFirstPart, so the logo and the rules frame appear one after another.
 */
using App5.Services;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    public partial class RegisterOptions : ContentPage
    {
        private Image ImgHandShake;
        private Image Logo;
        private StackLayout LytAgree;
        private Frame FrmFirstPart;
        private Frame FrmAccept;
        private CheckBox cBox;
        private TapGestureRecognizer TapPolicy;
        private Button btnAgree;
        private StackLayout LytOptions;
        private Button FaceButton;
        private Button LoginButton;
        private Button SignupButton;

        #region Methods

        /// <summary>
        /// async void cannot be awaited, so a caller gets control back at the first await while the
        /// fades keep running.
        /// </summary>
        async void Options()
        {
            LytAgree.IsVisible = false;
            LytOptions.IsVisible = true;

            Logo.Source = "LogoWithTitleSmaller";
            Logo.WidthRequest = 110;

            Animations.Transform2(LytOptions, FaceButton, LoginButton, SignupButton);

            // Awaiting this 1000 ms fade makes the logo fade in HandShake start only after the
            // handshake image has fully disappeared.
            await ImgHandShake.FadeTo(0, 1000);

            await HandShake();
        }

        async Task HandShake()
        {
            await Task.Delay(400);

            await Task.WhenAll(Logo.FadeTo(1, 300), Logo.TranslateTo(0, 0));

            FrmAccept.IsVisible = false;
            FrmFirstPart.IsVisible = true;

            PushFirstPart(FrmFirstPart);
        }

        void PushFirstPart(VisualElement element)
        {
            element.IsVisible = true;

            // Returning false makes the timer fire once, so the frame starts its 1000 ms fade 500
            // ms after it becomes visible.
            Device.StartTimer(TimeSpan.FromMilliseconds(500), () =>
            {
                Device.BeginInvokeOnMainThread(async () => await element.FadeTo(1, 1000));

                return false;
            });
        }

        #endregion

        #region Layout

        /// <summary>
        /// AbsoluteLayout draws later children on top, so LytOptions, added last, covers LytAgree
        /// wherever both are visible. Bounds (0,0,1,1) with flags All make a child fill the whole
        /// page proportionally.
        /// </summary>
        private void InitializeComponent()
        {
            BackgroundColor = Color.Black;
            NavigationPage.SetHasNavigationBar(this, false);

            var policyColor = Color.FromRgb(252, 90, 90);

            var background = new Image
            {
                Aspect = Aspect.AspectFill,
                Opacity = 0.9,
                Source = "loginbg.png"
            };
            AbsoluteLayout.SetLayoutBounds(background, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(background, AbsoluteLayoutFlags.All);

            ImgHandShake = new Image
            {
                Aspect = Aspect.AspectFit,
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Opacity = 0,
                Source = "handshake.png",
                TranslationY = -50,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                WidthRequest = 70
            };
            AbsoluteLayout.SetLayoutBounds(ImgHandShake, new Rectangle(0, 0, 1, 0.2));
            AbsoluteLayout.SetLayoutFlags(ImgHandShake, AbsoluteLayoutFlags.All);

            Logo = new Image
            {
                Aspect = Aspect.AspectFit,
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Opacity = 0,
                Source = "LogoWithTitleSmaller",
                TranslationY = -50,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                WidthRequest = 100
            };
            AbsoluteLayout.SetLayoutBounds(Logo, new Rectangle(0, 0, 1, 0.5));
            AbsoluteLayout.SetLayoutFlags(Logo, AbsoluteLayoutFlags.All);

            var agreeTitle = new Label
            {
                FontFamily = StaticFont("BoldTitleFont"),
                Text = "By using this app, you agree that:",
                TextColor = Color.Black,
                TextDecorations = TextDecorations.Underline
            };
            agreeTitle.SetDynamicResource(Label.FontSizeProperty, "TipsFontSize");

            var notAllowedLabel = new Label
            {
                Margin = new Thickness(0, 5, 0, 0),
                FontAttributes = FontAttributes.Bold,
                FontFamily = StaticFont("BoldTitleFont"),
                TextColor = Color.Black,
                TextDecorations = TextDecorations.Underline,
                VerticalOptions = LayoutOptions.Center,
                FormattedText = new FormattedString
                {
                    Spans =
                    {
                        CreateSpan("PostNormalFont", "TipsFontSize", "It's "),
                        CreateSpan("BoldTitleFont", "TipsFontSize", "NOT", Color.MediumVioletRed),
                        CreateSpan("PostNormalFont", "TipsFontSize", " allowed to ")
                    }
                }
            };

            var accessLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontFamily = StaticFont("BoldTitleFont"),
                TextColor = Color.Black,
                TextDecorations = TextDecorations.Underline,
                VerticalOptions = LayoutOptions.Center,
                FormattedText = new FormattedString
                {
                    Spans =
                    {
                        CreateSpan("PostNormalFont", "TipsFontSize", "And that we "),
                        CreateSpan("BoldTitleFont", "TipsFontSize", "access", Color.MediumVioletRed)
                    }
                }
            };

            FrmFirstPart = new Frame
            {
                Padding = new Thickness(20),
                BackgroundColor = Color.FromRgba(251, 225, 2, 235),
                CornerRadius = 15,
                Opacity = 0,
                TranslationX = -200,
                VerticalOptions = LayoutOptions.Start,
                Content = new StackLayout
                {
                    Children =
                    {
                        agreeTitle,
                        notAllowedLabel,
                        CreateIconRow(new Thickness(10, 0, 0, 0), "wrong.png", 10, new Thickness(2, 0, 0, 0), "Post Inappropriate Content"),
                        CreateIconRow(new Thickness(10, 10, 0, 0), "wrong.png", 10, new Thickness(2, 0, 0, 0), "Promote violence or hatred"),
                        CreateIconRow(new Thickness(10, 10, 0, 0), "wrong.png", 10, new Thickness(2, 0, 0, 0), "Harassment, or bullying"),
                        CreateIconRow(new Thickness(10, 10, 0, 0), "wrong.png", 10, new Thickness(2, 0, 0, 0), "Ask for money, donation, or loans"),
                        new StackLayout
                        {
                            Children =
                            {
                                accessLabel,
                                CreateIconRow(new Thickness(10, 0, 0, 0), "accessflag.png", 25, new Thickness(2, 0, 0, 0), "Device language and country"),
                                CreateIconRow(new Thickness(10, 5, 0, 0), "acessfile.png", 20, new Thickness(7, 0, 0, 0), "Only photos you share by yourself.")
                            }
                        }
                    }
                }
            };

            cBox = new CheckBox
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Color = Color.White
            };
            cBox.CheckedChanged += cBox_CheckedChanged;

            TapPolicy = new TapGestureRecognizer();
            TapPolicy.Tapped += TapPolicy_Tapped;

            var policySpan = CreateSpan("BoldTitleFont", "FeedbackFontSize", " Privacy Policy", policyColor);
            policySpan.GestureRecognizers.Add(TapPolicy);

            var acceptLabel = new Label
            {
                FontFamily = StaticFont("PostTitleFont"),
                Text = "",
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.Center,
                FormattedText = new FormattedString
                {
                    Spans =
                    {
                        CreateSpan("BoldTitleFont", "FeedbackFontSize", "You agree to the app's "),
                        policySpan
                    }
                }
            };
            acceptLabel.SetDynamicResource(Label.FontSizeProperty, "FeedbackFontSize");

            FrmAccept = new Frame
            {
                Margin = new Thickness(0, 5, 0, 5),
                Padding = new Thickness(5),
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.Fill,
                Opacity = 0,
                VerticalOptions = LayoutOptions.Start,
                Content = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.Start,
                    Orientation = StackOrientation.Horizontal,
                    VerticalOptions = LayoutOptions.Start,
                    Children = { cBox, acceptLabel }
                }
            };

            btnAgree = new Button
            {
                HorizontalOptions = LayoutOptions.Fill,
                Opacity = 0,
                Text = "I agree"
            };
            btnAgree.Clicked += btnAgree_Clicked;

            LytAgree = new StackLayout
            {
                Margin = new Thickness(10, 100, 10, 30),
                IsVisible = false,
                Spacing = 20,
                VerticalOptions = LayoutOptions.EndAndExpand,
                Children =
                {
                    new ScrollView
                    {
                        Content = new StackLayout
                        {
                            Margin = new Thickness(20, 0, 20, 20),
                            Children = { FrmFirstPart, FrmAccept, btnAgree }
                        }
                    }
                }
            };
            AbsoluteLayout.SetLayoutBounds(LytAgree, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(LytAgree, AbsoluteLayoutFlags.All);

            FaceButton = new Button
            {
                BackgroundColor = Color.FromRgb(59, 89, 152),
                CornerRadius = 5,
                HeightRequest = 60,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Opacity = 0,
                Text = "Create Anonymous Account",
                TextColor = Color.White,
                TranslationY = -50
            };
            FaceButton.Clicked += FaceButton_Clicked;

            LoginButton = new Button
            {
                BackgroundColor = policyColor,
                CornerRadius = 5,
                HeightRequest = 60,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Opacity = 0,
                Text = "LOGIN",
                TextColor = Color.White,
                TranslationX = -50
            };
            LoginButton.Clicked += LoginButton_Clicked;

            SignupButton = new Button
            {
                BackgroundColor = Color.Transparent,
                BorderColor = Color.White,
                BorderWidth = 1,
                CornerRadius = 5,
                HeightRequest = 60,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Opacity = 0,
                Text = "SIGN UP",
                TextColor = Color.White,
                TranslationX = 50
            };
            SignupButton.Clicked += SignupButton_Clicked;

            var termsTap = new TapGestureRecognizer();
            termsTap.Tapped += TapGestureRecognizer_Tapped_1;

            var termsSpan = new Span
            {
                Text = "Terms and Conditions",
                TextColor = policyColor,
                TextDecorations = TextDecorations.Underline
            };
            termsSpan.GestureRecognizers.Add(termsTap);

            var termsLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.EndAndExpand,
                FormattedText = new FormattedString
                {
                    Spans =
                    {
                        new Span { Text = "By signing up, you agree with our " },
                        new Span
                        {
                            FontFamily = StaticFont("LightTitleFont"),
                            FontSize = 12,
                            Text = "\n",
                            TextColor = Color.LightGray
                        },
                        termsSpan
                    }
                }
            };
            termsLabel.SetDynamicResource(Label.FontSizeProperty, "TipsFontSize");

            LytOptions = new StackLayout
            {
                Margin = new Thickness(10, 30, 10, 30),
                IsVisible = true,
                Spacing = 20,
                VerticalOptions = LayoutOptions.EndAndExpand,
                Children =
                {
                    new ScrollView
                    {
                        Content = new StackLayout
                        {
                            Children =
                            {
                                new StackLayout
                                {
                                    HorizontalOptions = LayoutOptions.FillAndExpand,
                                    Orientation = StackOrientation.Vertical,
                                    Spacing = 10,
                                    Children =
                                    {
                                        FaceButton,
                                        new StackLayout
                                        {
                                            HorizontalOptions = LayoutOptions.FillAndExpand,
                                            Orientation = StackOrientation.Horizontal,
                                            Children = { LoginButton, SignupButton }
                                        }
                                    }
                                },
                                termsLabel
                            }
                        }
                    }
                }
            };
            AbsoluteLayout.SetLayoutBounds(LytOptions, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(LytOptions, AbsoluteLayoutFlags.All);

            Content = new AbsoluteLayout
            {
                Children = { background, ImgHandShake, Logo, LytAgree, LytOptions }
            };
        }

        static string StaticFont(string key)
        {
            // A missing key or a non-string resource throws here instead of falling back to a
            // default font.
            return (string)Application.Current.Resources[key];
        }

        static Span CreateSpan(string fontKey, string sizeKey, string text, Color? textColor = null)
        {
            var span = new Span
            {
                FontAttributes = FontAttributes.Bold,
                FontFamily = StaticFont(fontKey),
                Text = text
            };
            // A dynamic resource lets the span size follow later changes to that resource key.
            span.SetDynamicResource(Span.FontSizeProperty, sizeKey);

            // With no colour given, the span keeps its default text colour.
            if (textColor.HasValue)
                span.TextColor = textColor.Value;

            return span;
        }

        static StackLayout CreateIconRow(Thickness margin, string icon, double iconWidth, Thickness textMargin, string text)
        {
            var label = new Label
            {
                Margin = textMargin,
                FontFamily = StaticFont("BoldTitleFont"),
                Text = text,
                VerticalOptions = LayoutOptions.Center
            };
            label.SetDynamicResource(Label.FontSizeProperty, "FeedbackFontSize");

            return new StackLayout
            {
                Margin = margin,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    new Image
                    {
                        Aspect = Aspect.AspectFit,
                        Source = icon,
                        VerticalOptions = LayoutOptions.Center,
                        WidthRequest = iconWidth
                    },
                    label
                }
            };
        }

        #endregion
    }
}
