namespace App5.Views
{
    /// <summary>
    /// The answer of the server's account checks (adminauth); the numbers are the server's.
    /// </summary>
    public enum AuthStatus
    {
        NotFound = 1,
        HasNoEmail = 2,
        NotEmailVerified = 3,
        EmailVerified = 4,
        AlreadyVerified = 5,
        InvalidCode = 6,
        TryLater = 7,
        EmailExist = 8,
        Banned = 9,
        AuthError = 10
    }
}
