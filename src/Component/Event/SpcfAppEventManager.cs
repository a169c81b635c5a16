/*
 * Keeps a registry of application-event listeners keyed by event type and delivers each published
 * event to the listeners stored under its runtime type. Registration and removal go through
 * validators that check every argument before the shared lock is taken, and then through the
 * private Perform helpers that edit the map. One static lock guards the map, the singleton
 * accessor, lookups and publishing, so a publish blocks other threads' registrations until every
 * handler returns. A type stays in the map only while its list is non-empty, because both removal
 * helpers drop a type whose last listener leaves.
 */
using System;
using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Portability.Collections;

namespace Intuit.Spc.Foundations.Component.Event
{
	public class SpcfAppEventManager : ISpcfAppEventManager, ISpcfAppEventPublisher
	{
		/// <summary>
		/// The getter uses double-checked locking on the volatile field, so the common path takes
		/// no lock. The setter throws once any instance exists, including one the getter created,
		/// so a custom manager must be set before the first read.
		/// </summary>
		public static ISpcfAppEventManager Instance
		{
			get
			{
				if (sInstance == null)
				{
					lock (SyncObject)
					{
						if (sInstance == null)
						{
							sInstance = new SpcfAppEventManager();
						}
					}
				}
				return sInstance;
			}
			
			set
			{
				SpcfParamValidator.CheckIsNotNull(value, "instance");
				lock (SyncObject)
				{
					if (sInstance != null)
						throw new SpcfAppEventManagerException("An instance is already set.");
					sInstance = value;
				}
			}
		}
		
		
		/// <summary>
		/// Protected so subclasses can be installed through the Instance setter; the map comes from
		/// SpcfFactory.
		/// </summary>
		protected SpcfAppEventManager()
		{
			mEventTypesVsEventListeners = SpcfFactory.Instance.CreateHashMap<Type, SpcfArrayList<ISpcfAppEventListener>>();
		}
		
		
		public virtual void  AddListener(ISpcfAppEventListener listener, Type eventType)
		{
			SpcfParamValidator.CheckIsNotNull(listener, "listener");
			AssertAppEventAssignableType(eventType);
			
			lock (SyncObject)
			{
				PerformAddListener(listener, eventType);
			}
		}
		
		
		/// <summary>
		/// The whole array is validated before the lock is taken. A single null or non-event
		/// element therefore throws before any type gets the listener.
		/// </summary>
		public virtual void  AddListener(ISpcfAppEventListener listener, Type[] eventTypes)
		{
			SpcfParamValidator.CheckIsNotNull(listener, "listener");
			AssertAppEventAssignableTypes(eventTypes);
			
			lock (SyncObject)
			{
				for (int i = 0; i < eventTypes.Length; i++)
				{
					PerformAddListener(listener, eventTypes[i]);
				}
			}
		}
		
		
		/// <summary>
		/// Removes the listener from every event type it is registered under, not just one.
		/// </summary>
		public virtual void  RemoveListener(ISpcfAppEventListener listener)
		{
			SpcfParamValidator.CheckIsNotNull(listener, "listener");
			
			lock (SyncObject)
			{
				PerformRemoveListener(listener);
			}
		}
		
		
		public virtual void  RemoveListener(ISpcfAppEventListener listener, Type eventType)
		{
			SpcfParamValidator.CheckIsNotNull(listener, "listener");
			AssertAppEventAssignableType(eventType);
			
			lock (SyncObject)
			{
				PerformRemoveListener(listener, eventType);
			}
		}
		
		
		public virtual void  RemoveListener(ISpcfAppEventListener listener, Type[] eventTypes)
		{
			SpcfParamValidator.CheckIsNotNull(listener, "listener");
			AssertAppEventAssignableTypes(eventTypes);
			
			lock (SyncObject)
			{
				for (int i = 0; i < eventTypes.Length; i++)
				{
					PerformRemoveListener(listener, eventTypes[i]);
				}
			}
		}
		
		
		/// <summary>
		/// Drops the whole list for the type; a type that is not registered is ignored.
		/// </summary>
		public virtual void  RemoveListeners(System.Type eventType)
		{
			SpcfParamValidator.CheckIsNotNull(eventType, "eventType");
			AssertAppEventAssignableType(eventType);
			
			lock (SyncObject)
			{
				if (mEventTypesVsEventListeners.ContainsKey(eventType))
				{
					mEventTypesVsEventListeners.Remove(eventType);
				}
			}
		}
		
		
		public virtual void  RemoveListeners(Type[] eventTypes)
		{
			SpcfParamValidator.CheckIsNotNull(eventTypes, "eventTypes");
			AssertAppEventAssignableTypes(eventTypes);
			
			lock (SyncObject)
			{
				for (int i = 0; i < eventTypes.Length; i++)
				{
					System.Type classObject = eventTypes[i];
					if (mEventTypesVsEventListeners.ContainsKey(classObject))
					{
						mEventTypesVsEventListeners.Remove(classObject);
					}
				}
			}
		}
		
