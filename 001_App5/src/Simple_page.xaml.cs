using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Newtonsoft.Json;
using Xamarin.Forms;
using ViewModelOperations;

namespace App5
{
    public partial class SimpleOverlay : ContentPage
    {
        bool IsBusy = false;

        public SimpleOverlay ()
        {
			InitializeComponent ();
		}

		public static Task<List<TodoItem>> GetData()
		{
			var tcs = new TaskCompletionSource<List<TodoItem>>();

			// The fetch runs inside this lambda, so callers awaiting the returned task resume only
			// after SetResult runs.
			Device.BeginInvokeOnMainThread(async () =>
				{   
					await Task.Delay(5000);
					HttpClient client = new HttpClient(new HttpClientHandler());
                    HttpResponseMessage response = await client.GetAsync(ServerAddress.Resolve("http://192.168.0.110:120/api/TodoAPI/GetTodoItems?myId=1"));
					string json = await response.Content.ReadAsStringAsync();
					List<TodoItem> Result = JsonConvert.DeserializeObject<List<TodoItem>>(json.ToString());
					tcs.SetResult(Result);
				});

			return tcs.Task;
		}

        async void OnButtonClicked(object sender, EventArgs args)
        {
            UserDialogs.Instance.ShowLoading("Loading", MaskType.Black);

            try
            {
                var data = await App.TodoManager.GetTasksAsync();

                if (data != null)
                {
                    listView.ItemsSource = data;
                }
                else
                {
                    await DisplayAlert("Error", "No data received", "OK");
                }

                // The overlay is hidden on both the success path and the catch path, so an
                // exception does not leave it on screen.
                UserDialogs.Instance.HideLoading();
            }
            catch (Exception ex)
            {
				UserDialogs.Instance.HideLoading();
                await DisplayAlert("Error", ex.Message, "OK");
            }
        }
    }
}
