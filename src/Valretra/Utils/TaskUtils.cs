/*
 * Runs work on a new background thread and exposes it as a Task that completes with the result or
 * faults with the thrown exception. Background threads do not keep the process alive.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Valretra.Utils
{
    public static class TaskUtils
    {
        public static Task<T> RunThread<T>(Func<T> func)
        {
            TaskCompletionSource<T> tcs = new TaskCompletionSource<T>();
            Thread thd = new Thread(new ThreadStart(() =>
            {
                try
                {
                    tcs.SetResult(func());
                }
                catch (Exception ex)
                {
                    tcs.SetException(ex);
                }
            }))
            { IsBackground = true };
            thd.Start();
            return tcs.Task;
        }

        public static Task RunThread(Action action)
        {
            // A TaskCompletionSource<int> completed with a dummy 0 serves as a plain Task.
            TaskCompletionSource<int> tcs = new TaskCompletionSource<int>();
            Thread thd = new Thread(new ThreadStart(() =>
            {
                try
                {
                    action();
                    tcs.SetResult(0);
                }
                catch (Exception ex)
                {
                    tcs.SetException(ex);
                }
            }))
            { IsBackground = true };
            thd.Start();
            return tcs.Task;
        }

    }
}
