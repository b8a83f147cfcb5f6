using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using FENTANEX;

namespace ObdaNor
{
    /// <summary>
    /// Lists the HID interfaces present, with their path, ids and USB strings.
    /// </summary>
    public static class HIDBrowse
    {
        public static List<HIDInfo> Browse()
        {
            List<HIDInfo> devices = new List<HIDInfo>();
            Guid hidGuid = new Guid("4D1E55B2-F16F-11CF-88CB-001111000030");
            IntPtr deviceInfoSet = Win32Api.SetupDiGetClassDevs(ref hidGuid, null, IntPtr.Zero, Win32Api.DIGCF_PRESENT | Win32Api.DIGCF_DEVICEINTERFACE);
            Win32Api.SP_DEVICE_INTERFACE_DATA interfaceData = new Win32Api.SP_DEVICE_INTERFACE_DATA();
            interfaceData.cbSize = Marshal.SizeOf(interfaceData);
            for (int index = 0; Win32Api.SetupDiEnumDeviceInterfaces(deviceInfoSet, IntPtr.Zero, ref hidGuid, index, ref interfaceData); index++)
            {
                int requiredSize = 0;
                Win32Api.SetupDiGetDeviceInterfaceDetail(deviceInfoSet, ref interfaceData, IntPtr.Zero, 0, ref requiredSize, IntPtr.Zero);
                Win32Api.DeviceInterfaceDetailData detailData = new Win32Api.DeviceInterfaceDetailData();
                detailData.Size = IntPtr.Size == 8 ? 8 : 5;
                if (!Win32Api.SetupDiGetDeviceInterfaceDetail(deviceInfoSet, ref interfaceData, ref detailData, requiredSize, ref requiredSize, IntPtr.Zero))
                {
                    continue;
                }
                IntPtr handle = Win32Api.CreateFile(detailData.DevicePath, 0, Win32Api.FILE_SHARE_READ | Win32Api.FILE_SHARE_WRITE, IntPtr.Zero, Win32Api.OPEN_EXISTING, 0, IntPtr.Zero);
                if (handle == Win32Api.INVALID_HANDLE_VALUE)
                {
                    continue;
                }
                Win32Api.HIDD_ATTRIBUTES attributes = new Win32Api.HIDD_ATTRIBUTES();
                attributes.Size = Marshal.SizeOf(attributes);
                if (Win32Api.HidD_GetAttributes(handle, out attributes))
                {
                    StringBuilder product = new StringBuilder(126);
                    StringBuilder serial = new StringBuilder(126);
                    StringBuilder manufacturer = new StringBuilder(126);
                    Win32Api.HidD_GetProductString(handle, product, product.Capacity * 2);
                    Win32Api.HidD_GetSerialNumberString(handle, serial, serial.Capacity * 2);
                    Win32Api.HidD_GetManufacturerString(handle, manufacturer, manufacturer.Capacity * 2);
                    devices.Add(new HIDInfo(product.ToString(), serial.ToString(), manufacturer.ToString(), detailData.DevicePath, (short)attributes.VendorID, (short)attributes.ProductID));
                }
                Win32Api.CloseHandle(handle);
            }
            Win32Api.SetupDiDestroyDeviceInfoList(deviceInfoSet);
            return devices;
        }
    }
}
