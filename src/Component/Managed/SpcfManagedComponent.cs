using System;
using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Portability.Collections;

namespace Intuit.Spc.Foundations.Component.Managed
{
	/// <summary>
	/// The base class for a managed component. The interface for 
	/// this class extends this functionality with additional methods
	/// for administering the subclass. 
	/// 
	/// <p/>As its name suggests, it is a base class (abstract). By lifecycle 
	/// we mean events that the subclass components can respond to. 
	/// They are the methods defined in this class. Component writers 
	/// should consult the definition of these methods implementation, just to get a 
	/// better understanding of them. For example, the definition for the <see cref="Start"/> method explains 
	/// that the component will be in "Uninitialized" state after instantiating, and that the start method will 
	/// set it to "Started" state.
	/// </summary>
	public abstract class SpcfManagedComponent : ISpcfManaged
	{
		/// <summary>
		/// Duplicates are prevented by AddManagedListener. The list order is the notification
		/// order.
		/// </summary>
		private SpcfArrayList<ISpcfManagedListener> mManagedListeners; 

		// This is initialized to "Uninitialized".
		private SpcfManagedState mManagedState = SpcfManagedState.Uninitialized;

		/// <summary>
		/// Constructs a <see cref="SpcfManagedComponent"/>.
		/// </summary>
		public SpcfManagedComponent()
		{
			mManagedListeners = SpcfArrayList<object>.CreateInstance<ISpcfManagedListener>();
		}

		/// <summary>
		/// Adds a managed event listener to this component.
		/// </summary>	    
		/// <param name="listener">
		/// A <see cref="ISpcfManagedListener"/>.
		/// </param>
		public virtual void AddManagedListener(ISpcfManagedListener listener)
		{
			SpcfParamValidator.CheckIsNotNull(listener, "listener");

			// Adding the same listener twice is a no-op, so it is notified once per event.
			if (!mManagedListeners.Contains(listener))
		    {
		        mManagedListeners.Add(listener);
		    }
		}

		/// <summary>
		/// Removes a managed event listener from this component.
		/// </summary>	    
		/// <param name="listener">
		/// A <see cref="ISpcfManagedListener"/>.
		/// </param>
		public virtual void RemoveManagedListener(ISpcfManagedListener listener)
		{
			SpcfParamValidator.CheckIsNotNull(listener, "listener");

			// Removing a listener that is not registered is assumed to be ignored by the list.
			mManagedListeners.Remove(listener);
		}

		/// <summary>
		/// Removes all managed event listeners from this component.
		/// </summary>	    
		public virtual void RemoveManagedListeners()
		{
			mManagedListeners.Clear();
		}
	    
		/// <summary>
		/// Returns true if component contains the specified listener; false, otherwise.
		/// </summary>
		/// <param name="listener">
		/// A <see cref="ISpcfManagedListener"/>.
		/// </param>
		/// <returns>
		/// True if component contains the specified listener; false, otherwise.
		/// </returns>
		public virtual bool ContainsManagedListener(ISpcfManagedListener listener)
		{
			SpcfParamValidator.CheckIsNotNull(listener, "listener");
			return mManagedListeners.Contains(listener);
		}

	    /// <summary>
	    /// Starts this component. The component should be in 
	    /// "Uninitialized" state before this method is invoked.
	    /// 
	    /// <p/> <em>Note: It is important that the component should 
	    /// not be thread-safe at this point.</em>
	    /// </summary>
	    /// 
	    /// <exception cref="SpcfManagedException">
	    /// If this component is not in "Uninitialized" state.
	    /// </exception>
	    /// <exception cref="SpcfManagedException">
	    /// If this component failed to start.
	    /// </exception>
		public virtual void Start()
		{
			// This state check throws SpcfIllegalStateException directly, outside the try, so it
			// is not wrapped in SpcfManagedException.
			if (!IsUninitialized())
			{
				throw new SpcfIllegalStateException("The component is in '" + mManagedState
										 + "' state and can not be started.");
			}

            try
            {
			    // Order is: before-event, the work, after-event, then the state change. Listeners
			    // see the old state in both events.
			    PublishEvent(new SpcfManagedEvent(this, SpcfManagedEventType.BeforeStartEvent));
                DoStart();
                PublishEvent(new SpcfManagedEvent(this, SpcfManagedEventType.AfterStartEvent));

                // The state changes only when DoStart and every listener succeed. Any failure
                // leaves the component Uninitialized, and Start may be retried.
                mManagedState = SpcfManagedState.Started;
            }
            catch (Exception e)
            {
                // Exceptions from listeners or DoStart are wrapped. The cause is kept as the inner
                // exception.
                throw new SpcfManagedException(e);
            }
		}

