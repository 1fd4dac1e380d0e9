/*
 * Callback delegate that receives one loaded score from the social platform.
 */
using UnityEngine.SocialPlatforms;

namespace Common.Managers.SocialPlatforms
{
    public delegate void OnScoreLoaded(IScore score);
}