		public virtual void  RemoveListeners()
		{
			lock (SyncObject)
			{
				mEventTypesVsEventListeners.Clear();
			}
		}
		
		/// <summary>
		/// Returns a clone, so the caller can change the result without touching the registry. When
		/// nothing is registered it returns the shared static EmptyListenersList rather than a new
		/// list.
		/// </summary>
		public virtual SpcfArrayList<ISpcfAppEventListener> FindListeners(Type eventType)
		{
			SpcfParamValidator.CheckIsNotNull(eventType, "eventType");
			AssertAppEventAssignableType(eventType);
			
			SpcfArrayList<ISpcfAppEventListener> listenersList = EmptyListenersList;
			
			lock (SyncObject)
			{
				if (mEventTypesVsEventListeners.ContainsKey(eventType))
				{
					listenersList = mEventTypesVsEventListeners.GetItem(eventType).Clone();
				}
			}
			
			return listenersList;
		}
		
		
		/// <summary>
		/// Builds the union of listeners across all types, in key-iteration order, skipping
		/// repeats. For example, L1 on A and B plus L2 on B gives [L1, L2].
		/// </summary>
		public virtual SpcfArrayList<ISpcfAppEventListener> FindListeners()
		{
			SpcfArrayList<ISpcfAppEventListener> listenersList = null;
			
			lock (SyncObject)
			{
				SpcfCollection<Type> eventTypeCol = mEventTypesVsEventListeners.KeyList;
				if (eventTypeCol.Size == 0)
				{
					listenersList = EmptyListenersList;
				}
				else
				{
					listenersList = SpcfFactory.Instance.CreateArrayList<ISpcfAppEventListener>();
					Intuit.Spc.Foundations.Portability.Collections.ISpcfIterator<Type> iter = eventTypeCol.Iterator;
					while (iter.HasNext())
					{
						SpcfArrayList<ISpcfAppEventListener> innerListenersList = mEventTypesVsEventListeners.GetItem(iter.Next());
						for (int i = 0; i < innerListenersList.Size; i++)
						{
							ISpcfAppEventListener listener = innerListenersList.GetItem(i);
							if (!listenersList.Contains(listener))
							{
								listenersList.Add(listener);
							}
						}
					}
				}
			}
			
			return listenersList;
		}
		
		
		/// <summary>
		/// Always returns a new list; it is empty when the listener is registered nowhere.
		/// </summary>
		public virtual SpcfArrayList<Type> FindSubscribedEvents(ISpcfAppEventListener listener)
		{
			SpcfArrayList<Type> eventTypesCol = SpcfFactory.Instance.CreateArrayList<Type>();
			
			lock (SyncObject)
			{
				Intuit.Spc.Foundations.Portability.Collections.ISpcfIterator<Type> iter = mEventTypesVsEventListeners.KeyList.Iterator;
				while (iter.HasNext())
				{
					Type classObject = iter.Next();
					SpcfArrayList<ISpcfAppEventListener> listenersCol = mEventTypesVsEventListeners.GetItem(classObject);
					if (listenersCol.Contains(listener))
					{
						eventTypesCol.Add(classObject);
					}
				}
			}
			
			return eventTypesCol;
		}
		
