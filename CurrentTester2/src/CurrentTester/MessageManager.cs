/*
 * Buffers raw byte messages as they arrive and decodes them on demand into MeasureStruct samples,
 * optionally smoothing the current with Filter.Butterworth and estimating a resistance from the
 * decoded data. AddMsg, Reset and decoding share one lock, so messages can be added while decoding
 * waits its turn. Decoding happens once: getNativeList or getButterworthList runs Process, which
 * sets processed, and messages added later stay undecoded until Reset clears both lists and the
 * flag. getLength and getRbatt read the decoded list as it stands and never start decoding
 * themselves.
 */
using System;
using System.Collections.Generic;

namespace CurrentTester
{
    internal class MessageManager
    {
        public enum MeasureType
        {
            D,
            S
        }

        /// <summary>
        /// Raw messages in arrival order. They are filled by AddMsg and read only by Process.
        /// </summary>
        private List<byte[]> lbaMsgs = new List<byte[]>();
        /// <summary>
        /// Decoded samples, which stay empty until Process runs.
        /// </summary>
        private List<MeasureStruct> lMs = new List<MeasureStruct>();
        private MeasureType mst;
        private int iMeasureCnt;
        private object mutex = new object();
        private double dRbatt = 0;
        /// <summary>
        /// Set by Process and cleared by Reset. While it is true, new messages are not decoded.
        /// </summary>
        private bool processed;

        public MeasureType measureType { get { return mst; } set { mst = value; } }
        /// <summary>
        /// Number of decoded samples, set at the end of Process. It is 0 before decoding.
        /// </summary>
        public int MeasureCnt { get { return iMeasureCnt; } }

        public void Reset()
        {
            lock (mutex)
            {
                lbaMsgs.Clear();
                lMs.Clear();
                iMeasureCnt = 0;
                processed = false;
            }
        }

        public void AddMsg(byte[] baMsg)
        {
            lock (mutex)
            {
                lbaMsgs.Add(baMsg);
            }
        }

        /// <summary>
        /// Reads lMs without the lock and without decoding, so it returns 0 until a get...List call
        /// has run Process.
        /// </summary>
        public int getLength()
        {
            return lMs.Count;
        }

        /// <summary>
        /// Recomputes from lMs on every call. When there are too few decoded samples the
        /// calculation fails and 0 is returned.
        /// </summary>
        public double getRbatt()
        {
            CalculateRbatt();
            return dRbatt;
        }

        /// <summary>
        /// Returns lMs itself, not a copy. A caller that edits the list alters the stored samples,
        /// including what getButterworthList filters later.
        /// </summary>
        public List<MeasureStruct> getNativeList()
        {
            if (!processed) Process();
            return lMs;
        }

        /// <summary>
        /// Overwrites current in the given list, so lMs is given as a copy and stays raw.
        /// </summary>
        private void ButterWorthize(List<MeasureStruct> pLms)
        {
            List<double> currents = new List<double>();
            foreach (MeasureStruct ms in pLms)
            {
                currents.Add(ms.current);
            }
            // A period of 0.0001 and a frequency of 700 give a cutoff of 1400 and alpha ≈ 0.331.
            // The filter leaves results[0] at 0, so the first filtered sample's current becomes 0.
            double[] results = Filter.Butterworth(currents.ToArray(), 0.0001d, 700d);
            for (int i = 0; i < pLms.Count; i++)
            {
                MeasureStruct newms = pLms[i];
                newms.current = results[i];
                pLms[i] = newms;
            }
        }

        public List<MeasureStruct> getButterworthList()
        {
            if (!processed) Process();
            // Returning early keeps an empty array away from Butterworth, which indexes values[1].
            if (iMeasureCnt == 0)
            {
                return new List<MeasureStruct>();
            }
            // Copies lMs so that filtering leaves the raw samples intact.
            List<MeasureStruct> lFiltered = new List<MeasureStruct>(lMs);
            ButterWorthize(lFiltered);
            return lFiltered;
        }

