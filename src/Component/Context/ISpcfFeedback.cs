namespace Intuit.Spc.Foundations.Component.Context
{
    /// <summary>
    /// Asked whether a lifecycle pass goes on after a component fails.
    /// </summary>
    public interface ISpcfFeedback
    {
        /// <summary>
        /// Decides whether a lifecycle pass goes on after a component failed.
        /// </summary>
        /// <param name="errComponent">The component that failed.</param>
        /// <param name="err">Its error.</param>
        /// <returns>True to go on with the other components, false to stop the pass.</returns>
        bool ContinueProcessing(object errComponent, object err);
    }
}
