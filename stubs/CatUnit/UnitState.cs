// Stand-in for the locator unit (see CatUnitServer.cs): the unit's memory and its answer to
// each command id of the USB protocol. Every reply is computed from this state.
using System;
using System.Collections.Generic;
using System.Text;
using LorbeBex.Global;
using LorbeBex.UsbInterface;

namespace CatUnit
{
    public partial class UnitState
    {
        public const int StatusUnknownCommand = 99;
        public const int StatusNoData = -3;

        public const uint DirectorySector = 3801088;
        public const uint DirectorySectors = 22;
        public const uint SectorBytes = 512;
        public const uint FlashSectorUnits = 0x8000;
        public const uint VersionSector = 0xC8000;
        public const uint CalibrationText = 0xB1000;
        public const uint LowBandReferences = 0xB0600;
        public const uint HighBandReferences = 0xB0640;

        private readonly object stateLock = new object();

        /// <summary>The 8 flash identity bytes (command 408); they key the record cipher.</summary>
        public byte[] Cfi = { 0x01, 0x7E, 0x22, 0x28, 0x22, 0x01, 0x51, 0xC3 };
        /// <summary>Protected blocks 0-4 as written (48 words), block 2 with its 45 user words.</summary>
        public readonly uint[][] Blocks = new uint[5][];
        public readonly uint[] UserFrame = new uint[45];
        /// <summary>Flash words keyed by 16-bit address (one word spans two addresses).</summary>
        public readonly Dictionary<uint, uint> Flash = new Dictionary<uint, uint>();
        public readonly Dictionary<uint, byte[]> Emmc = new Dictionary<uint, byte[]>();
        public TimeSpan RtcOffset = TimeSpan.Zero;
        public uint[] Power = new uint[9];
        public uint GpsModule = 3;
        public uint Sbas = 1;
        public uint Dgps = 1;
        public string GpsFirmware = "ROM CORE 3.01 (107888)";
        public string SerialNumber = "";

        private uint gpsComplete = 1;
        private uint gpsResult;
        private bool eraseDone = true;
        private uint frequencyDivisor;
        private uint selectedPage;
        private readonly List<byte> peripheral = new List<byte>();
        private uint peripheralSize;
        private readonly Queue<byte> rawStream = new Queue<byte>();

        private static readonly uint[] BlockSectors = { 0xC0000, 0xD8000, 0xE0000, 0xD0000, 0xF0000 };

        public UnitState(bool streamingUnit = false)
        {
            Seed(streamingUnit);
        }

        public DateTime Rtc
        {
            get { return DateTime.UtcNow + RtcOffset; }
        }

        /// <summary>
        /// Answers one framed command: c0 length, c1 reply length, c2 id, c3… arguments.
        /// Returns the status that SendCommand hands to the caller.
        /// </summary>
        public int Command(uint[] c, out uint[] reply)
        {
            lock (stateLock)
            {
                rawStream.Clear();
                uint id = Word(c, 2);
                int length = (int)Math.Max(3, Math.Min(Word(c, 1), 1024));
                uint[] words = new uint[1100];
                int status = Answer(id, c, words, ref length);
                reply = new uint[length];
                Array.Copy(words, reply, length);
                reply[0] = (uint)length;
                reply[1] = id;
                reply[2] = (uint)status;
                return status;
            }
        }

