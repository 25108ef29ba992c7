namespace App5.Interfaces
{
    /// <summary>
    /// The tabs of a post's feedback page, numbered as the feedback actions.
    /// </summary>
    public static class PostFeedbackType
    {
        public const int Likes = 1;
        public const int Hugs = 2;
        public const int Comments = 3;
    }
}
