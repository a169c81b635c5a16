/*
 * Provides a process-wide application context as an abstract base class. The single shared
 * instance is created lazily: it is fetched from the component factory under a fixed key, or a
 * built-in implementation is used if that lookup throws. Each context keeps a name-keyed cache of
 * components guarded by SyncObject, and hands component lookups to SpcfComponentFactory and event
 * calls to SpcfAppEventManager. The Start, Stop, Pause, Resume and Reset overloads each store a
 * feedback object under SyncObject before calling the base class. The Do overrides run the
 * matching operation first over the cached managed components, then over the managed components
 * the subclass gets from the factory. The feedback decides whether a failing component aborts that
 * sweep.
 */
using System;
using Intuit.Spc.Foundations.Component.Event;
using Intuit.Spc.Foundations.Component.Factory;
using Intuit.Spc.Foundations.Component.Managed;
using Intuit.Spc.Foundations.Component.Proxy;
using Intuit.Spc.Foundations.Component.Proxy.Client;
using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Portability.Collections;
using Intuit.Spc.Foundations.Portability.Io;

namespace Intuit.Spc.Foundations.Component.Context
{
    /// <summary>
    /// Subclasses only need to supply DoGetManagedComponentsFromComponentFactory. Everything else
    /// here is either delegation, locking around the base class, or the lifecycle sweep.
    /// </summary>
    public abstract class SpcfAppContext : SpcfManagedComponent, ISpcfAppContext
    {
        #region Internal Members

        /// <summary>
        /// Factory key used by both GetInstance and Instance to look up a configured context
        /// implementation.
        /// </summary>
        private const string SpcfApplicationContextInstanceKey = "SpcfApplicationContext_2_2";

        /// <summary>
        /// Volatile so that the unlocked null check in the double-checked creation sees a fully
        /// published instance written by another thread.
        /// </summary>
        private static volatile SpcfAppContext sInstance;

        /// <summary>
        /// Per-instance lock that serializes cache access, lifecycle calls and managed-state reads.
        /// It is separate from SingletonSyncObject, which only guards creation.
        /// </summary>
        protected readonly object SyncObject = new object();

        /// <summary>
        /// Maps a component name to a component object. Values of any type may be stored; only
        /// those implementing ISpcfManaged take part in lifecycle sweeps.
        /// </summary>
        protected SpcfHashMap<String, Object> mComponentCacheList;

        /// <summary>
        /// Called afresh by every Do method, so each sweep sees whatever the factory supplies at
        /// that moment rather than a list cached earlier.
        /// </summary>
        protected abstract SpcfList<ISpcfManaged> DoGetManagedComponentsFromComponentFactory();

        /// <summary>
        /// Static lock taken only while the shared instance is being created, so concurrent first
        /// callers build at most one context.
        /// </summary>
        protected static readonly object SingletonSyncObject = new object();

        // use the default feedback mechanism unless specific feedback 
        // is passed in the start/stop/pause/resume lifecycle methods.
        private ISpcfFeedback mFeedback = SpcfDefaultFeedback.sInstance;

        #endregion Internal Members

        #region Singleton Implementation
        protected SpcfAppContext()
        {
            // Starts the cache empty; each instance gets its own map.
            mComponentCacheList = SpcfHashMap<object, object>.CreateInstance<string, object>();
        }

        /// <summary>
        /// The configuration file matters only on the very first creation. Once any call has set
        /// sInstance, through this method or Instance, the argument is ignored and the existing
        /// context is returned.
        /// </summary>
        public static SpcfAppContext GetInstance(SpcfFile componentFactoryConfigurationFile)
        {
            if (sInstance == null)
            {
                lock (SingletonSyncObject)
                {
                    if (sInstance == null)
                    {
                        try
                        {
                            try
                            {
                                //Try to obtain implementation from the ComponentFactory using default key
                                sInstance = SpcfComponentFactory.GetInstance(componentFactoryConfigurationFile).GetComponent<SpcfAppContext>(SpcfApplicationContextInstanceKey);
                            }
                            catch (Exception)
                            {
                                //Otherwise use default implementation
                                CreateDefaultImplementation();
                            }

                            // Returning inside the lock hands back whichever context the factory
                            // or the fallback produced.
                            return sInstance;
                        }
                        catch (Exception e)
                        {
                            // Clearing the field lets a later call try creation again instead of
                            // returning a half-built or missing context.
                            sInstance = null;
                            throw new SpcfAppContextException("Unable to create Application Context implementation instance: " + e.ToString(), e);
                        }
                    }
                }
            }

            return sInstance;
        }

