/*
 * Builds a tabbed guide page with requirements, procedure and payment tabs, in that order, either
 * from an index into GuideList.otherList or from a name looked up in GuideList.reqList.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views.Guide
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GuidePage3 : TabbedPage
    {
        public GuidePage3()
        {
            InitializeComponent();
        }
        public GuidePage3(int id)
        {
            InitializeComponent();
            var items = Classes.GuideList.otherList;
            this.Title = items[id].Name2;
            this.Children.Add(new RequirementsPage(id));
            this.Children.Add(new ProcedurePage(id));
            this.Children.Add(new PaymentPage(id));
        }
        public GuidePage3(string name)
        {
            InitializeComponent();

            // Array.Sort reorders the shared reqList in place by culture-aware name comparison, so
            // the new order also applies to every other reader of that array. FindIndex then
            // yields -1 when no name matches exactly, and PaymentPage receives that as "-1".
            var items = Classes.GuideList.reqList;
            Array.Sort(items, delegate (Classes.ReqList x, Classes.ReqList y)
            {
                return string.Compare(x.Name, y.Name);
            });
            var index = Array.FindIndex(items, row => row.Name == name);

            this.Children.Add(new RequirementsPage(name));
            this.Children.Add(new ProcedurePage());
            this.Children.Add(new PaymentPage(index.ToString()));
        }
    }
}
