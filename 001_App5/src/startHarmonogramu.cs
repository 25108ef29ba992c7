/*
 * Declares a start method that receives an array of Plan, the type getSchedule returns.
 */
using App5.Modele;
using Xamarin.Forms;

namespace App5
{
    public interface startHarmonogramu
    {
        void start(Plan[] p);
    }
}
