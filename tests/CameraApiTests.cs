/*
 * Checks the CameraApi wrapper end to end. Each test opens camera 1 into h, then drives the
 * wrapper through errors, enumeration, open and reset, formats, frame rates, properties and flags,
 * streaming, one-shot automatics, white balance, the permanent buffer and synchronous snapshots.
 * Failures surface as LucamException carrying the driver code, which the Error helper extracts.
 * Expected values such as exposure 10, a gain range of 0.5 to 16 and a 1280 by 1024 frame are the
 * state every test starts from.
 */
using System;
using System.Drawing;
using System.Linq;
using Quabevel;
using Quabevel.USB;
using Xunit;
using P = Quabevel.USB.dll.LucamProperty;
using F = Quabevel.USB.dll.LucamPropertyFlag;
using E = Quabevel.USB.dll.LucamError;

namespace Tests
{
    /// <summary>
    /// CameraApi on the stand-in's cameras (stubs/cameras.txt), USB 2.0 selected.
    /// </summary>
    public class CameraApiTests : IDisposable
    {
        readonly int h;

        /// <summary>
        /// xUnit creates a new instance for each test, so this reset and open, together with the
        /// reset in Dispose, bracket every test and give it camera 1 from the same starting values.
        /// </summary>
        public CameraApiTests()
        {
            StandIn.Reset();
            h = CameraApi.CameraOpen(1);
        }

        public void Dispose()
        {
            StandIn.Reset();
        }

        /// <summary>
        /// Asserts that the call throws exactly LucamException and returns its driver code for
        /// comparison.
        /// </summary>
        static E Error(Action call)
        {
            return Assert.Throws<LucamException>(call).lucamError;
        }

        [Fact]
        public void ErrorsNameTheDriversCodeGloballyAndPerCamera()
        {
            // A failed open is reported through the global error, while the failed set below is
            // reported on the camera handle. Each message names the call, its arguments, and the
            // code with its number.
            var open = Assert.Throws<LucamException>(() => CameraApi.CameraOpen(9));
            Assert.Equal("CameraOpen: unable to open camera with index 9 (error: NoSuchIndex (1))", open.Message);
            Assert.Equal(E.NoSuchIndex, CameraApi.LastError());
            Assert.Equal("NoSuchIndex (1)", CameraApi.LastErrorString());

            var set = Assert.Throws<LucamException>(() => CameraApi.SetProperty(h, P.LUCAM_PROP_GAIN, 99));
            Assert.Equal("SetProperty (LUCAM_PROP_GAIN) to 99 (error: OutOfRange (4))", set.Message);
            Assert.Equal(E.OutOfRange, CameraApi.LastError(h));
            Assert.Equal("OutOfRange (4)", CameraApi.LastErrorString(h));
            Assert.Equal(E.PropertyUnsupported, Error(() => CameraApi.GetProperty(h, P.LUCAM_PROP_IRIS)));
            Assert.Equal(E.ReadOnly, Error(() => CameraApi.SetProperty(h, P.LUCAM_PROP_MAX_WIDTH, 1280)));
            // An unknown handle fails in the format read that setting the frame rate needs first,
            // so the message names GetFormat.
            var rate = Assert.Throws<LucamException>(() => CameraApi.SetFrameRate(999, 15));
            Assert.Equal("GetFormat (SetFrameRate) (error: InvalidHandle (2))", rate.Message);
        }

        [Fact]
        public void EnumerationAndIdentityFollowTheSelectedInterface()
        {
            // Listing order gives camera ids 145, then 152.
            Assert.Equal(new[] { 145, 152 }, CameraApi.GetCameras().Select(v => v.CameraId));
            int second = CameraApi.CameraOpen(2);
            Assert.Equal(10002, CameraApi.GetSerialNumber(second));
            Assert.Equal(152, CameraApi.GetDeviceId(second));
            Assert.Equal(CameraApi.GetCameras()[1], CameraApi.GetVersion(second));
            Assert.True(CameraApi.IsCameraValid(second));
            CameraApi.CameraClose(second);
            Assert.False(CameraApi.IsCameraValid(second));
        }