        private int Answer(uint id, uint[] c, uint[] r, ref int length)
        {
            switch (id)
            {
                case 0x12D: // eMMC initialise
                case 0x132: // eMMC erase poll: the erase is done at once
                    return 0;
                case 0x131: // eMMC erase
                    for (uint s = Word(c, 3); s < Word(c, 3) + Word(c, 4); s++)
                    {
                        Emmc.Remove(s);
                    }
                    return 0;
                case 403: // read one memory word
                    r[3] = ReadFlash(Word(c, 3));
                    return 0;
                case 404: // start flash sector erase
                    EraseFlashSector(Word(c, 3));
                    eraseDone = true;
                    return 1;
                case 405: // erase status
                    return eraseDone ? 1 : 0;
                case 408: // flash identity
                    for (int i = 0; i < 4; i++)
                    {
                        r[3 + i] = (uint)(Cfi[2 * i] | (Cfi[2 * i + 1] << 8));
                    }
                    return 0;
                case 409: // read flash words (also the enum-indexed flash read)
                    {
                        uint count = Math.Min(Word(c, 3), 1024);
                        length = (int)(3 + count);
                        for (uint i = 0; i < count; i++)
                        {
                            r[3 + i] = ReadFlash(Word(c, 4) + 2 * i);
                        }
                        return 0;
                    }
                case 412: // write flash words
                    {
                        uint address = Word(c, 4) + Word(c, 5);
                        for (uint i = 0; i < Word(c, 3); i++)
                        {
                            Flash[address + 2 * i] = Word(c, 6 + (int)i);
                        }
                        return 0;
                    }
                case 413: // flash CRC over n 16-bit units
                    {
                        uint accum = 0xFFFF;
                        for (uint unit = 0; unit < Word(c, 4); unit += 2)
                        {
                            uint word = ReadFlash(Word(c, 3) + unit);
                            accum = CrcAccum(word & 0xFFFF, accum);
                            accum = CrcAccum(word >> 16, accum);
                        }
                        r[3] = accum;
                        return 0;
                    }
                case 502: // conversion
                    r[3] = frequencyDivisor;
                    return 0;
                case 501: // feedback level
                case 504: // calc frequency
                case 507: // reset
                case 508: // bypass / gain
                    return 0;
                case 506: // locate readings around the stored reference for the selected page
                    {
                        float reference = LocateReference();
                        for (int i = 0; i < 10; i++)
                        {
                            float spread = (i % 2 == 0 ? 1 : -1) * 0.0005f * reference;
                            r[3 + i] = UsbMessage.ConvertToU32(reference + spread);
                        }
                        for (int i = 0; i < 4; i++)
                        {
                            r[13 + i] = (uint)(90 * i);
                        }
                        return 0;
                    }
                case 511: // set frequency
                    frequencyDivisor = Word(c, 3);
                    return 0;
                case 512: // select page
                    selectedPage = Word(c, 3);
                    return 0;
                case 605: // read protected block
                    {
                        uint block = Word(c, 3);
                        if (block > 4)
                        {
                            return 111;
                        }
                        length = block == 2 ? 96 : 51;
                        if (Blocks[block] != null)
                        {
                            Array.Copy(Blocks[block], 0, r, 3, 48);
                            if (block == 2)
                            {
                                Array.Copy(UserFrame, 0, r, 51, 45);
                            }
                        }
                        return 0;
                    }
                case 606: // write protected block
                    {
                        uint block = Word(c, 3);
                        if (block > 4)
                        {
                            return 111;
                        }
                        Blocks[block] = new uint[48];
                        for (int i = 0; i < 48; i++)
                        {
                            Blocks[block][i] = Word(c, 4 + i);
                        }
                        if (block == 2)
                        {
                            for (int i = 0; i < 45; i++)
                            {
                                UserFrame[i] = Word(c, 52 + i);
                            }
                        }
                        return 0;
                    }
                case 608: // odometer cycle mode
                case 1001: // codec control
                    return 0;
                case 701: // power-supply readings
                    Array.Copy(Power, 0, r, 3, Power.Length);
                    return 0;
                case 1120: // battery status: 1 = low (below 2.0 V)
                    r[3] = Power[5] < 512 ? 1u : 0u;
                    return 0;
                case 1201: // GPS module
                    r[3] = GpsModule;
                    return 0;
                case 1202: // GPS firmware text
                    {
                        byte[] text = new byte[4 * 32];
                        Encoding.ASCII.GetBytes(GpsFirmware, 0, Math.Min(GpsFirmware.Length, text.Length), text, 0);
                        for (int i = 0; i < 32; i++)
                        {
                            r[3 + i] = BitConverter.ToUInt32(text, 4 * i);
                        }
                        return 0;
                    }
                case 1203: // read SBAS
                    r[3] = Sbas;
                    return 0;
                case 1204: // read DGPS
                    r[3] = Dgps;
                    return 0;
                case 1205: // write SBAS: 1 and 2 both switch it on
                    Sbas = Word(c, 3) != 0 ? 1u : 0u;
                    return GpsDone();
                case 1200: // GPS power: 0 on, 2 off
                case 1207: // NMEA on
                case 1208: // GPS RTC
                    return GpsDone();
                case 1209: // last GPS result
                    r[3] = gpsResult;
                    return 0;
                case 1213: // GPS reset
                    Sbas = 1;
                    Dgps = 1;
                    return GpsDone();
                case 1220: // GPS command complete
                    r[3] = gpsComplete;
                    return 0;
                case 1300: // reset peripheral sequencer
                    peripheral.Clear();
                    peripheralSize = 0;
                    return 0;
                case 1301: // initialise sequencer
                    return 0;
                case 1302: // erase peripheral for a file of c3 bytes
                    peripheral.Clear();
                    peripheralSize = Word(c, 3);
                    return 0;
                case 1303: // write c3 words of the peripheral image
                    for (int i = 0; i < Word(c, 3); i++)
                    {
                        peripheral.AddRange(BitConverter.GetBytes(Word(c, 4 + i)));
                    }
                    return 0;
                case 1304: // finish
                    return 0;
                case 1305: // peripheral CRC as four ASCII hex digits, first digit in the low byte
                    {
                        ushort crc = 0xFFFF;
                        for (int i = 0; i < peripheralSize && i < peripheral.Count; i++)
                        {
                            crc = Crc16Byte(crc, peripheral[i]);
                        }
                        r[3] = BitConverter.ToUInt32(Encoding.ASCII.GetBytes(crc.ToString("X4")), 0);
                        return 0;
                    }
                case (uint)CommandHandler.StandardCommand.GetRtc:
                    {
                        DateTime now = Rtc;
                        r[3] = (uint)now.Year;
                        r[4] = (uint)now.Month;
                        r[5] = (uint)now.Day;
                        r[6] = (uint)now.Hour;
                        r[7] = (uint)now.Minute;
                        r[8] = (uint)now.Second;
                        return 0;
                    }
                case (uint)CommandHandler.StandardCommand.SetRtc:
                    try
                    {
                        DateTime set = new DateTime((int)Word(c, 3), (int)Word(c, 4), (int)Word(c, 5),
                            (int)Word(c, 6), (int)Word(c, 7), (int)Word(c, 8), DateTimeKind.Utc);
                        RtcOffset = set - DateTime.UtcNow;
                        return 0;
                    }
                    catch (ArgumentException)
                    {
                        return 1;
                    }
                default:
                    return StatusUnknownCommand;
            }
        }

