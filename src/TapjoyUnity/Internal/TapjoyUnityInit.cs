/*
 * Calls ApiBindingAndroid.Install from Awake when this component's object loads.
 */
using UnityEngine;

namespace TapjoyUnity.Internal {
public sealed class TapjoyUnityInit : MonoBehaviour
{
	private void Awake()
	{
		ApiBindingAndroid.Install();
	}
}

} /* namespace TapjoyUnity.Internal */
