using System.Collections.Generic;
using System;

namespace SharedModel
{
    public enum AppState { Home, Posts, AddPostOptions, Messages, Search, Requests, Stories, MyProfile, UserProfile };
    /// <summary>
    /// Starts at 1, so the default value 0 is not a named member and cannot pass for Success.
    /// </summary>
    public enum LoginMessages
    {
        Success = 1, WrongData, Blocked, Error, Deactivated, PasswordChanged,
        // Other names of the same answers, as the pages spell them.
        success = Success, Confirmed = Success, Ok = Success,
        incorrect_credentials = WrongData, UserIncorrect = WrongData,
        banned = Blocked, UserBanned = Blocked, UserBlocked = Blocked,
        ConnectionError = Error, ConnectionIssue = Error,
        UserInctivated = Deactivated
    };
    /// <summary>
    /// Also starts at 1; an unset NotificationType reads as 0, which has no name.
    /// </summary>
    public enum NotificationType { Comment = 1, Msg, Follow, Stalk, Like,Hug };
    public enum UserValidationMsg { Valid, Banned, Invalid };
    /// <summary>
    /// None is -1 so that Picture falls on 0.
    /// </summary>
    public enum MoodMediaType { None = -1, Picture, Video, Audio };
    public enum ProfileItem { Details, Photos, Posts, Followers };
    public enum UserAction { SendMsg, OnlineNotify };
    public enum PostOption { Picture, Mood, Youtube, Topic, Photo = Picture };
    /// <summary>
    /// All is fixed at 0; the members after it count up from 1 in order, so inserting a member
    /// shifts every later value.
    /// </summary>
    public enum PostType
    {
        All = 0, Post, Mood, Topic, Media, Top, UserPosts, Following, Selfies, SameInterests, AutoNews, Channel, UsersVideos, Reported,
        // An interest tag of the older post cells, which tell it apart from Topic and Mood.
        Interest,
        // The feed of one mood or interest: the id sent with it says which.
        Recent,
        // Other names of the same values, as the pages spell them.
        TextPost = Post, TextPostWithMood = Mood, Moods = Mood, RecentMood = Mood, Feeling = Mood,
        SinglePost = Media, LinkMedia = Media, User = UserPosts, Targeted = UserPosts,
        Follower = Following, SameUserInterest = SameInterests, AutomaticNews = AutoNews, Interests = Interest,
        InterestPost = Recent, InterestOnly = Recent, HShushtagPost = Recent, MoodPost = Recent, MoodOnly = Recent, FeelingPosts = Recent
    };
    public enum PostsCategory { People = 1, Youtube, News, YoutubeChannel, YoutubePeople };
    public enum SearchType
    {
        Active, Top, Today, Social, Interests, All, Joined,
        // Other names of the same searches, as the pages spell them; the first search after a
        // sign-in is All.
        UtcLatest = Active, TopUsers = Top, WithSocial = Social, ContactInterest = Interests, NewestUsers = Joined,
        Regular = All, Home = All, Meeting = All, BestMatch = All, FULL = All
    };
    public enum UpdateType { Post,Msg,Tip,Announcemet };
    public enum HmuType { Asl,Interests,Social };
    /// <summary>
    /// A struct copies by value, but UpdateMsgs is a reference, so copies share one list, and it
    /// starts null.
    /// </summary>
    public struct RecentUpdate {
       public UpdateType Type;
       public int UpdateNumber;
       public List<string> UpdateMsgs;
       public string MainMsg;
    }
    public struct LiveChatMsg
    {
       public string Name;
       public string Msg;
       public DateTime MsgTime;
       public string TimeStr;
       public Guid ID;
       public string FullTimeStr;
    }
}
