/*
 * A view model whose constructor only sets its Title to "By License".
 */
using App5.Models;

namespace App5.ViewModels
{
	public class ByLicenseModel : BaseViewModel
	{
		public ByLicenseModel()
		{
			Title = "By License";
		}
	}
}