        /// <summary>
        /// Fallback used whenever the factory lookup throws for any reason, including a missing key
        /// or a wrong type.
        /// </summary>
        private static void CreateDefaultImplementation()
        {
            sInstance = new Intuit.Spc.Foundations.ComponentSpecific.Context.SpcfAppContextImpl();
        }

        /// <summary>
        /// Same double-checked creation as GetInstance, but it looks up the key in the default
        /// factory instance instead of one built from a configuration file.
        /// </summary>
        public static SpcfAppContext Instance
        {
            get
            {
                if (sInstance == null)
                {
                    lock (SingletonSyncObject)
                    {
                        if (sInstance == null)
                        {
                            try
                            {
                                try
                                {
                                    //Try to obtain implementation from the ComponentFactory using default key
                                    sInstance = SpcfComponentFactory.Instance.GetComponent<SpcfAppContext>(SpcfApplicationContextInstanceKey);
                                }
                                catch (Exception)
                                {
                                    //Otherwise use default implementation
                                    CreateDefaultImplementation();
                                }

                                // Returns the context just created while still holding
                                // SingletonSyncObject.
                                return sInstance;
                            }
                            catch (Exception e)
                            {
                                // Reset to null so the next access retries, then wrapped with the
                                // inner exception's text in the message.
                                sInstance = null;
                                throw new SpcfAppContextException("Unable to create Application Context implementation instance: " + e.ToString(), e);
                            }
                        }
                    }
                }

                return sInstance;
            }
        }
        #endregion Singleton Implementation

        #region CCL Methods

        /// <summary>
        /// Name must be non-null and non-blank; the check throws before the lock is taken. A null
        /// component is accepted and later reads back as default(T).
        /// </summary>
        public virtual void AddCacheComponent(string name, object component)
        {
            SpcfParamValidator.CheckIsNotNullOrBlankString(name, "name");

            lock (SyncObject)
            {
                mComponentCacheList.Add(name, component);
            }
        }

        public virtual void RemoveCacheComponent(string name)
        {
            SpcfParamValidator.CheckIsNotNullOrBlankString(name, "name");

            lock (SyncObject)
            {
                mComponentCacheList.Remove(name);
            }
        }

        /// <summary>
        /// The lookup runs under the lock, but the cast happens after the lock is released. A
        /// missing name or a null value yields default(T), for example null for a class or 0 for
        /// int. A stored value of another type throws InvalidCastException, for example a cached
        /// string read as int.
        /// </summary>
        public virtual T GetCacheComponent<T>(string name)
        {
            SpcfParamValidator.CheckIsNotNullOrBlankString(name, "name");

            Object obj = null;
            T result = default(T);

            lock (SyncObject)
            {
                obj = mComponentCacheList.GetItem(name);
            }

            if (obj != null)
                result = (T)obj;

            return result;
        }

        /// <summary>
        /// Reports whether the name is a key, even when the value stored for it is null.
        /// </summary>
        public virtual bool ContainsCacheComponent(string name)
        {
            SpcfParamValidator.CheckIsNotNullOrBlankString(name, "name");

            bool result;

            lock (SyncObject)
            {
                result = mComponentCacheList.ContainsKey(name);
            }

            return result;
        }

        /// <summary>
        /// Only empties the map. Cached managed components are not stopped or reset by this call.
        /// </summary>
        public virtual void ClearCCL()
        {
            lock (SyncObject)
            {
                mComponentCacheList.Clear();
            }
        }

