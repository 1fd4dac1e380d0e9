// Stand-in for the Tapjoy SDK's runtime callbacks and Android binding. There is no Android here:
// Install only records that it ran.
using UnityEngine;

namespace TapjoyUnity
{
    public class TapjoyRuntimeCallbacks : MonoBehaviour
    {
        public virtual string GetFyberUserId()
        {
            return null;
        }
    }
}

namespace TapjoyUnity.Internal
{
    public static class ApiBindingAndroid
    {
        public static bool installed;

        public static void Install()
        {
            installed = true;
        }
    }
}
