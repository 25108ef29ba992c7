// Stand-in for PSC.Xamarin.MvvmHelpers (not served here): the view-model base, handed on to the served Refractored.MvvmHelpers.
namespace PSC.Xamarin.MvvmHelpers
{
    public class BaseViewModel : global::MvvmHelpers.BaseViewModel
    {
    }
}
