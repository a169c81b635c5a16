namespace Intuit.Spc.Foundations.Component.Context
{
    /// <summary>
    /// Asked whether a lifecycle pass goes on after a component fails.
    /// </summary>
    public interface ISpcfFeedback
    {
        /// <summary>
        /// True to go on with the other components, false to stop the pass.
        /// </summary>
        bool ContinueProcessing(object errComponent, object err);
    }
}
