using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace App5.Code
{
    /// <summary>
    /// Keeps offensive words out of posts, comments, chats and topics. The word list ships with
    /// the app (BadWords.txt, one word a line).
    /// </summary>
    public static class PervertsFighter
    {
        static HashSet<string> _badWords = new HashSet<string>();

        public static void InitPervertsFighter()
        {
            using (var stream = typeof(PervertsFighter).Assembly.GetManifestResourceStream("App5.Code.BadWords.txt"))
            using (var reader = new StreamReader(stream))
            {
                _badWords = new HashSet<string>(reader.ReadToEnd().Split('\n').Select(w => w.Trim().ToLowerInvariant()).Where(w => w.Length > 0));
            }
        }

        /// <summary>
        /// Whole words in any case, punctuation ignored: "Dickens" passes, "Dick!" does not.
        /// </summary>
        public static bool ContainsBadWord(string text)
        {
            if (string.IsNullOrEmpty(text))
                return false;
            var words = text.ToLowerInvariant().Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Select(w => new string(w.Where(char.IsLetter).ToArray()));
            return words.Any(_badWords.Contains);
        }
    }
}
