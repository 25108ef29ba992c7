namespace SharedModel
{
    public class LoginResult
    {
        public LoginMessages message { get; set; }
        /// <summary>
        /// A RegisterStatus value, set by the anonymous register.
        /// </summary>
        public int status { get; set; }
        public string UserId { get; set; }
        public string UserImg { get; set; }
        public int UnreadMsgs { get; set; }
        public int Points { get; set; }
        public bool ProfileUpdated { get; set; }
    }
}
