/*
 * Progress UI config exposing two ProgressResults fields read-only, read again on each access.
 */
using Garvovex.Burn.Common.Sense.ConfigDepricated;

namespace Garvovex.Burn.Common.Config
{
    public class GenericProgressUIConfiguration : ProgressUiConfig
    {
        public bool CloseSetupOnSuccess => ProgressResults.CloseSetupOnSuccess;
        public int Result => ProgressResults.Result;
    }
}