        /// <summary>
        /// A raw request (WriteMessage): 304 queues the sectors asked for plus a checksum block;
        /// the stress-diagnostic cancel queues one diagnostic packet.
        /// </summary>
        public int RawWrite(uint[] c)
        {
            lock (stateLock)
            {
                rawStream.Clear();
                if (Word(c, 2) == 0x130)
                {
                    uint sum = 0;
                    for (int i = 0; i < 5; i++)
                    {
                        sum += Word(c, i);
                    }
                    if (sum != Word(c, 5))
                    {
                        return 0; // a corrupt request is ignored: nothing is streamed
                    }
                    uint start = Word(c, 3);
                    uint count = Word(c, 4);
                    uint checksum = 0;
                    for (uint s = 0; s + 1 < count; s++)
                    {
                        byte[] sector = ReadSector(start + s);
                        for (int i = 0; i < sector.Length; i += 4)
                        {
                            checksum += BitConverter.ToUInt32(sector, i);
                        }
                        Enqueue(sector);
                    }
                    byte[] last = new byte[SectorBytes];
                    BitConverter.GetBytes(checksum).CopyTo(last, 0);
                    Enqueue(last);
                    return 0;
                }
                if (Word(c, 0) == (uint)CatRequest.Diagnostic && Word(c, 1) == (uint)CommandID_e.CommandID_ERR_STRESS
                    && Word(c, 2) == (uint)(CommandID_e.CommandID_ERR_Cancel | CommandID_e.CommandID_ERR_Write))
                {
                    uint[] packet = new uint[128];
                    packet[0] = 2;
                    packet[1] = (uint)CatReply.Diagnostic;
                    packet[2] = packet[0] + packet[1];
                    byte[] bytes = new byte[SectorBytes];
                    for (int i = 0; i < packet.Length; i++)
                    {
                        BitConverter.GetBytes(packet[i]).CopyTo(bytes, 4 * i);
                    }
                    Enqueue(bytes);
                    return 0;
                }
                return StatusUnknownCommand;
            }
        }

