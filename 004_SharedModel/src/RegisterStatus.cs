namespace SharedModel
{
    /// <summary>
    /// The same codes as the int answers of register and rename.
    /// </summary>
    public enum RegisterStatus { DuplicateName = -1, Failed = 0, Success = 1, Blocked = 2 };
}
