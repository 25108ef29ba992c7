using App5.News.Models;
using Xamarin.Forms;

namespace App5.News.NewsComponents
{
    /// <summary>
    /// The feed's cells: wide for the trend items that the feed marks so, thin for the others.
    /// </summary>
    public class NewsComponentsDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate NewsView { get; set; }
        public DataTemplate WideNewsView { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            return ((TrendItem)item).IsWideView ? WideNewsView : NewsView;
        }
    }
}
