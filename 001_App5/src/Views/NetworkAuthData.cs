/*
 * Plain property holder: string Id, Name and Picture, plus Logo, Foreground and Background typed
 * as object.
 */
namespace App5.Views
{
    class NetworkAuthData
    {
        public string Id { get; set; }
        public object Logo { get; set; }
        public object Foreground { get; set; }
        public object Background { get; set; }
        public string Picture { get; set; }
        public string Name { get; set; }
    }
}
