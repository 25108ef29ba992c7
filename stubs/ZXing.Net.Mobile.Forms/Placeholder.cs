// Stand-in for ZXing.Net.Mobile (not served here): the namespace ZXing.Mobile, which the code only names in a using.
namespace ZXing.Mobile
{
    internal class Placeholder
    {
    }
}
