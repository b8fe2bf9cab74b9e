/*
 * Raises InstallCompletedReceived when the install completion message arrives.
 */
using System;
using Garvovex.Burn.Common.EventArg;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IMessageHelper
    {
        event EventHandler<InstallCompletedEventArgs> InstallCompletedReceived;
    }
}