        [Fact]
        public void OpenCloseAndReset()
        {
            // Indices start at 1, so 0 is refused.
            Assert.Throws<LucamException>(() => CameraApi.CameraOpen(0));
            CameraApi.SetProperty(h, P.LUCAM_PROP_EXPOSURE, 20);
            CameraApi.SetResolution(h, 640, 480);
            // Reset restores exposure 10 and the full 1280 by 1024 resolution changed above, and
            // the handle stays open.
            CameraApi.CameraReset(h);
            Assert.Equal(10, CameraApi.GetProperty(h, P.LUCAM_PROP_EXPOSURE));
            Assert.Equal(new Size(1280, 1024), CameraApi.GetResolution(h));
            CameraApi.CameraClose(h);
            // A second close on the same handle fails with InvalidHandle.
            Assert.Equal(E.InvalidHandle, Error(() => CameraApi.CameraClose(h)));
        }

        [Fact]
        public void FormatAndResolution()
        {
            Assert.Equal(new Size(1280, 1024), CameraApi.GetMaxResolution(h));
            CameraApi.SetResolution(h, 640, 480);
            CameraApi.SetPixelFormat(h, dll.LucamPixelFormat.PF_16);
            int width, height;
            CameraApi.GetResolution(h, out width, out height);
            Assert.Equal(new Size(640, 480), new Size(width, height));
            Assert.Equal(new Rectangle(0, 0, 640, 480), CameraApi.GetRoi(h));
            Assert.Equal(dll.LucamPixelFormat.PF_16, CameraApi.GetFormat(h).PixelFormat);
            Assert.Equal(dll.LucamPixelFormat.PF_16, CameraApi.GetPixelFormat(h));
            // PF_16 holds 2 bytes per pixel: 640 × 480 × 2 = 614400 bytes.
            Assert.Equal(640 * 480 * 2, CameraApi.GetImageSize(h));
            // The true depth, 12, differs from the 16 bits of the chosen format.
            Assert.Equal(12, CameraApi.GetTruePixelDepth(h));
            dll.LucamImageFormat image = CameraApi.GetImageFormat(h);
            Assert.Equal(new[] { 640, 480, 640 * 480 * 2 }, new[] { image.Width, image.Height, image.ImageSize });
            Assert.Equal(new[] { 8, 16, 24, 32, 48 }, Enum.GetValues(typeof(dll.LucamPixelFormat)).Cast<dll.LucamPixelFormat>().Select(CameraApi.GetBpp));
            Assert.True(CameraApi.IsFormatLittleEndian(h));
            // Width 2000 exceeds the 1280 maximum and is refused.
            Assert.Equal(E.InvalidParameter, Error(() => CameraApi.SetResolution(h, 2000, 480)));
        }

        [Fact]
        public void FrameRatesComeFromTheCamerasList()
        {
            float[] rates = CameraApi.GetFrameRates(h);
            Assert.Equal(new[] { 1.875f, 3.75f, 7.5f, 15, 30 }, rates);
            // 20 lies 5 from 15 and 10 from 30, so 15 wins. In the next line, 10 and 30 are both
            // 10 away, and the tie goes to the higher rate, 30.
            Assert.Equal(15, CameraApi.FindClosestFrameRate(rates, 20));
            Assert.Equal(30, CameraApi.FindClosestFrameRate(new[] { 10f, 30 }, 20));
            // 8 is 0.5 from 7.5 and 7 from 15, so 7.5 is set and returned.
            Assert.Equal(7.5f, CameraApi.SetClosestFrameRate(h, 8));
            Assert.Equal(7.5f, CameraApi.GetFrameRate(h));
            Assert.Equal(30, CameraApi.SetMaximumFramerate(h));
            // A rate that is not in the list is accepted, and the camera then reads back 3.75.
            CameraApi.SetFrameRate(h, 4);
            Assert.Equal(3.75f, CameraApi.GetFrameRate(h));
            CameraApi.SetCheckFrameRate(h, 15);
            // The checked setter throws a plain Exception, not a LucamException, when 100 cannot
            // be set.
            Assert.Throws<Exception>(() => CameraApi.SetCheckFrameRate(h, 100));
        }

