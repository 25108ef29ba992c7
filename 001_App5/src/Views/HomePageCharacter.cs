/*
 * Data for one AppHelper.CharactersList entry: a file name and two flags.
 */
namespace App5.Views
{
   public class HomePageCharacter
    {
        public string FileName { get; set; }
        public bool IsMoving { get; set; }
        public bool IsFromRtl { get; set; }
    }
}
