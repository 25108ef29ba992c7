/*
 * Builds a guide page from static FAQ data chosen by a short code string. The parameterised
 * constructor reads a main index, a sub index and a trailing type digit from that code, picks one
 * of three static lists, and adds one label per text entry to the stackMain layout from the XAML.
 * In FAQ answers, a URL entry is not shown itself. Instead it turns the next text entry into a
 * tappable link, and a tap runs ClickCommand to open that URL with the platform launcher.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views.Guide
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GuidePage2 : ContentPage
    {
        public GuidePage2()
        {
            InitializeComponent();
        }

        Label Alabel()
        {
            return new Label
            {

            };
        }
        /// <summary>
        /// The code must be at least four characters long, because the characters at positions 2
        /// and 3 are read. The last character is the type, and it overlaps the sub index when the
        /// code is exactly four characters long.
        /// </summary>
        public GuidePage2(string format)
        {
            InitializeComponent();

            // Two characters are first tried as a number. If they do not parse, only the second
            // one is used, so for the code "x3x51" the main index is 3, the sub index is 5 and the
            // type is 1.
            int resMain;
            if (!int.TryParse(format.Substring(0, 2), out resMain))
            {
                resMain = int.Parse(format.Substring(1, 1));
            }
            int resSub;
            if (!int.TryParse(format.Substring(2, 2), out resSub))
            {
                resSub = int.Parse(format.Substring(3, 1));
            }
            // Types 1 and 2 read FAQ questions and answers, and type 3 reads otherList and ignores
            // the sub index. Any other type leaves the page without a title or entries from this
            // constructor.
            int type = int.Parse(format.Substring(format.Length - 1, 1));

            if (type == 1)
            {
                var mainList = Classes.FaqLists.faqList[resMain];
                this.Title = mainList.Question[resSub];
                // Holds a URL until the next text entry arrives. A second URL before any text
                // replaces the first, and a URL at the end of the answer is dropped.
                var link = "";
                for (int i = 0; i < mainList.Answer[resSub].Length; i++)
                {
                    var item = mainList.Answer[resSub][i];
                    var label = new CustomLabel();
                    // Matches only an entry that is wholly an http or https address, so text with
                    // a URL in mid-sentence is shown as plain text.
                    if (System.Text.RegularExpressions.Regex.IsMatch(item, @"^(https?:\/\/(www\.)?[-a-zA-Z0-9@:%._\+~#=]{1,256}\.[a-zA-Z0-9()]{1,6}\b([-a-zA-Z0-9()@:%_\+.~#?&//=]*))$"))
                    {
                        link = item;
                        continue;
                    }
                    else
                    {
                        if (link == "")
                        {
                            label.Text = item;
                        }
                        else
                        {
                            // The pending URL becomes the command parameter of a tap gesture on a
                            // blue underlined span that holds this entry's text. The URL is then
                            // cleared, so later entries render as plain text.
                            var formattedString = new FormattedString();
                            var tapGestureRecognizer = new TapGestureRecognizer
                            {
                                Command = ClickCommand,
                                CommandParameter = link
                            };
                            var tap = new Span
                            {
                                Text = item,
                                TextColor = Color.Blue,
                                TextDecorations = TextDecorations.Underline
                            };
                            tap.GestureRecognizers.Add(tapGestureRecognizer);
                            formattedString.Spans.Add(tap);
                            label.FormattedText = formattedString;

                            link = "";
                        }
                        this.stackMain.Children.Add(label);

                    }
                }
            }
            // Same link handling as type 1, reading from faqList2 instead of faqList.
            if (type == 2)
            {
                var mainList = Classes.FaqLists.faqList2[resMain];
                this.Title = mainList.Question[resSub];
                var link = "";
                for (int i = 0; i < mainList.Answer[resSub].Length; i++)
                {
                    var item = mainList.Answer[resSub][i];
                    var label = new CustomLabel();
                    if (System.Text.RegularExpressions.Regex.IsMatch(item, @"^(https?:\/\/(www\.)?[-a-zA-Z0-9@:%._\+~#=]{1,256}\.[a-zA-Z0-9()]{1,6}\b([-a-zA-Z0-9()@:%_\+.~#?&//=]*))$"))
                    {
                        link = item;
                        continue;
                    }
                    else
                    {
                        if (link == "")
                        {
                            label.Text = item;
                        }
                        else
                        {
                            var formattedString = new FormattedString();
                            var tapGestureRecognizer = new TapGestureRecognizer
                            {
                                Command = ClickCommand,
                                CommandParameter = link
                            };
                            var tap = new Span
                            {
                                Text = item,
                                TextColor = Color.Blue,
                                TextDecorations = TextDecorations.Underline
                            };
                            tap.GestureRecognizers.Add(tapGestureRecognizer);
                            formattedString.Spans.Add(tap);
                            label.FormattedText = formattedString;

                            link = "";
                        }
                        this.stackMain.Children.Add(label);

                    }
                }
            }
            if (type == 3)
            {
                var mainList = Classes.FaqLists.otherList[resMain];
                this.Title = mainList.Title;
                for (int i = 0; i < mainList.Other.Length; i++)
                {
                    var label = new CustomLabel { Text = mainList.Other[i] };
                    this.stackMain.Children.Add(label);
                }
            }
        }

        /// <summary>
        /// Each read builds a new command that passes the tapped span's URL string to
        /// Launcher.TryOpenAsync without awaiting it.
        /// </summary>
        public ICommand ClickCommand
        {
            get { return new Command<string>((url) => Xamarin.Essentials.Launcher.TryOpenAsync(url)); }
        }
    }
}
