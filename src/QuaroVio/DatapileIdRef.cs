namespace QuaroVio
{
	/// <summary>
	/// What a datapile transaction call returns; nothing reads a member of it.
	/// </summary>
	public class DatapileIdRef {
	}
}
