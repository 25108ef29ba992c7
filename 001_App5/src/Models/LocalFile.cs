using System.IO;

namespace App5.Models
{
    /// <summary>
    /// A file of a device folder; bytes is null when the file is not there.
    /// </summary>
    public class LocalFile
    {
        public byte[] bytes;
        public string Name;

        public LocalFile(string folder, string name)
        {
            Name = name;
            var path = Path.Combine(folder, name);
            bytes = File.Exists(path) ? File.ReadAllBytes(path) : null;
        }
    }
}
