/*
 * One prerequisite check result: its severity and the text logged or shown for it.
 */
using Garvovex.Burn.Common.Enums;

namespace Garvovex.Burn.Common.Entities
{
    public class ValidationMessageEntity
    {
        public MessageTypeEnum MessageType { get; set; }
        public string Message { get; set; }
    }
}
