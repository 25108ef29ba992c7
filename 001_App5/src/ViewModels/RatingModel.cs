/*
 * A view model whose constructor only sets its Title to "Rating".
 */
using App5.Models;

namespace App5.ViewModels
{
    public class RatingModel : BaseViewModel
    {
		public RatingModel()
		{
			Title = "Rating";
		}
    }
}
