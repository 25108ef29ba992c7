/*
 * Defines three status values with default numbering, so Alert is 0 and is also the enum's
 * default, Completed is 1 and Unresolved is 2.
 */
namespace Cards
{
    public enum CardStatus
    {
        Alert,
        Completed,
        Unresolved
    }
}
