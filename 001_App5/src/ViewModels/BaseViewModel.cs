/*
 * Gives the app's view models one shared base class from MvvmHelpers.
 */
namespace App5.ViewModels
{
    public class BaseViewModel : global::MvvmHelpers.BaseViewModel
    {
    }
}
