/*
 * Base for the pipe classes: InvokeOnNewThread runs an action on the thread pool and blocks until
 * it ends.
 */
using System;
using System.Threading.Tasks;

namespace ELDAVAN
{
    internal class ThreadAware
    {
        public ThreadAware()
        {

        }

        protected void InvokeOnNewThread(Action action)
        {
            var task = Task.Run(action);
            // Wait rethrows a handler's exception to the caller, wrapped in AggregateException.
            task.Wait();
        }
    }
}
