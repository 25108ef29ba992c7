/*
 * Tap callback type that carries only the sender, raised by CustomLabel.OnClick.
 */
namespace App5.CustomControls
{
    public delegate void Clicked(object sender);
}
