namespace App5.ViewModels
{
    /// <summary>
    /// The shell's binding context; its items bind nothing yet.
    /// </summary>
    public class AppShellViewModel
    {
    }
}
