/*
 * Shows a fixed set of recent chat users. After loading its XAML, the constructor adds five
 * LatestUserItem children to the FxUsers layout. Each child is built from a ChatUser with the same
 * image address and the names User1 to User5. The list is fixed in code and is not drawn from any
 * data source.
 */
using SharedModel;
using System;
using Xamarin.Forms;

namespace App5.CustomControls
{
    public partial class LatestUsers : ContentView
    {
        public LatestUsers()
        {
            try
            {
                // InitializeComponent must run first because it creates FxUsers from the XAML;
                // before that call the field is null.
                InitializeComponent();
                // Children appear in the order they are added, so User1 shows first and User5
                // last.
                FxUsers.Children.Add(new LatestUserItem(new ChatUser() { ImgSource = "https://www.nationalgeographic.com/content/dam/photography/photos/000/000/6.ngsversion.1467942028599.adapt.1900.1.jpg", Name ="User1"}));
                FxUsers.Children.Add(new LatestUserItem(new ChatUser() { ImgSource = "https://www.nationalgeographic.com/content/dam/photography/photos/000/000/6.ngsversion.1467942028599.adapt.1900.1.jpg", Name = "User2" }));
                FxUsers.Children.Add(new LatestUserItem(new ChatUser() { ImgSource = "https://www.nationalgeographic.com/content/dam/photography/photos/000/000/6.ngsversion.1467942028599.adapt.1900.1.jpg", Name = "User3" }));
                FxUsers.Children.Add(new LatestUserItem(new ChatUser() { ImgSource = "https://www.nationalgeographic.com/content/dam/photography/photos/000/000/6.ngsversion.1467942028599.adapt.1900.1.jpg", Name = "User4" }));
                FxUsers.Children.Add(new LatestUserItem(new ChatUser() { ImgSource = "https://www.nationalgeographic.com/content/dam/photography/photos/000/000/6.ngsversion.1467942028599.adapt.1900.1.jpg", Name = "User5" }));
            }
            catch (Exception e)
            {

            }
        }
    }
}
