namespace App5.CustomControls
{
    /// <summary>
    /// The platform's full-page and rewarded ads. A rewarded ad reports its result through
    /// MessagingCenter "RewardPoints".
    /// </summary>
    public interface IAdInterstitial
    {
        void ShowFullPageAd();
        void ShowRewardedAd();
        void InitiateRewardedAd();
    }
}
