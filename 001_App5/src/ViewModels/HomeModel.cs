/*
 * A view model whose constructor only sets its Title to "PRC".
 */
using App5.Models;

namespace App5.ViewModels
{
    public class HomeModel : BaseViewModel
    {
		public HomeModel()
		{
			Title = "PRC";
		}
    }
}
