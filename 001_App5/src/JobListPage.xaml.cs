/*
 * Lists the stored contacts of the current category and sends each contact's pending numbered
 * entries to a web service. The constructor fills the shared Constants.ContactList and binds a
 * filtered view of it. Selecting or tapping an item stores it in Constants.Contact_Selected before
 * JobProcessPage is opened. The Next handler walks the stored contacts and sends up to twelve
 * entries per contact, posting the photo files first when an entry's type is "Photo". Each entry
 * is marked uploaded in the local database only after the server accepts it, so entries not yet
 * sent are tried again on a later run.
 */
using System;
using System.Linq;
using System.Net.Http.Headers;
using System.IO;
using Xamarin.Forms;
using Acr.UserDialogs;
using System.Net.Http;
using App5.Models;
using Xamarin;
using Plugin.Connectivity;


namespace App5
{
	public partial class JobListPage : ContentPage
	{
		public JobListPage()
		{
			InitializeComponent();
            // Reloaded from the database on each construction of the page and kept in shared
            // static state, replacing whatever list was stored there before.
            Constants.ContactList = App.Database.Get_Contacts(false).ToList();

            // Where is lazy: the list object is fixed here, but the filter runs when the list view
            // enumerates it, using the value Constants.CategoryId has at that time.
            JobListView.ItemsSource = Constants.ContactList.Where(j=>j.Category_Id==Constants.CategoryId);
		}
		/// <summary>
		/// Swaps the detail area for a new JobEntryPage inside a fresh navigation stack. Nothing is
		/// awaited, and the cast throws unless the main page is a MasterDetailPage.
		/// </summary>
		async void OnSignOutButtonClicked(object sender, EventArgs e)
		{
            ((MasterDetailPage)Application.Current.MainPage).Detail = new NavigationPage(new JobEntryPage());
        }
       /// <summary>
       /// The loading overlay stays up for the whole run, because every request is awaited in turn,
       /// one contact and one entry at a time.
       /// </summary>
       async  void OnNextButtonClicked(object sender, EventArgs e)
        {
            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);
            HttpClient client;
            // Contacts come from the database again rather than from Constants.ContactList, so
            // stored contacts of every category are processed, not only the ones shown.
            var ContactsList = App.Database.Get_Contacts(false).ToList();

