// Stand-in for Unity 5's UnityEngine.SocialPlatforms namespace: one empty type, so that the using
// directive in GBNHZshow.cs resolves. src/ calls nothing in it.
namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser { }
}
