/*
 * Extension methods raise events by calling each subscriber in the invocation list on its own,
 * logging and swallowing any exception. One failing handler therefore neither stops the others nor
 * reaches the code that raised the event. The parallel variants hand the subscribers to
 * Parallel.ForEach, which runs them concurrently in no set order and returns once all have
 * finished. The safe variants call them one after another in subscription order. A null handler,
 * meaning no subscribers, does nothing; the generic and non-generic pairs differ only in delegate
 * type.
 */
using System;
using System.Threading.Tasks;

namespace de.bravavex.vellania.dd.BaseComponents
{
    public static class EventHandlerExtensions
    {
        public static void InvokeParallel<T>(this EventHandler<T> eventHandler, object sender, T e) where T : EventArgs
        {
            // The invocation list is read once from this local, so subscribers added or removed
            // during the raise do not change which handlers run.
            EventHandler<T> threadSafeEventHandler = eventHandler;
            if (threadSafeEventHandler != null)
            {
                try
                {
                    Parallel.ForEach(threadSafeEventHandler.GetInvocationList(),
                        d =>
                        {
                            try
                            {
                                // DynamicInvoke checks the arguments at run time, and an exception
                                // thrown by a handler arrives wrapped in
                                // TargetInvocationException, which is what gets logged.
                                d.DynamicInvoke(sender, e);
                            }
                            catch (Exception ex)
                            {
                                // The exception is logged together with the delegate's type and
                                // not rethrown, so the remaining handlers still run.
                                BaseComponents.Logger.Error("Exception on invoking eventhandler. Delegate: " +
                                                            d.GetType().ToString() + "; EventHandler: " +
                                                            eventHandler.GetType().ToString(), ex);
                            }

                            return;
                        });
                }
                catch (Exception ex)
                {
                    // Catches failures outside the individual handler calls, such as those raised
                    // by Parallel.ForEach itself.
                    BaseComponents.Logger.Error("Exception on invoking eventhandler. EventHandler: " + eventHandler.GetType().ToString(), ex);
                }
            }
        }

        public static void InvokeParallel(this EventHandler eventHandler, object sender, EventArgs e)
        {
            EventHandler threadSafeEventHandler = eventHandler;
            if (threadSafeEventHandler != null)
            {
                try
                {
                    // Handlers may run on thread-pool threads at the same time, so each must
                    // tolerate being called concurrently with the same sender and arguments.
                    Parallel.ForEach(threadSafeEventHandler.GetInvocationList(),
                        d =>
                        {
                            try
                            {
                                d.DynamicInvoke(sender, e);
                            }
                            catch (Exception ex)
                            {
                                BaseComponents.Logger.Error("Exception on invoking eventhandler. Delegate: " +
                                                            d.GetType().ToString() + "; EventHandler: " +
                                                            eventHandler.GetType().ToString(), ex);
                            }

                            return;
                        });
                }
                catch (Exception ex)
                {
                    BaseComponents.Logger.Error("Exception on invoking eventhandler. EventHandler: " + eventHandler.GetType().ToString(), ex);
                }
            }
        }

        public static void InvokeSafely<T>(this EventHandler<T> eventHandler, object sender, T e) where T : EventArgs
        {
            EventHandler<T> threadSafeEventHandler = eventHandler;
            if (threadSafeEventHandler != null)
            {
                try
                {
                    // Runs sequentially on the raising thread in subscription order; a handler
                    // that throws is logged and the loop continues with the next one.
                    foreach (var d in threadSafeEventHandler.GetInvocationList())
                    {
                        try
                        {
                            d.DynamicInvoke(sender, e);
                        }
                        catch (Exception ex)
                        {
                            BaseComponents.Logger.Error("Exception on invoking eventhandler. Delegate: " +
                                                        d.GetType().ToString() + "; EventHandler: " +
                                                        eventHandler.GetType().ToString(), ex);
                        }
                    }
                }
                catch (Exception ex)
                {
                    BaseComponents.Logger.Error("Exception on invoking eventhandler. EventHandler: " + eventHandler.GetType().ToString(), ex);
                }
            }
        }

        public static void InvokeSafely(this EventHandler eventHandler, object sender, EventArgs e)
        {
            EventHandler threadSafeEventHandler = eventHandler;
            if (threadSafeEventHandler != null)
            {
                try
                {
                    foreach (var d in threadSafeEventHandler.GetInvocationList())
                    {
                        try
                        {
                            d.DynamicInvoke(sender, e);
                        }
                        catch (Exception ex)
                        {
                            BaseComponents.Logger.Error("Exception on invoking eventhandler. Delegate: " +
                                                        d.GetType().ToString() + "; EventHandler: " +
                                                        eventHandler.GetType().ToString(), ex);
                        }
                    }
                }
                catch (Exception ex)
                {
                    BaseComponents.Logger.Error("Exception on invoking eventhandler. EventHandler: " + eventHandler.GetType().ToString(), ex);
                }
            }
        }
    }
}
