// Stands in for AForge.NET's DirectShow device list: one video input, the device's camera (vid_1c4d&pid_0403&mi_03).
using System;
using System.Collections.ObjectModel;

namespace AForge.Video.DirectShow
{
    public static class FilterCategory
    {
        public static readonly Guid VideoInputDevice = new Guid("860BB310-5D01-11D0-BD3B-00A0C911CE86");
    }

    public class FilterInfo
    {
        internal FilterInfo(string name, string monikerString)
        {
            Name = name;
            MonikerString = monikerString;
        }

        public string Name { get; private set; }

        public string MonikerString { get; private set; }
    }

    public class FilterInfoCollection : ReadOnlyCollection<FilterInfo>
    {
        /// <summary>
        /// One fixed device for video input, none otherwise; AForge enumerates the system's
        /// DirectShow devices.
        /// </summary>
        public FilterInfoCollection(Guid category)
            : base(category == FilterCategory.VideoInputDevice
                ? new[] { new FilterInfo("USB Video Device", @"@device:pnp:\\?\usb#vid_1c4d&pid_0403&mi_03#6&0&0&0003#{65e8773d-8f56-11d0-a3b9-00a0c9223196}\global") }
                : new FilterInfo[0])
        {
        }
    }
}
