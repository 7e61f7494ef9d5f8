using System;
using System.IO;
using Quabevel.USB;

namespace Tests
{
    /// <summary>
    /// The stand-in driver's cameras file and state between tests.
    /// </summary>
    public static class StandIn
    {
        public static readonly string CamerasFile = Environment.GetEnvironmentVariable("LUCAMAPI_CAMERAS");

        /// <summary>Closes every camera the stand-in lists and selects USB 2.0 with the shipped cameras</summary>
        public static void Reset()
        {
            Environment.SetEnvironmentVariable("LUCAMAPI_CAMERAS", CamerasFile);
            for (int h = 1; h <= File.ReadAllLines(CamerasFile).Length; h++)
                dll.LucamCameraClose(h);
            dll.LucamNumCameras();
            dll.LucamSelectExternInterface(dll.LucamExternalInterface.LUCAM_EXTERN_INTERFACE_USB_2);
        }
    }
}