        /// <summary>
        /// Decodes only the messages whose first byte is 0xFF, using the layout chosen by mst. All
        /// other messages are skipped.
        /// </summary>
        private void Process()
        {
            if (!processed)
            {
                double dU = 0;
                double dI = 0;
                int cnt = 0;

                // Decoding holds the lock so AddMsg cannot change lbaMsgs during the foreach. A
                // caller that waited for it finds the list already decoded.
                lock (mutex)
                {
                    if (processed)
                        return;
                    switch (mst)
                    {
                        // Each D message carries a 16-bit time stamp at offset 2, a 32-bit spark
                        // time stamp at offset 4, the next cylinder in the high nibble of byte 1,
                        // and voltage/current pairs of signed 16-bit values from offset 8.
                        case MeasureType.D:
                            long lTsPrevious = 0;
                            long lTsNew = 0;
                            long lTs = 0;
                            long lTiming = 0;
                            long lIgnitionSpark = 0;
                            int iIgnitionNext = 0;
                            double dRpm = 0;
                            int iTmp = 0;

                            foreach (byte[] ba in lbaMsgs)
                            {
                                if (ba[0] == 0xFF)
                                {
                                    cnt++;

                                    //Start iTimestamp
                                    iTmp = BitConverter.ToUInt16(ba, 2);
                                    //End iTimestamp

                                    //Start Samples
                                    int j = 8;
                                    // j runs 8, 12, …, 60, which gives fourteen samples. The last
                                    // pair reads bytes 60–63, so each message must be at least 64
                                    // bytes long.
                                    while ((j + 3) < 64)
                                    {
                                        dU = BitConverter.ToInt16(ba, j + 0);
                                        dI = BitConverter.ToInt16(ba, j + 2);

                                        j = j + 4;
                                        MeasureStruct mstr = new MeasureStruct();
                                        // j has already moved on, so (j - 12) / 4 is the sample's
                                        // position, 0 to 13, and the whole sum is divided by 5 in
                                        // integer arithmetic. Example: iTmp 100 gives time stamp
                                        // 20 for positions 0–4 and 21 for positions 5–9.
                                        mstr.timeStamp = (iTmp + (j - 12) / 4) / 5;
                                        mstr.rpm = 0;
                                        mstr.current = dI;
                                        mstr.voltage = dU;
                                        lMs.Add(mstr);
                                    }
                                    //End Samples

                                    //Start Spark
                                    lTsNew = BitConverter.ToUInt32(ba, 4);

                                    //End Spark
                                    iIgnitionNext = (ba[1] & 0xF0) >> 4;
                                    // Nibble 0 clears the rpm, nibble 1 measures the time since
                                    // the previous nibble-1 spark, and any other value keeps the
                                    // last rpm.
                                    switch (iIgnitionNext)
                                    {
                                        case 0:
                                            dRpm = 0;
                                            break;
                                        case 1:
                                            lTsPrevious = lTsNew;
                                            // The rpm is updated only when both time stamps are
                                            // nonzero and differ, so the first nibble-1 spark only
                                            // primes lTs.
                                            if (lTsPrevious != lTs && lTsPrevious != 0 && lTs != 0)
                                            {
                                                lTiming = lTsPrevious - lTs;
                                                // Computes 60 × 3,000,000 / lTiming. A difference of
                                                // 90,000 gives 2,000.
                                                dRpm = (1 / (lTiming / 3.0 / 1000000.0)) * 60;
                                            }
                                            lTs = lTsPrevious;
                                            break;
                                        default:
                                            break;
                                    }

                                    //Start RPM calclulation
                                    if (lTsNew != lIgnitionSpark)
                                    {
                                        // The message's last sample gets the cylinder and rpm only
                                        // when the spark time stamp differs from the previous
                                        // message's, a timing has been measured, and the nibble is
                                        // nonzero. Every other sample keeps rpm 0 and cylinder 0.
                                        if (lTiming != 0 && iIgnitionNext != 0)
                                        {
                                            MeasureStruct mstr = lMs[lMs.Count - 1];
                                            mstr.cylinder = iIgnitionNext;
                                            mstr.rpm = dRpm;
                                            lMs[lMs.Count - 1] = mstr;
                                        }
                                    }
                                    //End RPM calclulation

                                    lIgnitionSpark = lTsNew;
                                }
                            }
                            break;
                        // Each S message holds signed 16-bit voltages from offset 6 to 63, which
                        // is twenty-nine samples. Current and time stamp stay 0, and the time
                        // stamp at offset 2 is read but not stored.
                        case MeasureType.S:
                            int iTsPre = 0;
                            foreach (byte[] ba in lbaMsgs)
                            {
                                if (ba[0] == 0xFF)
                                {
                                    int iTs = BitConverter.ToUInt16(ba, 2);
                                    cnt++;

                                    int iStatus = ba[1];
                                    int iDif = iTs - iTsPre;
                                    iTsPre = iTs;

                                    int j = 6;
                                    while (j < 64)
                                    {
                                        dU = BitConverter.ToInt16(ba, j);
                                        j = j + 2;
                                        MeasureStruct mstr = new MeasureStruct();
                                        mstr.current = 0;
                                        mstr.voltage = dU;
                                        lMs.Add(mstr);
                                    }
                                }
                            }
                            break;
                        default:
                            break;
                    }
                    // Setting processed inside the lock marks decoding as done even for an empty
                    // buffer, so later AddMsg calls are not decoded until Reset.
                    this.iMeasureCnt = lMs.Count;
                    processed = true;
                }
            }
        }

        private void ProcessIgnition()
        {
        }

        /// <summary>
        /// Estimates a resistance from the voltage drop around the current peak. The rest voltage
        /// is the mean of samples 50, 100, …, 500, and each of the ten samples 20, 40, …, 200
        /// positions before the peak contributes (rest - voltage) / 1000 / current. Example: rest
        /// 12000, voltage 10000 and current 200 give 0.01.
        /// </summary>
        private void CalculateRbatt()
        {
            try
            {
                double dilimit = 0;
                int j = 0;
                int iOffset = 0;
                double dUs = 0;
                double drbatt = 0;

                // Finds the first sample with the largest positive current. If no current exceeds
                // 0, j stays 0.
                foreach (MeasureStruct ms in lMs)
                {
                    if (ms.current > dilimit)
                    {
                        dilimit = ms.current;
                        j = iOffset;
                    }
                    iOffset++;
                }

                dUs = 0;
                for (int i = 1; i < 11; i++)
                {
                    dUs = dUs + lMs[i * 50].voltage;
                }

                dUs = dUs / 10;

                // A mean rest voltage under 5000 yields 0 without looking at the peak.
                if (dUs < 5000)
                {
                    dRbatt = 0;
                    return;
                }

                drbatt = 0;

                // A peak within 200 samples of the start makes an index negative, and fewer than
                // 501 samples overruns the rest-voltage loop. Either exception is caught and the
                // result is 0.
                for (int i = 1; i < 11; i++)
                {
                    double dRb = (dUs / 1000 - lMs[j - 20 * i].voltage / 1000) / lMs[j - 20 * i].current;
                    drbatt = drbatt + dRb;
                }
                drbatt = drbatt / 10;
                dRbatt = drbatt;
            }
            catch (Exception)
            {
                dRbatt = 0;
            }
        }
    }
}
