using System;
using System.IO;

[assembly: Xamarin.Forms.Dependency(typeof(App5.Droid.Picture_Android))]
namespace App5.Droid
{
    /// <summary>
    /// The job pages' photo folder: Pictures in the app's data folder.
    /// </summary>
    public class Picture_Android : IPicture
    {
        public string GetPhotosFolderPath()
        {
            var folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
            return Directory.CreateDirectory(Path.Combine(folder, "Pictures")).FullName;
        }

        public bool FileExists(string path)
        {
            return File.Exists(path);
        }
    }
}
