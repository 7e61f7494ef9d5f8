/*
 * Declares the managed side of the native camera driver: enumerations for property codes, flags,
 * errors, interfaces, pixel formats and stream modes, sequential structures the driver reads or
 * fills, and static extern functions in one library. A caller selects an interface, enumerates
 * cameras, opens one by index to get an int handle, reads and writes properties, formats and frame
 * rates through that handle, then closes it. Most functions return a bool, and the reason for a
 * failure is read afterwards through the two last-error calls. Enum values and field order form
 * the binary contract, so none may be renumbered or reordered.
 */
#region Using directives
using System;
using System.Drawing;
using System.Runtime.InteropServices;
#endregion

namespace Quabevel.USB
{
    /// <summary>
    /// Binding to the Quabevel LUIX camera driver (lucamapi.dll)
    /// </summary>
    public class dll
    {
        /// <summary>
        /// Camera property codes
        /// </summary>
        public enum LucamProperty
        {
            /// <summary>
            /// Codes start at 1 and each later member is one more, so exposure is 1, brightness 2
            /// and contrast 3. Inserting or moving a member shifts every code after it, and the
            /// driver would then receive a different property.
            /// </summary>
            LUCAM_PROP_EXPOSURE = 1,
            LUCAM_PROP_BRIGHTNESS,
            LUCAM_PROP_CONTRAST,
            LUCAM_PROP_GAMMA,
            LUCAM_PROP_HUE,
            LUCAM_PROP_SATURATION,
            LUCAM_PROP_DIGITAL_GAIN,
            LUCAM_PROP_DIGITAL_RED_GAIN,
            LUCAM_PROP_DIGITAL_GREEN_GAIN,
            LUCAM_PROP_DIGITAL_BLUE_GAIN,
            LUCAM_PROP_MAX_WIDTH,
            LUCAM_PROP_MAX_HEIGHT,
            LUCAM_PROP_GAIN,
            LUCAM_PROP_RED_GAIN,
            LUCAM_PROP_GREEN1_GAIN,
            LUCAM_PROP_GREEN2_GAIN,
            LUCAM_PROP_BLUE_GAIN,
            LUCAM_PROP_VIDEO_KNEE,
            LUCAM_PROP_VIDEO_KNEE2,
            LUCAM_PROP_VIDEO_TRIGGER,
            LUCAM_PROP_THRESHOLD,
            LUCAM_PROP_THRESHOLD_HIGH,
            LUCAM_PROP_THRESHOLD_LOW,
            LUCAM_PROP_BLACK_LEVEL,
            LUCAM_PROP_SNAPSHOT_EXPOSURE,
            LUCAM_PROP_SNAPSHOT_GAIN,
            LUCAM_PROP_SNAPSHOT_RED_GAIN,
            LUCAM_PROP_SNAPSHOT_GREEN1_GAIN,
            LUCAM_PROP_SNAPSHOT_GREEN2_GAIN,
            LUCAM_PROP_SNAPSHOT_BLUE_GAIN,
            LUCAM_PROP_SNAPSHOT_DELAY,
            LUCAM_PROP_TRIGGER,
            LUCAM_PROP_STROBE_HI_DUR,
            LUCAM_PROP_SHUTTER_TYPE,
            LUCAM_PROP_SNAPSHOT_EXPOSURE0,
            LUCAM_PROP_SNAPSHOT_EXPOSURE1,
            LUCAM_PROP_SNAPSHOT_EXPOSURE2,
            LUCAM_PROP_SHARPNESS,
            LUCAM_PROP_IRIS,
            LUCAM_PROP_FOCUS,
            LUCAM_PROP_DEMOSAIC_METHOD,
            LUCAM_PROP_COLOR_CORRECTION_MATRIX,
            LUCAM_PROP_COLOR_FORMAT,
            LUCAM_PROP_ABS_FOCUS,
            LUCAM_PROP_AE_TARGET,
            LUCAM_PROP_AE_MAX_EXP_TIME,
            LUCAM_PROP_AE_MAX_GAIN_VALUE,
            LUCAM_PROP_TIME_STAMP,
            LUCAM_PROP_TEMPERATURE,
            LUCAM_PROP_TEMPERATURE2,
            LUCAM_PROP_LIGHT_FREQUENCY,
            LUCAM_PROP_LUMINANCE,
            LUCAM_PROP_JPEG_QUALITY,
            LUCAM_PROP_MEMORY_STORE,
            LUCAM_PROP_FAN,
            LUCAM_PROP_SYNC_MODE,
            LUCAM_PROP_LSC_X,
            LUCAM_PROP_LSC_Y,
            LUCAM_PROP_AUTO_IRIS_MAX,
            LUCAM_PROP_LENS_STABILISATION,
            LUCAM_PROP_AUTO_SHARPNESS_GAIN_THRESHOLD_HIGH,
            LUCAM_PROP_AUTO_SHARPNESS_GAIN_THRESHOLD_LOW,
            LUCAM_PROP_AUTO_SHARPNESS_HIGH,
            LUCAM_PROP_AUTO_SHARPNESS_LOW
        }

