/*
 * Declares three log levels whose default underlying values run from ERROR as 0 to DEBUG as 2.
 */
namespace Dradeno.Sauce.Internal
{
    public enum DradenoLogLevel
    {
        ERROR,
        WARNING,
        DEBUG
    }
}
