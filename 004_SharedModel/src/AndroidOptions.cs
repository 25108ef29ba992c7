using System;

namespace SharedModel
{
	/// <summary>
	/// The device's settings and the signed-in user's saved data; the local database keeps it as
	/// one row with primary key ID.
	/// </summary>
	public class AndroidOptions
	{
		public int ID { get; set; }
		public string GooglePlayServicesStatus { get; set; }
		public string FireBaseToken { get; set; }
		public string PhoneID { get; set; }
		/// <summary>
		/// Null means no width was given; height below works the same.
		/// </summary>
		public int? CurrentScreenWidth { get; set; }
		public int? CurrentScreenHeight { get; set; }
		public string UserName { get; set; }
		public string UserId { get; set; }
		public string Password { get; set; }
		public string UserImg { get; set; }
		public string Email { get; set; }
		public int Points { get; set; }
		public int Msgs { get; set; }
		public DateTime? JoinDate { get; set; }
		public bool UpdatedProfile { get; set; }
		public bool Rated { get; set; }
		public bool UnderstoodFeedRules { get; set; }
		public bool? UnderstoodPostingRules { get; set; }
		public bool UserDetailsSent { get; set; }
		public int? FeedWarningTimes { get; set; }
		public DateTime? FeedLastWarningDate { get; set; }
		public string CurrentNewsCode { get; set; }
		public string CurrentNewsTitle { get; set; }
	}
}
