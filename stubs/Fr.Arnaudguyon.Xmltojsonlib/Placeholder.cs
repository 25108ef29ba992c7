// Stand-in for Fr.Arnaudguyon.Xmltojsonlib (not served here): the namespace, which the code only names in a using.
namespace Fr.Arnaudguyon.Xmltojsonlib
{
    internal class Placeholder
    {
    }
}
