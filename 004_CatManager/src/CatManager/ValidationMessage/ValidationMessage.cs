/*
 * Runs a frequency verification against a USB-attached device and records the outcome in a
 * ValidationFrequencyData. Every private helper follows one pattern: it clears and initialises the
 * shared UsbInterface command and response buffers, fills numbered command words, calls
 * SendCommand, stops on a non-zero result, then prints response word 0 and reads any further
 * words. Send chains these helpers in a fixed order: reset, bypass, five memory reads for stored
 * settings and reference values, and a frequency and feedback setup that depends on the Frequency
 * choice. It then takes averaged measurements from two pages, checks them against the stored
 * values within tolerances, and switches back to page 0. Because each helper resets the same
 * buffers before use, a response has to be read before the next helper runs.
 */
namespace CatManager.ValidationMessage
{
    using LorbeBex.ExceptionLog;
    using LorbeBex.LanguageData;
    using LorbeBex.UsbInterface;
    using LorbeBex.WebServiceInterface;
    using CatManager.SystemData;
    using CatManager.SystemMessageData;
    using CatManager.ValidationForm.ValidationData;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Threading;

    /// <summary>
    /// Holds only constants, and all device state sits in UsbInterface, so one instance can run
    /// Send again without setup.
    /// </summary>
    public class ValidationMessage
    {
        /// <summary>
        /// Base device memory address of the stored verification settings; a start divisor is added
        /// to it to pick the Low or High block.
        /// </summary>
        private const int VerificationDivisorBase = 0xB0000;
        /// <summary>
        /// Offset of the Low frequency block: reads start at 0xB0000 + 0x600 = 0xB0600 and step by
        /// 2 up to 0xB0608.
        /// </summary>
        private const int VerificationLowStartDivisor = 0x600;
        /// <summary>
        /// Offset of the High frequency block: reads run from 0xB0640 to 0xB0648 in steps of 2.
        /// </summary>
        private const int VerificationHighStartDivisor = 0x640;
        /// <summary>
        /// Nothing to initialise, since instances hold no per-object state.
        /// </summary>
        public ValidationMessage()
        {
        }

