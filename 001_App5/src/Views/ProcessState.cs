namespace App5.Views
{
    /// <summary>
    /// Whether a post can be published: nothing to publish, ready, or being sent.
    /// </summary>
    public enum ProcessState
    {
        Disabled,
        Enabeled,
        Running
    }
}
