using System.Collections.Generic;
using SharedModel;
using Xamarin.Forms;

namespace App5.Code
{
    /// <summary>
    /// A list of posts that the Android head draws with its own adapter.
    /// </summary>
    public class NativeListView : ListView
    {
        public IEnumerable<PostFinalEntity> Items => ItemsSource as IEnumerable<PostFinalEntity>;
    }
}
