namespace Alrinor.ObtaVia.Core.Light
{
    /// <summary>
    /// Handling types of stop command
    /// </summary>
    public enum ISysComponentStopType
    {
        /// <summary>
        /// Zero is the default of this enum, so an unset stop type means a system shutdown.
        /// </summary>
        stSysShutdown	= 0,
        stProjectStop	= 1
    };
    /// <summary>
    /// Stop may return before every interior task has ended. WaitForStop reports whether the whole
    /// stop is finished, so check it before Deinit. The stop type tells a full shutdown from a
    /// single project stop.
    /// </summary>
    public interface ISysComponent
    {
        /// <summary>
        /// Initializes the interface implementing object.
        /// </summary>
        void Init();
        /// <summary>
        /// Starts the interface implementing object.
        /// </summary>
        void Start();
        /// <summary>
        /// Stops the component and terminates all interior tasks safely. If it is necessary, 
        /// the method blocks until the object is stopped. This means that there will be also 
        /// a call-back of the method inside this method. This method is used to request the 
        /// notification object to stop all threads and actions, depends on the implementor 
        /// of this interface how this will be done. We refer to the WaitForStop() method in 
        /// this interface, to check whether the whole stop action was finished.
        /// </summary>
        void Stop(ISysComponentStopType eStopType);
        /// <summary>
        ///  Method to check if the component is stopped. Read the status of each component,
        ///  wait until the processing is stopped
        /// </summary>
        bool WaitForStop();
        /// <summary>
        ///   Kill any thread
        /// </summary>
        void Kill();
        /// <summary>
        /// Deinitializes the interface implementing object.
        /// </summary>
        void Deinit();
    }
}
