namespace Garvovex.Burn.Common.Enums
{
    public enum MessageTypeEnum
    {
        Error,
        Warning,
        Failure,
        error = Error,
        warning = Warning,
        failure = Failure
    }
}
