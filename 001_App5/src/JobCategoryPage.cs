/*
 * Lists the contact categories. On selection, it stores the chosen category's Emp_Type_ID in
 * shared Constants and replaces the master-detail page's detail with a new job list page.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5
{
	public partial class JobCategoryPage : ContentPage
	{
		public JobCategoryPage()
		{
			InitializeComponent();

			JobCategoryListView.ItemsSource = Constants.ContactCategoryList;
		}

		void JobCategoryListViewSelected(Object sender, SelectedItemChangedEventArgs e)
		{
			var category = (Contact_Category)e.SelectedItem;

			Constants.CategoryId = category.Emp_Type_ID;

			(Application.Current.MainPage as MasterDetailPage).Detail = new NavigationPage(new JobListPage());
		}
	}
}
