namespace App5.Code
{
    /// <summary>
    /// Opens the platform's photo picker; the picked photo comes back as "ImageSelected".
    /// </summary>
    public interface PhotoGalleryInterface
    {
        void BringUpPhotoGallery();
    }
}
