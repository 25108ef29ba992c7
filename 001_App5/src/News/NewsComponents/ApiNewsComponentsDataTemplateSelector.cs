namespace App5.News.NewsComponents
{
    /// <summary>
    /// Returns one of three templates per item; a property left unset yields null.
    /// </summary>
    public class ApiNewsComponentsDataTemplateSelector : Xamarin.Forms.DataTemplateSelector
    {
        public Xamarin.Forms.DataTemplate NewsView { get; set; }
        public Xamarin.Forms.DataTemplate WideNewsView { get; set; }
        public Xamarin.Forms.DataTemplate TemplateAds { get; set; }

       

        protected override Xamarin.Forms.DataTemplate OnSelectTemplate(object item, Xamarin.Forms.BindableObject container)
        {
            try
            { 
                // Any other item type throws InvalidCastException here; a null item passes the
                // cast and gets NewsView.
                var article1 = (SharedModel.AutomaticNew)item;

                if (article1 != null)
                {
                    // Ads are checked first, so an item that is both an ad and wide gets
                    // TemplateAds.
                    if (article1.IsAds)
                    {
                        return TemplateAds;
                    }

                    if(article1.IsWideView)
                    {
                        return WideNewsView;
                    }  

                    return NewsView;
                }
                else
                {
                    return NewsView;
                }
            }
            catch
            {
                // Rethrows with the original stack trace intact.
                throw;
            }
        }
    }
}
