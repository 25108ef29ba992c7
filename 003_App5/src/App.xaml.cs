/*
 * Declares the Xamarin.Forms application class and has the assembly's XAML compiled at build time;
 * its start, sleep and resume overrides do nothing.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

[assembly: XamlCompilation(XamlCompilationOptions.Compile)]
namespace App5
{
    public class App : Xamarin.Forms.Application
    {

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }

    }
}
