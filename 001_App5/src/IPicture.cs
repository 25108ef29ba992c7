namespace App5
{
    /// <summary>
    /// Platform hook for the device folder that holds the job photos.
    /// </summary>
    public interface IPicture
    {
        string GetPhotosFolderPath();
        bool FileExists(string path);
    }
}
