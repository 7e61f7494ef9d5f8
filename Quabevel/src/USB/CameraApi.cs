#region Using directives
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Drawing;
using dll = Quabevel.USB.dll;

using System.Threading;
using System.Reflection;
#endregion

namespace Quabevel.USB
{
    /// <summary>
    /// Quabevel LUIX Camera API Wrapper
    /// </summary>
    public class CameraApi
    {
        /// <summary>
        /// Converts a Quabevel LUIX LucamError Enum to a readable string
        /// </summary>
        /// <param name="e">dll.LucamError</param>
        /// <returns>Camera error condition as readable string</returns>
        internal static string ErrorToString(dll.LucamError e)
        {
            // Shows both the enum name and the raw unsigned code. A value with no named member
            // still shows as digits, so it stays traceable.
            return e.ToString() + " (" + (uint)e + ")";
        }

        /// <summary>
        /// Returns camera instance error
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <returns>Camera error condition as dll.LucamError enum</returns>
        public static dll.LucamError LastError(int h)
        {
            // This is the per-handle error. Call it right after the failing driver call, before
            // another call on the same handle can replace it.
            return dll.LucamGetLastErrorForCamera(h);
        }

        /// <summary>
        /// Returns string of camera instance error
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <returns>Camera error condition as readable string</returns>
        public static string LastErrorString(int h)
        {
            return ErrorToString(dll.LucamGetLastErrorForCamera(h));
        }

        /// <summary>
        /// Returns global last error for camera system DLL load errors
        /// </summary>
        /// <returns>Camera error condition as dll.LucamError enum</returns>        
        public static dll.LucamError LastError()
        {
            // This is the global error, for failures that have no valid handle yet, such as open
            // and enumeration.
            return dll.LucamGetLastError();
        }

        /// <summary>
        /// Returns string of global error for camera system DLL load errors
        /// </summary>
        /// <returns>Camera error condition as readable string</returns>
        public static string LastErrorString()
        {
            return ErrorToString(dll.LucamGetLastError());
        }

        /// <summary>
        /// Enumerate cameras connected to system
        /// </summary>
        /// <returns>Array of Quabevel camera versions</returns>
        public static dll.LucamVersion[] GetCameras()
        {
            // Critical regions
            lock (apiLockRef)
            {
                // Counting and enumerating share one lock. Without it, a camera plugged in or
                // opened between the two calls could make the count and the list disagree.
                int numCameras = dll.LucamNumCameras();

                // The array is sized from the count before enumeration, so the driver fills at
                // most numCameras entries.
                dll.LucamVersion[] cameraList = new dll.LucamVersion[numCameras];

                // When no camera is connected, an empty array is returned and enumeration is not
                // called.
                if(numCameras == 0)
                    return cameraList;

                // Get Version of each camera
                int n = dll.LucamEnumCameras(cameraList, numCameras);

                // If a camera appears or disappears between the count and the enumeration, this
                // throws rather than return a partly filled array.
                if (numCameras != n || n != cameraList.Length)
                    throw new Exception("Camera enumeration discrepancy ");

                return cameraList;
            }
        }

        /// <summary>
        /// Returns the version info of a camera
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <returns>LucamVersion camera version structure</returns>
        public static dll.LucamVersion GetVersion(int h)
        {
            dll.LucamVersion v;
            // Every other version-based getter goes through this call, so a stale or closed handle
            // surfaces here as a LucamException.
            if (!dll.LucamQueryVersion(h, out v))
                throw new LucamException(h, "QueryVersion (GetVersion)");
            return v;
        }

        /// <summary>
        /// Returns the serial number of a camera
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <returns>integer type serial number</returns>
        public static int GetSerialNumber(int h)
        {
            // Each call queries the driver again. Cache the version if the serial number and id
            // are both needed.
            return GetVersion(h).SerialNumber;
        }

        /// <summary>
        /// Returns the model number of a camera
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <returns>integer type model number</returns>
        public static int GetDeviceId(int h)
        {
            return GetVersion(h).CameraId;
        }

