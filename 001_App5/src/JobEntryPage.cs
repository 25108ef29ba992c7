/*
 * Collects a job id and starts a new Contacts record in shared Constants state, then moves the
 * master-detail page's detail to JobProcessPage. The id label and the entry placeholder take their
 * text from Constants.LabelsRecord when it is set, otherwise they keep their XAML values. The
 * next-button handler copies CategoryId and UserInfo.Emp_Id, so both must be set before it runs.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5
{
	public partial class JobEntryPage : ContentPage
	{
		public JobEntryPage()
		{ 
			InitializeComponent();

			if (Constants.LabelsRecord != null)
			{
				JobIdLabel.Text = Constants.LabelsRecord.Label1;
				jobIdEntry.Placeholder = Constants.LabelsRecord.Label1;
			}
		}

		async void OnSignOutButtonClicked(object sender, EventArgs e)
		{
		}

		async void OnNextButtonClicked(object sender, EventArgs e)
		{
			Constants.Contact_Selected = new Contacts();

			Constants.Contact_Selected.Category_Id = Constants.CategoryId;
			// UserInfo must already be assigned, or this line throws.
			Constants.Contact_Selected.Emp_ID = Constants.UserInfo.Emp_Id;
			Constants.Contact_Selected.Label1 = jobIdEntry.Text;
			// The id is built from day, hour, minute and second. For example, the 5th at 14:03:09
			// gives "05140309", which becomes 5140309. The largest possible value, 31235959, fits
			// in an int. Two clicks within the same second produce the same id.
			Constants.Contact_Selected.Id = Convert.ToInt32(DateTime.Now.ToString("ddHHmmss"));

			// The remaining label and type fields are set to empty strings so that later pages see
			// "" rather than null.
			Constants.Contact_Selected.Label2 = "";
			Constants.Contact_Selected.Label3 = "";
			Constants.Contact_Selected.Label4 = "";
			Constants.Contact_Selected.Label5 = "";
			Constants.Contact_Selected.Label6 = "";
			Constants.Contact_Selected.Label7 = "";
			Constants.Contact_Selected.Label8 = "";
			Constants.Contact_Selected.Label9 = "";
			Constants.Contact_Selected.Label10 = "";
			Constants.Contact_Selected.Label11 = "";
			Constants.Contact_Selected.Label12 = "";
			Constants.Contact_Selected.Label1_Type = "";
			Constants.Contact_Selected.Label2_Type = "";
			Constants.Contact_Selected.Label3_Type = "";
			Constants.Contact_Selected.Label4_Type = "";
			Constants.Contact_Selected.Label5_Type = "";
			Constants.Contact_Selected.Label6_Type = "";
			Constants.Contact_Selected.Label7_Type = "";
			Constants.Contact_Selected.Label8_Type = "";
			Constants.Contact_Selected.Label9_Type = "";
			Constants.Contact_Selected.Label10_Type = "";
			Constants.Contact_Selected.Label11_Type = "";
			Constants.Contact_Selected.Label12_Type = "";

			(Application.Current.MainPage as MasterDetailPage).Detail = new NavigationPage(new JobProcessPage());
		}	
	}
}