        /// <summary>
        /// The next count bytes of the raw stream, or StatusNoData when fewer are queued.
        /// </summary>
        public int RawRead(int count, out byte[] data)
        {
            lock (stateLock)
            {
                if (count <= 0 || rawStream.Count < count)
                {
                    data = new byte[0];
                    return StatusNoData;
                }
                data = new byte[count];
                for (int i = 0; i < count; i++)
                {
                    data[i] = rawStream.Dequeue();
                }
                return 0;
            }
        }

        #region Memory helpers
        private static uint Word(uint[] c, int index)
        {
            return index < c.Length ? c[index] : 0;
        }

        public uint ReadFlash(uint address)
        {
            uint value;
            return Flash.TryGetValue(address, out value) ? value : 0xFFFFFFFF;
        }

        private void EraseFlashSector(uint address)
        {
            uint start = address - address % FlashSectorUnits;
            List<uint> erased = new List<uint>();
            foreach (uint key in Flash.Keys)
            {
                if (key >= start && key < start + FlashSectorUnits)
                {
                    erased.Add(key);
                }
            }
            foreach (uint key in erased)
            {
                Flash.Remove(key);
            }
            int block = Array.IndexOf(BlockSectors, start);
            if (block >= 0)
            {
                Blocks[block] = null;
                if (block == 2)
                {
                    Array.Clear(UserFrame, 0, UserFrame.Length);
                }
            }
        }

        private byte[] ReadSector(uint sector)
        {
            byte[] data;
            return Emmc.TryGetValue(sector, out data) ? data : new byte[SectorBytes];
        }

        private void Enqueue(byte[] bytes)
        {
            foreach (byte b in bytes)
            {
                rawStream.Enqueue(b);
            }
        }

        private int GpsDone()
        {
            gpsComplete = 1;
            gpsResult = 0;
            return 0;
        }

        /// <summary>
        /// The reference the locate readings centre on: old top for the select page (1 Low,
        /// 3 High), old bottom for the search page (2 Low, 4 High).
        /// </summary>
        private float LocateReference()
        {
            uint bandBase = selectedPage >= 3 ? HighBandReferences : LowBandReferences;
            uint address = bandBase + (selectedPage % 2 == 1 ? 6u : 8u);
            return UsbMessage.ConvertToSingle(ReadFlash(address));
        }

        /// <summary>The firmware's flash CRC step (command 413).</summary>
        private static uint CrcAccum(uint data, uint accum)
        {
            data <<= 8;
            for (int i = 0; i < 8; ++i)
            {
                if (((data ^ accum) & 0x8000) != 0)
                {
                    accum = (accum << 1) ^ 0x1021;
                }
                else
                {
                    accum <<= 1;
                }
                data <<= 1;
            }
            return accum;
        }

        /// <summary>The peripheral CRC step (command 1305): reflected 0x8408, inverted and byte-swapped.</summary>
        private static ushort Crc16Byte(ushort crc, byte value)
        {
            int window = value;
            for (int i = 0; i < 8; i++)
            {
                if (((crc ^ window) & 1) != 0)
                {
                    crc = (ushort)((crc >> 1) ^ 0x8408);
                }
                else
                {
                    crc = (ushort)(crc >> 1);
                }
                window >>= 1;
            }
            crc = (ushort)~crc;
            return (ushort)((crc << 8) | (crc >> 8));
        }
        #endregion
    }
}