            foreach (var _cnt in ContactsList)
            {
                // Each contact is reread by Id so the flags and texts used below are the stored
                // ones; a null result skips that contact.
                var _contact = App.Database.Get_ContactById(_cnt.Id);
                if (_contact != null)
                {
                    // Twelve passes, each sending at most one entry: a pass picks the
                    // lowest-numbered entry whose upload flag is false and whose text is not
                    // empty. When that entry succeeds its flag is set, so the next pass moves on
                    // to the next entry. When it fails the flag stays false and the next pass
                    // picks the same entry again, so a failing entry is retried in each remaining
                    // pass and later entries wait for a later run.
                    for (int label = 1; label <= 12; label++)
                    {
                        Boolean HasRecord = false;
                        string LabelText = "";
                        string _LabelType = "";
                        int LabelNo = 0;

                        // Example: Label1 already uploaded, Label2 empty, and Label3 with text and
                        // a false flag gives LabelNo 3 with Label3_Type. The single & in the later
                        // tests evaluates both sides but gives the same result as && for these
                        // booleans.
                        if (!_contact.Label1_Upload && _contact.Label1 != "")
                        {
                            HasRecord = true;
                            LabelText = _contact.Label1;
                            _LabelType = Constants.LabelsRecord.Label1_Type;
                            LabelNo = 1;
                        }
                        else if (!_contact.Label2_Upload & _contact.Label2 != "")
                        {
                            HasRecord = true;
                            LabelText = _contact.Label2;
                            _LabelType = Constants.LabelsRecord.Label2_Type;
                            LabelNo = 2;
                        }
                        else if (!_contact.Label3_Upload & _contact.Label3 != "")
                        {
                            HasRecord = true;
                            LabelText = _contact.Label3;
                            _LabelType = Constants.LabelsRecord.Label3_Type;
                            LabelNo = 3;
                        }
                        else if (!_contact.Label4_Upload & _contact.Label4 != "")
                        {
                            HasRecord = true;
                            LabelText = _contact.Label4;
                            _LabelType = Constants.LabelsRecord.Label4_Type;
                            LabelNo = 4;
                        }
                        else if (!_contact.Label5_Upload & _contact.Label5 != "")
                        {
                            HasRecord = true;
                            LabelText = _contact.Label5;
                            _LabelType = Constants.LabelsRecord.Label5_Type;
                            LabelNo = 5;
                        }
                        else if (!_contact.Label6_Upload & _contact.Label6 != "")
                        {
                            HasRecord = true;
                            LabelText = _contact.Label6;
                            _LabelType = Constants.LabelsRecord.Label6_Type;
                            LabelNo = 6;
                        }
                        else if (!_contact.Label7_Upload & _contact.Label7 != "")
                        {
                            HasRecord = true;
                            LabelText = _contact.Label7;
                            _LabelType = Constants.LabelsRecord.Label7_Type;
                            LabelNo = 7;
                        }
                        else if (!_contact.Label8_Upload & _contact.Label8 != "")
                        {
                            HasRecord = true;
                            LabelText = _contact.Label8;
                            _LabelType = Constants.LabelsRecord.Label8_Type;
                            LabelNo = 8;
                        }
                        else if (!_contact.Label9_Upload & _contact.Label9 != "")
                        {
                            HasRecord = true;
                            LabelText = _contact.Label9;
                            _LabelType = Constants.LabelsRecord.Label9_Type;
                            LabelNo = 9;
                        }
                        else if (!_contact.Label10_Upload & _contact.Label10 != "")
                        {
                            HasRecord = true;
                            LabelText = _contact.Label10;
                            _LabelType = Constants.LabelsRecord.Label10_Type;
                            LabelNo = 10;
                        }
                        else if (!_contact.Label11_Upload & _contact.Label11 != "")
                        {
                            HasRecord = true;
                            LabelText = _contact.Label11;
                            _LabelType = Constants.LabelsRecord.Label11_Type;
                            LabelNo = 11;
                        }
                        else if (!_contact.Label12_Upload & _contact.Label12 != "")
                        {
                            HasRecord = true;
                            LabelText = _contact.Label12;
                            _LabelType = Constants.LabelsRecord.Label12_Type;
                            LabelNo = 12;
                        }

                        // HasRecord stays false when no entry is pending, and the pass then does
                        // nothing.
                        if (HasRecord == true)
                        {
                            Boolean IsSuccess = false;
                            // The type comes from the shared Constants.LabelsRecord, one type per
                            // entry number, not from the contact; the match with "Photo" is exact
                            // and case-sensitive.
                            if (_LabelType == "Photo")
                            {
                                string FolderPath = DependencyService.Get<IPicture>().GetPhotosFolderPath();
                                // IsSuccess is overwritten by each file in turn, and any failed
                                // file keeps the entry from going on.
                                Boolean FileFailed = false;
                                // A photo entry's text is a comma-separated list of file names in
                                // the photos folder, so "a.jpg,b.jpg" gives two uploads, each as
                                // its own request.
                                foreach (var image in (LabelText ?? "").Split(','))
                                {
                                    var attch = new LocalFile(FolderPath, image);
                                    // A name for which LocalFile gives no bytes is counted as sent
                                    // and does not hold back the entry.
                                    if (attch.bytes != null)
                                    {

                                        try
                                        {
                                            HttpClient _client = new HttpClient();
                                            MultipartFormDataContent content = new MultipartFormDataContent();
                                            var image1 = new StreamContent(new MemoryStream(attch.bytes));
                                            // The form part is named after the file name without
                                            // its extension and carries the full name as the file
                                            // name; the type is always image/jpeg.
                                            image1.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
                                            {
                                                FileName = attch.Name,
                                                Name = Path.GetFileNameWithoutExtension(attch.Name)
                                            };
                                            image1.Headers.ContentType = new MediaTypeHeaderValue("image/jpeg");
                                            content.Add(image1);
                                            // The relative path FileUploadAPI is resolved against
                                            // Constants.Url, so whether that address ends with a
                                            // slash decides which path segment the upload goes to.
                                            _client.BaseAddress = new Uri(Constants.Url);
                                            var response = await _client.PostAsync(@"FileUploadAPI", content);
                                            if (response.IsSuccessStatusCode)
                                            {
                                                IsSuccess = true;
                                            }
                                            else
                                            {
                                                FileFailed = true;
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            FileFailed = true;
                                        }
                                    }
                                    else
                                    {
                                        IsSuccess = true;
                                    }
                                }
                                if (FileFailed)
                                {
                                    IsSuccess = false;
                                }
                                // After the files are sent, the entry text itself is sent. Only a
                                // reply with a success status leaves IsSuccess true.
                                if (IsSuccess)
                                {
                                    client = new HttpClient();
                                    // A reply body over 256000 bytes makes the request throw,
                                    // which the catch below turns into a failure.
                                    client.MaxResponseContentBufferSize = 256000;
                                    // The entry is recorded by a GET with a hand-built query.
                                    // Label1's text is sent as JobId, so the first entry serves as
                                    // the job key for every other entry of the contact. The texts
                                    // are escaped; CategoryId, EmpId and LabelNo go in as their
                                    // string forms.
                                    var uri = new Uri(string.Format(Constants.Url + "ContactsAPI/Contacts_Update?JobId=" + Uri.EscapeDataString(_contact.Label1 ?? "") + "&CategoryId=" + _contact.Category_Id + "&EmpId="+ _contact.Emp_ID.ToString() + "&Label=" + Uri.EscapeDataString(LabelText ?? "") + "&LabelNo=" + LabelNo, string.Empty));
                                    try
                                    {
                                        var response = await client.GetAsync(uri);
                                        IsSuccess = response.IsSuccessStatusCode;

                                    }
                                    catch (Exception)
                                    {
                                        IsSuccess = false;
                                    }
                                }
                            }
                            else
                            {
                                // Entries of any other type skip the file uploads and go straight
                                // to the same update request.
                                client = new HttpClient();
                                client.MaxResponseContentBufferSize = 256000;
                                var uri = new Uri(string.Format(Constants.Url + "ContactsAPI/Contacts_Update?JobId=" + Uri.EscapeDataString(_contact.Label1 ?? "") + "&CategoryId=" + _contact.Category_Id + "&EmpId=" + _contact.Emp_ID.ToString() + "&Label=" + Uri.EscapeDataString(LabelText ?? "") + "&LabelNo=" + LabelNo, string.Empty));
                                // Any exception is swallowed and leaves IsSuccess false, so the
                                // entry simply stays pending and the loop goes on.
                                try
                                {
                                    var response = await client.GetAsync(uri);
                                    if (response.IsSuccessStatusCode)
                                    {
                                        // Here success needs both a success status and a body
                                        // containing "success" anywhere, matched case-sensitively;
                                        // the two ContinueWith steps only read the text and then
                                        // test it.
                                        if (await response.Content.ReadAsStringAsync().ContinueWith(t => t.Result).ContinueWith(c => c.Result.Contains("success")))

                                        {
                                            IsSuccess = true;
                                        }

                                    }

                                }
                                catch (Exception)
                                {
                                }


                            }
                            // Only a confirmed entry has its flag set. The flag is set on the
                            // in-memory _contact that the next pass reads, so the next pass skips
                            // this entry at once.
                            if (IsSuccess)
                            {
                                if (LabelNo == 1)
                                {
                                    _contact.Label1_Upload = true;
                                }
                                else if (LabelNo == 2)
                                {
                                    _contact.Label2_Upload = true;
                                }
                                else if (LabelNo == 3)
                                {
                                    _contact.Label3_Upload = true;
                                }
                                else if (LabelNo == 4)
                                {
                                    _contact.Label4_Upload = true;
                                }
                                else if (LabelNo == 5)
                                {
                                    _contact.Label5_Upload = true;
                                }
                                else if (LabelNo == 6)
                                {
                                    _contact.Label6_Upload = true;
                                }
                                else if (LabelNo == 7)
                                {
                                    _contact.Label7_Upload = true;
                                }
                                else if (LabelNo == 8)
                                {
                                    _contact.Label8_Upload = true;
                                }
                                else if (LabelNo == 9)
                                {
                                    _contact.Label9_Upload = true;
                                }
                                else if (LabelNo == 10)
                                {
                                    _contact.Label10_Upload = true;
                                }
                                else if (LabelNo == 11)
                                {
                                    _contact.Label11_Upload = true;
                                }
                                else if (LabelNo == 12)
                                {
                                    _contact.Label12_Upload = true;
                                }
                                // Saving after each entry rather than once per contact keeps
                                // earlier successes recorded even if a later request is still
                                // running or never finishes.
                                App.Database.Modify_Contacts(_contact);
                            }
                            HasRecord = false;
                        }
                    }
                }
            }
            UserDialogs.Instance.HideLoading();
        }
        void JobListViewSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // SelectedItem is cast with as, so a deselection stores null before JobProcessPage
            // opens; the detail area gets a new navigation stack.
            Constants.Contact_Selected = e.SelectedItem as Contacts;
            ((MasterDetailPage)Application.Current.MainPage).Detail = new NavigationPage(new JobProcessPage());
        }
        void JobListViewTapped(object sender, ItemTappedEventArgs e)
        {
            // A tap with no item returns before anything is stored or pushed.
            if (e.Item == null)
            {
                return;
            }

            Constants.Contact_Selected = e.Item as Contacts;
            // Unlike the selection handler, this pushes onto the current navigation stack, so Back
            // returns to this list; the push is not awaited.
            this.Navigation.PushAsync(new JobProcessPage());

       }
	}
}
