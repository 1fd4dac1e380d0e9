/*
 * Callback invoked with no arguments when showing an ad fails.
 */
namespace Common.Waterfall
{
    public delegate void OnShowAdFailed();
}
