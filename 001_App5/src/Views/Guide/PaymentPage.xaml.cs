/*
 * Builds a read-only guide page of payment information by adding labels to the stackMain layout in
 * code, after InitializeComponent has created it. The constructor that is used decides the
 * content. The one without arguments adds nothing beyond the XAML. A string id shows the Payment
 * lines of one GuideList.reqList entry, and an int id shows one of three fixed fee texts. ListItem
 * turns a string array into prefixed rows. Rows appear on screen in the order they are added.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using App5.Classes;

namespace App5.Views.Guide
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaymentPage : ContentPage
    {
        public PaymentPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adds one horizontal row per item, made of a NoWrap prefix label beside a CustomLabel. An
        /// id of 1 numbers the rows 1, 2, 3, an id of 2 letters them a, b, c, and any other id
        /// keeps the bullet, which is what every call in this file gets because they all pass 0.
        /// </summary>
        void ListItem(int id, string[] items)
        {
            char[] alpha = "abcdefghijklmnopqrstuvwxyz".ToCharArray();
            string prefix = "•";
            for(int i=0;i< items.Length; ++i)
            {
                if (id == 1) prefix = (i + 1).ToString();
                else if (id == 2) prefix = alpha[i].ToString();
                stackMain.Children.Add(new StackLayout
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

        public PaymentPage(string sid)
        {
            InitializeComponent();
            // int.Parse throws on text that is not a whole number, so sid must hold digits such as
            // "3".
            int id = int.Parse(sid);

            ReqList[] pp = GuideList.reqList;
            // Sorting by Name before indexing makes id an alphabetical position: with names B, A,
            // C, id 0 selects A.
            Array.Sort(pp, (x, y) => string.Compare(x.Name, y.Name));
            for (int i = 0; i < pp[id].Payment.Length; ++i)
            {
                CustomLabel cl = new CustomLabel { Text = pp[id].Payment[i] };
                stackMain.Children.Add(cl);
            }
        }

        public PaymentPage(int id)
        {
            InitializeComponent();
            stackMain.IsVisible = true;
            // Ids 0, 1 and 2 select the registration, renewal and certification fees. Any other id
            // adds nothing, although stackMain is still made visible.
            switch (id)
            {
                case 0:
                    stackMain.Children.Add(new Label { Text = "The fees for initial registration are as follows:" });
                    stackMain.Children.Add(new Label { Text = "For examinations requiring baccalaureate degrees:" });
                    ListItem(0, new string[]
                    {
                        "Initial registration fee - P 600.00",
                        "Annual renewal fee 450.00 ",
                        "Total P 1,050.00"
                    });
                    stackMain.Children.Add(new Label { Text = "For examinations requiring non-baccalaureate degrees:" });
                    ListItem(0, new string[]
                    {
                        "Initial registration fee – P 450.00",
                        "Annual renewal fee 420.00 ",
                        "Total P 870.00"
                    });
                    stackMain.Children.Add(new Label { Text = "For Medical Representative and Real Estate Salesperson:" });
                    ListItem(0, new string[]
                    {
                        "Initial registration fee – P 300.00",
                        "Annual renewal fee 150.00 ",
                        "Total P 450.00"
                    });
                    stackMain.Children.Add(new Label { Text = "For Ocular Pharmacology – P 1,200.00" });

                    break;
                case 1:
                    stackMain.Children.Add(new Label { Text = "The renewal fees are the following:" });
                    stackMain.Children.Add(new Label { Text = "For professions requiring baccalaureate degree:" });
                    ListItem(0, new string[]{ "₱150.00 per year or total of ₱450.00 for three (3) years" });
                    stackMain.Children.Add(new Label { Text = "For professions requiring non-baccalaureate degree:" });
                    ListItem(0, new string[]
                    {
                        "₱140.00 per year or total of ₱420.00 for three (3) years",
                        "A surcharge of ₱30.00 (baccalaureate degree)",
                        "and ₱28.00 (non- baccalaureate degree) is added if PIC is renewed twenty (20) days after birth month."
                    });

                    break;
                case 2:
                    stackMain.Children.Add(new Label { Text = "Certification fee of P75.00/copy (released after 3 working days)" });
                    break;
            }
        }
    }
}
