#pragma warning disable 1591

namespace App5 {
	
	
	public partial class Resource {

		public partial class Style {
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			Style() {
			}
		}
	}
}
#pragma warning restore 1591