        [Fact]
        public void PropertiesAreSetCheckedAndRanged()
        {
            CameraApi.SetProperty(h, P.LUCAM_PROP_GAIN, 2);
            Assert.Equal(2, CameraApi.GetProperty(h, P.LUCAM_PROP_GAIN));
            // The checked setter returns the value read back after writing.
            Assert.Equal(4, CameraApi.SetCheckProperty(h, P.LUCAM_PROP_GAIN, 4));
            Assert.Equal(20, CameraApi.SetCheckPropertyAndFlags(h, P.LUCAM_PROP_EXPOSURE, 20, F.USE | F.AUTO));
            Assert.Equal(F.USE | F.AUTO, CameraApi.GetPropertyFlags(h, P.LUCAM_PROP_EXPOSURE));
            Assert.Equal(new Range<float>(0.5f, 16), CameraApi.GetPropertyRange(h, P.LUCAM_PROP_GAIN));
            Assert.True(CameraApi.IsExposureCentric(h));
            // IsExposureCentric leaves the exposure set two lines above unchanged.
            Assert.Equal(20, CameraApi.GetProperty(h, P.LUCAM_PROP_EXPOSURE));
            // 40 is above the gain maximum of 16.
            Assert.Equal(E.OutOfRange, Error(() => CameraApi.SetCheckProperty(h, P.LUCAM_PROP_GAIN, 40, 1)));
        }

        [Fact]
        public void FlagsAreTurnedOnAndOff()
        {
            // The On and Off setters change only the named bits and keep the others, while
            // SetPropertyFlags below replaces the whole set.
            CameraApi.SetPropertyFlagsOn(h, P.LUCAM_PROP_EXPOSURE, F.AUTO);
            CameraApi.SetCheckPropertyFlagsOn(h, P.LUCAM_PROP_EXPOSURE, F.USE);
            Assert.True(CameraApi.CheckPropertyFlagsOn(h, P.LUCAM_PROP_EXPOSURE, F.USE | F.AUTO));
            CameraApi.SetPropertyFlagsOff(h, P.LUCAM_PROP_EXPOSURE, F.AUTO);
            Assert.True(CameraApi.CheckPropertyFlags(h, P.LUCAM_PROP_EXPOSURE, F.AUTO, false));
            Assert.True(CameraApi.CheckPropertyFlags(h, P.LUCAM_PROP_EXPOSURE, F.USE, true));
            CameraApi.SetCheckPropertyFlagsOff(h, P.LUCAM_PROP_EXPOSURE, F.USE);
            Assert.True(CameraApi.CheckPropertyFlagsOff(h, P.LUCAM_PROP_EXPOSURE, F.USE | F.AUTO));
            CameraApi.SetPropertyFlags(h, P.LUCAM_PROP_GAIN, F.AUTO);
            CameraApi.SetCheckPropertyFlags(h, P.LUCAM_PROP_GAIN, F.USE);
            // USE replaced AUTO instead of being added to it.
            Assert.Equal(F.USE, CameraApi.GetPropertyFlags(h, P.LUCAM_PROP_GAIN));
            // The flag changes keep the exposure at its starting value, 10.
            Assert.Equal(10, CameraApi.GetProperty(h, P.LUCAM_PROP_EXPOSURE));
        }

        /// <summary>
        /// Uses unity gains and zero offsets. The pixel format stays at its default, 0, which is
        /// PF_8, so a width × height frame takes width × height bytes.
        /// </summary>
        static dll.LucamSnapshot Snapshot(int width, int height, float exposure)
        {
            var s = new dll.LucamSnapshot { Exposure = exposure, Gain = 1, GainRed = 1, GainBlue = 1, GainGreen1 = 1, GainGreen2 = 1 };
            s.Format.Width = width;
            s.Format.Height = height;
            return s;
        }

        [Fact]
        public void StreamingAndFastFramesStartAndStop()
        {
            // Stopping a stream that was never started gives InvalidState.
            Assert.Equal(E.InvalidState, Error(() => CameraApi.StreamVideoStop(h)));
            CameraApi.StreamVideoStart(h);
            CameraApi.StreamVideoStop(h);
            CameraApi.StreamVideoStart(h, 0);
            CameraApi.StreamVideoStop(h);

            var settings = Snapshot(640, 480, 10);
            CameraApi.FastFramesEnable(h, ref settings);
            CameraApi.FastFramesDisable(h);
            Assert.Equal(E.InvalidState, Error(() => CameraApi.FastFramesDisable(h)));
        }

