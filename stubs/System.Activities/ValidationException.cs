// Stand-in for System.Activities.ValidationException, which Mono does not have.
namespace System.Activities
{
    public class ValidationException : SystemException
    {
        public ValidationException(string message) : base(message)
        {
        }
    }
}
