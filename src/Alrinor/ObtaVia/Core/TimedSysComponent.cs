/*
 * Runs a callback periodically or once on a thread pool timer and exposes that timer through the
 * start and stop lifecycle. SetTimer only records the callback, state and timing, and Start
 * creates the timer. Stop disposes the timer with an event that the timer signals once running
 * callbacks have finished. WaitForStop waits for that event and clears the timer, so Start can
 * create it again. The callback always runs through TimerCb, which refuses overlapping runs, and a
 * static helper computes the delay to the next aligned period boundary.
 */
using System;
using Alrinor.ObtaVia.Core.Light;
using System.Reflection;
using System.Threading;


namespace Alrinor.ObtaVia.Core
{
    public class TimedSysComponent : IStopableObject, ISysComponent, IDisposable
    {
        protected static readonly log4net.ILog
                ms_log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region SysComponent
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool bIsDisposing)
        {
            if (m_timer != null)
            {
                m_timer.Dispose();
                m_timer = null;
            }
            if (m_eventStopped != null)
            {
                m_eventStopped.Dispose();
                m_eventStopped = null;
            }
        }

        /// <summary>
        /// Passed to Timer.Dispose in Stop; the timer sets it once no callback is running, and
        /// WaitForStop waits on it.
        /// </summary>
        private AutoResetEvent m_eventStopped = new AutoResetEvent(false);
        private bool m_bStop;
        private int m_iIsInCallback;
        private Timer m_timer;

        private TimerCallback m_callback;
        private object m_stateInfo;
        private int m_iDueTimeMsec;
        private int m_iIntervalMsec;
        private int m_iWaitForStopTimeout = 2000;

        public TimedSysComponent()
        {
        }

        public TimedSysComponent(TimerCallback tcb, object stateInfo, int iDueTimeMsec, int iIntervalMsec)
        {
            SetTimer(tcb, stateInfo, iDueTimeMsec, iIntervalMsec);
        }

        /// <summary>
        /// Ignored while a timer exists, so new settings take effect only after Stop and
        /// WaitForStop.
        /// </summary>
        public void SetTimer(TimerCallback tcb, object stateInfo, int iDueTimeMsec, int iIntervalMsec)
        {
            if (m_timer != null)
                return;
            m_callback = tcb;
            m_stateInfo = stateInfo;
            m_iDueTimeMsec = iDueTimeMsec;
            m_iIntervalMsec = iIntervalMsec;
        }

        public void SetTimerSingleShot(TimerCallback tcb, object stateInfo, int iDueTimeMsec)
        {
            SetTimer(tcb, stateInfo, iDueTimeMsec, Timeout.Infinite);
        }

        /// <summary>
        /// Has no effect before Start. Errors from Change, such as negative times other than
        /// Timeout.Infinite, are swallowed. Only the interval is stored back, so a later restart
        /// uses the new interval with the due time given to SetTimer.
        /// </summary>
        public void ChangeTimer(int iDueTimeMsec, int iIntervalMsec)
        {
            if (m_timer == null)
                return;

            try
            {
                m_iIntervalMsec = iIntervalMsec;
                m_timer.Change(iDueTimeMsec, iIntervalMsec);
            }
            catch (Exception)
            {
            }
        }

        protected void TimerCb(object stateInfo)
        {
            // Only one callback runs at a time, and a tick that arrives while one is running is
            // dropped, not delayed. With a 1000 ms interval starting at 0 and a callback lasting
            // 2500 ms, the ticks at 1000 ms and 2000 ms are skipped and the next run starts at
            // 3000 ms.
            if (Interlocked.CompareExchange(ref m_iIsInCallback, 1, 0) != 0)
            {
                ms_log.DebugFormat("{0}: Timer callback re-enter refused, would lead to backlog!", ToString());
                return;
            }

            m_callback(stateInfo);

            Interlocked.Exchange(ref m_iIsInCallback, 0);
        }

        public int WaitForStopTimeout
        {
            get { return m_iWaitForStopTimeout; }
            set { this.m_iWaitForStopTimeout = value; }
        }
        #endregion SysComponent

        #region IStopableObject
        public bool IsStopped
        {
            get
            {
                return m_bStop;
            }
        }
        #endregion

        #region ISysComponent
        public void Init()
        {
        }

        public virtual void Start()
        {
            if (m_timer != null)
                return;
            m_bStop = false;
            m_timer = new Timer(new TimerCallback(TimerCb), m_stateInfo, m_iDueTimeMsec,  m_iIntervalMsec);
        }

        public virtual void Stop(ISysComponentStopType eStopType)
        {
            // The event is reset before disposal, so a signal left over from an earlier stop
            // cannot satisfy WaitForStop early.
            m_eventStopped.Reset();
            m_bStop = true;
            if (m_timer != null)
                m_timer.Dispose(m_eventStopped);
        }

        /// <summary>
        /// A timeout is only logged; the method always returns true and clears the timer either
        /// way.
        /// </summary>
        public virtual bool WaitForStop()
        {
            if (m_timer == null)
                return true;
            if (!m_eventStopped.WaitOne(m_iWaitForStopTimeout))
            {
                ms_log.ErrorFormat("{0}: Timer callback did not stop within timeout[{1}]!", ToString(), m_iWaitForStopTimeout);
            }

            m_timer = null;
            return true;
        }

        public void Kill()
        {
        }

        public void Deinit()
        {
        }
        #endregion

        //
        // some static helper
        //
        public static int GetDueTimeInMSec(DateTime time, int iNextDueTimeMSec)
        {
            // The kind is forced to UTC without conversion, so a local time is treated as if it
            // were UTC. The result is the number of milliseconds until the next multiple of
            // iNextDueTimeMSec on the file-time scale, rounded to the nearest millisecond.
            DateTime utcTime = DateTime.SpecifyKind(time, DateTimeKind.Utc);
            Int64 iLastReadUTCTimeStamp = utcTime.ToFileTimeUtc();
            // Reduces to period - (stamp % period) in ticks. With a 60000 ms period and a time
            // 12.3456 s past a minute boundary, 600000000 - 123456000 = 476544000 ticks, which
            // rounds to 47654 ms. A time exactly on a boundary gives a full period rather than 0,
            // and a period of 0 throws a divide-by-zero exception.
            Int64 iNextDueTimeUTCTimerStamp = iLastReadUTCTimeStamp + (iNextDueTimeMSec * TimeSpan.TicksPerMillisecond) - (iLastReadUTCTimeStamp % (iNextDueTimeMSec * TimeSpan.TicksPerMillisecond)) - iLastReadUTCTimeStamp;
            return (int)((iNextDueTimeUTCTimerStamp + (TimeSpan.TicksPerMillisecond / 2)) / TimeSpan.TicksPerMillisecond); //round to next ms
        }
    }
}
