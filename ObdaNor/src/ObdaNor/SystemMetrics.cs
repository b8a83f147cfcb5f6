namespace ObdaNor
{
    /// <summary>
    /// Indexes for Win32Api.GetSystemMetrics.
    /// </summary>
    public static class SystemMetrics
    {
        public const int SM_DIGITIZER = 94;
    }
}
