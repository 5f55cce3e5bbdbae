/*
 * Runs delegates for a component in two ways: queued calls run one at a time, in order, on a
 * single dedicated thread, while parallel calls run through asynchronous delegate invocation
 * tracked by a completion counter. Both paths share one lock on the instance, the stop flag and
 * the events that wake or release waiting threads. The expected order is construction, then Start
 * to launch the queue thread, then any number of Add calls, then Stop followed by WaitForStop,
 * with Kill as a last resort when the queue thread does not end in time. After Stop, neither Add
 * method accepts new work, and queued items not yet taken are never run.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace Alrinor.ObtaVia.Core.Light
{
    /// <summary>
    /// Takes care to call the delegates in execution context of this object
    /// and also takes care, that delegate calld asynchron are ready on Stop
    /// </summary>
    public class DelegateExecutor : IStopableObject, ISysComponent
    {
        private static readonly log4net.ILog ms_log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Pairs a queued delegate with the argument it receives when the queue thread runs it.
        /// </summary>
        class DelegateItem
        {
            internal ExecutorDelegate m_Delegate;
            internal object m_objPassedToDel;

            internal DelegateItem(ExecutorDelegate del, object objPassedToDel)
            {
                m_Delegate = del;
                m_objPassedToDel = objPassedToDel;
            }
        }

        /// <summary>
        /// The thread is only created here and does not run until Start; its name appears in every
        /// log message, so several executors can be told apart. iMaxQueued caps the number of
        /// waiting queued items, and iWaitForStopTimeout is the milliseconds WaitForStop grants
        /// each of its two waits.
        /// </summary>
        public DelegateExecutor(string strName, int iMaxQueued, int iWaitForStopTimeout)
        {
            m_iMaxQueued = iMaxQueued;
            m_iWaitForStopTimeout = iWaitForStopTimeout;
            m_threadQueuedDel = new Thread(QueuedDelThread);
            m_threadQueuedDel.Name = strName;
        }

        #region IStopableObject
        public bool IsStopped
        {
            get
            {
                return m_bStop;
            }
        }
        #endregion

        public bool IsAlive
        {
            get
            {
                return m_threadQueuedDel.IsAlive;
            }
        }

        //call this delegate in queue context with the passed obj
        public bool AddQueuedDelegate(ExecutorDelegate executorDelegate, object objPassedToDel)
        {
            // After Stop the call returns true without queuing, so stopping is not reported as a
            // failure; only a full queue returns false. With iMaxQueued of 3 and three items still
            // waiting, a fourth call is rejected and logged.
            lock (this)
            {
                if (m_bStop)
                    return true;
                if (m_queueDelItem.Count >= m_iMaxQueued)
                {
                    ms_log.ErrorFormat("DelegateExecutor: {0} queue is full!!", m_threadQueuedDel.Name);
                    return false;
                }
                m_queueDelItem.Enqueue(new DelegateItem(executorDelegate, objPassedToDel));
                // The event auto-resets, so one Set can stand for several enqueued items; for that
                // reason the queue thread drains the whole queue each time it wakes.
                m_eventNewQueuedDel.Set();
            }
            return true;
        }

        //
        // parallel delegates are called with specified object and delegate as state info
        //
        public bool AddParallelDelegate(ExecutorDelegate executorDelegate, object objPassedToDel, IStopableObject stopObj)
        {
            lock (this)
            {
                if (m_bStop)
                    return true;
                // The event is reset before the count rises, so a WaitForStop that begins now also
                // waits for this call; the reset and the increment happen under the same lock that
                // ParallelCallback takes.
                m_eventNoParallelQueued.Reset();
                m_iParalledCount++;
                // The delegate receives the caller's stop object, or this executor when none is
                // given, so it can poll IsStopped and end early. The delegate itself is passed as
                // the async state so that ParallelCallback can call EndInvoke on it.
                executorDelegate.BeginInvoke(objPassedToDel, (stopObj != null) ? stopObj : this, ParallelCallback, executorDelegate);
            }

            return true;
        }

        /// <summary>
        /// Completion callback for every parallel call, run on a pool thread; a delegate that fails
        /// is logged, and the count still drops.
        /// </summary>
        private void ParallelCallback(IAsyncResult iar)
        {
            // EndInvoke releases the call's wait handle and raises an exception the delegate threw.
            try
            {
                ((ExecutorDelegate)iar.AsyncState).EndInvoke(iar);
            }
            catch (Exception ex)
            {
                ms_log.ErrorFormat("DelegateExecutor: {0} parallel delegate failed: {1}", m_threadQueuedDel.Name, ex);
            }
            lock (this)
            {
                m_iParalledCount--;
                // Only the last running call sets the event: with two calls running, the count
                // goes 2 → 1 → 0 and the event is set on the second completion.
                if (m_iParalledCount == 0)
                    m_eventNoParallelQueued.Set();
            }
        }

        private void ClearQueue()
        {
            m_queueDelItem.Clear();
        }


        #region ISysComponent
        public void Init()
        {            
        }

        public void Start()
        {
            m_threadQueuedDel.Start();
        }

        /// <summary>
        /// Only sets the flag and signals the thread; it does not wait, so callers follow it with
        /// WaitForStop.
        /// </summary>
        public void Stop(ISysComponentStopType eStopType)
        {
            lock (this)
            {
                m_bStop = true;
                m_eventStop.Set();                
            }
        }
        
        /// <summary>
        /// The queue thread is joined first, and its timeout returns false, which tells the caller
        /// to Kill; a parallel timeout is only logged and the method still returns true. The
        /// longest total wait is twice m_iWaitForStopTimeout.
        /// </summary>
        public bool WaitForStop()
        {
            if (m_threadQueuedDel.IsAlive)
            {
                if (!m_threadQueuedDel.Join(m_iWaitForStopTimeout))
                {
                    ms_log.ErrorFormat("DelegateExecutor: {0} QueuedDelThread did not stop within timeout[{1}]!", m_threadQueuedDel.Name, m_iWaitForStopTimeout);
                    return false;
                }
            }
            if (!m_eventNoParallelQueued.WaitOne(m_iWaitForStopTimeout))
            {
                ms_log.ErrorFormat("DelegateExecutor: {0} Parallel delegate did not stop within timeout[{1}]!", m_threadQueuedDel.Name, m_iWaitForStopTimeout);
            }           
            
            return true;
        }
        
        /// <summary>
        /// Aborts the queue thread and waits up to one second for it to end; parallel calls are not
        /// touched.
        /// </summary>
        public void Kill()
        {
            m_threadQueuedDel.Abort();
            if (!m_threadQueuedDel.Join(1000))
            {
                ms_log.ErrorFormat("DelegateExecutor: {0} QueuedDelThread did not stop after kill!", m_threadQueuedDel.Name);
            }
        }

        public void Deinit()
        {
        }
        #endregion

        /*
         * Thread, that handles delegate synchronous in context of this class
         */
        private void QueuedDelThread()
        {
            ms_log.InfoFormat("QueuedDelThread: enter {0}", m_threadQueuedDel.Name);

            // The stop event sits at index 0 because WaitAny reports the lowest signalled index,
            // so a stop wins over pending work when both are set.
            WaitHandle[] waitHdls = new WaitHandle[2];
            waitHdls[0] = m_eventStop;
            waitHdls[1] = m_eventNewQueuedDel;

            try
            {
                for (bool bRun = true; bRun; )
                {
                    int iWaitRes = WaitHandle.WaitAny(waitHdls);
                    switch (iWaitRes)
                    {
                        case 0: //m_eventStop
                            bRun = false;
                            break;

                        case 1:
                            // Drains the queue until it is empty or Stop is set; the stop flag is
                            // checked before each item, so items still queued at Stop are left
                            // unrun.
                            for (; !m_bStop; )
                            {
                                DelegateItem del = null;
                                lock (this)
                                {
                                    if (m_queueDelItem.Count == 0)
                                        break;
                                    del = m_queueDelItem.Dequeue();
                                }
                                if (del == null)
                                    break;
                                // Called outside the lock so AddQueuedDelegate is not blocked
                                // while a delegate runs. An exception here is logged and ends the
                                // thread.
                                del.m_Delegate(del.m_objPassedToDel, this);
                            }
                            break;

                        case WaitHandle.WaitTimeout:
                            break;

                        default:
                            ms_log.ErrorFormat("QueuedDelThread: unknown value iWaitRes[{0}]",
                                        iWaitRes);
                            break;
                    }
                }
            }
            catch (ThreadAbortException)
            {
                // The abort comes from Kill; resetting it lets the thread reach the exit log,
                // instead of the abort being raised again at the end of the catch block.
                ms_log.ErrorFormat("QueuedDelThread: aborted {0}", m_threadQueuedDel.Name);
                Thread.ResetAbort(); 
            }
            catch (Exception ex)
            {
                ms_log.ErrorFormat("QueuedDelThread: exception in {0}: {1}", m_threadQueuedDel.Name, ex);
            }
            ms_log.InfoFormat("QueuedDelThread: exit {0}", m_threadQueuedDel.Name);
        }

        private Thread m_threadQueuedDel;
        private bool m_bStop;
        /// <summary>
        /// Number of parallel delegates started and not yet completed, changed only under the lock.
        /// </summary>
        private int m_iParalledCount;

        private readonly int m_iMaxQueued;
        private AutoResetEvent m_eventStop = new AutoResetEvent(false);
        private AutoResetEvent m_eventNewQueuedDel = new AutoResetEvent(false);
        private Queue<DelegateItem> m_queueDelItem = new Queue<DelegateItem>();
        private readonly int m_iWaitForStopTimeout;
        /// <summary>
        /// Starts signalled because no parallel call is running yet; AddParallelDelegate resets it,
        /// and ParallelCallback sets it again when the count returns to zero.
        /// </summary>
        private ManualResetEvent m_eventNoParallelQueued = new ManualResetEvent(true);
    }
}