        /// <summary>
        /// Entry count read under the lock; it can change as soon as the lock is released.
        /// </summary>
        public virtual int CacheComponentsCount
        {
            get
            {
                int result;

                lock (SyncObject)
                {
                    result = mComponentCacheList.Size;
                }

                return result;
            }
        }

        /// <summary>
        /// The lock covers only obtaining the iterator, not walking it. Callers iterate outside
        /// SyncObject.
        /// </summary>
        public virtual ISpcfIterator<SpcfPair<string, object>> AllCachedComponents
        {
            get
            {
                ISpcfIterator<SpcfPair<string, object>> result;

                lock (SyncObject)
                {
                    result = mComponentCacheList.Iterator;
                }

                return result;
            }
        }

        #endregion

        #region RemoteProxy Methods

        /// <summary>
        /// Looks the component up through the virtual GetComponent, then points it at the given
        /// node. A null result is returned as-is with no node assigned. For a value-type T the null
        /// check always passes, so the cast is always attempted.
        /// </summary>
        public virtual T GetRemoteComponent<T>(string name, ISpcfNode node)
        {
            SpcfParamValidator.CheckIsNotNullOrBlankString(name, "name");

            T obj = default(T);

            try
            {
                obj = GetComponent<T>(name);

                if (obj != null)
                {
                    // Throws InvalidCastException if the component is not a remote proxy; that
                    // exception, or one raised by GetComponent itself, is rethrown as
                    // SpcfClassCastException.
                    ISpcfRemoteProxy proxy = (ISpcfRemoteProxy)obj;
                    proxy.Node = node;
                }
            }
            catch (InvalidCastException e)
            {
                throw new SpcfClassCastException(e);
            }

            return obj;
        }

        #endregion

        #region Lifecycle Methods

        /// <summary>
        /// The parameterless lifecycle overrides pass null, which selects the default feedback, so
        /// the first SpcfManagedException aborts the sweep.
        /// </summary>
        public override void Start()
        {
            Start(null);
        }

        public override void Stop()
        {
            Stop(null);
        }

        public override void Pause()
        {
            Pause(null);
        }

        public override void Resume()
        {
            Resume(null);
        }

        /// <summary>
        /// The feedback is stored before base.Start and stays in force until the next lifecycle
        /// call replaces it. The whole call runs holding SyncObject, so cache and state calls from
        /// other threads wait until it returns.
        /// </summary>
        public virtual void Start(ISpcfFeedback feedback)
        {
            lock (SyncObject)
            {
                // Set feedback.
                if (feedback == null)
                {
                    mFeedback = SpcfDefaultFeedback.sInstance;
                }
                else
                {
                    mFeedback = feedback;
                }

                base.Start();
            }
        }

        /// <summary>
        /// Same feedback rule as Start; a null feedback restores the default, which aborts on the
        /// first failure.
        /// </summary>
        public virtual void Stop(ISpcfFeedback feedback)
        {
            lock (SyncObject)
            {
                // Set global feedback.
                if (feedback == null)
                {
                    mFeedback = SpcfDefaultFeedback.sInstance;
                }
                else
                {
                    mFeedback = feedback;
                }

                base.Stop();
            }

        }

        /// <summary>
        /// Same feedback rule as Start, applied before the base class pauses.
        /// </summary>
        public virtual void Pause(ISpcfFeedback feedback)
        {
            lock (SyncObject)
            {
                // Set global feedback.
                if (feedback == null)
                {
                    mFeedback = SpcfDefaultFeedback.sInstance;
                }
                else
                {
                    mFeedback = feedback;
                }

                base.Pause();
            }

        }

        /// <summary>
        /// Same feedback rule as Start, applied before the base class resumes.
        /// </summary>
        public virtual void Resume(ISpcfFeedback feedback)
        {
            lock (SyncObject)
            {
                // Set global feedback.
                if (feedback == null)
                {
                    mFeedback = SpcfDefaultFeedback.sInstance;
                }
                else
                {
                    mFeedback = feedback;
                }

                base.Resume();
            }
        }

