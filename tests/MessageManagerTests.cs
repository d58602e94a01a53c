/*
 * Builds 64-byte packets by hand and decodes them with MessageManager. A D packet gives 14
 * samples, an S packet 30 and a G packet 10. The checks cover scaling, time overflow, rpm, battery
 * resistance and filters. The last test also uses the manager in the CurrentTester namespace,
 * whose native list keeps raw values.
 */
using System;
using System.Collections.Generic;
using CurrentTester2;
using Xunit;

namespace Tests
{
    public class MessageManagerTests
    {
        /// <summary>
        /// A D packet: time, ignition ticks, status, then 14 (mV, 0.1 A) pairs.
        /// </summary>
        public static byte[] DPacket(ushort uTime, uint uTicks, byte bStatus, short sMilliVolt, short sDeciAmp)
        {
            // Layout: marker at byte 0, status at 1, time at 2–3, ticks at 4–7, then pairs at
            // 8+4i; the last pair ends at byte 63, filling the packet.
            byte[] ba = new byte[64];
            // 0xFF marks a data packet; an all-zero packet has no marker and is skipped.
            ba[0] = 0xFF;
            ba[1] = bStatus;
            BitConverter.GetBytes(uTime).CopyTo(ba, 2);
            BitConverter.GetBytes(uTicks).CopyTo(ba, 4);
            for (int i = 0; i < 14; i++)
            {
                BitConverter.GetBytes(sMilliVolt).CopyTo(ba, 8 + 4 * i);
                BitConverter.GetBytes(sDeciAmp).CopyTo(ba, 10 + 4 * i);
            }
            return ba;
        }

        static MessageManager manager(MessageManager.MeasureType type, IEnumerable<byte[]> packets)
        {
            MessageManager mm = new MessageManager();
            mm.measureType = type;
            foreach (byte[] ba in packets)
                mm.AddMsg(ba);
            return mm;
        }

        [Fact]
        public void DDecodingScalesTimesCurrentsVoltagesAndOverflow()
        {
            MessageManager mm = manager(MessageManager.MeasureType.D, new[] {
                DPacket(0xFFF0, 0, 0x00, 12600, 1234),
                new byte[64],                            // not a data packet: skipped
                DPacket(0x0002, 0, 0x00, 12500, 10) });
            List<MeasureStruct> l = mm.getNativeList();
            // Only the two marked packets count: 2 × 14 = 28 samples.
            Assert.Equal(28, l.Count);
            // One time count is 0.2, and the samples of a packet step by one count: sample 13 is
            // at 0.2 × (0xFFF0 + 13).
            Assert.Equal(0.2 * 0xFFF0, l[0].timeStamp, 6);
            Assert.Equal(0.2 * (0xFFF0 + 13), l[13].timeStamp, 6);
            // The 16-bit time ran over: the second packet goes on after the first.
            Assert.Equal(0.2 * (0x10002), l[14].timeStamp, 6);
            // Current comes in 0.1 A units and voltage in mV: 1234 gives 123.4 A, 12600 gives 12.6
            // V and 10 gives 1.0 A.
            Assert.Equal(123.4, l[0].current, 6);
            Assert.Equal(12.6, l[0].voltage, 6);
            Assert.Equal(1.0, l[14].current, 6);
        }

        [Fact]
        public void DRpmIsSetOnTheLastSampleOfAPacketWhoseTickChanged()
        {
            MessageManager mm = manager(MessageManager.MeasureType.D, new[] {
                DPacket(0, 100000, 0x10, 12600, 5),
                DPacket(14, 120000, 0x10, 12600, 5) });
            List<MeasureStruct> l = mm.getNativeList();
            // 20000 ticks of 3 MHz between two ignitions: 9000 rpm.
            Assert.Equal(9000, l[27].rpm, 3);
            // Only the packet whose tick count changed gets rpm, on its last sample (index 27).
            // The first packet's last sample (index 13) has no earlier tick and stays 0.
            Assert.Equal(1, l[27].cylinder);
            Assert.Equal(0, l[26].rpm);
            Assert.Equal(0, l[13].rpm);
        }

        [Fact]
        public void DGivesTerminalVoltageAndBatteryResistanceAroundTheCurrentPeak()
        {
            List<byte[]> packets = new List<byte[]>();
            // 59 resting packets give 826 samples at 12.6 V before the peak.
            for (ushort p = 0; p < 59; p++)
                packets.Add(DPacket((ushort)(p * 14), 0, 0, 12600, 5));
            // About 300 A at 9.6 V around the peak: (12.6 - 9.6) / 300 = 10 mOhm.
            packets.Add(DPacket(59 * 14, 0, 0, 9600, 3000));
            // The middle packet carries the highest current, 300.1 A, so it marks the peak.
            packets.Add(DPacket(60 * 14, 0, 0, 9599, 3001));
            packets.Add(DPacket(61 * 14, 0, 0, 9600, 3000));
            for (ushort p = 62; p < 70; p++)
                packets.Add(DPacket((ushort)(p * 14), 0, 0, 12600, 5));
            MessageManager mm = manager(MessageManager.MeasureType.D, packets);
            mm.getNativeList();
            // (12.6 − 9.6) / 300 = 0.010 Ohm, checked to four decimals.
            Assert.Equal(0.010, mm.getRbatt(), 4);
            Assert.Equal(12.6, mm.getTerminalVoltage(), 6);

            // The short list starts 4 packets before the peak: 15 packets, 210 samples in all.
            MessageManager mmShort = manager(MessageManager.MeasureType.D, packets.GetRange(55, 15));
            mmShort.getNativeList();
            // Fewer than 501 samples before the end: no resting voltage, no resistance.
            Assert.Equal(0, mmShort.getRbatt());
        }

