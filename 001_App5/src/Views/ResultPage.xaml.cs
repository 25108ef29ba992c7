/*
 * Builds verification result screens entirely in code, with no XAML initialisation. Each
 * constructor stacks a heading, a small-print disclaimer and a data TableView, then assigns the
 * stack as the page content. One constructor shows a licensed professional's record, in a short or
 * detailed layout chosen by a format string. The other shows an exam result with grades, average
 * and remarks, and MyColor supplies the caption colour for its rows.
 */
using App5.Views.Guide;
using System;
using System.IO;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Grades = App5.Grades;
using QRCodeResult = App5.Result;

namespace App5.Views
{
    public partial class ResultPage : ContentPage
    {
        public Color myColor;
        /// <summary>
        /// Every read overwrites myColor with dark cyan on most platforms, or black when
        /// RuntimePlatform is "iOS".
        /// </summary>
        public Color MyColor
        {
            get
            {
                myColor = Color.DarkCyan;
                if (Device.RuntimePlatform == "iOS")
                {
                    myColor = Color.Black;
                }
                return myColor;
            }
        }

        /// <summary>
        /// Decodes a Base64 string into bytes and wraps them in a MemoryStream that the image
        /// source factory returns. Invalid Base64 throws FormatException and a null string also
        /// throws, and both are left to the caller.
        /// </summary>
        public Image ByteStringToImage(string pic)
        {
            var bytes = Convert.FromBase64String(pic);
            var image = new Image();
            Stream stream = new MemoryStream(bytes);
            image.Source = ImageSource.FromStream(() => stream);
            return image;
        }
        /// <summary>
        /// The format "byName" gives a titled section with name and status only, and "byLicense"
        /// gives an untitled one that adds profession and dates. Any other value leaves only the
        /// heading and disclaimer.
        /// </summary>
        public ResultPage(string format, App5.Users user)
        {
            Title = "Verification";
            // Each name part is trimmed and joined as last, first middle, so " L ", "F", "M"
            // becomes "L, F M". An empty middle name leaves a trailing space, and a null part
            // throws.
            var name = user.LName.Trim() + ", " + user.FName.Trim() + " " + user.MName.Trim();
            var mainStack = new StackLayout
            {
                Margin = new Thickness(10)
            };
            mainStack.Children.Add(new Label
            {
                Text = "Verification Details"
            });

            mainStack.Children.Add(new CustomLabel
            {
                FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
                Text = "     The verification service is intended solely for the facilitation of online queries and to provide immediate access for the convenience of interested individual and / or group. While the Professional Regulation Commission(PRC) believes the information to be reliable, human or mechanical error remains a possibility, as does delay in the posting or updating of the information."
            });
            // Status is shown in green as given and turns red only when it equals "Expired"
            // exactly, case included. Status must not be null, because Equals is called on it.
            var cellStat = new TextCell { Text = "Status", Detail = user.Status, DetailColor = Color.Green };
            if (user.Status.Equals("Expired"))
            {
                cellStat.Detail = "Expired";
                cellStat.DetailColor = Color.Red;
            }
            TableSection sectionMain;
            TableView tableMain;
            if (format == "byName")
            {
                sectionMain = new TableSection("VERIFIED PRC PROFESSIONAL")
                {
                    new TextCell{Text = "Full Name" , Detail = name},
                    cellStat
                };
                tableMain = new TableView
                {
                    Margin = new Thickness(0, 10, 0, 0),
                    Intent = TableIntent.Data,
                    Root = new TableRoot
                        {
                            sectionMain
                        }
                };
                // A missing or undecodable picture is skipped silently so the table still appears.
                // When the picture is present, it sits above the table.
                try
                {
                    mainStack.Children.Add(ByteStringToImage(user.ImageString));
                }
                catch { }
                mainStack.Children.Add(tableMain);
            }
            else if (format == "byLicense")
            {
                // Dates are formatted as the full month name, a two-digit day and a four-digit
                // year, with no commas.
                sectionMain = new TableSection
                {
                    new TextCell {Text = "Full Name", Detail = name},
                    new TextCell {Text = "Profession" , Detail = user.ProfessionDesc},
                    new TextCell {Text = "Initial Registration Date" , Detail = $"{user.RegDate:MMMM dd yyyy}"},
                    new TextCell {Text = "License Expiration", Detail = $"{user.DateEXP:MMMM dd yyyy}"},
                    cellStat
                };
                tableMain = new TableView
                {
                    Margin = new Thickness(0, 10, 0, 0),
                    Intent = TableIntent.Data,
                    Root = new TableRoot
                        {
                            sectionMain
                        }
                };
                try
                {
                    mainStack.Children.Add(ByteStringToImage(user.ImageString));
                }
                catch { }
                mainStack.Children.Add(tableMain);
            }

            Content = mainStack;
        }

