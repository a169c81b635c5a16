/*
 * Pairs a managed source with the kind of event it raised; both values are fixed at construction
 * and exposed read-only.
 */
namespace Intuit.Spc.Foundations.Component.Managed
{
	public class SpcfManagedEvent
	{
		public SpcfManagedEvent(ISpcfManaged source, SpcfManagedEventType eventType)
		{
			mSource = source;
			mEventType = eventType;
		}
		
		public virtual ISpcfManaged Source
		{
			get
			{
				return mSource;
			}
			
		}
		public virtual SpcfManagedEventType EventType
		{
			get
			{
				return mEventType;
			}
			
		}
		private ISpcfManaged mSource;
		private SpcfManagedEventType mEventType;
	}
}
