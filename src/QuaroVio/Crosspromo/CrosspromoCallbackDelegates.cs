/*
 * Parameterless callbacks for cross-promotion show and click events.
 */
namespace QuaroVio.Crosspromo
{
    public delegate void CrosspromoShowCallback();
    public delegate void CrosspromoClickCallback();
}