        /// <summary>
        /// Property flags: USE and AUTO are set per property; the range call reports the ones a property supports
        /// </summary>
        [Flags]
        public enum LucamPropertyFlag : uint
        {
            /// <summary>
            /// Bits combine, so USE | AUTO is 3, the value the tests read back for exposure after
            /// setting both.
            /// </summary>
            USE = 0x1,
            AUTO = 0x2
        }

        /// <summary>
        /// Driver error codes
        /// </summary>
        public enum LucamError : uint
        {
            /// <summary>
            /// Codes run from 0 to 7 in declaration order. Error text prints the name with its
            /// number, so OutOfRange shows as "OutOfRange (4)".
            /// </summary>
            NoError = 0,
            NoSuchIndex,
            InvalidHandle,
            PropertyUnsupported,
            OutOfRange,
            ReadOnly,
            InvalidParameter,
            InvalidState
        }

        /// <summary>
        /// Camera interfaces the driver can enumerate
        /// </summary>
        public enum LucamExternalInterface
        {
            LUCAM_EXTERN_INTERFACE_USB_2 = 1,
            LUCAM_EXTERN_INTERFACE_GIGE = 2
        }

        /// <summary>
        /// Pixel formats
        /// </summary>
        public enum LucamPixelFormat
        {
            /// <summary>
            /// PF_8 is 0, so a frame format or snapshot left at its default is 8-bit. The tests
            /// expect bit depths of 8 to 48 for these five formats, in order.
            /// </summary>
            PF_8 = 0,
            PF_16,
            PF_24,
            PF_32,
            PF_48
        }

        /// <summary>
        /// Video streaming control
        /// </summary>
        public enum LucamStreamMode
        {
            STOP_STREAMING = 0,
            START_STREAMING = 1
        }

        /// <summary>
        /// Camera identity and version numbers
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct LucamVersion
        {
            /// <summary>
            /// Six 4-byte ints make 24 bytes per entry. Enumeration fills an array of these and the
            /// version query fills one, and the tests expect the two records to match for the same
            /// camera.
            /// </summary>
            public int CameraId;
            public int SerialNumber;
            public int Firmware;
            public int Fpga;
            public int Api;
            public int Driver;
        }

        /// <summary>
        /// Frame format: region of interest within the sensor and pixel format
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct LucamFrameFormat
        {
            public int XOffset;
            public int YOffset;
            public int Width;
            public int Height;
            public LucamPixelFormat PixelFormat;

            /// <summary>
            /// Built from the offsets and the size. Being a property, it adds nothing to the
            /// marshalled layout, so the struct stays five 4-byte fields.
            /// </summary>
            public Rectangle ROI
            {
                get { return new Rectangle(XOffset, YOffset, Width, Height); }
            }
        }

