/*
 * Six named message states, from sending through seen, plus error, Empty and Blocked.
 */
namespace App5.Views
{
    /// <summary>
    /// No values are assigned, so sending is 0 and Blocked is 5.
    /// </summary>
    public enum MessageStatus { sending, sent, seen, error, Empty, Blocked };
}