		/// <summary>
		/// Dispatch uses only the list stored under e.GetType(), so a listener registered for a
		/// base type is not reached by this lookup. The lock is held while handlers run, and C#
		/// locks are re-entrant, so a handler on the same thread can still add or remove listeners.
		/// </summary>
		public virtual void  PublishEvent(SpcfAppEvent e)
		{
			SpcfParamValidator.CheckIsNotNull(e, "e");
			
			lock (SyncObject)
			{
				SpcfArrayList<ISpcfAppEventListener> listenersCol = mEventTypesVsEventListeners.GetItem(e.GetType());
				if (listenersCol != null)
				{
					// A copy is walked, so a handler may add or remove listeners without the walk
					// skipping or repeating any of those registered when the event was published.
					Intuit.Spc.Foundations.Portability.Collections.ISpcfIterator<ISpcfAppEventListener> iter = listenersCol.Clone().Iterator;
					while (iter.HasNext())
					{
						ISpcfAppEventListener listener = iter.Next();
						try
						{
							listener.HandleEvent(e);
						}
						catch (System.Exception ex)
						{
							// The first failing handler stops delivery; listeners after it in the
							// list do not receive this event.
							throw new SpcfAppEventManagerException(ex);
						}
					}
				}
			}
		}
		
		
		/// <summary>
		/// Creates the list on the first registration for a type. Later adds skip a listener
		/// already present, so each listener is called at most once per event.
		/// </summary>
		private void  PerformAddListener(ISpcfAppEventListener listener, System.Type eventType)
		{
			SpcfArrayList<ISpcfAppEventListener> listenersCol = mEventTypesVsEventListeners.GetItem(eventType);
			if (listenersCol == null)
			{
				listenersCol = SpcfFactory.Instance.CreateArrayList<ISpcfAppEventListener>();
				listenersCol.Add(listener);
				mEventTypesVsEventListeners.Add(eventType, listenersCol);
			}
			else if (!listenersCol.Contains(listener))
			{
				listenersCol.Add(listener);
			}
		}
		
		
		/// <summary>
		/// Empty types are collected during the walk and removed afterwards, so the map is not
		/// changed while its key list is being iterated.
		/// </summary>
		private void  PerformRemoveListener(ISpcfAppEventListener listener)
		{
			SpcfArrayList<Type> removableEventTypes = null;
			Intuit.Spc.Foundations.Portability.Collections.ISpcfIterator<Type> iter = mEventTypesVsEventListeners.KeyList.Iterator;
			while (iter.HasNext())
			{
				Type eventClass = iter.Next();
				SpcfArrayList<ISpcfAppEventListener> listenersCol = mEventTypesVsEventListeners.GetItem(eventClass);
				if (listenersCol != null && listenersCol.Contains(listener))
				{
					listenersCol.Remove(listener);
					if (listenersCol.Size == 0)
					{
						if (removableEventTypes == null)
						{
							removableEventTypes = SpcfFactory.Instance.CreateArrayList<Type>();
						}
						removableEventTypes.Add(eventClass);
					}
				}
			}
			
			if (removableEventTypes != null && removableEventTypes.Size > 0)
			{
				for (int i = 0; i < removableEventTypes.Size; i++)
				{
					mEventTypesVsEventListeners.Remove(removableEventTypes.GetItem(i));
				}
			}
		}
		
		
		/// <summary>
		/// Removing the last listener also removes the type, which keeps every stored list
		/// non-empty.
		/// </summary>
		private void  PerformRemoveListener(ISpcfAppEventListener listener, Type eventType)
		{
			SpcfArrayList<ISpcfAppEventListener> listenersCol = mEventTypesVsEventListeners.GetItem(eventType);
			if (listenersCol != null && listenersCol.Contains(listener))
			{
				listenersCol.Remove(listener);
				if (listenersCol.Size == 0)
				{
					mEventTypesVsEventListeners.Remove(eventType);
				}
			}
		}
		
		/// <summary>
		/// The check behind every method that takes a single type. It throws unless
		/// SpcfClass.AreAssignable accepts eventType against SpcfAppEvent.
		/// </summary>
		private void  AssertAppEventAssignableType(System.Type eventType)
		{
			SpcfParamValidator.CheckIsNotNull(eventType, "eventType");
			if (!Intuit.Spc.Foundations.Portability.Reflect.SpcfClass.AreAssignable(AppEventType, eventType))
				throw new SpcfIllegalArgumentException("eventType is not SpcfAppEvent type.");
		}
		
		/// <summary>
		/// A null or empty array is rejected, and the message names the first bad index. For
		/// example, {typeof(MyEvent), null} fails at index 1.
		/// </summary>
		private void  AssertAppEventAssignableTypes(System.Type[] eventTypes)
		{
			SpcfParamValidator.CheckIsNotNullOrEmptyArray(eventTypes, "eventTypes");
			for (int i = 0; i < eventTypes.Length; i++)
			{
				if (eventTypes[i] == null)
					throw new SpcfIllegalArgumentException("eventTypes array element at index " + i + " is null.");
				if (!Intuit.Spc.Foundations.Portability.Reflect.SpcfClass.AreAssignable(AppEventType, eventTypes[i]))
					throw new SpcfIllegalArgumentException("eventTypes array element at index " + i + " is not SpcfAppEvent type or its subtype.");
			}
		}
		/// <summary>
		/// Volatile so the unlocked first check in the getter sees a fully published instance.
		/// </summary>
		private static volatile ISpcfAppEventManager sInstance;
		
		/// <summary>
		/// Maps each event type to its listeners in registration order.
		/// </summary>
		private SpcfHashMap<Type, SpcfArrayList<ISpcfAppEventListener>> mEventTypesVsEventListeners;
		
		private static readonly Type AppEventType = typeof(SpcfAppEvent);
		/// <summary>
		/// Static, so one lock is shared by the singleton accessor and by every manager instance.
		/// </summary>
		private static readonly System.Object SyncObject = new System.Object();
		private static readonly SpcfArrayList<ISpcfAppEventListener> EmptyListenersList = SpcfFactory.Instance.CreateArrayList<ISpcfAppEventListener>();
	}
}
