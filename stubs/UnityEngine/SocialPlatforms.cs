// Stand-in for the engine's social-platform namespace (UnityEngine.SocialPlatforms), which the
// title screen names in a using line and calls nothing of; this one type lets that line compile.
namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser { }
}