        /// <summary>
        /// Sends a four-word command with code 0x1FB and argument 1, and returns SendCommand's
        /// result. Response word 0 is only printed next to 3, the value written to word 1; it is
        /// not compared, so a mismatch does not change the return value.
        /// </summary>
        private int ResetMessage()
        {
            int ret = 0;
            try
            {
                UsbInterface.ResetMessageBuffers();
                UsbInterface.InitCommandMessage();
                UsbInterface.InitResponseMessage();

                uint val = 1;
                UsbInterface.SetCommandMessage(0, 3u);
                UsbInterface.SetCommandMessage(1, 3u);
                UsbInterface.SetCommandMessage(2, 0x001FB);  //507
                UsbInterface.SetCommandMessage(3, val);

                // A non-zero result from the transfer is passed straight back, and the response is
                // not read.
                ret = UsbInterface.SendCommand();
                if (ret != 0)
                {
                    return (ret);
                }

                uint expectedRet = UsbInterface.GetResponseMessage(0);
                string outputLine = string.Format(LanguageData.Instance.GetTagFromName("CmdExpectedRet"), expectedRet, 3);
                Console.WriteLine(outputLine);
            }
            catch (System.Exception exc)
            {
                // Exceptions are logged and swallowed; ret then holds whatever SendCommand
                // returned, or 0 if the throw came before it, so the caller sees 0 in that case.
                ExceptionLog.Instance.Write("ResetMessage error.", exc);
            }

            return (ret);
        }
        /// <summary>
        /// Same exchange as ResetMessage but with code 0x1FC, and word 3 carries the Gain value;
        /// casting through byte turns Gain.High into 1 and Gain.Low into 0.
        /// </summary>
        private int BypassMessage(Gain gain)
        {
            int ret = 0;
            try
            {
                UsbInterface.ResetMessageBuffers();
                UsbInterface.InitCommandMessage();
                UsbInterface.InitResponseMessage();

                uint val = (byte)gain;
                UsbInterface.SetCommandMessage(0, 4u);
                UsbInterface.SetCommandMessage(1, 3u);
                UsbInterface.SetCommandMessage(2, 0x001FC);
                UsbInterface.SetCommandMessage(3, val);

                ret = UsbInterface.SendCommand();
                if (ret != 0)
                {
                    return (ret);
                }

                uint expectedRet = UsbInterface.GetResponseMessage(0);
                string outputLine = string.Format(LanguageData.Instance.GetTagFromName("CmdExpectedRet"), expectedRet, 3);
                Console.WriteLine(outputLine);
            }
            catch (System.Exception exc)
            {
                ExceptionLog.Instance.Write("BypassMessage error.", exc);
            }

            return (ret);
        }
        /// <summary>
        /// Six-word command with code 0x1F8 that carries three integers in words 3 to 5, each cast
        /// to uint; a negative int arrives as a large unsigned value, for example -1 as 0xFFFFFFFF.
        /// </summary>
        private int CalcFrequencyMessage(int dividerParam, int preScaler, int highLow)
        {
            int ret = 0;
            try
            {
                UsbInterface.ResetMessageBuffers();
                UsbInterface.InitCommandMessage();
                UsbInterface.InitResponseMessage();

                UsbInterface.SetCommandMessage(0, 6u);
                UsbInterface.SetCommandMessage(1, 3u);
                UsbInterface.SetCommandMessage(2, 0x001F8);
                UsbInterface.SetCommandMessage(3, (uint)dividerParam);
                UsbInterface.SetCommandMessage(4, (uint)preScaler);
                UsbInterface.SetCommandMessage(5, (uint)highLow);

                ret = UsbInterface.SendCommand();
                if (ret != 0)
                {
                    return ret;
                }

                uint expectedRet = UsbInterface.GetResponseMessage(0);
                string outputLine = string.Format(LanguageData.Instance.GetTagFromName("CmdExpectedRet"), expectedRet, 3);
                Console.WriteLine(outputLine);
            }
            catch (System.Exception exc)
            {
                ExceptionLog.Instance.Write("CalcFrequencyMessage error.", exc);
            }

            return (ret);
        }
        /// <summary>
        /// Reads one 32-bit word from a device address: code 0x193 with the address in word 3, and
        /// the result comes back in response word 3. value is written only after a successful send,
        /// so on failure or exception the caller's variable keeps its previous contents.
        /// </summary>
        private int ReadMemoryMessage(uint address, ref uint value)
        {
            int ret = 0;
            try
            {
                UsbInterface.ResetMessageBuffers();
                UsbInterface.InitCommandMessage();
                UsbInterface.InitResponseMessage();

                UsbInterface.SetCommandMessage(0, 4u);
                UsbInterface.SetCommandMessage(1, 4u);
                UsbInterface.SetCommandMessage(2, 0x00193);  //403
                UsbInterface.SetCommandMessage(3, address);

                ret = UsbInterface.SendCommand();
                if (ret != 0)
                {
                    return (ret);
                }

                uint expectedRet = UsbInterface.GetResponseMessage(0);
                // Here 4 is printed as the expected value, matching word 1 of this command rather
                // than the 3 used by the other helpers.
                string outputLine = string.Format(LanguageData.Instance.GetTagFromName("CmdExpectedRet"), expectedRet, 4);
                Console.WriteLine(outputLine);

                value = UsbInterface.GetResponseMessage(3);
            }
            catch (System.Exception exc)
            {
                ExceptionLog.Instance.Write("ReadMemoryMessage error.", exc);
            }

            return (ret);
        }
        /// <summary>
        /// Five-word command with code 0x1FF carrying a divider and a page number; Send calls it
        /// with page 1 before measuring and page 0 at the end.
        /// </summary>
        private int SetFrequencyMessage(uint divider, uint page)
        {
            int ret = 0;
            try
            {
                UsbInterface.ResetMessageBuffers();
                UsbInterface.InitCommandMessage();
                UsbInterface.InitResponseMessage();

                UsbInterface.SetCommandMessage(0, 5u);
                UsbInterface.SetCommandMessage(1, 3u);
                UsbInterface.SetCommandMessage(2, 0x001FF);  //511
                UsbInterface.SetCommandMessage(3, divider);
                UsbInterface.SetCommandMessage(4, page);

                ret = UsbInterface.SendCommand();
                if (ret != 0)
                {
                    return (ret);
                }

                uint expectedRet = UsbInterface.GetResponseMessage(0);
                string outputLine = string.Format(LanguageData.Instance.GetTagFromName("CmdExpectedRet"), expectedRet, 3);
                Console.WriteLine(outputLine);
            }
            catch (System.Exception exc)
            {
                ExceptionLog.Instance.Write("SetFrequencyMessage error.", exc);
            }

            return (ret);
        }
        /// <summary>
        /// Three-word command with code 0x1F6 and no arguments; besides word 0 it prints response
        /// word 3 through the ConversionCount text, but it returns only the transfer result, so the
        /// count is not passed back.
        /// </summary>
        private int ConversionMessage()
        {
            int ret = 0;
            try
            {
                UsbInterface.ResetMessageBuffers();
                UsbInterface.InitCommandMessage();
                UsbInterface.InitResponseMessage();

                UsbInterface.SetCommandMessage(0, 3u);
                UsbInterface.SetCommandMessage(1, 3u);
                UsbInterface.SetCommandMessage(2, 0x001F6);  //502

                ret = UsbInterface.SendCommand();
                if (ret != 0)
                {
                    return (ret);
                }

                uint expectedRet = UsbInterface.GetResponseMessage(0);
                string outputLine = string.Format(LanguageData.Instance.GetTagFromName("CmdExpectedRet"), expectedRet, 3);
                Console.WriteLine(outputLine);

                uint val = UsbInterface.GetResponseMessage(3);
                outputLine = string.Format(LanguageData.Instance.GetTagFromName("ConversionCount"), val);
                Console.WriteLine(outputLine);
            }
            catch (System.Exception exc)
            {
                ExceptionLog.Instance.Write("ConversionMessage error.", exc);
            }

            return (ret);
        }
        /// <summary>
        /// Sends a float in word 3 of a code 0x1F5 command after UsbMessage.ConvertToU32 has turned
        /// it into a 32-bit word. The conversion runs inside the try, so a throw there is logged
        /// and 0 is returned without anything being sent.
        /// </summary>
        private int FeedbackLevelMessage(float level)
        {
            int ret = 0;
            try
            {
                uint val = UsbMessage.ConvertToU32(level);

                UsbInterface.ResetMessageBuffers();
                UsbInterface.InitCommandMessage();
                UsbInterface.InitResponseMessage();

                UsbInterface.SetCommandMessage(0, 4u);
                UsbInterface.SetCommandMessage(1, 3u);
                UsbInterface.SetCommandMessage(2, 0x001F5);  //501
                UsbInterface.SetCommandMessage(3, val);

                ret = UsbInterface.SendCommand();
                if (ret != 0)
                {
                    return (ret);
                }

                uint expectedRet = UsbInterface.GetResponseMessage(0);
                string outputLine = string.Format(LanguageData.Instance.GetTagFromName("CmdExpectedRet"), expectedRet, 3);
                Console.WriteLine(outputLine);
            }
            catch (System.Exception exc)
            {
                ExceptionLog.Instance.Write("FeedbackLevelMessage error.", exc);
            }

            return (ret);
        }
        /// <summary>
        /// Code 0x200 command carrying one divider; it waits 10 ms after a successful exchange,
        /// while a failed send returns at once without the pause.
        /// </summary>
        private int DividerDWellTimeMessage(uint divider)
        {
            int ret = 0;
            try
            {
                UsbInterface.ResetMessageBuffers();
                UsbInterface.InitCommandMessage();
                UsbInterface.InitResponseMessage();

                UsbInterface.SetCommandMessage(0, 4u);
                UsbInterface.SetCommandMessage(1, 3u);
                UsbInterface.SetCommandMessage(2, 0x00200);  //512
                UsbInterface.SetCommandMessage(3, divider);

                ret = UsbInterface.SendCommand();
                if (ret != 0)
                {
                    return (ret);
                }

                uint expectedRet = UsbInterface.GetResponseMessage(0);
                string outputLine = string.Format(LanguageData.Instance.GetTagFromName("CmdExpectedRet"), expectedRet, 3);
                Console.WriteLine(outputLine);

                Thread.Sleep(10);
            }
            catch (System.Exception exc)
            {
                ExceptionLog.Instance.Write("DividerDWellTimeMessage error.", exc);
            }

            return (ret);
        }
        /// <summary>
        /// Fetches one batch of readings. It first sends the divider through
        /// DividerDWellTimeMessage and waits 1.5 s, then sends code 0x1FA with 17 in word 1 and
        /// unpacks the response into count LocateVector entries. Entries are appended to res, so
        /// the caller has to clear the list between batches, as Send does.
        /// </summary>
        private int GetLocate(int count, ref List<LocateVector> res, int divider)
        {
            int ret = 0;
            try
            {
                ret = DividerDWellTimeMessage((uint)divider);
                if (ret != 0)
                {
                    return (ret);
                }

                // This wait sits between the divider command and the read and is paid on every
                // batch, so Send's two batches spend at least 3 s here.
                Thread.Sleep(1500);

                UsbInterface.ResetMessageBuffers();
                UsbInterface.InitCommandMessage();
                UsbInterface.InitResponseMessage();

                UsbInterface.SetCommandMessage(0, 3u);
                UsbInterface.SetCommandMessage(1, 17u);
                UsbInterface.SetCommandMessage(2, 0x001FA);  //506

                ret = UsbInterface.SendCommand();
                if (ret != 0)
                {
                    return (ret);
                }

                uint expectedRet = UsbInterface.GetResponseMessage(0);
                string outputLine = string.Format(LanguageData.Instance.GetTagFromName("CmdExpectedRet"), expectedRet, 17);
                Console.WriteLine(outputLine);

                // Magnitudes start at response word 3, one per entry, so with count 10 they come
                // from words 3 to 12. The phase words are fixed at 13 to 16, so every entry gets
                // the same four phases, and a count above 10 would read phase words as magnitudes.
                int start = 3;
                for (int itr = 0; itr < count; itr++)
                {
                    LocateVector vect = new LocateVector();
                    uint rawData = UsbInterface.GetResponseMessage(start + itr);
                    // Only the magnitude goes through UsbMessage.ConvertToSingle; the phases are
                    // assigned from the raw words with no such step.
                    vect.CH1Magnitude = UsbMessage.ConvertToSingle(rawData);
                    vect.CH1Phase = UsbInterface.GetResponseMessage(start + 10);
                    vect.CH2Phase = UsbInterface.GetResponseMessage(start + 11);
                    vect.CH3Phase = UsbInterface.GetResponseMessage(start + 12);
                    vect.CH4Phase = UsbInterface.GetResponseMessage(start + 13);
                    res.Add(vect);
                }

                Thread.Sleep(10);
            }
            catch (System.Exception exc)
            {
                // The log text names GetLocateMessage, and a throw partway through leaves the
                // entries already added in res.
                ExceptionLog.Instance.Write("GetLocateMessage error.", exc);
            }

            return (ret);
        }
        /// <summary>
        /// Runs one full verification for the chosen frequency and fills freqData along the way.
        /// Each failing step posts a localised error through SytemMessageData and returns its
        /// result at once, which can leave freqData partly filled and its Status untouched. A
        /// return of 0 means the device exchanges succeeded, whether or not the checks passed; the
        /// pass or fail outcome is in freqData.Status.
        /// </summary>
        public int Send(Frequency frequency, ref ValidationFrequencyData freqData)
        {
            int ret = 0;
            try
            {
                string line = string.Empty;
                ret = ResetMessage();
                if (ret != 0)
                {
                    line = LanguageData.Instance.GetTagFromName("VerificationFailedReset", "Reset failed.");
                    SytemMessageData.Instance.Text(line, SytemMessageData.Message.Error);
                    return (ret);
                }

                // 20 ms pauses separate the reset, the bypass and the later commands.
                Thread.Sleep(20);

                // Gain.High is sent on both the Low and the High path.
                ret = BypassMessage(Gain.High);
                if (ret != 0)
                {
                    line = LanguageData.Instance.GetTagFromName("VerificationFailedBypass", "Initialize failed.");
                    SytemMessageData.Instance.Text(line, SytemMessageData.Message.Error);
                    return (ret);
                }

                Thread.Sleep(20);

                int value = 0;
                // Only the start offset differs here: Low uses 0x600 and High 0x640, and the five
                // reads below walk forward from it.
                if (frequency == Frequency.High)
                {
                    value = VerificationHighStartDivisor;
                    line = LanguageData.Instance.GetTagFromName("VerificationTargetFrequencyHigh", "Set High Frequency.");
                    SytemMessageData.Instance.Text(line, SytemMessageData.Message.Information);
                }
                else
                {
                    value = VerificationLowStartDivisor;
                    line = LanguageData.Instance.GetTagFromName("VerificationTargetFrequencyLow", "Set Low Frequency.");
                    SytemMessageData.Instance.Text(line, SytemMessageData.Message.Information);
                }

                // countValue sets how many vectors each GetLocate batch returns and is also the
                // divisor for the averages.
                int countValue = 10;
                uint divisor = 0;
                int preScaler = 0;
                HighLow highLow = HighLow.Undefined;
                // Fixed at THREEWR, which reaches CalcFrequencyMessage as 0.
                ThreeWR_Square THWR_SQUARE = ThreeWR_Square.THREEWR;
                float topOldValue = 0;
                float bottomOldValue = 0;
                uint retCmd = 0;
                // First of five reads, at offset +0: the divisor, which is kept in freqData. For
                // Low this reads 0xB0600.
                ret = ReadMemoryMessage((uint)(VerificationDivisorBase + value), ref retCmd);
                if (ret != 0)
                {
                    line = LanguageData.Instance.GetTagFromName("VerificationFailedCalcDivisor", "Calc Divisor failed.");
                    SytemMessageData.Instance.Text(line, SytemMessageData.Message.Error);
                    return (ret);
                }
                divisor = retCmd;
                freqData.Divisor = divisor;

                // Offset +2 holds the preScaler.
                value += 2;
                ret = ReadMemoryMessage((uint)(VerificationDivisorBase + value), ref retCmd);
                if (ret != 0)
                {
                    line = LanguageData.Instance.GetTagFromName("VerificationFailedCalcPreScaler", "Calc preScaler failed.");
                    SytemMessageData.Instance.Text(line, SytemMessageData.Message.Error);
                    return (ret);
                }
                preScaler = (int)retCmd;
                freqData.PreScalar = preScaler;

                value += 2;
                // Offset +4 holds the HighLow selector. Only its low byte is kept, so 0 means
                // High, 1 Low and 2 Undefined; it feeds the frequency maths but is not stored in
                // freqData.
                ret = ReadMemoryMessage((uint)(VerificationDivisorBase + value), ref retCmd);
                if (ret != 0)
                {
                    line = LanguageData.Instance.GetTagFromName("VerificationFailedCalcHighLow", "Calc highLow failed.");
                    SytemMessageData.Instance.Text(line, SytemMessageData.Message.Error);
                    return (ret);
                }
                highLow = (HighLow)((byte)retCmd);
                value += 2;

                // Offsets +6 and +8 hold the reference top and bottom readings as raw words. They
                // are converted to float and stored as the old results that the new measurements
                // are compared against.
                ret = ReadMemoryMessage((uint)(VerificationDivisorBase + value), ref retCmd);
                if (ret != 0)
                {
                    line = LanguageData.Instance.GetTagFromName("VerificationFailedCalcTopValue", "Calc top value failed.");
                    SytemMessageData.Instance.Text(line, SytemMessageData.Message.Error);
                    return (ret);
                }
                topOldValue = UsbMessage.ConvertToSingle(retCmd);
                freqData.OldTopResult = topOldValue;

                value += 2;
                ret = ReadMemoryMessage((uint)(VerificationDivisorBase + value), ref retCmd);
                if (ret != 0)
                {
                    line = LanguageData.Instance.GetTagFromName("VerificationFailedCalcBottomValue", "Calc bottom value failed.");
                    SytemMessageData.Instance.Text(line, SytemMessageData.Message.Error);
                    return (ret);
                }
                bottomOldValue = UsbMessage.ConvertToSingle(retCmd);
                freqData.OldBottomResult = bottomOldValue;

                // Base frequency from the divisor: a divisor of 9375 gives 75000000 / 9375.5,
                // about 7999.57, and a divisor of 0 gives 150000000.
                float freqTmp = (float)(75000000.0 / (divisor + 0.5));

                if (frequency == Frequency.High)
                {
                    // The High path passes preScaler, the HighLow byte and the THREEWR value as
                    // the three words of CalcFrequencyMessage, in that order.
                    ret = CalcFrequencyMessage(preScaler, (byte)highLow, (int)THWR_SQUARE);
                    if (ret != 0)
                    {
                        line = LanguageData.Instance.GetTagFromName("VerificationFailedSetFrequency", "Set frequency failed.");
                        SytemMessageData.Instance.Text(line, SytemMessageData.Message.Error);
                        return (ret);
                    }
                    // The shift is 12500000 / preScaler: with preScaler 100 that is 125000, so
                    // High gives freqTmp + 125000 and Low freqTmp - 125000. The division is in
                    // float, so a preScaler of 0 yields infinity instead of throwing, and an
                    // Undefined selector leaves temp at 0.
                    float freqInc = 12500000f / preScaler;
                    float temp = 0.0f;
                    if ((byte)highLow == (byte)HighLow.High)
                    {
                        temp = (float)(freqTmp + freqInc);
                    }
                    if (highLow == HighLow.Low)
                    {
                        temp = (float)(freqTmp - freqInc);
                    }

                    ret = FeedbackLevelMessage(temp);
                    if (ret != 0)
                    {
                        line = string.Concat(LanguageData.Instance.GetTagFromName("VerificationFailedSetFeedbackLevel", "Set feedback level failed."), UsbMessage.FREQ_INDICATOR, freqTmp.ToString());
                        SytemMessageData.Instance.Text(line, SytemMessageData.Message.Error);
                        return (ret);
                    }
                }
                else
                {
                    // The Low path runs ConversionMessage and sends the unshifted base frequency
                    // as the feedback level.
                    ret = ConversionMessage();
                    if (ret != 0)
                    {
                        line = LanguageData.Instance.GetTagFromName("VerificationFailedConversion", "Conversion failed.");
                        SytemMessageData.Instance.Text(line, SytemMessageData.Message.Error);
                        return (ret);
                    }
                    Thread.Sleep(20);

                    ret = FeedbackLevelMessage(freqTmp);
                    if (ret != 0)
                    {
                        line = string.Concat(LanguageData.Instance.GetTagFromName("VerificationFailedSetFeedbackLevel", "Set feedback level failed."), UsbMessage.FREQ_INDICATOR, freqTmp.ToString());
                        SytemMessageData.Instance.Text(line, SytemMessageData.Message.Error);
                        return (ret);
                    }
                }
                // The stored divisor is written with page 1 before any measuring.
                ret = SetFrequencyMessage(divisor, 1);
                if (ret != 0)
                {
                    line = string.Concat(LanguageData.Instance.GetTagFromName("VerificationAverage", "Get average."), UsbMessage.FREQ_INDICATOR, freqTmp.ToString());
                    SytemMessageData.Instance.Text(line, SytemMessageData.Message.Error);
                    return (ret);
                }

                // These three waits add up to 3.02 s before the first batch is read.
                Thread.Sleep(20);

                Thread.Sleep(1000);

                Thread.Sleep(2000);
                int selectAvgPage = 0;
                int searchAvgPage = 0;
                // High reads pages 3 and 4 for the top and bottom averages, Low reads pages 1 and
                // 2; the page number reaches GetLocate as its divider argument.
                if (frequency == Frequency.High)
                {
                    selectAvgPage = 3;
                    searchAvgPage = 4;
                }
                else
                {
                    selectAvgPage = 1;
                    searchAvgPage = 2;
                }
                // Both tolerances default to 0.005, that is ±0.5 %, and are replaced only when
                // GetSystemRecord does not return -1. The value arrives in siteID and is parsed
                // with the invariant culture, so a decimal point is expected; text that does not
                // parse throws and ends Send in the outer catch.
                float topTolerance = 0.005f;
                float bottomTolerance = 0.005f;
                string siteID = string.Empty;
                string dateTime = string.Empty;
                if (frequency == Frequency.High)
                {
                    if (WebServiceInterface.Instance.GetSystemRecord(SystemDataName.HighFrequencyToleranceBottom, ref siteID, ref dateTime) != -1)
                    {
                        bottomTolerance = Convert.ToSingle(siteID, CultureInfo.InvariantCulture);
                    }
                    if (WebServiceInterface.Instance.GetSystemRecord(SystemDataName.HighFrequencyToleranceTop, ref siteID, ref dateTime) != -1)
                    {
                        topTolerance = Convert.ToSingle(siteID, CultureInfo.InvariantCulture);
                    }
                }
                else
                {
                    if (WebServiceInterface.Instance.GetSystemRecord(SystemDataName.LowFrequencyToleranceBottom, ref siteID, ref dateTime) != -1)
                    {
                        bottomTolerance = Convert.ToSingle(siteID, CultureInfo.InvariantCulture);
                    }

                    if (WebServiceInterface.Instance.GetSystemRecord(SystemDataName.LowFrequencyToleranceTop, ref siteID, ref dateTime) != -1)
                    {
                        topTolerance = Convert.ToSingle(siteID, CultureInfo.InvariantCulture);
                    }
                }

                // Each batch sum is divided by countValue: ten magnitudes summing to 5.0 give an
                // average of 0.5.
                float topNewValue = 0;
                float bottomNewValue = 0;
                bool result = false;
                int countRetry = 5;
                for (int retry = 0; retry <= countRetry && !result; result = true, retry++)
                {
                    // Within a pass the top batch is read first and then the bottom batch, and the
                    // list is cleared after each.
                    List<LocateVector> vectList = new List<LocateVector>();
                    ret = GetLocate(countValue, ref vectList, selectAvgPage);
                    if (ret != 0)
                    {
                        line = LanguageData.Instance.GetTagFromName("VerificationGetLocateFailed", "Get locate failed.");
                        SytemMessageData.Instance.Text(line, SytemMessageData.Message.Error);
                        return ret;
                    }
                    foreach (LocateVector temp in vectList)
                    {
                        topNewValue = topNewValue + temp.CH1Magnitude;
                    }
                    vectList.Clear();

                    ret = GetLocate(countValue, ref vectList, searchAvgPage);
                    if (ret != 0)
                    {
                        line = LanguageData.Instance.GetTagFromName("VerificationGetLocateFailed", "Get locate failed.");
                        SytemMessageData.Instance.Text(line, SytemMessageData.Message.Error);
                        return ret;
                    }
                    foreach (LocateVector temp in vectList)
                    {
                        bottomNewValue = bottomNewValue + temp.CH1Magnitude;
                    }

                    topNewValue /= countValue;
                    bottomNewValue /= countValue;

                    vectList.Clear();
                }
                freqData.NewTopResult = topNewValue;
                freqData.NewBottomResult = bottomNewValue;
                // Both magnitudes are top/bottom ratios, one of the new averages and one of the
                // stored reference values.
                float newMagnitude = topNewValue / bottomNewValue;
                float oldMagnitude = topOldValue / bottomOldValue;

                bool statusGrossCheck = false;
                // The ratio check passes when new divided by old stays within 1 ± topTolerance:
                // with 0.005, a result of 1.004 is OK and 0.994 is NG.
                if ((newMagnitude / oldMagnitude < (1f - topTolerance)) || (newMagnitude / oldMagnitude > (1f + topTolerance)))
                {
                    line = LanguageData.Instance.GetTagFromName("VerificationRatioResult", "Verification result of Ratio is NG.");
                    SytemMessageData.Instance.Text(line, SytemMessageData.Message.Error);
                    statusGrossCheck = false;
                }
                else
                {
                    line = LanguageData.Instance.GetTagFromName("VerificationRatioResultOK", "Verification result of Ratio is OK.");
                    SytemMessageData.Instance.Text(line, SytemMessageData.Message.Information);
                    statusGrossCheck = true;
                }

                bool statusTopCheck = false;
                // The top value is judged against topTolerance, which also bounds the top/bottom
                // ratio above, and the bottom value against bottomTolerance.
                if ((topNewValue / topOldValue < (1f - topTolerance)) || (topNewValue / topOldValue > (1f + topTolerance)))
                {
                    line = LanguageData.Instance.GetTagFromName("VerificationResult", "Verification result of Top is NG.");
                    SytemMessageData.Instance.Text(line, SytemMessageData.Message.Error);
                    statusTopCheck = false;
                }
                else
                {
                    line = LanguageData.Instance.GetTagFromName("VerificationResult", "Verification result of Top is OK.");
                    SytemMessageData.Instance.Text(line, SytemMessageData.Message.Information);
                    statusTopCheck = true;
                }

                // The bottom check uses bottomTolerance: a stored bottom of 0.40 and a new one of
                // 0.401 give 1.0025, which is inside ±0.005.
                bool statusBottomCheck = false;
                if ((bottomNewValue / bottomOldValue < (1f - bottomTolerance)) || (bottomNewValue / bottomOldValue > (1f + bottomTolerance)))
                {
                    line = LanguageData.Instance.GetTagFromName("VerificationResult", "Verification result of Bottom is NG.");
                    SytemMessageData.Instance.Text(line, SytemMessageData.Message.Error);
                    statusBottomCheck = false;
                }
                else
                {
                    line = LanguageData.Instance.GetTagFromName("VerificationResult", "Verification result of Bottom is OK.");
                    SytemMessageData.Instance.Text(line, SytemMessageData.Message.Information);
                    statusBottomCheck = true;
                }

                // After the checks, divider 9375 is written with page 0; a failure here returns
                // before freqData.Status is set, even when all checks passed.
                ret = SetFrequencyMessage(9375, 0);
                if (ret != 0)
                {
                    line = string.Concat(LanguageData.Instance.GetTagFromName("VerificationPage0", "Failed to return to page0."), UsbMessage.FREQ_INDICATOR, freqTmp.ToString());
                    SytemMessageData.Instance.Text(line, SytemMessageData.Message.Error);
                    return ret;
                }

                Thread.Sleep(100);

                // Status becomes true only when the ratio, top and bottom checks all passed, and
                // any failed check sets it false.
                if (ret != 0)
                {
                    line = LanguageData.Instance.GetTagFromName("VerificationFailure", "Verification failure.");
                    SytemMessageData.Instance.Text(line, SytemMessageData.Message.Error);
                    freqData.Status = false;
                }
                else if ((statusGrossCheck == true) && (statusTopCheck != false) && (statusBottomCheck != false))
                {
                    line = LanguageData.Instance.GetTagFromName("VerificationSuccess", "Verification success.");
                    SytemMessageData.Instance.Text(line, SytemMessageData.Message.Information);
                    freqData.Status = true;
                }
                else
                {
                    line = LanguageData.Instance.GetTagFromName("VerificationFailure", "Verification failure.");
                    SytemMessageData.Instance.Text(line, SytemMessageData.Message.Error);
                    freqData.Status = false;
                }
            }
            catch (System.Exception exc)
            {
                // Any exception, including a failed tolerance parse, is logged here, and Send then
                // returns ret as it stood, which is 0 if no device step had failed, with Status
                // left as it was.
                ExceptionLog.Instance.Write("ValidationMessage error.", exc);
            }

            return ret;
        }

        /// <summary>
        /// Selects the Low or High path in Send, including the memory block, the setup commands and
        /// the measurement pages.
        /// </summary>
        public enum Frequency : byte
        {
            Low = 0,
            High = 1,
        }

        /// <summary>
        /// Cast to byte and sent as word 3 of the bypass command.
        /// </summary>
        public enum Gain : byte
        {
            Low = 0,
            High = 1,
            Undefined = 2,
        }

        /// <summary>
        /// Decoded from the low byte read at offset +4; here High is 0 and Low is 1, the reverse of
        /// Gain.
        /// </summary>
        public enum HighLow : byte
        {
            High = 0,
            Low = 1,
            Undefined = 2,
        }

        /// <summary>
        /// Its int value is sent as the third argument of CalcFrequencyMessage, and Send uses only
        /// THREEWR.
        /// </summary>
        public enum ThreeWR_Square : int
        {
            THREEWR = 0,
            SQUAREWAVE = 1,
            UNDEFINED = 2,
        }
    }
}
