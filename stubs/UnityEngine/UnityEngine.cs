// Stands in for Unity's UnityEngine.dll: one upgradable type, one upgradable member and the targets they name.
using System;

namespace UnityEngine
{
    [Obsolete("Use AnimatorClipInfo instead (UnityUpgradable) -> AnimatorClipInfo")]
    public class AnimationInfo
    {
    }

    public class AnimatorClipInfo
    {
    }

    public class Physics
    {
        [Obsolete("Use bounceThreshold instead (UnityUpgradable) -> bounceThreshold")]
        public static float bounceTreshold;
        public static float bounceThreshold;
    }
}
