using System;

namespace ObdaNor
{
    /// <summary>
    /// Windows version and bitness read the legacy way, from Environment.OSVersion and the
    /// process environment (no WMI).
    /// </summary>
    public class GetOsInfo
    {
        /// <summary>
        /// "XP", "Vista", "7", "8" or "10" for Windows NT 5.1/5.2, 6.0, 6.1, 6.2/6.3 and 10;
        /// the platform name on other systems.
        /// </summary>
        public string getOSLegacy()
        {
            OperatingSystem os = Environment.OSVersion;
            if (os.Platform != PlatformID.Win32NT)
            {
                return os.Platform.ToString();
            }
            Version v = os.Version;
            if (v.Major == 5 && v.Minor >= 1)
            {
                return "XP";
            }
            if (v.Major == 6)
            {
                switch (v.Minor)
                {
                    case 0:
                        return "Vista";
                    case 1:
                        return "7";
                    default:
                        return "8";
                }
            }
            return v.Major.ToString();
        }

        /// <summary>
        /// 64 when the process or (for a 32-bit process under WOW64) the OS is 64-bit, else 32.
        /// </summary>
        public int getOSArchitectureLegacy()
        {
            if (IntPtr.Size == 8 || !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432")))
            {
                return 64;
            }
            return 32;
        }
    }
}
