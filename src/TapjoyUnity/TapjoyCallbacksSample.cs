using UnityEngine;

namespace TapjoyUnity {
/// <summary>
/// Only the Fyber user ID hook is overridden here.
/// </summary>
public class TapjoyCallbacksSample : TapjoyRuntimeCallbacks
{
	public override string GetFyberUserId ()
	{
		// Override to return the formatted Fyber user ID.
		return string.Empty;
	}
}
}