        /// <summary>
        /// Returns whether a Quabevel LUIX camera connection is valid
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <returns>boolean status of camera device instance validity</returns>
        public static bool IsCameraValid(int h)
        {
            // Validity is probed by asking the camera for its version. Any exception, not only a
            // LucamException, counts as invalid.
            try
            {
                GetVersion(h);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the true bit depth of the camera
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <returns>integer bit depth</returns>
        public static int GetTruePixelDepth(int h)
        {
            int depth;
            // This is the sensor's real bit depth, which can differ from the bits per pixel of the
            // current pixel format.
            if (!dll.LucamGetTruePixelDepth(h, out depth))
                throw new LucamException(h, "GetTruePixelDepth");
            return depth;
        }

        /// <summary>
        /// A test to determine capability additionaly list additional functions
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <returns></returns>        
        public static bool IsExposureCentric(int h)
        {
            // The current exposure is saved first, because the probe below overwrites it and
            // restores it at the end.
            float currentExposure = GetProperty(h, dll.LucamProperty.LUCAM_PROP_EXPOSURE);

            // This sets ms the exposure time of a single line.
            SetProperty(h, dll.LucamProperty.LUCAM_PROP_EXPOSURE, 1);
            // But it only adds the exposure time of a single frame...
            float frame_ms = 1 / GetFrameRate(h) * 1000;
            // ...resulting in exposure + frame_ms being the max value of the exposure time
            float frameExposure = frame_ms + 50;
            // The range is read after exposure was set to 1. The driver's reported maximum may
            // depend on the current settings.
            Range<float> r = GetPropertyRange(h, dll.LucamProperty.LUCAM_PROP_EXPOSURE);

            // Now set the exposure time to a specific value
            SetProperty(h, dll.LucamProperty.LUCAM_PROP_EXPOSURE, frameExposure);
            // And test
            float testExposure = GetProperty(h, dll.LucamProperty.LUCAM_PROP_EXPOSURE);
            // The original exposure is restored before the verdict, so only the comparison below
            // can throw.
            SetProperty(h, dll.LucamProperty.LUCAM_PROP_EXPOSURE, currentExposure);
            // If frame time is added then framrate + 50 is not valid and so EXPOSURE_CENTRIC
            bool exposureCentric = r.Max - frame_ms > 50;

            // For example, at 25 fps frame_ms is 40, so the probe asks for 90 ms. A read-back
            // between 85.5 and 94.5 counts as accepted.
            bool testCentric = Range.IsWithinPercentageOf(testExposure, frameExposure, 5);
            // Two independent judgements, one from the range maximum and one from the read-back,
            // must agree, or the result is treated as unreliable.
            if (exposureCentric != testCentric)
                throw new Exception("INTERNAL ERROR: IsExposureCentric test is contradictary");

            // A throw above leaves exposure already restored, because the restore came before the
            // check.
            return testCentric;
        }

        /// <summary>
        /// Returns the LucamFrameFormat struct
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <returns>LucamFrameFormat structure</returns>
        public static dll.LucamFrameFormat GetFormat(int h)
        {
            dll.LucamFrameFormat format;
            float frameRate;
            // The frame rate is returned alongside the format but is discarded here.
            if (!dll.LucamGetFormat(h, out format, out frameRate))
                throw new LucamException(h, "GetFormat");
            return format;
        }

        /// <summary>
        /// Returns the active camera ROI as a GDI+ rectangle structure
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <returns>GDI+ rectangle structure representing camera ROI</returns>
        public static Rectangle GetRoi(int h)
        {
            dll.LucamFrameFormat format;
            float frameRate;
            if (!dll.LucamGetFormat(h, out format, out frameRate))
                throw new LucamException(h, "GetFormat (GetROI)");
            // Only the ROI rectangle is returned. The pixel format and other format fields are
            // dropped.
            return format.ROI;
        }

        /// <summary>
        /// Returns the width and height of the camera's active resolution in a GDI+ size structure
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <returns>GDI+ size structure including width and height</returns>        
        public static Size GetResolution(int h)
        {
            return GetRoi(h).Size;
        }

        /// <summary>
        /// Retrieves the width and height of the camera's active resolution as out parameters
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <param name="width">Integer width of the active camera resolution</param>
        /// <param name="height">Integer height of the active camera resolution</param>        
        public static void GetResolution(int h, out int width, out int height)
        {
            Rectangle r = GetRoi(h);
            width = r.Width;
            height = r.Height;
        }

        /// <summary>
        /// Sets the active camera ROI resolution
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <param name="width">Integer width of the active ROI needing to be set</param>
        /// <param name="height">Integer height of the active ROI needing to be set</param>        
        public static void SetResolution(int h, int width, int height)
        {
            dll.LucamFrameFormat f;
            float r;
            // The format is read first so that only width and height change. Pixel format, offsets
            // and the current frame rate are written back unchanged.
            if (!dll.LucamGetFormat(h, out f, out r))
                throw new LucamException(h, "GetFormat (SetResolution)");
            f.Width = width;
            f.Height = height;
            // The same frame rate is passed back, because SetFormat takes both the format and the
            // rate together.
            if (!dll.LucamSetFormat(h, ref f, r))
                throw new LucamException(h, "SetFormat (SetResolution)");
        }

        /// <summary>
        /// Returns the size in bytes of pixel memory required to hold one video frame for the current camera settings
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <returns>Integer size in bytes of pixel memory</returns>
        public static int GetImageSize(int h)
        {
            float frameRate;
            dll.LucamFrameFormat f;
            if (!dll.LucamGetFormat(h, out f, out frameRate))
                throw new LucamException(h, "GetFormat (GetImageSize)");
            // Bytes per pixel use integer division, so 8 gives 1, 16 gives 2, 24 gives 3 and 48
            // gives 6. For example, 1280 x 1024 at PF_24 is 3932160 bytes. The int product can
            // overflow for very large frames at high bit depths.
            return f.Width * f.Height * (GetBpp(f.PixelFormat) / 8);
        }

        /// <summary>
        /// Return the current camera frame rate
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <returns>float frame rate value in Hertz</returns>
        public static float GetFrameRate(int h)
        {
            float frameRate;
            dll.LucamFrameFormat f;
            if (!dll.LucamGetFormat(h, out f, out frameRate))
                throw new LucamException(h, "GetFormat (GetFrameRate)");
            return frameRate;
        }

        /// <summary>
        /// Sets the camera frame rate
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <param name="frameRate">float frame rate value to be set in Hertz</param>        
        public static void SetFrameRate(int h, float frameRate)
        {
            float tmp;
            dll.LucamFrameFormat f;
            // The current format is read only so it can be passed back unchanged. Only the rate
            // differs.
            if (!dll.LucamGetFormat(h, out f, out tmp))
                throw new LucamException(h, "GetFormat (SetFrameRate)");
            if (!dll.LucamSetFormat(h, ref f, frameRate))
                throw new LucamException(h, "SetFormat (SetFrameRate)");
        }

        /// <summary>
        /// Sets and checks the camera frame rate is within 5% of target value
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <param name="frameRate">float frame rate value to be set in Hertz</param>
        public static void SetCheckFrameRate(int h, float frameRate)
        {
            // The request goes to the driver unchanged. The driver can round it to a supported
            // rate, which the check below catches.
            SetFrameRate(h, frameRate);
            // The rate is read back rather than trusted, so the comparison reflects what the
            // camera accepted.
            float actualFrameRate = GetFrameRate(h);

            // Check to see if the framerate is within 5% of the programmed value
            if (!Range.IsWithinPercentageOf(actualFrameRate, frameRate, 5))
                {throw new Exception("Programmed Framerate is not within 5% of target value " + frameRate + ", actual=" + actualFrameRate);}
        }

        /// <summary>
        /// Returns the format of the image to be captured
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <returns>dll.LucamPixelFormat enum</returns>        
        public static dll.LucamPixelFormat GetPixelFormat(int h) // Format of image to capture
        {
            float frameRate;
            dll.LucamFrameFormat f;
            if (!dll.LucamGetFormat(h, out f, out frameRate))
                throw new LucamException(h, "GetFormat (GetPixelFormat)");
            return f.PixelFormat;
        }

        /// <summary>
        /// Sets the format of the image to be captured
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <param name="pixelFormat">dll.LucamPixelFormat enum</param>
        public static void SetPixelFormat(int h, dll.LucamPixelFormat pixelFormat)
        {
            float frameRate;
            dll.LucamFrameFormat f;

            if (!dll.LucamGetFormat(h, out f, out frameRate))
                throw new LucamException(h, "GetFormat (SetPixelFormat)");

            // When the camera already uses the requested format, no SetFormat call is made, which
            // avoids a needless reconfiguration.
            if (f.PixelFormat != pixelFormat)
            {
                f.PixelFormat = pixelFormat;

                if (!dll.LucamSetFormat(h, ref f, frameRate))
                    throw new LucamException(h, "SetFormat (SetPixelFormat)");
            }
        }

        /// <summary>
        /// Return the number of bits per pixel associated for a given LUIX Pixel Format
        /// </summary>
        /// <param name="pf">dll.LucamPixelFormat enum</param>
        /// <returns>LUIX Pixel Format bit depth as an integer</returns>
        public static int GetBpp(dll.LucamPixelFormat pf)
        {
            // The cases cover only the formats listed. Every other format falls through to 8 bits.
            switch (pf)
            {
                case dll.LucamPixelFormat.PF_8: return  8;
                case dll.LucamPixelFormat.PF_16: return 16;
                case dll.LucamPixelFormat.PF_24: return 24;
                case dll.LucamPixelFormat.PF_32: return 32;
                case dll.LucamPixelFormat.PF_48: return 48;
            }
            // Any format not named above is treated as 8 bits per pixel, so GetImageSize sizes
            // buffers for those formats as 1 byte per pixel.
            return 8;
        }

        /// <summary>
        /// Return the image format, necessary to inform DirectShow filter of current format information
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <returns>dll.LucamImageFormat structure</returns>
        public static dll.LucamImageFormat GetImageFormat(int h)
        {
            dll.LucamImageFormat image;
            // A fresh struct is used so that every field except Size starts at zero before the
            // driver fills it.
            image = new dll.LucamImageFormat();

            // This call performs its own validation of the size of the structure to allow backwards compatibility
            // with existing client software.
            image.Size = 52;
            // Size must be set before this call. The driver reads it to decide which layout of the
            // structure to fill.
            if (!dll.LucamGetVideoImageFormat(h, ref image))
                throw new LucamException(h, "GetImageFormat");
            return image;
        }

        /// <summary>
        /// Returns an array of all available camera frame rates
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <returns>array of single precision floats</returns>
        public static float[] GetFrameRates(int h)
        {
            // First, find out how many frame rates are available
            int n = dll.LucamEnumAvailableFrameRates(h, 0, IntPtr.Zero);
            // Zero available rates is treated as an error here, so callers never receive an empty
            // array.
            if (n==0)
                throw new LucamException(h, "Unable to enumerate frame rates (GetFrameRates)");
            // Allocate enough memory
            float[] r = new float[n];
            // Enumerate frame rates
            int n_ = dll.LucamEnumAvailableFrameRates(h, n, r);
            // The second call must report the same count that was allocated. A difference means
            // the list changed between the two calls.
            if (n != n_ || n != r.Length)
                throw new Exception("Frame rate enumeration discrepancy");

            return r;
        }

        /// <summary>
        /// Returns the closest preset framerate given the requested target framerate
        /// </summary>
        /// <param name="frameRates">Array of Floats to indicate what the camera is capable of (use GetFrameRates)</param>
        /// <param name="target">Target framerate to check closest preset against</param>
        /// <returns>closest preset framerate from array of available framerates</returns>
        public static float FindClosestFrameRate(float[] frameRates, float target)
        {
            // The search starts from the last entry, so if two rates are equally close, the last
            // one wins because the test below is a strict less-than. An empty array throws
            // IndexOutOfRangeException here.
            float distance = frameRates[frameRates.Length - 1];

            foreach (float r in frameRates)
            {
                // For example, with rates {7.5, 15, 30} and a target of 20, the distances are
                // 12.5, 5 and 10, so 15 is chosen.
                if (Math.Abs(r - target) < Math.Abs(distance - target))
                    distance = r;
            }
            return distance;
        }

        /// <summary>
        /// Sets and returns the closest preset frame rate
        /// </summary>
        /// <param name="hCamera">Handle to Quabevel Camera</param>
        /// <param name="target">Target framerate to </param>
        /// <returns></returns>
        public static float SetClosestFrameRate(int hCamera, float target)
        {
            // Only preset rates from the camera's own list are ever requested, so SetFormat
            // receives a value the driver offered.
            float[] frameRates = GetFrameRates(hCamera);

            float actual = 0;
            dll.LucamFrameFormat f;

            // The format is read so it can be passed back unchanged. Only the rate changes.
            if (!dll.LucamGetFormat(hCamera, out f, out actual))
                throw new LucamException(hCamera, "GetFormat (SetClosestFrameRate)");

            float toSet = FindClosestFrameRate(frameRates, target);
            
            // An exact float match skips the set and the verification entirely.
            if (actual != toSet)
            {
                if (!dll.LucamSetFormat(hCamera, ref f, toSet))
                    throw new LucamException(hCamera, "SetFormat (SetClosestFrameRate)");

                // The rate is read back after setting, because the driver may still adjust it.
                if (!dll.LucamGetFormat(hCamera, out f, out actual))
                    throw new LucamException(hCamera, "GetFormat (SetClosestFrameRate)");

                int p = 1;
                // A 1% tolerance is used here, tighter than the 5% used by SetCheckFrameRate,
                // because the target is one of the camera's own presets.
                if (!Range.IsWithinPercentageOf(actual, toSet, p))
                    throw new Exception("Framerate is not within " + p + "% of target value " + toSet + ", actual=" + actual);
            }
            // Returns the preset that was requested, not the read-back value.
            return toSet;
        }

        /// <summary>
        /// Sets the camera to its maximum framerate
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <returns>float value of the maximum framerate</returns>
        public static float SetMaximumFramerate(int h)
        {
            // 1000 Hz is used only as a target above the listed rates, so the closest preset is
            // the highest one. A camera listing rates above 1000 would not reach its top rate this
            // way.
            return SetClosestFrameRate(h, 1000);
        }

        /// <summary>
        /// Returns a value for any camera property
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <param name="p">dll.LucamProperty enum</param>
        /// <returns>float value of the property parameter</returns>        
        public static float GetProperty(int h, dll.LucamProperty p)
        {
            float v;
            dll.LucamPropertyFlag f;
            // The flags are read but discarded. Use GetPropertyFlags to get them.
            if (!dll.LucamGetProperty(h, p, out v, out f))
                throw new LucamException(h, "GetProperty (" + p + ")");
            return v;
        }

        /// <summary>
        /// Sets a value for any camera property
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <param name="p">dll.LucamProperty enum</param>
        /// <param name="v">float value of the property parameter to be set</param>
        /// <param name="f">dll.LucamPropertyFlag enum</param>        
        public static void SetProperty(int h, dll.LucamProperty p, float v, dll.LucamPropertyFlag f)
        {
            if (!dll.LucamSetProperty(h, p, v, f))
                throw new LucamException(h, "SetProperty (" + p + ") to " + v);
        }

        /// <summary>
        /// Sets a value for any camera property using default flags
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <param name="p">dll.LucamProperty enum</param>
        /// <param name="v">float value of the property parameter to be set</param>        
        public static void SetProperty(int h, dll.LucamProperty p, float v)
        {
            // Passes 0 as the flags, which sends a flag word with no bits set rather than keeping
            // the property's current flags.
            SetProperty(h, p, v, 0);
        }

        /// <summary>
        /// Sets and checks Quabevel camera API parameter value with flags and percentage tolerance value
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <param name="p">dll.LucamProperty enum</param>
        /// <param name="v">float value to be programmed via the API</param>
        /// <param name="f">dll.LucamPropertyFlag enum</param>
        /// <param name="percentage">double value of allowable percentage tolerance</param>
        /// <returns>float value read back from Quabevel camera</returns>
        public static float SetCheckProperty(int h, dll.LucamProperty p, float v, dll.LucamPropertyFlag f, double percentage)
        {
            SetProperty(h, p, v, f);
            float actual = GetProperty(h, p);

            // The tolerance is relative to the requested value. For example, v = 10 with 5%
            // accepts read-backs from 9.5 to 10.5. A target of 0 accepts only an exact 0.
            if (!Range.IsWithinPercentageOf(actual, v, percentage))
                throw new Exception("Programmed Property(" + p + ") is not within " + percentage + "% of target value " + v + ", actual=" + actual);
            return actual;
        }

        /// <summary>
        /// Sets value for any camera property given no flags set and a percentage tolerance
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <param name="p">dll.LucamProperty enum</param>
        /// <param name="v">float value to be programmed via the API</param>
        /// <param name="percentage">double value of allowable percentage tolerance</param>
        /// <returns>float value read back from Quabevel camera</returns>
        public static float SetCheckProperty(int h, dll.LucamProperty p, float v, double percentage)
        {
            // The literal 0 converts to a LucamPropertyFlag with no bits set.
            return SetCheckProperty(h, p, v, 0, percentage);
        }

        /// <summary>
        /// Sets value for any camera property given no flags set and a default 5% tolerance
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <param name="p">dll.LucamProperty enum</param>
        /// <param name="v">float value to be programmed via the API</param>
        /// <returns>float value read back from Quabevel camera</returns>
        public static float SetCheckProperty(int h, dll.LucamProperty p, float v)
        {
            return SetCheckProperty(h, p, v, 0, 5);
        }

        /// <summary>
        /// Sets and checks Quabevel camera API parameter including flags and percentage tolerance value
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <param name="p">dll.LucamProperty enum</param>
        /// <param name="v">float value to be programmed via the API</param>
        /// <param name="f">dll.LucamPropertyFlag enum</param>
        /// <param name="percentage">double value of allowable percentage tolerance</param>
        /// <returns>float value read back from Quabevel camera</returns>
        public static float SetCheckPropertyAndFlags(int h, dll.LucamProperty p, float v, dll.LucamPropertyFlag f, double percentage)
        {
            // Unlike SetCheckProperty, this reads the value and flags in one call, so both come
            // from the same driver state.
            SetProperty(h, p, v, f);
            float actual;
            dll.LucamPropertyFlag actualFlags;

            if (!dll.LucamGetProperty(h, p, out actual, out actualFlags))
                throw new LucamException(h, "Can't read Property " + p);

            // The flags must match exactly. Any extra bit the driver reports, beyond those
            // requested, also fails.
            if (actualFlags != f)
                throw new Exception("Property " + p + " flags " + actualFlags.ToString("X") + " not set properly " + f.ToString("X"));

            if (!Range.IsWithinPercentageOf(actual, v, percentage))
                throw new Exception("Programmed property(" + p + ") is not within " + percentage + "% of target value " + v + ", actual=" + actual);
            return actual;
        }

        /// <summary>
        /// Sets and checks Quabevel camera API parameter including flags with default 5% tolerance value
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <param name="p">dll.LucamProperty enum</param>
        /// <param name="v">float value to be programmed via the API</param>
        /// <param name="f">dll.LucamPropertyFlag enum</param>        
        /// <returns>float value read back from Quabevel camera</returns>
        public static float SetCheckProperty(int h, dll.LucamProperty p, float v, dll.LucamPropertyFlag f)
        {
            return SetCheckProperty(h, p, v, f, 5);
        }

        /// <summary>
        /// Sets and checks Quabevel camera API parameter including flags with default 5% tolerance value
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <param name="p">dll.LucamProperty enum</param>
        /// <param name="v">float value to be programmed via the API</param>
        /// <param name="f">dll.LucamPropertyFlag enum</param>
        /// <returns>float value read back from Quabevel camera</returns>
        public static float SetCheckPropertyAndFlags(int h, dll.LucamProperty p, float v, dll.LucamPropertyFlag f)
        {
            return SetCheckPropertyAndFlags(h, p, v, f, 5);
        }

        /// <summary>
        /// Returns camera API parameter flags for given API parameter
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <param name="p">dll.LucamProperty enum</param>
        /// <returns>dll.LucamPropertyFlag enum of current flag states</returns>
        public static dll.LucamPropertyFlag GetPropertyFlags(int h, dll.LucamProperty p)
        {
            float v;
            dll.LucamPropertyFlag f;
            if (!dll.LucamGetProperty(h, p, out v, out f))
                throw new LucamException(h, "GetPropertyFlags (" + p + ")");
            return f;
        }

        /// <summary>
        /// Sets the camera API parameter to flag state mode
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <param name="p">dll.LucamProperty enum</param>
        /// <param name="flags">dll.LucamPropertyFlag enum of current flag states</param>
        public static void SetPropertyFlags(int h, dll.LucamProperty p, dll.LucamPropertyFlag flags)
        {
            float v;
            dll.LucamPropertyFlag tmp;
            if (!dll.LucamGetProperty(h, p, out v, out tmp))
                throw new LucamException(h, "SetPropertyFlags (" + p + ")");
            // The current value is written back with the new flags, because the driver sets the
            // value and flags together.
            SetProperty(h, p, v, flags);
        }

        /// <summary>
        /// Sets and checks the camera API parameter to flag state mode
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <param name="p">dll.LucamProperty enum</param>
        /// <param name="flags">dll.LucamPropertyFlag enum of current flag states</param>
        public static void SetCheckPropertyFlags(int h, dll.LucamProperty p, dll.LucamPropertyFlag flags)
        {
            float v;
            dll.LucamPropertyFlag tmp;
            if (!dll.LucamGetProperty(h, p, out v, out tmp))
                throw new LucamException(h, "SetCheckPropertyFlags (" + p + ")");
            // The flag comparison is exact, so every flag not passed in is expected to be cleared.
            SetCheckPropertyAndFlags(h, p, v, flags);
        }

        /// <summary>
        /// Removes a specific camera API parameter flag state if it exists
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <param name="p">dll.LucamProperty enum</param>
        /// <param name="f">dll.LucamPropertyFlag enum</param>
        public static void SetPropertyFlagsOff(int h, dll.LucamProperty p, dll.LucamPropertyFlag f)
        {
            float v;
            dll.LucamPropertyFlag tmp;
            if (!dll.LucamGetProperty(h, p, out v, out tmp))
                throw new LucamException(h, "ResetPropertyFlag (" + p + ")");
            // Only the bits in f are cleared. All other current flags and the value are kept.
            SetProperty(h, p, v, tmp & ~f);
        }

        /// <summary>
        /// Removes and checks a specific camera API parameter flag state if it exists
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <param name="p">dll.LucamProperty enum</param>
        /// <param name="f">dll.LucamPropertyFlag enum</param>
        public static void SetCheckPropertyFlagsOff(int h, dll.LucamProperty p, dll.LucamPropertyFlag f)
        {
            float v;
            dll.LucamPropertyFlag tmp;
            if (!dll.LucamGetProperty(h, p, out v, out tmp))
                throw new LucamException(h, "ResetPropertyFlag (" + p + ")");
            // Only the value is checked against tolerance. The resulting flags are not compared.
            SetCheckProperty(h, p, v, tmp & ~f);
        }

        /// <summary>
        /// Sets a specific camera API parameter flag state if it exists
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <param name="p">dll.LucamProperty enum</param>
        /// <param name="f">dll.LucamPropertyFlag enum</param>
        public static void SetPropertyFlagsOn(int h, dll.LucamProperty p, dll.LucamPropertyFlag f)
        {
            float v;
            dll.LucamPropertyFlag tmp;
            if (!dll.LucamGetProperty(h, p, out v, out tmp))
                throw new LucamException(h, "SetPropertyFlag (" + p + ")");
            // Adds the bits in f and keeps every flag already set.
            SetProperty(h, p, v, tmp | f);
        }

        /// <summary>
        /// Sets and checks a specific camera API parameter flag state if it exists
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <param name="p">dll.LucamProperty enum</param>
        /// <param name="f">dll.LucamPropertyFlag enum</param>
        public static void SetCheckPropertyFlagsOn(int h, dll.LucamProperty p, dll.LucamPropertyFlag f)
        {
            float v;
            dll.LucamPropertyFlag tmp;
            if (!dll.LucamGetProperty(h, p, out v, out tmp))
                throw new LucamException(h, "SetPropertyFlag (" + p + ")");
            SetCheckProperty(h, p, v, tmp | f);
        }

        /// <summary>
        /// Checks whether a specific camera API parameter is enabled
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <param name="p">dll.LucamProperty enum</param>
        /// <param name="f">dll.LucamPropertyFlag enum</param>
        /// <returns>boolean state of whether a camera API parameter is set</returns>
        public static bool CheckPropertyFlagsOn(int h, dll.LucamProperty p, dll.LucamPropertyFlag f)
        {
            float v;
            dll.LucamPropertyFlag tmp;
            if (!dll.LucamGetProperty(h, p, out v, out tmp))
                throw new LucamException(h, "CheckPropertyFlag (" + p + ")");
            // Reports true only when every bit of f is set. An f with several bits needs all of
            // them.
            return (tmp & f) == f;
        }

        /// <summary>
        /// Checks if a specific camera API parameter is disabled
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <param name="p">dll.LucamProperty enum</param>
        /// <param name="f">dll.LucamPropertyFlag enum</param>
        /// <returns>boolean state of whether a camera API parameter is cleared</returns>
        public static bool CheckPropertyFlagsOff(int h, dll.LucamProperty p, dll.LucamPropertyFlag f)
        {
            float v;
            dll.LucamPropertyFlag tmp;
            if (!dll.LucamGetProperty(h, p, out v, out tmp))
                throw new LucamException(h, "CheckPropertyFlag (" + p + ")");
            // Reports true only when none of the bits in f are set. It is not the negation of
            // CheckPropertyFlagsOn when f has several bits.
            return (tmp & f) == 0;
        }

        /// <summary>
        /// Checks a specific camera API parameter to be enabled or disabled
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <param name="p">dll.LucamProperty enum</param>
        /// <param name="f">dll.LucamPropertyFlag enum</param>
        /// <param name="state">boolean state to either to check enabled (true) or</param>
        /// <returns>boolean state of whether desired camera API parameter is checked correctly</returns>
        public static bool CheckPropertyFlags(int h, dll.LucamProperty p, dll.LucamPropertyFlag f, bool state)
        {
            if (!state) return CheckPropertyFlagsOff(h, p, f);
            else return CheckPropertyFlagsOn(h, p, f);
        }

        /// <summary>
        /// Return true is the colour format is little endian
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <returns>boolean</returns>
        public static bool IsFormatLittleEndian(int h)
        {
            // Little-endian is read from the USE flag of the COLOR_FORMAT property, not from the
            // property's value.
            return CheckPropertyFlagsOn(h, dll.LucamProperty.LUCAM_PROP_COLOR_FORMAT, dll.LucamPropertyFlag.USE);
        }

        /// <summary>
        /// Returns the minimum and maximum values of any camera property
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <param name="p">dll.LucamProperty enum</param>
        /// <returns>minimum and maximum range values stored in generic class</returns>
        public static Range<float> GetPropertyRange(int h, dll.LucamProperty p)
        {
            Range<float> r = new Range<float>();
            float v;
            dll.LucamPropertyFlag f;
            // The Min and Max fields of the struct are filled directly through out. The default
            // value and flags are discarded.
            if (!dll.LucamPropertyRange(h, p, out r.Min, out r.Max, out v, out f))
                throw new LucamException(h, "PropertyRange(GetPropertyRange)");
            return r;
        }

        /// <summary>
        /// Returns a GDI+ size structure with the maximum supported width and height
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <returns>GDI+ size structure containing width and height size</returns>
        public static Size GetMaxResolution(int h)
        {
            // Both properties are floats, and the cast to int truncates any fraction.
            int x = (int)GetProperty(h, dll.LucamProperty.LUCAM_PROP_MAX_WIDTH),
                y = (int)GetProperty(h, dll.LucamProperty.LUCAM_PROP_MAX_HEIGHT);
            return new Size(x, y);
        }

        /// <summary>
        /// Opens a specified camera by its index. Throws LucamException on errors.
        /// </summary>
        /// <param name="index">Enumerated camera index</param>
        /// <returns>int handle to the camera that is to be opened</returns>
        public static int CameraOpen(int index)
        {
            // Open and close share the lock used for enumeration, so a handle cannot be opened
            // while the camera list is being read.
            lock (apiLockRef)
            {
                int h = dll.LucamCameraOpen(index);

                // A zero handle means failure. No handle exists yet, so the global error is
                // reported instead of the per-camera error.
                if (h == 0)
                    throw new LucamException(dll.LucamGetLastError(), "CameraOpen: unable to open camera with index " + index);
                return h;
            }
        }

        /// <summary>
        /// Closes a camera. If the handle is invalid, this call will fail.
        /// </summary>
        /// <param name="h">Camera Handle</param>
        public static void CameraClose(int h)
        {
            // The handle becomes unusable after this. The per-camera error is read with that same
            // handle when closing fails.
            lock (apiLockRef)
            {
                if (!dll.LucamCameraClose(h))
                    throw new LucamException(h, "CameraClose.");
            }
        }

        /// <summary>
        /// Resets a camera
        /// </summary>
        /// <param name="h">Camera Handle</param>
        public static void CameraReset(int h)
        {
            if (!dll.LucamCameraReset(h))
                throw new LucamException(h, "CameraReset.");
        }

        /// <summary>
        /// Turns on video streaming
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        public static void StreamVideoStart(int h)
        {
            // A window handle of 0 streams without a display window.
            if (!dll.LucamStreamVideoControl(h, dll.LucamStreamMode.START_STREAMING, 0))
                throw new LucamException(h, "StartStreaming");
        }

        /// <summary>
        /// Turns on video streaming using the specified window handle for displaying the video
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <param name="hWnd">Handle to Window displaying captured video</param>
        public static void StreamVideoStart(int h, int hWnd)
        {
            if (!dll.LucamStreamVideoControl(h, dll.LucamStreamMode.START_STREAMING, hWnd))
                throw new LucamException(h, "StartStreaming (with display window handle)");
        }

        /// <summary>
        /// Turns off video streaming
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        public static void StreamVideoStop(int h)
        {
            if (!dll.LucamStreamVideoControl(h, dll.LucamStreamMode.STOP_STREAMING, 0))
                throw new LucamException(h, "StopStreaming");
        }

        /// <summary>
        /// Put the specified camera into fast frame mode.
        /// </summary>
        /// <param name="h">Camera Handle</param>
        public static void FastFramesEnable(int h, ref dll.LucamSnapshot ls)
        {
            // ls is passed by reference, so the driver may write values back into the caller's
            // snapshot struct.
            if (!dll.LucamEnableFastFrames(h, ref ls))
                throw new LucamException(h, "FastFramesEnable");
        }

        /// <summary>
        /// Take a camera out of fast frame mode
        /// </summary>
        /// <param name="h">Camera Handle</param>
        public static void FastFramesDisable(int h)
        {
            if (!dll.LucamDisableFastFrames(h))
                throw new LucamException(h, "FastFramesDisable");
        }

        /// <summary>
        /// White balance the specified camera over its full resolution
        /// </summary>
        /// <param name="h">Camera Handle</param>
        public static void OneShotAutoWhiteBalance(int h)
        {
            // The region starts at 0,0 with the ROI size, so the whole current image is covered,
            // not the sensor's maximum resolution.
            Size s = GetResolution(h);
            if (!dll.LucamOneShotAutoWhiteBalance(h, 0, 0, s.Width, s.Height))
                throw new LucamException(h, "OneShotAutoWhiteBalance()");
        }

        /// <summary>
        /// Performs a one shot auto-exposure algorithm and sets the exposure to the optimum value
        /// </summary>
        /// <param name="h">Camera Handle</param>
        /// <param name="target">Target EV value that is to be performed for auto-exposure</param>
        /// <returns>float value resultant exposure</returns>
        public static float OneShotAutoExposure(int h, int target)
        {
            Size s = GetResolution(h);

            // A PropertyUnsupported error is treated as temporary and retried up to 3 times, 250
            // ms apart, so about 0.5 s of waiting in total. Any other error throws at once.
            for (int i = 0; i < 3; i++)
            {
                // On success, the exposure is read back so the caller gets the value the algorithm
                // chose.
                if (dll.LucamOneShotAutoExposure(h, target, 0, 0, s.Width, s.Height))
                    return GetProperty(h, dll.LucamProperty.LUCAM_PROP_EXPOSURE);

                if (dll.LucamGetLastErrorForCamera(h) != dll.LucamError.PropertyUnsupported)
                    throw new LucamException(h, "OneShotAutoExposure()");
                Thread.Sleep(250);
            }
            // This is reached only after three PropertyUnsupported failures in a row.
            throw new LucamException(h, "OneShotAutoExposure()");
        }

        /// <summary>
        /// Adjust the white balance of a bayer tile pattern colour image, given a snapshot, a 12 bit, 16-bit aligned buffer and ROI
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <param name="settings">The current imaging parameters. Returned by a call to GetFrameSnapshot.</param>
        /// <param name="data">Pointer to the 12-bit, 16-bit aligned raw data of a captured image.</param>
        /// <param name="redOverGreen">Current red channel white balancing gain. Expressed as a fractional value</param>
        /// <param name="blueOverGreen">Current blue channel white balancing gain. Expressed as a fractional value</param>
        /// <param name="x">The left hand corner of the ROI during white balancing</param>
        /// <param name="y">The top corner of the ROI during white balancing</param>
        /// <param name="width">The ROI width</param>
        /// <param name="height">The ROI height</param>
        public static void AdjustWhiteBalance(int h, dll.LucamSnapshot settings, byte[] data, float redOverGreen, float blueOverGreen, int x, int y, int width, int height)
        {
            // settings is a by-value copy, so changes the driver writes through ref do not reach
            // the caller.
            if (!dll.LucamAdjustWhiteBalanceFromSnapshot(h, ref settings, data, redOverGreen, blueOverGreen, x, y, width, height))
                throw new LucamException(h, "AdjustWhiteBalance");
        }

        /// <summary>
        /// Adjust the white balance of a bayer tile pattern colour image, given a snapshot, a 12 bit, 16-bit aligned buffer and ROI expressed as a rectangle
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <param name="settings">The current imaging parameters. Returned by a call to GetFrameSnapshot.</param>
        /// <param name="data">Pointer to the 12-bit, 16-bit aligned raw data of a captured image.</param>
        /// <param name="redOverGreen">Current red channel white balancing gain. Expressed as a fractional value</param>
        /// <param name="blueOverGreen">Current blue channel white balancing gain. Expressed as a fractional value</param>
        /// <param name="roi">A rectangle for the area of the image being white balanced</param>
        public static void AdjustWhiteBalance(int h, dll.LucamSnapshot settings, byte[] data, float redOverGreen, float blueOverGreen, Rectangle roi)
        {
            // Forwards the rectangle's edges unchanged. Width and Height are sizes, not the right
            // and bottom coordinates.
            AdjustWhiteBalance(h, settings, data, redOverGreen, blueOverGreen, roi.X, roi.Y, roi.Width, roi.Height);
        }

        /// <summary>
        /// Reads back a specified number of bytes from the permanent camera buffer
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <param name="offset">Offset value of where within the buffer to begin reading</param>
        /// <param name="length">integer number of bytes that to be read back</param>
        /// <returns>byte array of the desired amount of buffer read back</returns>
        public static byte[] PermanentBufferRead(int h, int offset, int length)
        {
            // The buffer is always exactly length bytes, and the offset applies only to the camera
            // side.
            byte[] data = new byte[length];
            if (!dll.LucamPermanentBufferRead(h, data, offset, length))
                throw new LucamException(h, "PermanentBufferRead");
            return data;
        }

        /// <summary>
        /// Writes a byte array to the permanent camera flash buffer at a given offset value
        /// </summary>
        /// <param name="h">Handle to Quabevel Camera</param>
        /// <param name="data">byte array of data that is to be written to the buffer</param>
        /// <param name="offset">Integer value that is to be the offset of the write</param>
        public static void PermanentBufferWrite(int h, byte[] data, int offset)
        {
            // The whole array is written. Pass a trimmed array to write fewer bytes.
            if (!dll.LucamPermanentBufferWrite(h, data, offset, data.Length))
                throw new LucamException(h, "PermanentBufferWrite");
        }

        /// <summary>
        /// Sets a camera API parameter of snapshot type to begin capturing frames.
        /// </summary>
        /// <param name="numberOfCameras">The number of cameras that will use this synchronous snapshot handle. Currently only 2 cameras are supported.</param>
        /// <param name="handles">Handle to Quabevel Camera or Cameras</param>
        /// <param name="settings">LucamSnapshot struct or structs containing the snapshot parameters that the cameras will use request a frame</param>
        /// <returns>Integer synchronous snapshot handle for using passing onto a TakeSynchronousSnapshots call.</returns>
        public static int EnableSynchronousSnapshots(int numberOfCameras, int[] handles, dll.LucamSnapshot[] settings)
        {
            // Both arrays must hold exactly one entry per camera. The driver receives only the
            // count and the pointers, not the array lengths.
            if (handles.Length != numberOfCameras || settings.Length != numberOfCameras)
                throw new ArgumentException("Inconsistent array length");

            // Unallocated entries stay IntPtr.Zero, so the finally block can skip them if
            // allocation fails partway.
            IntPtr[] pSettings = new IntPtr[settings.Length];

            int r = 0;

            try
            {
                for (int i = 0; i < settings.Length; i++)
                {
                    pSettings[i] = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(dll.LucamSnapshot)));
                    // The last argument is false because each block is newly allocated, with no
                    // earlier structure to release.
                    Marshal.StructureToPtr(settings[i], pSettings[i], false);
                }
                // The unmanaged copies are freed once this returns, so the driver must not need
                // them after the call.
                r = dll.LucamEnableSynchronousSnapshots(numberOfCameras, handles, pSettings);
                // A zero handle means failure, reported through the global error because the call
                // has no single camera.
                if (r == 0)
                    throw new LucamException(dll.LucamGetLastError());
                return r;
            }
            finally
            {
                for (int i = 0; i < settings.Length; i++)
                    if (pSettings[i] != IntPtr.Zero)
                        Marshal.FreeHGlobal(pSettings[i]);
            }
        }

