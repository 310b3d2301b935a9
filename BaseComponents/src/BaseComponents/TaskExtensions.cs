/*
 * Waits synchronously for a task to finish, logging a cancellation instead of throwing it.
 */
using System.Threading.Tasks;
using de.bravavex.vellania.dd.BaseComponents;

namespace BaseComponents
{
    public static class TaskExtensions
    {
        public static void RunDetached(this Task task)
        {
            
        }

        public static void WaitFor(this Task task)
        {
            try
            {
                // GetResult rethrows the task's own exception rather than an AggregateException,
                // so the catch below can match a cancellation.
                task.GetAwaiter().GetResult();
            }
            catch (TaskCanceledException e)
            {
                Logger.Error("Task canceled", e);
            }
        }
    }
}
