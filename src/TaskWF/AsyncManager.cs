/*
 * Tracks running tasks in a dictionary under a lock, keyed by the task delegate. Delegates compare
 * by method and target, so two equal delegates share one entry. Start records a fresh AsyncContext
 * and then queues the body on the thread pool. StopInvoke only sets IsStopped and forgets the
 * entry, so a task keeps running until it checks that flag. Results and errors are posted through
 * the context captured in the constructor, so the manager must be made on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace BRITEREX.TaskWF
{
    /// <summary>
    /// Lets a background task see that it was stopped.
    /// </summary>
    public class AsyncContext
    {
        public bool IsStopped { get; internal set; }
    }

    /// <summary>
    /// Runs tasks on background threads and hands results back to the UI thread it was made on;
    /// an exception in a task goes to onError on the UI thread.
    /// </summary>
    public class AsyncManager
    {
        private readonly Action<Exception> onError;
        private readonly SynchronizationContext ui;
        private readonly Dictionary<Delegate, AsyncContext> running = new Dictionary<Delegate, AsyncContext>();

        public AsyncManager(Action<Exception> onError)
        {
            this.onError = onError;
            // When no context is current, the default SynchronizationContext posts to the thread
            // pool, so callbacks would not run on the UI thread.
            ui = SynchronizationContext.Current ?? new SynchronizationContext();
        }

        public bool IsRunning(Action<AsyncContext> task)
        {
            lock (running) return running.ContainsKey(task);
        }

        public void StopInvoke(Action<AsyncContext> task)
        {
            lock (running)
            {
                AsyncContext context;
                if (running.TryGetValue(task, out context))
                {
                    context.IsStopped = true;
                    running.Remove(task);
                }
            }
        }

        public void BeginInvoke(Action<AsyncContext> task)
        {
            Start(task, context => task(context));
        }

        public void BeginInvoke<T1, T2>(Action<AsyncContext, T1, T2> task, T1 arg1, T2 arg2)
        {
            // The key is the task alone, not its arguments: starting it with different arguments
            // replaces the entry.
            Start(task, context => task(context, arg1, arg2));
        }

        private void Start(Delegate key, Action<AsyncContext> body)
        {
            var context = new AsyncContext();
            lock (running) running[key] = context;
            ThreadPool.QueueUserWorkItem(_ =>
            {
                try
                {
                    body(context);
                }
                catch (Exception ex)
                {
                    // Errors still reach onError after StopInvoke has been called.
                    CallView(onError, ex);
                }
                finally
                {
                    lock (running)
                    {
                        AsyncContext current;
                        // The entry is removed only if this run still owns it. Example: A starts
                        // with ctx1, then again with ctx2; when the ctx1 run ends, current is
                        // ctx2, so the entry is kept.
                        if (running.TryGetValue(key, out current) && current == context) running.Remove(key);
                    }
                }
            });
        }

        public void CallView(Action action)
        {
            ui.Post(_ => action(), null);
        }

        public void CallView<T>(Action<T> action, T arg)
        {
            ui.Post(_ => action(arg), null);
        }
    }
}