        /// <summary>
        /// Simultaneous snapshots from both cameras, returning once the images buffers have been filled with pixel data.
        /// </summary>
        /// <param name="syncSnapshotHandle">Synchronous snapshot handle that has been returned by a previous call to EnableSynchronousSnapshots.</param>
        /// <param name="buffers">Array of buffers the cameras will copy the pixel data to as part of this operation.</param>
        public static void TakeSynchronousSnapshots(int syncSnapshotHandle, byte[][] buffers)
        {
            List<GCHandle> pinnedBuffers = new List<GCHandle>();

            try
            {
                IntPtr[] pb = new IntPtr[buffers.Length];

                // Each buffer is pinned so the collector cannot move it while the driver writes
                // pixels through the raw address.
                for (int i = 0; i < buffers.Length; i++)
                {
                    GCHandle h = GCHandle.Alloc(buffers[i], GCHandleType.Pinned);
                    pb[i] = h.AddrOfPinnedObject();
                    // Handles are added as they are pinned, so if pinning fails partway, only
                    // those already pinned are freed.
                    pinnedBuffers.Add(h);
                }

                // The call blocks until the buffers are filled. The pins must stay in place until
                // it returns.
                if (!dll.LucamTakeSynchronousSnapshots(syncSnapshotHandle, pb))
                    throw new LucamException(dll.LucamGetLastError());
            }
            finally
            {
                // Unpinning happens on both success and failure, so the buffers never stay fixed
                // in memory.
                foreach (GCHandle h in pinnedBuffers)
                    h.Free();
            }
        }

        /// <summary>
        /// Cancels a synchronous snapshot that has the specified handle.
        /// </summary>
        /// <param name="syncSnapshotHandle">The synchronous snapshot handle that has been returned by a previous call to EnableSynchronousSnapshots.</param>
        public static void DisableSynchronousSnapshots(int syncSnapshotHandle)
        {
            if (!dll.LucamDisableSynchronousSnapshots(syncSnapshotHandle))
                throw new LucamException(dll.LucamGetLastError());
        }

        #region Member Variables
        /// <summary>
        /// A private static instance used only as the lock object for open, close and enumeration.
        /// Other calls do not take this lock.
        /// </summary>
        private static CameraApi apiLockRef = new CameraApi();
        #endregion

    }
}
