using System;
using System.Linq;
using CatUnit;
using LorbeBex.CatLoggingData;
using LorbeBex.UsbInterface;
using Xunit;

namespace Cat.Tests
{
    /// <summary>
    /// UsbInterface against the stand-in unit, started in-process on a free port.
    /// </summary>
    public class UsbInterfaceTests : IDisposable
    {
        /// <summary>
        /// Device class that UnitPresent enumerates and compares against, ignoring case.
        /// </summary>
        private const string UnitClass = "{25dbce51-6c8f-4a72-8a6d-b54c2b4fc835}";
        private readonly CatUnitServer unit = new CatUnitServer();

        public UsbInterfaceTests()
        {
            unit.Start(0);
            LorbeBex.Properties.Settings.Default.CatUnitPort = unit.Port;
            UsbInterface.New();
        }

        public void Dispose()
        {
            unit.Stop();
        }

        private static bool UnitPresent()
        {
            using (DeviceDriverList list = new DeviceDriverList(new Guid(UnitClass), "test", IntPtr.Zero, Digcf.Present | Digcf.AllClasses))
            {
                return list.EnumDeviceInfo().Any(d => string.Compare(d.SetupClass.ToString(), UnitClass, true) == 0);
            }
        }

        /// <summary>
        /// Resets and initialises both buffers before setting words, so nothing from an earlier
        /// command remains; returns SendCommand's code, 0 on success.
        /// </summary>
        private static int Send(params uint[] words)
        {
            UsbInterface.ResetMessageBuffers();
            UsbInterface.InitCommandMessage();
            UsbInterface.InitResponseMessage();
            for (int i = 0; i < words.Length; i++)
            {
                UsbInterface.SetCommandMessage(i, words[i]);
            }
            return UsbInterface.SendCommand();
        }

        [Fact]
        public void ReplyWordsComeBackFromWhatWasWritten()
        {
            Assert.Equal(0, UsbInterface.Initialise());

            // Flash words written with 412 are read back by 409.
            Assert.Equal(0, Send(9, 3, 412, 3, 0x50000, 0x80, 11, 22, 33));
            // The read address 0x50080 is the write's base 0x50000 plus its offset 0x80.
            Assert.Equal(0, Send(5, 6, 409, 3, 0x50080));
            Assert.Equal(new uint[] { 11, 22, 33 }, Enumerable.Range(3, 3).Select(i => UsbInterface.GetResponseMessage(i)));
            // The word after the three read back is 0.
            Assert.Equal(0u, UsbInterface.GetResponseMessage(6));
        }

        [Fact]
        public void RawSectorStreamComesBackWhole()
        {
            const uint count = 22;
            uint[] request = { 5, 3, 0x130, 3801088, count };
            UsbInterface.ResetMessageBuffers();
            for (int i = 0; i < request.Length; i++)
            {
                UsbInterface.SetCommandMessage(i, request[i]);
            }
            // Word 5 is the sum of the five request words, 5+3+304+3801088+22 = 3801422. The reply
            // is raw sectors, so it is sent with WriteMessage and read with ReadBytes rather than
            // SendCommand.
            UsbInterface.SetCommandMessage(5, request.Aggregate(0u, (a, w) => a + w));
            Assert.Equal((int)CommandResponse.Success, UsbInterface.WriteMessage());

            // 22 sectors of 512 bytes, 11264 bytes.
            byte[] stream = new byte[count * 512];
            for (int s = 0; s < count; s++)
            {
                byte[] sector = new byte[512];
                Assert.Equal(0, UsbInterface.ReadBytes(ref sector, 512, 3000));
                sector.CopyTo(stream, s * 512);
            }
            byte[] extra = new byte[512];
            // A 23rd read must fail: the stream ends after count sectors.
            Assert.NotEqual(0, UsbInterface.ReadBytes(ref extra, 512, 3000));

            uint sum = 0;
            // Sums the 32-bit words of the first 21 sectors, with uint wrap-around, against the
            // first word of the last sector at offset 21 * 512 = 10752.
            for (uint offset = 0; offset < (count - 1) * 512; offset += 4)
            {
                sum += UsbMessage.ConvertToUint32(stream, offset);
            }
            Assert.Equal(UsbMessage.ConvertToUint32(stream, (count - 1) * 512), sum);

            DataLogControl entry = new DataLogControl();
            Assert.Equal(0, DataLogControl.Convert(stream, 0, ref entry));
            Assert.True(entry.IsValid());
        }

        [Fact]
        public void PresenceFollowsTheUnitAndSendFailsQuietlyWhenItIsGone()
        {
            Assert.True(UnitPresent());
            Assert.Equal(0, Send(3, 7, 408));

            unit.Stop();

            Assert.False(UnitPresent());
            int result = Send(3, 7, 408);
            Assert.True(result < 0);
            Assert.False(string.IsNullOrEmpty(UsbInterface.USBError(result)));
            Assert.NotEqual(0, UsbInterface.Initialise());
        }
    }
}
