/*
 * Declares no members, so an instance carries no data.
 */
namespace SharedModel
{
    public class SearchOptions
    {
    }
}
