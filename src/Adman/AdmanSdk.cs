/*
 * Declares the ad SDK's shared types: the states an ad can be in, callback signatures for banners,
 * playback progress and state changes, and an ad source contract that pairs a Request call with a
 * failure event carrying a message and a success event carrying an AdmanData.
 */
namespace Adman
{
    /// <summary>
    /// Members take implicit numbers 0 to 17 in declaration order, so inserting a member shifts
    /// every later value that is stored or cast as an int.
    /// </summary>
    public enum AdmanState
    {
        Initial,
        FetchingInfo,
        FirstQuartile,
        Midpoint,
        SecondQuartile,
        ThirdQuartile,
        ReadyForPlayback,
        MissingAd,
        PlaybackAction,
        Playing,
        Rewind,
        Paused,
        Impression,
        PlaybackStarted,
        PlaybackResumed,
        PlaybackStopped,
        PlaybackCompleted,
        Error
    }

    public delegate void BannerEmptyDelegate();

    public delegate void BannerStringDelegate(string val);

    public delegate void ChangeProgressDelegate(float position, float length);

    public interface IAdmanSource
    {
        event OnErrorDelegate OnFail;
        event OnSuccessDelegate OnSuccess;

        void Request(AdmanId id, UserId userId, string preview);
    }

    public delegate void OnErrorDelegate(string msg);

    public delegate void OnSuccessDelegate(AdmanData data);

    public delegate void StateChangedDelegate(AdmanState state);
}
