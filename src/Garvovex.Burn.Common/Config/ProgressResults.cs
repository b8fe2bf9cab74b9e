/*
 * Result code, close-on-success flag and service information, one object shared between configs by
 * reference.
 */
namespace Garvovex.Burn.Common.Config
{
    public class ProgressResults
    {
        public bool CloseSetupOnSuccess { get; set; }
        public int Result { get; set; }
        public ServiceInformation ServiceInformation { get; set; } = new ServiceInformation();
    }
}