        /// <summary>
        /// Builds the exam result view. Rows appear in the order Full Name, Application No, each
        /// shown grade, Average and Remarks, and each row is a ViewCell with a coloured caption
        /// over its value.
        /// </summary>
        public ResultPage(QRCodeResult result)
        {
            Title = "Verification";

            var mainStack = new StackLayout();
            mainStack.Margin = new Thickness(10);
            mainStack.Children.Add(new Label
            {
                Text = "Verification Details"
            });
            mainStack.Children.Add(new CustomLabel
            {
                FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
                Text = "     The verification service is intended solely for the facilitation of online queries and to provide immediate access for the convenience of interested individual and / or group. While the Professional Regulation Commission(PRC) believes the information to be reliable, human or mechanical error remains a possibility, as does delay in the posting or updating of the information."
            });
            // Same name format as the user record: trimmed last, first middle.
            var name = result.L_name.Trim() + ", " + result.F_name.Trim() + " " + result.M_name.Trim();
            var status = new Label { Text = result.GenAve, TextColor = Color.Green };
            var status2 = new Label { Text = result.Remarks, TextColor = Color.Green };

            var statActual = new ViewCell
            {
                View = new StackLayout
                {
                    Children =
                    {
                        new Label{Text="Average", TextColor = MyColor},
                        status
                    },
                    Padding = new Thickness(10, 0, 10, 0)
                }
            };
            var statActual2 = new ViewCell
            {
                View = new StackLayout
                {
                    Children =
                    {
                        new Label{Text="Remarks", TextColor = MyColor},
                        status2
                    },
                    Padding = new Thickness(10, 0, 10, 0)

                }
            };
            // Average and remarks start green, and both turn red only when Remarks equals
            // "FAILED". The labels are already inside their cells, so changing their colour here
            // still shows on screen.
            if (result.Remarks.Equals("FAILED"))
            {
                status.TextColor = Color.Red;
                status2.TextColor = Color.Red;
            }
            var sectionMain = new TableSection
            {
                new ViewCell
                    {
                        View = new StackLayout
                        {
                            Children = {
                                new Label{Text="Full Name", TextColor = MyColor},
                                new Label{Text=name}
                            },
                            Padding = new Thickness(10, 0, 10, 0),
                        }
                    }
            };
            // sectionMain2, and later sectionMain3, refer to the same section object as
            // sectionMain, so every row is added to one section.
            var sectionMain2 = sectionMain;
            sectionMain2.Add(new ViewCell
            {
                View = new StackLayout
                {
                    Children =
                    {
                        new Label{Text="Application No", TextColor = MyColor},
                        new Label{Text=result.AppNo}
                    },
                    Padding = new Thickness(10, 0, 10, 0)

                }
            });

            TableSection sectionMain3;

            for (int i = 0; i < result.Grades.Length; i++)
            {
                var item = result.Grades[i];
                var resdesc = item.Description;
                // A grade of "0.00" or ".00" whose description is "Major" counts as not
                // applicable, and its row is left out. Any other grade is shown as given,
                // including "0.00" under another description.
                var isMajorNA = ((item.Grade == "0.00" || item.Grade == ".00") && resdesc == "Major");
                var resultGrade = (isMajorNA ? "N/A" : item.Grade);
                var gradeDesc = new ViewCell
                {
                    View = new StackLayout
                    {
                        Children =
                        {
                            new Label{Text=resdesc, TextColor = MyColor},
                            new Label{Text=resultGrade}
                        },
                        Padding = new Thickness(10, 0, 10, 0)

                    }
                };
                if (!isMajorNA)
                {
                    sectionMain2.Add(gradeDesc);
                }
            }
            sectionMain2.Add(statActual);
            sectionMain2.Add(statActual2);

            sectionMain3 = sectionMain2;
            // HasUnevenRows lets each ViewCell take the height of its two stacked labels rather
            // than a fixed row height.
            var tableMain = new TableView
            {
                Margin = new Thickness(0, 10, 0, 0),
                Intent = TableIntent.Data,
                HasUnevenRows = true,
                Root = new TableRoot
                {
                    sectionMain3
                }
            };
            mainStack.Children.Add(tableMain);

            Content = mainStack;
        }
    }
}
