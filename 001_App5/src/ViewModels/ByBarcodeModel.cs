/*
 * A view model whose constructor only sets its Title to "By Barcode".
 */
using App5.Models;

namespace App5.ViewModels
{
    public class ByBarcodeModel : BaseViewModel
    {
		public ByBarcodeModel()
		{
			Title = "By Barcode";
		}
    }
}
