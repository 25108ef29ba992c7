/*
 * A view model whose constructor only sets its Title to "Verify".
 */
using App5.Models;

namespace App5.ViewModels
{
	public class VerifyModel : BaseViewModel
	{
		public VerifyModel()
		{
			Title = "Verify";
		}
	}
}
