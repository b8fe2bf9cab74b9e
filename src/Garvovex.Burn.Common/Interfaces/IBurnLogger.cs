/*
 * Appends a composite-format message with its arguments to the bootstrapper log.
 */
namespace Garvovex.Burn.Common.Interfaces
{
    public interface IBurnLogger
    {
        void AppendToLog(string format, params object[] args);
    }
}
