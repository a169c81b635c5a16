namespace Intuit.Spc.Foundations.Component.Event
{
	/// <summary>
	/// SpcfAppEvent provides a base class which can be subclassed by
	/// applications to support an event notification mechanism. This class will allow 
	/// users to simply pass the event type along with the event object to notify
	/// and that's it.
	/// </summary>
	public class SpcfAppEvent
    {
        #region Data Members
        /// <summary>
        /// The source object passed to the constructor, held unchanged; it is exposed only to
        /// subclasses through Source.
        /// </summary>
        private object mSource;

        #endregion Data Members

        #region Constructors

        /// <summary>
		/// Constructor
		/// </summary>
		/// <param name="source">The event source</param>
		public SpcfAppEvent(object source) 
		{
			mSource = source;;
		}

		#endregion

        #region Properties
        /// <summary>
		/// Gets the event source
		/// </summary>
		protected virtual object Source 
		{
			get { return mSource; }
		}

		#endregion
		
	}
}