        [Fact]
        public void SAndGDecodeTheirVoltages()
        {
            byte[] s = new byte[64];
            s[0] = 0xFF; s[1] = 0x10;
            BitConverter.GetBytes((ushort)50).CopyTo(s, 2);
            BitConverter.GetBytes((short)-1500).CopyTo(s, 4);
            List<MeasureStruct> ls = manager(MessageManager.MeasureType.S, new[] { s }).getNativeList();
            // S samples are 2 bytes each from byte 4: 4 + 2 × 30 = 64.
            Assert.Equal(30, ls.Count);
            Assert.Equal(-1.5, ls[0].voltage, 6);
            // An S time count is 1/25, and sample 1 sits at time 50 + 1.
            Assert.Equal(51 / 25.0, ls[1].timeStamp, 6);

            byte[] g = new byte[64];
            g[0] = 0xFF;
            BitConverter.GetBytes((ushort)300).CopyTo(g, 2);
            BitConverter.GetBytes((short)1450).CopyTo(g, 10);
            BitConverter.GetBytes((short)-720).CopyTo(g, 12);
            BitConverter.GetBytes((short)5).CopyTo(g, 14);
            List<MeasureStruct> lg = manager(MessageManager.MeasureType.G, new[] { g }).getNativeList();
            // A G sample has three 2-byte voltages from byte 4: 4 + 6 × 10 = 64. So bytes 10, 12
            // and 14 are sample 1's channels.
            Assert.Equal(10, lg.Count);
            // Sample 1 is at 303 / 25 = 12.12, three counts after the packet time of 300.
            Assert.Equal(12.12, lg[1].timeStamp, 6);
            // G voltages are in 0.01 V units: 1450 gives 14.5, −720 gives −7.2 and 5 gives 0.05.
            Assert.Equal(14.5, lg[1].voltage, 6);
            Assert.Equal(-7.2, lg[1].voltage2, 6);
            Assert.Equal(0.05, lg[1].voltage3, 6);
        }

        [Fact]
        public void FiltersKeepASteadySignalAndSmoothNoiseAndSteps()
        {
            double[] daSteady = new double[200];
            double[] daNoise = new double[200];
            for (int i = 0; i < 200; i++)
            {
                daSteady[i] = 5.0;
                daNoise[i] = i % 2 == 0 ? 1.0 : -1.0;
            }
            double[] daOut = CurrentTester2.Filter.Butterworth(daSteady, 0.0002, 1250);
            // A constant input comes out unchanged at every index.
            Assert.All(daOut, d => Assert.Equal(5.0, d, 6));
            daOut = CurrentTester2.Filter.Butterworth(daNoise, 0.0002, 1250);
            // A ±1 input that flips every sample is damped below 0.05 by index 100.
            Assert.True(Math.Abs(daOut[100]) < 0.05);

            // The RC low-pass follows its own output, so a step rises over several samples.
            daOut = CurrentTester.Filter.LowPass(new double[] { 0, 1, 1, 1 }, 50);
            Assert.Equal(0.421, daOut[2], 3);
        }

        [Fact]
        public void FilteredListLeavesTheNativeListRaw()
        {
            List<byte[]> packets = new List<byte[]> { DPacket(0, 0, 0, 12600, 5), DPacket(14, 0, 0, 9600, 3000) };
            MessageManager mm = manager(MessageManager.MeasureType.D, packets);
            // getButterworthList returns filtered samples: the 300 A sample no longer reads 300.
            double dFiltered = mm.getButterworthList()[14].current;
            Assert.NotEqual(300.0, dFiltered);
            // A second call gives the same value, so it filters the raw samples again rather than
            // its own earlier output.
            Assert.Equal(dFiltered, mm.getButterworthList()[14].current);
            Assert.Equal(300.0, mm.getNativeList()[14].current, 6);

            CurrentTester.MessageManager mmOld = new CurrentTester.MessageManager();
            mmOld.measureType = CurrentTester.MessageManager.MeasureType.D;
            packets.ForEach(mmOld.AddMsg);
            dFiltered = mmOld.getButterworthList()[14].current;
            Assert.Equal(dFiltered, mmOld.getButterworthList()[14].current);
            // This manager's native list keeps the raw 3000, unscaled.
            Assert.Equal(3000, mmOld.getNativeList()[14].current);
        }
    }
}