		/// <summary>
		/// Does the actual start work, subclasses must override this method.
		/// </summary>
		protected abstract void DoStart();
        
		/// <summary>
		/// Stops this component. The component can be in either 
		/// "Started" or "Paused" state before this method is invoked.
		/// </summary>
	    /// <exception cref="SpcfManagedException">
		/// If this component is not in "Started" or "Paused" state.
		/// </exception>
		/// <exception cref="SpcfManagedException">
		/// If this component failed to stop.
		/// </exception>    
		public virtual void Stop()
		{
			// Stop is allowed from both Started and Paused, so a paused component can be stopped
			// without resuming.
			if (!IsStarted() && !IsPaused())
			{
				throw new SpcfIllegalStateException("The component is in '" + mManagedState
										+ "' state and can not be stopped.");
			}

            try
            {
			    PublishEvent(new SpcfManagedEvent(this, SpcfManagedEventType.BeforeStopEvent));
                DoStop();
                PublishEvent(new SpcfManagedEvent(this, SpcfManagedEventType.AfterStopEvent));

                // On failure the state stays Started or Paused, so Stop can be called again.
                mManagedState = SpcfManagedState.Stopped;
            }
            catch (Exception e)
            {
                throw new SpcfManagedException(e);
            }
		}

		/// <summary>
		/// Does the actual stop work, subclasses must override this method.
		/// </summary>
		protected abstract void DoStop();

		/// <summary>
		/// Pauses this component. The component should be in 
		/// "Started" state before this method is invoked.
		/// </summary>

	    /// <exception cref="SpcfManagedException">
		/// If this component is not in "Started" state.
	    /// </exception>
		/// <exception cref="SpcfManagedException">
		/// If this component failed to pause.
		/// </exception>    
		public virtual void Pause()
		{
			// Only Started may pause. Pausing again while Paused is rejected.
			if (!IsStarted())
			{
				throw new SpcfIllegalStateException("The component is in '" + mManagedState
										+ "' state and can not be paused.");
			}

            try
            {
			    PublishEvent(new SpcfManagedEvent(this, SpcfManagedEventType.BeforePauseEvent));
                DoPause();
                PublishEvent(new SpcfManagedEvent(this, SpcfManagedEventType.AfterPauseEvent));

                // Stays Started if DoPause or a listener throws.
                mManagedState = SpcfManagedState.Paused;
            }
            catch (Exception e)
            {
                throw new SpcfManagedException(e);
            }
		}

		/// <summary>
		/// Does the actual pause work, subclasses must override this method.
		/// </summary>
		protected abstract void DoPause();

	    /// <summary>
		/// Resumes this component. The component should be in 
		/// "Paused" state before this method is invoked.
		/// </summary>

	    /// <exception cref="SpcfManagedException">
		/// If this component is not in "Paused" state.
		/// </exception>
		/// <exception cref="SpcfManagedException">
		/// If this component failed to resume.
		/// </exception>
		public virtual void Resume()
		{
			// Only Paused may resume. Resuming a running component is rejected.
			if (!IsPaused())
			{
				throw new SpcfIllegalStateException("The component is in '" + mManagedState
										+ "' state and can not be resumed.");
			}

            try
            {
			    PublishEvent(new SpcfManagedEvent(this, SpcfManagedEventType.BeforeResumeEvent));
                DoResume();
                PublishEvent(new SpcfManagedEvent(this, SpcfManagedEventType.AfterResumeEvent));

                // Resume returns to Started, the same state Start sets, so Pause and Stop apply
                // again.
                mManagedState = SpcfManagedState.Started;
            }
            catch (Exception e)
            {
                throw new SpcfManagedException(e);
            }
		}

