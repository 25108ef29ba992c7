/*
 * Declares one parameterless zakoncz method for implementers to provide.
 */
namespace App5
{
    public interface Zakoncz
    {
        void zakoncz();
    }
}
