/*
 * Shows step-by-step procedure text for the guide, writing into the stackMainB layout rather than
 * stackMain. The int constructor hides stackMain, shows stackMainB, and then adds one label per
 * step for the chosen id, so the steps appear in the order they are added. ListItem builds
 * prefixed rows in stackMainB the same way the payment page builds them in stackMain.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using App5.Classes;

namespace App5.Views.Guide
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProcedurePage : ContentPage
    {
        /// <summary>
        /// Leaves both layouts with whatever visibility the XAML gives them and adds no content.
        /// </summary>
        public ProcedurePage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each item becomes a horizontal row of a NoWrap prefix label and a CustomLabel. An id of
        /// 1 gives numbers starting at 1, an id of 2 gives letters starting at a, and any other id
        /// gives the bullet.
        /// </summary>
        void ListItem(int id, string[] items)
        {
            char[] alpha = "abcdefghijklmnopqrstuvwxyz".ToCharArray();
            string prefix = "•";
            for (int i = 0; i < items.Length; ++i)
            {
                if (id == 1) prefix = (i + 1).ToString();
                else if (id == 2) prefix = alpha[i].ToString();
                stackMainB.Children.Add(new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Children =
                    {
                        new Label{ Text = prefix, LineBreakMode = LineBreakMode.NoWrap },
                        new CustomLabel{ Text = items[i] }
                    }
                });
            }
        }

        public ProcedurePage(int id)
        {
            InitializeComponent();
            // Of the two layouts, only stackMainB and the steps added to it stay visible.
            stackMain.IsVisible = false;
            stackMainB.IsVisible = true;
            // Ids 0, 1 and 2 give the registration, renewal and certification procedures. Any
            // other id adds no steps, so stackMainB is shown empty.
            switch (id)
            {
                case 0:
                    stackMainB.Children.Add(new Label
                    {
                        Text = "Application for registration can be done through the PRC Online Services."
                    });
                    stackMainB.Children.Add(new Label
                    {
                        Text = "Successful examinees will log on to https://online.prc.gov.ph."
                    });
                    stackMainB.Children.Add(new Label
                    {
                        Text = "After securing the printed oath form, the registrant will proceed to the appointment " +
                                "place to personally submit requirements and sign in the Roster of Registered Professionals."
                    });
                    break;
                case 1:
                    stackMainB.Children.Add(new Label
                    {
                        Text = "Application for renewal can be done through the PRC Online Services."
                    });
                    stackMainB.Children.Add(new Label
                    {
                        Text = "Registered professional will log on to https://online.prc.gov.ph."
                    });
                    stackMainB.Children.Add(new Label
                    {
                        Text = "After printing the application form, the applicant " +
                                "will proceed on the appointment date and place to submit requirements."
                    });
                    break;
                case 2:
                    stackMainB.Children.Add(new Label
                    {
                        Text = "Acquiring Certifications can be done through the PRC Online Services."
                    });
                    stackMainB.Children.Add(new Label
                    {
                        Text = "Successful examinees will log on to https://online.prc.gov.ph."
                    });
                    stackMainB.Children.Add(new Label
                    {
                        Text = "Applicant will proceed on the appointment date and place to submit requirements."
                    });
                    // Certification has two more steps after submission, paying for stamps and
                    // claiming with the Action Sheet, so case 2 adds five labels where the other
                    // cases add three.
                    stackMainB.Children.Add(new Label
                    {
                        Text = "Pay for metered documentary stamps at the CSC (Customer Service Counter)."
                    });
                    stackMainB.Children.Add(new Label
                    {
                        Text = "Present the Action Sheet together with the requirements and claim the Certification."
                    });
                    break;
            }
        }
    }
}