        /// <param name="feedback">null is OK. The default feedback mechanism will be used.</param>
        public virtual void Reset(ISpcfFeedback feedback)
        {
            // Like the other overloads, it replaces any feedback left by an earlier call before
            // the base class resets.
            lock (SyncObject)
            {
                // Set feedback.
                if (feedback == null)
                {
                    mFeedback = SpcfDefaultFeedback.sInstance;
                }
                else
                {
                    mFeedback = feedback;
                }

                base.Reset();
            }
        }

        

        /// <summary>
        /// Read under SyncObject so it cannot interleave with a lifecycle call in progress; the
        /// iterator itself is used after the lock is released.
        /// </summary>
        public override Intuit.Spc.Foundations.Portability.Collections.ISpcfIterator<ISpcfManagedListener> ManagedListeners
        {
            get
            {
                ISpcfIterator<ISpcfManagedListener> result;

                lock (SyncObject)
                {
                    result = base.ManagedListeners;
                }

                return result;
            }
        }

        public override int ManagedListenersCount
        {
            get
            {
                int result;

                lock (SyncObject)
                {
                    result = base.ManagedListenersCount;
                }

                return result;
            }
        }

        /// <summary>
        /// Because lifecycle calls hold SyncObject for their whole run, a reader on another thread
        /// waits and never sees the state partway through a Start or Stop.
        /// </summary>
        public override SpcfManagedState ManagedState
        {
            get
            {
                SpcfManagedState result;

                lock (SyncObject)
                {
                    result = base.ManagedState;
                }

                return result;
            }
        }

        /// <summary>
        /// Same locking as ManagedState.
        /// </summary>
        public override bool IsInState(SpcfManagedState state)
        {
            bool result;

            lock (SyncObject)
            {
                result = base.IsInState(state);
            }

            return result;
        }

        /// <summary>
        /// Listener changes are serialized with lifecycle calls through the same lock.
        /// </summary>
        public override void AddManagedListener(ISpcfManagedListener listener)
        {
            lock (SyncObject)
            {
                base.AddManagedListener(listener);
            }
        }

        public override void RemoveManagedListener(ISpcfManagedListener listener)
        {
            lock (SyncObject)
            {
                base.RemoveManagedListener(listener);
            }
        }

        public override void RemoveManagedListeners()
        {
            lock (SyncObject)
            {
                base.RemoveManagedListeners();
            }
        }

        #endregion Lifecycle Methods

        #region IoC Container Methods
        /// <summary>
        /// All container lookups go to SpcfComponentFactory.Instance, not to a factory built from
        /// the file passed to GetInstance.
        /// </summary>
        public virtual T GetComponent<T>(string name)
        {
            return SpcfComponentFactory.Instance.GetComponent<T>(name);
        }

        public virtual T GetComponent<T>(string name, Type requiredType)
        {
            return SpcfComponentFactory.Instance.GetComponent<T>(name, requiredType);
        }

        public virtual SpcfMap<string, T> GetComponentsOfType<T>(Type requiredType)
        {
            return SpcfComponentFactory.Instance.GetComponentsOfType<T>(requiredType);
        }

        public virtual T GetDefaultComponentOfType<T>(Type requiredType)
        {
            return SpcfComponentFactory.Instance.GetDefaultComponentOfType<T>(requiredType);
        }

        public virtual bool ContainsComponent(string name)
        {
            return SpcfComponentFactory.Instance.ContainsComponent(name);
        }

        public virtual Type GetComponentType(string name)
        {
            return SpcfComponentFactory.Instance.GetComponentType(name);
        }
        #endregion IoC Container Methods

        #region Event Handling Methods
        /// <summary>
        /// Event methods delegate to the shared event manager without taking SyncObject.
        /// Registrations live in that manager, so clearing the cache does not affect them.
        /// </summary>
        public virtual void AddListener(ISpcfAppEventListener listener, Type eventType)
        {
            SpcfAppEventManager.Instance.AddListener(listener, eventType);
        }

        public virtual void AddListener(ISpcfAppEventListener listener, Type[] eventTypes)
        {
            SpcfAppEventManager.Instance.AddListener(listener, eventTypes);
        }

