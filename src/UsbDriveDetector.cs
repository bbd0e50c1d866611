using System.Runtime.InteropServices;

namespace WinSeediForms
{
    public class UsbDriveDetector
    {
        /// <summary>
        /// DEV_BROADCAST_VOLUME, as WM_DEVICECHANGE hands it over for a volume.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct DevBroadcastVolume
        {
            public int Size;
            public int DeviceType;
            public int Reserved;
            public int Mask;
            public short Flags;
        }
    }
}
