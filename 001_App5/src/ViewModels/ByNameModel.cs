/*
 * A view model whose constructor only sets its Title to "By Name".
 */
using App5.Models;

namespace App5.ViewModels
{
    public class ByNameModel : BaseViewModel
    {
		public ByNameModel()
		{
			Title = "By Name";
		}
    }
}