        [Fact]
        public void OneShotAutomaticsMeasureTheStream()
        {
            // Auto exposure is refused with PropertyUnsupported until the stream is running.
            Assert.Equal(E.PropertyUnsupported, Error(() => CameraApi.OneShotAutoExposure(h, 128)));
            CameraApi.StreamVideoStart(h);
            float exposure = CameraApi.OneShotAutoExposure(h, 128);
            // Target 128 yields an exposure just above 16, and luminance reads 128 to one decimal
            // place.
            Assert.InRange(exposure, 16, 16.1);
            Assert.Equal(128, CameraApi.GetProperty(h, P.LUCAM_PROP_LUMINANCE), 1);
            // Called without a window, it sets the red and blue gains that are checked to three
            // decimal places.
            CameraApi.OneShotAutoWhiteBalance(h);
            Assert.Equal(1.6f, CameraApi.GetProperty(h, P.LUCAM_PROP_RED_GAIN), 3);
            Assert.Equal(2.0f, CameraApi.GetProperty(h, P.LUCAM_PROP_BLUE_GAIN), 3);
        }

        [Fact]
        public void WhiteBalanceFromASnapshotSetsTheSnapshotGains()
        {
            // Bayer tiles R G / G B with red at half and blue at a quarter of green
            byte[] data = new byte[4 * 4];
            // Sites with odd x + y get green 100; the even sites are red 50 on even rows and blue
            // 25 on odd rows.
            for (int y = 0; y < 4; y++)
                for (int x = 0; x < 4; x++)
                    data[y * 4 + x] = (byte)((x + y) % 2 == 1 ? 100 : y % 2 == 0 ? 50 : 25);
            // Green is twice red and four times blue. With a red/green target of 1 and a
            // blue/green target of 1.5, the expected gains are 2 × 1 = 2 and 4 × 1.5 = 6, stored
            // as the snapshot gains.
            CameraApi.AdjustWhiteBalance(h, Snapshot(4, 4, 10), data, 1, 1.5f, new Rectangle(0, 0, 4, 4));
            Assert.Equal(2, CameraApi.GetProperty(h, P.LUCAM_PROP_SNAPSHOT_RED_GAIN));
            Assert.Equal(6, CameraApi.GetProperty(h, P.LUCAM_PROP_SNAPSHOT_BLUE_GAIN));
            // A window at (2, 2) of 4 by 4 runs past the edge of the 4 by 4 frame and is refused.
            Assert.Equal(E.InvalidParameter, Error(() => CameraApi.AdjustWhiteBalance(h, Snapshot(4, 4, 10), data, 1, 1, 2, 2, 4, 4)));
        }

        [Fact]
        public void PermanentBufferKeepsWhatIsWritten()
        {
            CameraApi.PermanentBufferWrite(h, new byte[] { 1, 2, 3 }, 10);
            // Reading from offset 9 takes one unwritten byte, 0, before the three bytes written at
            // offset 10.
            Assert.Equal(new byte[] { 0, 1, 2, 3 }, CameraApi.PermanentBufferRead(h, 9, 4));
            Assert.Equal(E.OutOfRange, Error(() => CameraApi.PermanentBufferRead(h, 2047, 2)));
        }

        [Fact]
        public void SynchronousSnapshotsFillEachCamerasBuffer()
        {
            int second = CameraApi.CameraOpen(2);
            var settings = new[] { Snapshot(4, 2, 10), Snapshot(4, 2, 20) };
            // The call declares two cameras but passes only one handle, so the wrapper throws
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => CameraApi.EnableSynchronousSnapshots(2, new[] { h }, settings));
            int sync = CameraApi.EnableSynchronousSnapshots(2, new[] { h, second }, settings);
            // Each buffer is 4 × 2 = 8 bytes, one byte per pixel in PF_8.
            byte[][] buffers = { new byte[8], new byte[8] };
            CameraApi.TakeSynchronousSnapshots(sync, buffers);
            // red, green / green, blue sites of the scene at 10 ms, and twice that at 20 ms
            Assert.Equal(new byte[] { 63, 102, 63, 102, 102, 51, 102, 51 }, buffers[0]);
            Assert.Equal(new byte[] { 127, 204, 127, 204, 204, 102, 204, 102 }, buffers[1]);
            CameraApi.DisableSynchronousSnapshots(sync);
            // Once disabled, the group handle is invalid.
            Assert.Equal(E.InvalidHandle, Error(() => CameraApi.DisableSynchronousSnapshots(sync)));
        }
    }
}
