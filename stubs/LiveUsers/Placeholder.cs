// Stand-in for LiveUsers (a project of the original solution that is not here): the namespace, which the code only names in a using.
namespace LiveUsers
{
    internal class Placeholder
    {
    }
}
