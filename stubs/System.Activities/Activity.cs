// Stand-in for System.Activities.Activity (Windows Workflow Foundation), which Mono does not have.
// The flows only derive from it.
namespace System.Activities
{
    public abstract class Activity
    {
    }
}