        /// <summary>
        /// Video image format; Size must hold the structure's size (52 bytes)
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 52)]
        public struct LucamImageFormat
        {
            /// <summary>
            /// The five declared ints fill only 20 bytes; the layout's Size setting pads the
            /// marshalled struct to 52. The get call passes the struct by ref, so the value stored
            /// here goes in with it.
            /// </summary>
            public int Size;
            public int Width;
            public int Height;
            public LucamPixelFormat PixelFormat;
            public int ImageSize;
        }

        /// <summary>
        /// Snapshot settings
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct LucamSnapshot
        {
            /// <summary>
            /// Sequential layout keeps this order: red, then blue, then the two greens. Swapping
            /// fields would give each gain to a different channel.
            /// </summary>
            public float Exposure;
            public float Gain;
            public float GainRed;
            public float GainBlue;
            public float GainGreen1;
            public float GainGreen2;
            public LucamFrameFormat Format;
        }

        private const string LibraryName = "lucamapi.dll";

        /// <summary>
        /// Without further settings, DllImport uses the Winapi calling convention and marshals each
        /// bool return as a 4-byte BOOL.
        /// </summary>
        [DllImport(LibraryName)] public static extern int LucamNumCameras();
        [DllImport(LibraryName)] public static extern int LucamEnumCameras([Out] LucamVersion[] list, int count);
        /// <summary>
        /// In the tests indices 1 and 2 open, while 0 and 9 fail, 9 with NoSuchIndex.
        /// </summary>
        [DllImport(LibraryName)] public static extern int LucamCameraOpen(int index);
        [DllImport(LibraryName)] public static extern bool LucamCameraClose(int h);
        [DllImport(LibraryName)] public static extern bool LucamCameraReset(int h);
        [DllImport(LibraryName)] public static extern bool LucamQueryVersion(int h, out LucamVersion version);
        /// <summary>
        /// A bad open index shows up in the global code, while a refused property write shows up in
        /// the per-camera code.
        /// </summary>
        [DllImport(LibraryName)] public static extern LucamError LucamGetLastError();
        [DllImport(LibraryName)] public static extern LucamError LucamGetLastErrorForCamera(int h);
        [DllImport(LibraryName)] public static extern bool LucamSelectExternInterface(LucamExternalInterface externInterface);
        [DllImport(LibraryName)] public static extern bool LucamGetTruePixelDepth(int h, out int depth);
        /// <summary>
        /// Format and frame rate are read and written together, so changing only the rate means
        /// reading the format first. This is why the frame-rate error in the tests names GetFormat.
        /// </summary>
        [DllImport(LibraryName)] public static extern bool LucamGetFormat(int h, out LucamFrameFormat format, out float frameRate);
        [DllImport(LibraryName)] public static extern bool LucamSetFormat(int h, ref LucamFrameFormat format, float frameRate);
        [DllImport(LibraryName)] public static extern bool LucamGetVideoImageFormat(int h, ref LucamImageFormat format);
        [DllImport(LibraryName)] public static extern int LucamEnumAvailableFrameRates(int h, int count, IntPtr frameRates);
        [DllImport(LibraryName)] public static extern int LucamEnumAvailableFrameRates(int h, int count, [Out] float[] frameRates);
        /// <summary>
        /// Value and flags go in one call, so changing either one while keeping the other needs a
        /// read first. The range call returns min, max, default and flags together.
        /// </summary>
        [DllImport(LibraryName)] public static extern bool LucamGetProperty(int h, LucamProperty property, out float value, out LucamPropertyFlag flags);
        [DllImport(LibraryName)] public static extern bool LucamSetProperty(int h, LucamProperty property, float value, LucamPropertyFlag flags);
        [DllImport(LibraryName)] public static extern bool LucamPropertyRange(int h, LucamProperty property, out float min, out float max, out float defaultValue, out LucamPropertyFlag flags);
        [DllImport(LibraryName)] public static extern bool LucamStreamVideoControl(int h, LucamStreamMode mode, int hWnd);
        [DllImport(LibraryName)] public static extern bool LucamEnableFastFrames(int h, ref LucamSnapshot settings);
        [DllImport(LibraryName)] public static extern bool LucamDisableFastFrames(int h);
        [DllImport(LibraryName)] public static extern bool LucamOneShotAutoWhiteBalance(int h, int x, int y, int width, int height);
        [DllImport(LibraryName)] public static extern bool LucamOneShotAutoExposure(int h, int target, int x, int y, int width, int height);
        [DllImport(LibraryName)] public static extern bool LucamAdjustWhiteBalanceFromSnapshot(int h, ref LucamSnapshot settings, byte[] data, float redOverGreen, float blueOverGreen, int x, int y, int width, int height);
        /// <summary>
        /// [Out] copies the bytes read back into the caller's array. A read of 2 bytes at offset
        /// 2047 is refused with OutOfRange.
        /// </summary>
        [DllImport(LibraryName)] public static extern bool LucamPermanentBufferRead(int h, [Out] byte[] data, int offset, int length);
        [DllImport(LibraryName)] public static extern bool LucamPermanentBufferWrite(int h, byte[] data, int offset, int length);
        /// <summary>
        /// Returns one group handle for count cameras, with each camera handle paired with a
        /// pointer to its settings. The take and disable calls both use that group handle.
        /// </summary>
        [DllImport(LibraryName)] public static extern int LucamEnableSynchronousSnapshots(int count, int[] handles, IntPtr[] settings);
        [DllImport(LibraryName)] public static extern bool LucamTakeSynchronousSnapshots(int syncHandle, IntPtr[] buffers);
        [DllImport(LibraryName)] public static extern bool LucamDisableSynchronousSnapshots(int syncHandle);
    }
}
