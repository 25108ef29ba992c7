/*
 * A string label and a decimal amount, both settable, with no logic.
 */
namespace SharedModel
{
    public class UserPoint
    {
        public string PointActivity { get; set; }
        public decimal PointsValue { get; set; }
    }
}
