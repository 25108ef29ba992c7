/*
 * Plain holder with no logic. NotType is a nullable int, so a row may lack it, while RelatedItemId
 * and UserId are plain Guids that cannot be null.
 */
using System;

namespace SharedModel
{
    public class sp_GetLastActivities_Result
    {
        public string NotContent { get; set; }
        public string NotTimeAgo { get; set; }
        public string UserPhoto { get; set; }
        public string ImgName { get; set; }
        public string Name { get; set; }
        public Nullable<int> NotType { get; set; }
        public System.Guid RelatedItemId { get; set; }
        public System.Guid UserId { get; set; }
        public string UserName { get; set; }
    }
}
