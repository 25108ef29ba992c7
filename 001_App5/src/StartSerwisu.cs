/*
 * Declares a start method that takes an integer id.
 */
namespace App5
{
    public interface StartSerwisu
    {
        void start(int id);
    }
}
