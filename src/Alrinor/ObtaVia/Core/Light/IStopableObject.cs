namespace Alrinor.ObtaVia.Core.Light
{
    /// <summary>
    /// Common Interface for stoppable components
    /// </summary>
    public interface IStopableObject
    {
        bool IsStopped
        {
            get;
        }
    }
    /// <summary>
    /// The delegate gets the stoppable object so that long work can check IsStopped and return
    /// early.
    /// </summary>
    public delegate void ExecutorDelegate(object obj, IStopableObject stopableObject);
}
