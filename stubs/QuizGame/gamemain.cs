// Stand-in for the quiz game's play screen, which is not in this tree (no questions, no game): a plain activity so that the menu's start button has somewhere to go.
using Android.App;

namespace App5
{
    [Activity(Label = "gamemain (the quiz itself is not in this tree)")]
    public class gamemain : Activity
    {
    }
}
