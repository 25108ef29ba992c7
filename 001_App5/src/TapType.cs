/*
 * Enumerates tap kinds, profile or picture views and home page actions, with fixed values 0
 * through 11.
 */
namespace App5
{
    public enum TapType
    {
        ViewMyProfile = 0,
        ViewUserProfile = 1,
        ViewPic = 2,
        HomePageOptions = 3,
        HomePageAttachPic = 4,
        HomePagePost = 5,
        HomePageFollowers = 6,
        HomePagePoints = 7,
        HomePageMsgs = 8,
        HomePageSearchUsers = 9,
        HomePageUpdate = 10,
        HomePageUserOfToday = 11,
    }
}
