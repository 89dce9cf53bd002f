// Stand-in for System.Windows.Threading: one UI thread. Work posted from any thread runs when
// the UI thread pumps; timers and rendering run on a clock that moves only while the shell or a
// test lets time pass (RunFor), at the pace of real time.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Media;

namespace System.Windows.Threading
{
    public sealed class Dispatcher
    {
        static Dispatcher current = new Dispatcher();
        readonly object gate = new object();
        readonly Queue<Action> queue = new Queue<Action>();
        readonly List<DispatcherTimer> timers = new List<DispatcherTimer>();
        Thread thread;
        TimeSpan nextFrame;

        /// <summary>The clock of timers and rendering.</summary>
        internal TimeSpan Now { get; private set; }

        /// <summary>Called with each exception a piece of UI work threw; the work after it goes on.</summary>
        public static Action<Exception> ExceptionReported;

        public static Dispatcher Current { get { return current; } }

        /// <summary>A new dispatcher whose UI thread is the calling thread.</summary>
        public static void Start()
        {
            foreach (DispatcherTimer t in current.timers.ToList())
                t.Stop();
            current = new Dispatcher { thread = Thread.CurrentThread };
            SynchronizationContext.SetSynchronizationContext(new DispatcherSynchronizationContext());
        }

        public bool CheckAccess() { return thread == null || thread == Thread.CurrentThread; }

        public DispatcherOperation BeginInvoke(Action a)
        {
            lock (gate)
                queue.Enqueue(a);
            return new DispatcherOperation();
        }

        public DispatcherOperation BeginInvoke(Delegate d, params object[] args)
        {
            return BeginInvoke(() => d.DynamicInvoke(args));
        }

        /// <summary>Runs the work posted so far, and what that work posts in turn.</summary>
        public void DoEvents()
        {
            for (int guard = 0; guard < 100000; guard++)
            {
                Action next;
                lock (gate)
                {
                    if (queue.Count == 0)
                        return;
                    next = queue.Dequeue();
                }
                Run(next);
            }
        }

        /// <summary>Runs WORK as UI work: what it throws goes to the app's UnhandledException, else to ExceptionReported.</summary>
        public static void Run(Action work)
        {
            try
            {
                work();
            }
            catch (Exception ex)
            {
                if (ex is System.Reflection.TargetInvocationException && ex.InnerException != null)
                    ex = ex.InnerException;
                if (Application.Current == null || !Application.Current.RaiseUnhandledException(ex))
                    ExceptionReported?.Invoke(ex);
            }
        }

        /// <summary>Lets MS milliseconds pass: posted work, timers and rendering run as they fall due.</summary>
        public void RunFor(int ms)
        {
            TimeSpan end = Now + TimeSpan.FromMilliseconds(ms);
            TimeSpan start = Now;
            var watch = Stopwatch.StartNew();
            while (true)
            {
                DoEvents();
                TimeSpan target = start + watch.Elapsed;
                if (target > end)
                    target = end;
                AdvanceTo(target);
                DoEvents();
                if (Now >= end)
                    break;
                Thread.Sleep(1);
            }
        }

        void AdvanceTo(TimeSpan target)
        {
            while (true)
            {
                DispatcherTimer due = timers.Where(t => t.Due <= target).OrderBy(t => t.Due).FirstOrDefault();
                TimeSpan frame = CompositionTarget.HasRendering ? nextFrame : TimeSpan.MaxValue;
                if (due == null && frame > target)
                    break;
                if (due != null && due.Due <= frame)
                {
                    Now = due.Due > Now ? due.Due : Now;
                    due.Due = Now + due.Period;
                    Run(due.RaiseTick);
                }
                else
                {
                    Now = frame > Now ? frame : Now;
                    nextFrame = Now + TimeSpan.FromMilliseconds(1000.0 / 60);
                    Run(CompositionTarget.RaiseRendering);
                }
                DoEvents();
            }
            Now = target;
            if (nextFrame < Now)
                nextFrame = Now;
        }

        internal void Add(DispatcherTimer timer)
        {
            if (!timers.Contains(timer))
                timers.Add(timer);
        }

        internal void Remove(DispatcherTimer timer) { timers.Remove(timer); }
    }

    public sealed class DispatcherOperation { }

    public sealed class DispatcherSynchronizationContext : SynchronizationContext
    {
        public override void Post(SendOrPostCallback d, object state) { Dispatcher.Current.BeginInvoke(() => d(state)); }
        public override void Send(SendOrPostCallback d, object state) { d(state); }
        public override SynchronizationContext CreateCopy() { return this; }
    }

    public class DispatcherTimer
    {
        readonly Dispatcher dispatcher = Dispatcher.Current;
        internal TimeSpan Due;

        TimeSpan interval;

        /// <summary>A new interval of a running timer counts from now, as on the phone.</summary>
        public TimeSpan Interval
        {
            get { return interval; }
            set { interval = value; if (IsEnabled) Due = Dispatcher.Current.Now + Period; }
        }

        /// <summary>The UI thread serves a timer at most once a frame.</summary>
        internal TimeSpan Period { get { return Interval > Frame ? Interval : Frame; } }
        static readonly TimeSpan Frame = TimeSpan.FromMilliseconds(1000.0 / 60);
        public bool IsEnabled { get; private set; }
        public event EventHandler Tick;

        public void Start()
        {
            Due = Dispatcher.Current.Now + Period;
            IsEnabled = true;
            Dispatcher.Current.Add(this);
        }

        public void Stop()
        {
            IsEnabled = false;
            Dispatcher.Current.Remove(this);
            dispatcher.Remove(this);
        }

        internal void RaiseTick() { Tick?.Invoke(this, EventArgs.Empty); }
    }
}
