/*
 * Declares one parameterless start method for implementers to supply.
 */
using Xamarin.Forms;

namespace App5
{
   public interface GCM
   { 
       void start();
        
   }
}
