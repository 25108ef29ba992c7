/*
 * A Xamarin.Forms page that works as both a menu and a list screen. The parameterless constructor
 * shows the main table from XAML. The string constructor builds TblView in code from the static
 * arrays, for "LstReq", "Faq" or "Faq2". Each tap handler disables stackMain before pushing the
 * next page, and OnAppearing enables it again when the user comes back. Generated cells carry an
 * index code in ClassId, which the handlers parse to look up data or pass on to GuidePage2 or
 * GuidePage3.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using App5.Views.Guide;
using App5.Classes;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GuidePage : ContentPage
    {
        public GuideList guideList;
        public Color myColor;
        /// <summary>
        /// Each read overwrites the myColor field: black by default, DarkCyan on Android.
        /// </summary>
        public Color MyColor
        {
            get
            {
                myColor = Color.Black;
                if (Device.RuntimePlatform == "Android")
                {
                    myColor = Color.DarkCyan;
                }
                return myColor;
            }
        }

        /// <summary>
        /// Undoes the stackMain.IsEnabled = false set by every tap handler, so the menu accepts
        /// taps again after navigating back.
        /// </summary>
        protected override void OnAppearing()
        {
            stackMain.IsEnabled = true;
        }

        public GuidePage()
        {
            InitializeComponent();
            Title = "Online Application for";
            if (Device.RuntimePlatform == "iOS")
            {
                // On iOS the main table uses the Data intent and a single-space section title.
                main.Intent = TableIntent.Data;
                mySection.Title = " ";
            }
            main.IsVisible = true;
        }

        public GuidePage(string format)
        {
            InitializeComponent();
            // The format checks are separate ifs, and no two values overlap. Any other string
            // builds no table and leaves TblView as the XAML declares it.
            if (format == "LstReq")
            {
                var mySection = new TableSection();
                ReqList[] reqList = GuideList.reqList;
                // Array.Sort reorders the shared static GuideList.reqList in place, so the sorted
                // order persists for later instances. ACell_Tapped indexes that same array by the
                // cell position, so the index it reads matches the sorted order.
                Array.Sort(reqList, (x, y) => String.Compare(x.Name, y.Name));

                for (var i = 0; i < reqList.Length; i++)
                {
                    // ClassId stores the cell's position in the sorted array as text. ACell_Tapped
                    // parses it back.
                    var mySectionCell = new TextCell { ClassId = i.ToString(), Text = reqList[i].Name };
                    mySectionCell.Tapped += ACell_Tapped;
                    mySection.Add(mySectionCell);
                }
                if (Device.RuntimePlatform == "iOS") { mySection.Title = "List of Examinations"; }
                TblView.Root = new TableRoot { mySection };
                Title = "Licensure Examination";
                TblView.IsVisible = true;
            }
            if (format == "Faq")
            {
                FaqList[] faqList = FaqLists.faqList;
                var mRoot = new TableRoot();
                for (var i = 0; i < faqList.Length; i++)
                {
                    var mySection = new TableSection { Title = faqList[i].Head };
                    for (var j = 0; j < faqList[i].Question.Length; j++)
                    {
                        StackLayout cellWrapper;
                        // Builds a fixed-width code from the section index and question index,
                        // each zero-padded to two digits. For example, i = 3 and j = 12 give "03"
                        // + "12". An index of 100 or more would produce three digits and change
                        // the code's length.
                        String sCount1 = i.ToString(), sCount2 = j.ToString();
                        if (i < 10) { sCount1 = "0" + i.ToString(); }
                        if (j < 10) { sCount2 = "0" + j.ToString(); }
                        // The trailing "1" marks the cell as coming from faqList. For i = 3 and j
                        // = 12 the ClassId is "03121". BCell_Tapped forwards the whole code.
                        ViewCell myButton = new ViewCell { ClassId = sCount1 + sCount2 + "1" };
                        cellWrapper = new StackLayout
                        {
                            Children =
                            {
                                new Label { Text = faqList[i].Question[j] }
                            },
                            Padding = new Thickness(15, 5, 10, 5),
                        };
                        myButton.View = cellWrapper;
                        myButton.Tapped += BCell_Tapped;
                        mySection.Add(myButton);
                    }
                    mRoot.Add(mySection);
                }
                TblView.Root = mRoot;
                Title = "FAQs";
                TblView.IsVisible = true;
            }
            // Same construction as "Faq", but it reads FaqLists.faqList2, ends the code with "2",
            // colors the text DarkCyan and uses a wider left padding.
            if (format == "Faq2")
            {
                FaqList[] faqList2 = FaqLists.faqList2;
                var mRoot = new TableRoot();
                for (var i = 0; i < faqList2.Length; i++)
                {
                    var mySection = new TableSection { Title = faqList2[i].Head };
                    for (var j = 0; j < faqList2[i].Question.Length; j++)
                    {
                        StackLayout cellWrapper;
                        String sCount1 = i.ToString(), sCount2 = j.ToString();
                        if (i < 10)
                        {
                            sCount1 = "0" + i.ToString();
                        }
                        if (j < 10)
                        {
                            sCount2 = "0" + j.ToString();
                        }
                        ViewCell myButton = new ViewCell { ClassId = sCount1 + sCount2 + "2" };
                        cellWrapper = new StackLayout
                        {
                            Children =
                            {
                                new Label { Text = faqList2[i].Question[j], TextColor = Color.DarkCyan }
                            },
                            Padding = new Thickness(25, 5, 10, 5),

                        };
                        myButton.View = cellWrapper;
                        myButton.Tapped += BCell_Tapped;
                        mySection.Add(myButton);
                    }
                    mRoot.Add(mySection);
                }
                TblView.Root = mRoot;
                Title = "FAQ 2";
                TblView.IsVisible = true;
            }
        }
        /// <summary>
        /// Parses the cell index from ClassId and pushes GuidePage3 with the cell text. The new
        /// page's title is Name2 of the same array entry.
        /// </summary>
        void ACell_Tapped(object sender, EventArgs e)    //Requirements
        {
            stackMain.IsEnabled = false;
            TextCell selectedButton = sender as TextCell;
            var myString = selectedButton.Text;
            int myCount = int.Parse(selectedButton.ClassId);
            Navigation.PushAsync(new GuidePage3(myString) { Title = GuideList.reqList[myCount].Name2 });
        }
        /// <summary>
        /// Passes the unparsed ClassId code straight to GuidePage2, which receives the section,
        /// question and list marker together.
        /// </summary>
        void BCell_Tapped(object sender, EventArgs e)
        {
            stackMain.IsEnabled = false;
            ViewCell selectedButton = sender as ViewCell;
            var myString = selectedButton.ClassId;
            Navigation.PushAsync(new GuidePage2(myString));
        }
        /// <summary>
        /// Pushes a new instance of this page in list mode. Exam_Tapped does the same.
        /// </summary>
        void LstReq_Tapped(object sender, EventArgs e)   //Requirements
        {
            stackMain.IsEnabled = false;
            Navigation.PushAsync(new GuidePage("LstReq"));
        }
        void Faq_Tapped(object sender, EventArgs e)
        {
            stackMain.IsEnabled = false;
            Navigation.PushAsync(new GuidePage("Faq"));
        }
        void Faq2_Tapped(object sender, EventArgs e)
        {
            stackMain.IsEnabled = false;
            Navigation.PushAsync(new GuidePage("Faq2"));
        }
        /// <summary>
        /// Expects the tapped ViewCell's ClassId to hold an integer index into GuideList.otherList.
        /// The same number selects the GuidePage3 constructor argument and the Name2 title.
        /// </summary>
        void CCell_Tapped(object sender, EventArgs e)
        {
            stackMain.IsEnabled = false;
            ViewCell selectedButton = sender as ViewCell;
            int myCount = int.Parse(selectedButton.ClassId);
            Navigation.PushAsync(new GuidePage3(myCount) { Title = GuideList.otherList[myCount].Name2 });
        }
        /// <summary>
        /// Reg_Tapped, Renewal_Tapped and Cert_Tapped push GuidePage3 with the fixed indices 0, 1
        /// and 2, and set no title here.
        /// </summary>
        void Reg_Tapped(object sender, EventArgs e)
        {
            stackMain.IsEnabled = false;
            Navigation.PushAsync(new GuidePage3(0));
        }
        void Renewal_Tapped(object sender, EventArgs e)
        {
            stackMain.IsEnabled = false;
            Navigation.PushAsync(new GuidePage3(1));
        }
        void Cert_Tapped(object sender, EventArgs e)
        {
            stackMain.IsEnabled = false;
            Navigation.PushAsync(new GuidePage3(2));
        }
        void Exam_Tapped(object sender, EventArgs e)
        {
            stackMain.IsEnabled = false;
            Navigation.PushAsync(new GuidePage("LstReq"));
        }
    }
}
