/*
 * Lays out a schedule card in two forms. The static GetHarmonogramCard returns a bare Grid with
 * topic, trainer, room and duration; CardAdapterHarmonogram uses this form. The constructor builds
 * a ContentView with only room and duration. Both use four columns: a 20-unit icon column, a star
 * text column, another 20-unit icon column and another star text column. This lets the two text
 * columns split the leftover width equally. The icon sources are static, so every card shares
 * them.
 */
using Xamarin.Forms;

namespace Cards
{
    public class CardViewHarmonogram : ContentView
    {
        /// <summary>
        /// Static fields are created once for the type and reused by every card built here.
        /// </summary>
        static FileImageSource icon_prowadzacy = new FileImageSource
        {
            File = "icon_prowadzacy.png"
        };

        static FileImageSource icon_miejsce = new FileImageSource
        {
            File = "icon_miejsce.png"
        };

        static FileImageSource icon_czas_trwania = new FileImageSource
        {
            File = "icon_czas_trwania.png"
        };
        private Page strona;
        public static Grid GetHarmonogramCard(CardHarmonogram card, Page strona)
        {
            // The cast is to the parameter's own type, so c is card itself; a null card throws at
            // the first c.e access.
            CardHarmonogram c = card as CardHarmonogram;
            

            var grid = new Grid
            {
                Padding = 0,
                Margin = new Thickness(5, 0),
                RowSpacing = 0,
                ColumnSpacing = 0,
                BackgroundColor = Color.White,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };
            // Example: a 340-wide grid minus the 20+20 absolute columns leaves 300, so columns 1
            // and 3 get 150 each.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Absolute) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Absolute) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            // Auto rows take the height of their content. Row 0 holds the topic, row 1 the
            // trainer, and row 2 room and duration side by side.
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0, GridUnitType.Auto) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0, GridUnitType.Auto) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0, GridUnitType.Auto) });

            // Add(view, left, right, top, bottom) uses exclusive right and bottom, so 0,4,0,1
            // spans all four columns of row 0.
            grid.Children.Add(new Label { Text = c.e.topic, VerticalOptions = LayoutOptions.Start }, 0, 4, 0, 1);

            grid.Children.Add(new Image() { Source = icon_prowadzacy, VerticalOptions = LayoutOptions.Start }, 0, 1);
            // 1,4,1,2 lets the trainer text span columns 1 to 3 of row 1, right of its icon.
            grid.Children.Add(new Label { Text = c.e.trainer }, 1, 4, 1, 2);

            // The three-argument Add(view, column, row) places a view in a single cell.
            grid.Children.Add(new Image() { Source = icon_miejsce, VerticalOptions = LayoutOptions.Start }, 0, 2);
            grid.Children.Add(new Label { Text = c.e.room }, 1, 2);
            grid.Children.Add(new Image() { Source = icon_czas_trwania }, 2, 2);
            grid.Children.Add(new Label { Text = c.e.time_duration }, 3, 2);

         
            return grid;
        }
        public CardViewHarmonogram(CardHarmonogram card,Page strona)
        {
            this.strona = strona;
            CardHarmonogram c = card as CardHarmonogram;
       
            // No RowDefinitions are added, so room and duration share the one implicit row and
            // topic and trainer are not shown.
            var grid = new Grid
            {
                Padding = 0,
                Margin = new Thickness(5,0),
                RowSpacing = 0,
                ColumnSpacing = 0,
                BackgroundColor = Color.White,  
                VerticalOptions=LayoutOptions.FillAndExpand,
            };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Absolute) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Absolute) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            grid.Children.Add(new Image() { Source = icon_miejsce,VerticalOptions=LayoutOptions.Start}, 0, 0);
            grid.Children.Add(new Label { Text = c.e.room }, 1, 0);
            grid.Children.Add(new Image() { Source = icon_czas_trwania }, 2, 0);
            grid.Children.Add(new Label { Text = c.e.time_duration }, 3, 0);

            Content = grid;
        }
    }
}
