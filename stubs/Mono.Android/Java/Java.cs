// Stand-in for Mono.Android (no Android SDK here): the Java types the code names.
using System.Globalization;

namespace Java.Lang
{
    public interface ICharSequence
    {
    }

    public class Object : System.IDisposable
    {
        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }

    public sealed class Integer : Object
    {
        readonly int value;

        public Integer(int value)
        {
            this.value = value;
        }

        public override bool Equals(object obj) => obj is Integer other && other.value == value;

        public override int GetHashCode() => value;
    }

    public sealed class String : Object, ICharSequence
    {
        readonly string value;

        public String(string value)
        {
            this.value = value;
        }

        public override string ToString() => value;
    }
}

namespace Java.Util
{
    public class UUID : Java.Lang.Object
    {
        readonly long mostSigBits, leastSigBits;

        public UUID(long mostSigBits, long leastSigBits)
        {
            this.mostSigBits = mostSigBits;
            this.leastSigBits = leastSigBits;
        }

        public override string ToString()
        {
            string h = mostSigBits.ToString("x16") + leastSigBits.ToString("x16");
            return $"{h[..8]}-{h[8..12]}-{h[12..16]}-{h[16..20]}-{h[20..]}";
        }
    }

    public class Locale : Java.Lang.Object
    {
        /// <summary>
        /// Every instance reports the current culture's two-letter code, while Java's Locale
        /// reports the language it was built with.
        /// </summary>
        public string Language => CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
    }
}

namespace Java.IO
{
    public class FileDescriptor : Java.Lang.Object
    {
    }
}

namespace Java.Net
{
    // The code only imports this namespace.
    class Namespace
    {
    }
}
