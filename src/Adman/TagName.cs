/*
 * Names eight element tags as enum values, from CompanionAds through Extensions.
 */
namespace Adman
{
    public enum TagName
    {
        CompanionAds,
        Duration,
        Impression,
        Creative,
        TrackingEvents,
        StaticResource,
        MediaFiles,
        Extensions
    }
}
