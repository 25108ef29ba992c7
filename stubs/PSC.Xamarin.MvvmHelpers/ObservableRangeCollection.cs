// Stand-in for PSC.Xamarin.MvvmHelpers (not served here): the range collection, handed on to the served Refractored.MvvmHelpers.
namespace PSC.Xamarin.MvvmHelpers
{
    public class ObservableRangeCollection<T> : global::MvvmHelpers.ObservableRangeCollection<T>
    {
    }
}
