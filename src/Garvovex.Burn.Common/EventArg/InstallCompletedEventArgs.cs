/*
 * Event data for a finished apply; it carries nothing beyond EventArgs.
 */
using System;

namespace Garvovex.Burn.Common.EventArg
{
    public class InstallCompletedEventArgs : EventArgs
    {
    }
}
