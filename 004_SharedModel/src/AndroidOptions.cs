namespace SharedModel
{
	public class AndroidOptions
	{
		public string GooglePlayServicesStatus { get; set; }
		public string FireBaseToken { get; set; }
		public string PhoneID { get; set; }
		/// <summary>
		/// Null means no width was given; height below works the same.
		/// </summary>
		public int? CurrentScreenWidth { get; set; }
		public int? CurrentScreenHeight { get; set; }
	}
}
