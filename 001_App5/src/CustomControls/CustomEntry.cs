using System;
using Xamarin.Forms;

namespace App5.CustomControls
{
    /// <summary>
    /// An entry whose platform renderer can open the keyboard or switch the action key to Next.
    /// </summary>
    public class CustomEntry : Entry
    {
        public event Action OnShowKeyboard;
        public event Action OnChangeIme;
    }
}