        public virtual void RemoveListener(ISpcfAppEventListener listener)
        {
            SpcfAppEventManager.Instance.RemoveListener(listener);
        }

        public virtual void RemoveListener(ISpcfAppEventListener listener, Type eventType)
        {
            SpcfAppEventManager.Instance.RemoveListener(listener, eventType);
        }

        public virtual void RemoveListener(ISpcfAppEventListener listener, Type[] eventTypes)
        {
            SpcfAppEventManager.Instance.RemoveListener(listener, eventTypes);
        }

        public virtual void RemoveListeners(Type eventType)
        {
            SpcfAppEventManager.Instance.RemoveListeners(eventType);
        }

        public virtual void RemoveListeners(Type[] eventTypes)
        {
            SpcfAppEventManager.Instance.RemoveListeners(eventTypes);
        }

        public virtual void RemoveListeners()
        {
            SpcfAppEventManager.Instance.RemoveListeners();
        }

        public virtual SpcfArrayList<ISpcfAppEventListener> FindListeners(Type eventType)
        {
            return SpcfAppEventManager.Instance.FindListeners(eventType);
        }

        public virtual SpcfArrayList<ISpcfAppEventListener> FindListeners()
        {
            return SpcfAppEventManager.Instance.FindListeners();
        }

        public virtual SpcfArrayList<Type> FindSubscribedEvents(ISpcfAppEventListener listener)
        {
            return SpcfAppEventManager.Instance.FindSubscribedEvents(listener);
        }

        public virtual void PublishEvent(SpcfAppEvent e)
        {
            SpcfAppEventManager.Instance.PublishEvent(e);
        }
        #endregion Event Handling Methods

        #region DoXXXX Methods
        /// <summary>
        /// Cached components are started first, then factory components. A component present in
        /// both is started once: the second pass finds it already Started and skips it.
        /// </summary>
        protected override void DoStart()
        {
            PerformStart(ManagedCCL);
            // Runs only if the cache pass finished. A rethrown failure there means no factory
            // component is started.
            PerformStart(DoGetManagedComponentsFromComponentFactory().Iterator);
        }

        protected override void DoStop()
        {
            PerformStop(ManagedCCL);
            PerformStop(DoGetManagedComponentsFromComponentFactory().Iterator);
        }

        protected override void DoPause()
        {
            PerformPause(ManagedCCL);
            PerformPause(DoGetManagedComponentsFromComponentFactory().Iterator);
        }

        protected override void DoResume()
        {
            PerformResume(ManagedCCL);
            PerformResume(DoGetManagedComponentsFromComponentFactory().Iterator);
        }

        protected override void DoReset()
        {
            PerformReset(ManagedCCL);
            PerformReset(DoGetManagedComponentsFromComponentFactory().Iterator);
        }
        #endregion DoXXXX Methods

