using Xamarin.Forms;

namespace App5.Code
{
    /// <summary>
    /// The automatic news feed: every item is a news item.
    /// </summary>
    public class AutoPostsDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate TemplateNews { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            return TemplateNews;
        }
    }
}
