/*
 * Groups ISysComponent objects and forwards each lifecycle call to all of them. It also records
 * the group's own state, so a component added or removed later can be brought into or out of that
 * state. Every forwarded call runs under the instance lock, so Add and Remove wait while the group
 * is initialising, starting, stopping or deinitialising.
 */
using System;
using System.Collections.Generic;

namespace Alrinor.ObtaVia.Core.Light
{
    public class SysComponents : ISysComponent
    {
        /// <summary>
        /// stStart implies that Init has been done as well; Add and Remove rely on this when they
        /// replay or undo steps.
        /// </summary>
        private enum StateType
        {
            stNotInit, //not init
            stInit, //Init
            stStart, //Init, Start
        }

        private StateType m_eState;

        private List<ISysComponent> m_listSysComp = new List<ISysComponent>();

        public void Add(ISysComponent sysComp, bool bSetToState)
        {
            if (sysComp == null)
                return;
            lock (this)
            {
                // A component already in the list is ignored, so adding it twice neither
                // duplicates calls nor runs Init again.
                if (m_listSysComp.Contains(sysComp))
                    return;
                // Replays the missed steps: in stStart a new component gets Init then Start, in
                // stInit it gets only Init, and in stNotInit it gets nothing.
                if (bSetToState)
                {
                    if (m_eState == StateType.stInit || m_eState == StateType.stStart)
                        sysComp.Init();
                    if (m_eState == StateType.stStart)
                        sysComp.Start();
                }
                m_listSysComp.Add(sysComp);
            }
        }

        public void Remove(ISysComponent sysComp, bool bSetToState)
        {
            if (sysComp == null)
                return;
            lock (this)
            {
                m_listSysComp.Remove(sysComp);
            }
            // Teardown runs outside the lock and undoes steps in reverse order. A started
            // component is stopped, given WaitForStop and killed if that fails, then
            // deinitialised; a component that is only initialised is just deinitialised.
            if (bSetToState)
            {
                StateType eState = m_eState;

                if (eState == StateType.stStart)
                {
                    eState = StateType.stInit;

                    sysComp.Stop(ISysComponentStopType.stSysShutdown);
                    if (!sysComp.WaitForStop())
                        sysComp.Kill();
                }
                if (eState == StateType.stInit)
                {
                    sysComp.Deinit();
                }
            }
        }

        #region ISysComponent Members
        public virtual void Init()
        {
            lock (this)
            {
                m_eState = StateType.stInit;

                foreach (ISysComponent sysComp in m_listSysComp)
                {
                    sysComp.Init();
                }
            }
        }

        public virtual void Start()
        {
            lock (this)
            {
                m_eState = StateType.stStart;

                foreach (ISysComponent sysComp in m_listSysComp)
                {
                    sysComp.Start();
                }
            }
        }

        public virtual void Stop(ISysComponentStopType eStopType)
        {
            lock (this)
            {
                // After Stop the components are still initialised, so the state falls back to
                // stInit rather than stNotInit.
                m_eState = StateType.stInit;

                foreach (ISysComponent sysComp in m_listSysComp)
                {
                    sysComp.Stop(eStopType);
                }
            }
        }

        /// <summary>
        /// Each component that does not stop in time is killed; the group itself always reports
        /// true.
        /// </summary>
        public bool WaitForStop()
        {
            lock (this)
            {
                foreach (ISysComponent sysComp in m_listSysComp)
                {
                    if (!sysComp.WaitForStop())
                    {
                        sysComp.Kill();
                    }
                }
            }
            return true;
        }

        public void Kill()
        {
        }

        public virtual void Deinit()
        {
            lock (this)
            {
                m_eState = StateType.stNotInit;

                foreach (ISysComponent sysComp in m_listSysComp)
                {
                    sysComp.Deinit();
                }
            }
        }
        #endregion
    }
}