        #region Managed Run-to-Completion Methods
        /// <summary>
        /// Skips components already Started. A SpcfManagedException asks the feedback whether to
        /// continue; any other exception type propagates at once. For example, with three cached
        /// components where the second throws, the default feedback rethrows and the third is never
        /// started; a feedback returning true lets the loop go on to the third.
        /// </summary>
        void PerformStart(ISpcfIterator<ISpcfManaged> it)
        {
            while (it.HasNext())
            {
                ISpcfManaged o = it.Next();

                // Perform start only for components not already started.
                if (!o.IsInState(SpcfManagedState.Started))
                {
                    try
                    {
                        o.Start();
                    }
                    catch (SpcfManagedException e)
                    {
                        // A null feedback is treated like a refusal. Through the setters shown it
                        // is never null, because null is replaced by the default.
                        if ((mFeedback == null) || (!mFeedback.ContinueProcessing(o, e)))
                        {
                            throw;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors PerformStart, but skips components already Stopped.
        /// </summary>
        void PerformStop(ISpcfIterator<ISpcfManaged> it)
        {
            while (it.HasNext())
            {
                ISpcfManaged o = it.Next();

                // Perform stop only for components not already stopped.
                if (!o.IsInState(SpcfManagedState.Stopped))
                {
                    try
                    {
                        o.Stop();
                    }
                    catch (SpcfManagedException e)
                    {
                        if ((mFeedback == null) || (!mFeedback.ContinueProcessing(o, e)))
                        {
                            throw;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors PerformStart, but skips components already Paused.
        /// </summary>
        void PerformPause(ISpcfIterator<ISpcfManaged> it)
        {
            while (it.HasNext())
            {
                ISpcfManaged o = it.Next();

                // Perform pause only for components not already paused.
                if (!o.IsInState(SpcfManagedState.Paused))
                {
                    try
                    {
                        o.Pause();
                    }
                    catch (SpcfManagedException e)
                    {
                        {
                            if ((mFeedback == null) || (!mFeedback.ContinueProcessing(o, e)))
                            {
                                throw;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Skips only components already Started, so Resume is also called on components in any
        /// other state, such as Stopped or Uninitialized.
        /// </summary>
        void PerformResume(ISpcfIterator<ISpcfManaged> it)
        {
            while (it.HasNext())
            {
                ISpcfManaged o = it.Next();

                // Perform resume only for components not already started.
                if (!o.IsInState(SpcfManagedState.Started))
                {
                    try
                    {
                        o.Resume();
                    }
                    catch (SpcfManagedException e)
                    {
                        {
                            if ((mFeedback == null) || (!mFeedback.ContinueProcessing(o, e)))
                            {
                                throw;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Skips components already Uninitialized; every other state gets Reset.
        /// </summary>
        void PerformReset(ISpcfIterator<ISpcfManaged> it)
        {
            while (it.HasNext())
            {
                ISpcfManaged o = it.Next();

                // Perform reset only if component is not already reset.
                if (!o.IsInState(SpcfManagedState.Uninitialized))
                {
                    try
                    {
                        o.Reset();
                    }
                    catch (SpcfManagedException e)
                    {
                        {
                            if ((mFeedback == null) || (!mFeedback.ContinueProcessing(o, e)))
                            {
                                throw;
                            }
                        }
                    }
                }
            }
        }
        #endregion Managed Run-to-Completion Methods
        #region ResetXXXStuff Methods
        /// <summary>
        /// Clears the shared context without taking SingletonSyncObject and without stopping it;
        /// the next GetInstance or Instance call creates a new one.
        /// </summary>
        private static void ResetInstance()
        {
            SpcfAppContext.sInstance = null;
        }
        #endregion

        #region Helper Methods
        /// <summary>
        /// Builds a fresh list on each read, so a sweep works on a snapshot of the cache values.
        /// Null entries and values that are not ISpcfManaged are left out, since the is test is
        /// false for them. This property takes no lock itself.
        /// </summary>
        private ISpcfIterator<ISpcfManaged> ManagedCCL
        {
            get
            {
                SpcfArrayList<ISpcfManaged> list = SpcfArrayList<object>.CreateInstance<ISpcfManaged>();
                ISpcfIterator<object> it = mComponentCacheList.ValueList.Iterator;

                while (it.HasNext())
                {
                    object o = it.Next();

                    if (o is ISpcfManaged)
                        list.Add((ISpcfManaged)o);

                }

                return list.Iterator;
            }
        }
        #endregion Helper Methods
    }

    #region SpcfDefaultFeedback Class
    /// <summary>
    /// Default feedback shared by every context; it is used whenever a lifecycle call gets no
    /// feedback of its own.
    /// </summary>
    internal class SpcfDefaultFeedback : ISpcfFeedback
    {
        internal readonly static ISpcfFeedback sInstance = new SpcfDefaultFeedback();

        private SpcfDefaultFeedback()
        {
        }

        /// <summary>
        /// Always false, so under the default feedback any SpcfManagedException stops the sweep and
        /// is rethrown to the lifecycle caller.
        /// </summary>
        public virtual bool ContinueProcessing(object errComponent, object err)
        {
            return false;
        }
    }
    #endregion SpcfDefaultFeedback Class
}
