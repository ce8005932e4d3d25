// Stand-in for the host framework's automation helpers (torneTec.Common.Automation). This OS has
// no STA apartment, so one process-wide background thread plays the host's STA thread.
using System;
using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace torneTec.Common.Automation
{
    /// <summary>
    /// Runs automation calls on the process-wide STA thread and hands back their result or
    /// exception.
    /// </summary>
    public class STAInvoker
    {
        public delegate T STACallWrapper<T>();
        public delegate TResult STACallWrapper<TResult, TArg>(TArg arg);
        public delegate void STACallWrapperVoid();
        public delegate void STACallWrapperVoid<T>(T arg);

        private static readonly BlockingCollection<Action> s_Queue = new BlockingCollection<Action>();
        private static readonly Thread s_Thread = StartThread();

        private static Thread StartThread()
        {
            Thread thread = new Thread(() => { foreach (Action call in s_Queue.GetConsumingEnumerable()) call(); });
            thread.IsBackground = true;
            thread.Name = "STA";
            thread.Start();
            return thread;
        }

        /// <summary>True on every thread but the STA thread.</summary>
        public bool InvokeRequired
        {
            get { return Thread.CurrentThread != s_Thread; }
        }

        public T Call<T>(STACallWrapper<T> call)
        {
            return Run(() => call());
        }

        public TResult Call<TResult, TArg>(STACallWrapper<TResult, TArg> call, TArg arg)
        {
            return Run(() => call(arg));
        }

        public void Call(STACallWrapperVoid call)
        {
            Run(() => { call(); return 0; });
        }

        public void Call<T>(STACallWrapperVoid<T> call, T arg)
        {
            Run(() => { call(arg); return 0; });
        }

        /// <summary>Runs the call on the STA thread, waits, and rethrows its exception unchanged.</summary>
        private T Run<T>(Func<T> call)
        {
            if (!InvokeRequired) return call();
            T result = default(T);
            ExceptionDispatchInfo error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                s_Queue.Add(() =>
                {
                    try { result = call(); }
                    catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            error?.Throw();
            return result;
        }
    }

    /// <summary>Marks the current thread as running an automation call for its scope.</summary>
    public sealed class AutomationFlag : IDisposable
    {
        [ThreadStatic]
        private static bool s_IsSet;

        private readonly bool m_Previous;

        public AutomationFlag(bool value)
        {
            m_Previous = s_IsSet;
            s_IsSet = value;
        }

        /// <summary>The current thread's flag.</summary>
        internal static bool IsSet
        {
            get { return s_IsSet; }
        }

        public void Dispose()
        {
            s_IsSet = m_Previous;
        }
    }
}