		/// <summary>
		/// Does the actual resume work, subclasses must override this method.
		/// </summary>
		protected abstract void DoResume();

	    /// <summary>
		/// Resets this component. The component should be in 
		/// "Stopped" state before this method is invoked.
		/// </summary>

	    /// <exception cref="SpcfManagedException">
		/// This component is not in "Stopped" state.
		/// </exception>
		/// <exception cref="SpcfManagedException">
		/// If this component failed to reset.
		/// </exception>
		public virtual void Reset()
		{
			// Reset is the only way back to Uninitialized, and only from Stopped. A stopped
			// component cannot be restarted without it.
			if (!IsStopped())
			{
				throw new SpcfIllegalStateException("The component is in '" + mManagedState
										+ "' state and can not be reset.");
			}

            try
            {
			    PublishEvent(new SpcfManagedEvent(this, SpcfManagedEventType.BeforeResetEvent));
                DoReset();
                PublishEvent(new SpcfManagedEvent(this, SpcfManagedEventType.AfterResetEvent));

                // Back to Uninitialized, so Start is allowed again. This completes the cycle
                // Uninitialized, Started, Stopped, Uninitialized.
                mManagedState = SpcfManagedState.Uninitialized;
            }
            catch (Exception e)
            {
                throw new SpcfManagedException(e);
            }
		}

		/// <summary>
		/// Does the actual reset work, subclasses must override this method.
		/// </summary>
		protected abstract void DoReset();

	    /// <summary>
		/// Returns true if the managed state of this component is the specified one; false,
		/// otherwise.
		/// </summary>
		/// <param name="state">
		/// A <see cref="SpcfManagedState"/>.
		/// </param>
		/// <returns>
		/// True if the managed state of this component is the specified one; false,
		/// otherwise.
		/// </returns>
		public virtual bool IsInState(SpcfManagedState state)
		{
			return mManagedState == state;
		}

	    private bool IsUninitialized()
		{
			return mManagedState == SpcfManagedState.Uninitialized;
		}

		private bool IsStarted()
		{
			return mManagedState == SpcfManagedState.Started;
		}

		private bool IsPaused()
		{
			return mManagedState == SpcfManagedState.Paused;
		}

		private bool IsStopped()
		{
			return mManagedState == SpcfManagedState.Stopped;
		}

		/// <summary>
		/// Publishes the spcf management event to the managed listeners.
		/// </summary>
		private void PublishEvent(SpcfManagedEvent e)
		{
			// Listeners are called in order on the calling thread. The first one that throws stops
			// the rest from being notified, and the transition is aborted.
			for (int i = 0; i < mManagedListeners.Size; i++)
			{
				mManagedListeners.GetItem(i).HandleManagedEvent(e);
			}
		}

		/// <summary>
		/// Gets an iteration over all managed event listeners.
		/// </summary>
		/// <returns>
		/// An iteration over all managed event listeners.
		/// </returns>
		public virtual ISpcfIterator<ISpcfManagedListener> ManagedListeners
		{
			// This returns an iterator over the live list, not a copy.
			get { return mManagedListeners.Iterator; }
		}

		/// <summary>
		/// Gets the number of managed event listeners.
		/// </summary>
		/// <returns>
		/// The number of managed event listeners.
		/// </returns>
		public virtual int ManagedListenersCount
		{
			get { return mManagedListeners.Size; } 
		}

		/// <summary>
		/// Gets the current <see cref="SpcfManagedState"/> of this component.
		/// </summary>
		/// <returns>
		/// The current managed state of this component.
		/// </returns>
		public virtual SpcfManagedState ManagedState
		{
			get { return mManagedState; } 
		}
	}
}
