namespace dorlavex_cleanup
{
    /// <summary>
    /// Handle to call back functions
    /// </summary>
    public interface IUpdateStatus
    {
        /// <summary>
        /// Provide an 'UpdateStatus' call back
        /// </summary>
        void UpdateStatus(string status);
    }
}
