/*
 * Plain holder with no logic; CellWidth and CornerWidth are decimals, and IsSelected is false and
 * rate 0 until set.
 */
namespace SharedModel
{
    public class MoodType
    {
        public string Id { get; set; }
        public string Type { get; set; }
        public string MoodImage { get; set; }
        public int rate { get; set; }
        public decimal CellWidth { get; set; }
        public decimal CornerWidth { get; set; }
        public bool IsSelected { get; set; }
    }
}
