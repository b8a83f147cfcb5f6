/*
 * Returns "Windows Vista+" for an NT-family platform with major version 6 or higher, and "Windows
 * XP-" for every other platform or version.
 */
using System;

namespace twoCanvas
{
    /// <summary>
    /// 作業系統版本：Windows XP（含）以前傳回 "Windows XP-"，其後傳回 "Windows Vista+"。
    /// </summary>
    public class GetOs
    {
        public string getOs()
        {
            OperatingSystem os = Environment.OSVersion;
            if (os.Platform == PlatformID.Win32NT && os.Version.Major >= 6)
            {
                return "Windows Vista+";
            }
            return "Windows XP-";
        }
    }
}
