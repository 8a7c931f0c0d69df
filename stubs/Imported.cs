// Stand-ins for two libraries that the scripts import and do not use: DOTween (DG.Tweening) and
// Unity Ads (UnityEngine.Advertisements).
namespace DG.Tweening {
}

namespace UnityEngine.Advertisements {
}
