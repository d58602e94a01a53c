/*
 * Collects raw device packets and decodes them on demand into time-stamped samples for one of
 * three measurement types. AddMsg appends packets under a lock. The first call to getNativeList or
 * getButterworthList runs Process, which picks a decoder by measureType, fills the sample list and
 * marks it processed, so later calls return the same list. The decoder for D also records the
 * current peak and the highest voltage in the 5000 samples before it, which getRbatt uses to
 * average a resistance around the peak. Reset clears packets, samples and derived values and
 * re-arms decoding.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using GenericLogger;


namespace CurrentTester2
{
    class MessageManager
    {
        /// <summary>
        /// Selects which decoder Process runs; packet layout and time scale differ per value.
        /// </summary>
        public enum MeasureType
        {
            D,
            S,
            G,
        };

        /// <summary>
        /// Raw packets in arrival order; AddMsg and Reset change it and the decoders read it, all
        /// under mutex.
        /// </summary>
        List<byte[]> lbaMsgs = new List<byte[]>();

        private MeasureType mst;
        /// <summary>
        /// Process reads it once, so it must be set before the first list getter; getRbatt checks
        /// it on every call.
        /// </summary>
        public MeasureType measureType
        { 
            get
            {
                return mst;
            }

            set
            {
                mst = value;
            }
        }

        /// <summary>
        /// Decoded samples; the Butterworth pass filters a copy of them, so the native list stays
        /// raw.
        /// </summary>
        List<MeasureStruct> lMs = new List<MeasureStruct>();
        List<MeasureStruct> lMsFiltered = new List<MeasureStruct>();
        /// <summary>
        /// Fixed at the end of Process and 0 until then; getButterworthList uses it to return an
        /// empty list when nothing was decoded.
        /// </summary>
        private int iMeasureCnt = 0;

        public int MeasureCnt
        {
            get { return iMeasureCnt; }
        }


        private double dRbatt = 0;
        /// <summary>
        /// dImax and iImaxPosition start at 0, so a run with no positive current leaves the peak at
        /// index 0.
        /// </summary>
        private double dImax = 0;
        private int iImaxPosition = 0;
        private double dTerminalVoltage = 0;
        private int iTermVoltPosition = 0;
        /// <summary>
        /// Set when the peak current passes 50.0.
        /// </summary>
        private bool bMotorStarted = false;

        private object mutex = new object();

        /// <summary>
        /// processed gates decoding and filtered gates the Butterworth pass; only Reset clears
        /// them.
        /// </summary>
        private bool processed = false;
        private bool filtered = false;

        /// <summary>
        /// measureType and the old filtered list are kept; clearing filtered makes the next
        /// getButterworthList build a new copy from the new samples.
        /// </summary>
        public void Reset()
        {
            lock (mutex)
            {
                lbaMsgs.Clear();
                lMs.Clear();

                iMeasureCnt = 0;
                dRbatt = 0;
                dImax = 0;
                iImaxPosition = 0;
                dTerminalVoltage = 0;
                iTermVoltPosition = 0;
                bMotorStarted = false;
                processed = false;
                filtered = false;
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
        /// Counts decoded samples only, so it is 0 until a list getter has run Process.
        /// </summary>
        public int getLength()
        {
            return lMs.Count;
        }

        /// <summary>
        /// For D the resistance is recomputed on every call; for the other types it is set to 0. It
        /// uses the peak and terminal voltage stored by Process, so a list getter must run first.
        /// </summary>
        public double getRbatt()
        {
            if (mst == MeasureType.D)
            {
                CalculateRbatt();
            }
            else
            {
                dRbatt = 0;
            }

            return dRbatt;
        }

        public double getTerminalVoltage()
        {
            return dTerminalVoltage;
        }


        /// <summary>
        /// Getting {t, V, I} nativ list.
        /// </summary>
        public List<MeasureStruct> getNativeList()
        {
            if (!processed)
            {
                Process();
            }
            return lMs;
        }

        
        /// <summary>
        /// Tracks the peak while samples arrive. iImaxPosition is taken before the Add, so it is
        /// the index the new sample gets. The strict comparison keeps the first of equal peaks:
        /// currents 10, 60, 60 give peak 60 at index 1.
        /// </summary>
        private void AddCurrentMeasure(MeasureStruct ms)
        {
            if (ms.current > dImax)
            {
                dImax = ms.current;
                iImaxPosition = lMs.Count;
                if (dImax > 50.0)
                {
                    bMotorStarted = true;
                }
            }
 
            lMs.Add(ms);
        }

        /// <summary>
        /// Filters the given list in place. Indices stay aligned because the filtered array is
        /// written back element by element.
        /// </summary>
        private void ButterWorthize(List<MeasureStruct> pLms)
        {
            List<double> dl = new List<double>();

            foreach (var cs in pLms)
            {
                dl.Add(cs.current);
            }

            // Only the current column is filtered; timestamps, voltages and rpm keep their raw
            // values.
            double[] dFiltered = Filter.Butterworth(dl.ToArray(), 0.0002, 1250);

            for (int i = 0; i < pLms.Count; ++i)
            {
                MeasureStruct m = pLms[i];
                m.current = dFiltered[i];
                pLms[i] = m;
            }
            // The filtered copy stays valid until Reset.
            filtered = true;
        }

        /// <summary>
        /// Getting {t, V, I} filtered list.
        /// </summary>
        public List<MeasureStruct> getButterworthList()
        {
            if (!processed)
            {
                Process();
            }
            // With no samples, each call gets a new empty list and the filter is not run.
            if (iMeasureCnt == 0)
            {
                return new List<MeasureStruct>();
            }

            // The filter runs once; later calls return the same filtered copy.
            if (!filtered)
            {
                // The raw samples are copied into a new list so that filtering in place leaves lMs
                // unchanged.
                lMsFiltered = new List<MeasureStruct>(lMs);
                ButterWorthize(lMsFiltered);
            }
            return lMsFiltered;
        }


        /// <summary>
        /// Decodes D packets: 14 voltage/current pairs per packet, a 16-bit timer extended past its
        /// wrap, and an rpm derived from a 32-bit field. Afterwards it takes the terminal voltage
        /// as the highest voltage in the 5000 samples before the current peak.
        /// </summary>
        private void ProcessCurrentDump()
        {
            int cnt = 0;
            int timeCurr = 0;
            int tOvfl = 0;
            int tICl = 0;
            long tI = 0;
            double rpm = 0;

            uint iCurr = 0;
            uint iLastCurr = 0;
            long tChng = 0;
            long tRpm = 0;
            int cylinders = 0;

            foreach (byte[] baj in lbaMsgs)
            {
                // Only packets whose first byte is 0xFF are decoded; any other packet is skipped
                // and adds no sample.
                if (baj[0] == 0xFF)
                {
                    byte bStatus = baj[1];
                    cnt = cnt + 1;
                    // tOvfl carries the wraps seen so far. A new value below the previous packet's
                    // time means the timer wrapped: previous 65530 and raw 4 give 4 < 65530, so
                    // tOvfl becomes 65536 and timeCurr 65540.
                    timeCurr = tOvfl + BitConverter.ToUInt16(baj, 2);
                    if (timeCurr < tICl)
                    {
                        tOvfl += 0x10000;
                        timeCurr += 0x10000;
                    }

                    // Pairs start at byte 8 and take four bytes each: voltage at 8+4i, current at
                    // 10+4i. The last pair ends at byte 63, the end of a 64-byte packet.
                    for (int i = 0; i < 14; i++)
                    {
                        double volt = BitConverter.ToInt16(baj, 4 * i + 8);
                        double curr = BitConverter.ToInt16(baj, 4 * i + 10);

                        MeasureStruct ms = new MeasureStruct();
                        // Consecutive samples are one timer tick apart at 0.2 per tick. Current is
                        // the signed raw value times 0.1 and voltage the raw value times 0.001.
                        ms.timeStamp = 0.2 * (timeCurr + i);
                        ms.rpm = 0;
                        ms.current = 0.1 * curr;
                        ms.voltage = 0.001 * volt;


                        AddCurrentMeasure(ms);

                    }
                    // Bytes 4-7 are read as one unsigned value and the status high nibble as the
                    // cylinder setting. Only settings 0 and 1 change rpm; any other setting keeps
                    // the last value.
                    iCurr = BitConverter.ToUInt32(baj, 4);
                    cylinders = bStatus >> 4;
                    switch (cylinders)
                    {
                        case 0: // NoCyleinder
                            rpm = 0;
                            break;

                        case 1:
                            tChng = iCurr;
                            if (tChng != tRpm && tChng != 0 && tRpm != 0)
                            {
                                tI = tChng - tRpm;
                                // rpm = 60 × 3 000 000 / tI. Values 180 000 apart give tI/3/1 000
                                // 000 = 0.06 and 1/0.06 × 60 = 1000 rpm. No update is made when
                                // either value is zero or the value didn't change.
                                rpm = 1.0 / (tI / 3.0 / 1000000.0) * 60.0;
                            }
                            tRpm = tChng;
                            break;
                    }


                    // rpm and cylinder go onto the last sample of a packet only when the 32-bit
                    // value changed since the previous packet and a period has been measured; all
                    // other samples keep rpm 0.
                    if (iCurr != iLastCurr)
                    {
                        if (tI != 0 && cylinders != 0)
                        {
                            var m = lMs[lMs.Count - 1];
                            m.cylinder = cylinders;
                            m.rpm = rpm;
                            lMs[lMs.Count - 1] = m;
                        }
                    }

                    iLastCurr = iCurr;

                    // This is the reference time for the next packet's wrap test.
                    tICl = timeCurr;
                }
            }


            dTerminalVoltage = 0;
            // The search window is the 5000 samples before the peak, clamped at index 0, and
            // excludes the peak itself. A peak at 3000 scans indices 0-2999; a peak at 0 leaves
            // dTerminalVoltage at 0.
            int tStart = iImaxPosition - 5000;
            if (tStart < 0)
                tStart = 0;
            for (int i = tStart; i < iImaxPosition; i++)
            {
                if (lMs[i].voltage > dTerminalVoltage)
                {
                    dTerminalVoltage = lMs[i].voltage;
                    iTermVoltPosition = i;
                }
            }
        }

        /// <summary>
        /// Decodes S packets into 30 voltages each and checks continuity, logging any timer gap or
        /// change in the status bits. Samples are added even from a packet that was logged.
        /// </summary>
        private void ProcessSensorDump()
        {
            double volt;
            int cnt = 0;
            int timeCurrL = 0;
            int timeLastL = 0;
            int tOvfl = 0;
            // Expected upper six status bits for the first packet; afterwards it holds the
            // previous packet's bits.
            byte cStatusPrec = 0b00010000;
            // Any exception ends decoding silently; samples added before it stay in lMs and
            // Process still marks the run processed.
            try
            {

                foreach (byte[] baj in lbaMsgs)
                {
                    if (baj[0] == 0xFF)
                    {
                        timeCurrL = tOvfl + BitConverter.ToUInt16(baj, 2);

                        if (timeCurrL < timeLastL)
                        {
                            tOvfl += 0x10000;
                            timeCurrL += 0x10000;
                        }

                        cnt++;
                        
                        byte st = baj[1];

                        // A packet is logged when its timer step from the previous packet isn't 30
                        // (unless both times are 0), or when its upper six status bits differ from
                        // the previous packet's.
                        if ((timeCurrL - timeLastL != 30 && (timeCurrL != 0 || timeLastL != 0) && (timeCurrL - timeLastL != -65506))
                            || (st & 0b11111100) != cStatusPrec)
                        {
                            Logger.error("SensorDump: baj van - cnt:" + cnt + " prev ts: " + timeLastL + " act ts: " + timeCurrL + 
                                         " (" + BitConverter.ToString(baj,2,2) + ")" +                                         
                                         " DIFF: " + (timeCurrL - timeLastL) + 
                                         " - dta[1]: " + Convert.ToString(baj[1], 2).PadLeft(8, '0') + 
                                         " dta[1] & (byte)FC: " + (st & 0b11111100));
                        }

                        for (int i = 0; i < 30; i++)
                        {
                            // Voltages are signed 16-bit values from byte 4, two bytes apart, and
                            // sample 29 ends at byte 63. Time is one tick per sample at 1/25 per
                            // tick; voltage is scaled by 0.001.
                            volt = BitConverter.ToInt16(baj, 2* i + 4);
                            MeasureStruct ms = new MeasureStruct();
                            ms.timeStamp = (timeCurrL + i) / 25.0;
                            ms.current = 0;
                            ms.voltage = volt * 0.001;
                            lMs.Add(ms);
                        }

                        timeLastL = timeCurrL;
                        cStatusPrec = (byte)(st & 0b11111100);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Decodes G packets into ten samples of three voltages each. It uses the same timer
        /// extension, continuity logging and silent exception handling as the S decoder, except
        /// that the upper six status bits are expected to be 0.
        /// </summary>
        private void ProcessAlternatorDump()
        {
            double volt, volt2, volt3;
            int cnt = 0;
            int timeCurr = 0;
            int timeLast = 0;
            int tOvfl = 0;
            try
            {
                foreach (byte[] baj in lbaMsgs)
                {
                    if (baj[0] == 0xFF)
                    {
                        timeCurr = tOvfl + BitConverter.ToUInt16(baj, 2);

                        if (timeCurr < timeLast)
                        {
                            tOvfl += 0x10000;
                            timeCurr += 0x10000;
                        }
                        cnt++;

                        byte st = baj[1];
                        
                        if ((timeCurr - timeLast != 30 && (timeCurr != 0 || timeLast != 0) && (timeCurr - timeLast != -65506))
                            || (st & 0b11111100) != 0)
                        {
                            Logger.error("AlternatorDump: baj van - cnt:" + cnt + " prev ts: " + timeLast + " act ts: " + timeCurr +
                                         " (" + BitConverter.ToString(baj, 2, 2) + ")" +                                         
                                         " DIFF: " + (timeCurr - timeLast) +
                                         " - dta[1]: " + Convert.ToString(baj[1], 2).PadLeft(8, '0') + 
                                         " dta[1] & (byte)FC: " + (st & 0b11111100));
                        }

                        // Each sample takes six bytes from byte 4: voltages at 4+6i, 6+6i and
                        // 8+6i, the last ending at byte 63.
                        for (int i = 0; i < 10; i++)
                        {
                            volt = BitConverter.ToInt16(baj, 6 * i + 4);
                            volt2 = BitConverter.ToInt16(baj, 6 * i + 6);
                            volt3 = BitConverter.ToInt16(baj, 6 * i + 8);

                            MeasureStruct ms = new MeasureStruct();
                            // Samples are three ticks apart, so ten cover the 30-tick step
                            // expected between packets. At 0.04 per tick, a packet at timer 300
                            // puts sample 2 at (300+6) × 0.04 = 12.24. Voltages are scaled by
                            // 0.01.
                            ms.timeStamp = (timeCurr + i * 3) * 0.04;
                            ms.rpm = 0;
                            ms.current = 0;
                            ms.voltage = volt * 0.01;
                            ms.voltage2 = volt2 * 0.01;
                            ms.voltage3 = volt3 * 0.01;
                            lMs.Add(ms);
                        }
                        timeLast = timeCurr;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Common processor
        /// </summary>
        private void Process()
        {
            // Decoding happens under the lock that AddMsg and Reset use, so the packet list is not
            // changed while it is being read. A caller that waited for it finds the list already
            // decoded.
            if (!processed)
            {
                lock (mutex)
                {
                    if (processed)
                        return;
                    // Each enum value maps to one decoder, and every decoder appends straight to
                    // lMs.
                    switch (mst)
                    {
                        case MeasureType.D:
                            ProcessCurrentDump();
                            break;
                        case MeasureType.S:
                            ProcessSensorDump();
                            break;
                        case MeasureType.G:
                            ProcessAlternatorDump();
                            break;
                    }
                    // The count is stored before processed is set, both inside the lock.
                    iMeasureCnt = lMs.Count;
                    processed = true;
                }
            }
        }
        
        private void ProcessIgnition()
        {
        }


        /// <summary>
        /// Averages eleven resistance estimates around the current peak. Each estimate is the
        /// terminal voltage minus the mean voltage of two neighbouring samples, divided by the
        /// current. Any exception, including one from too few samples, sets the result to 0.
        /// </summary>
        private void CalculateRbatt()
        {
            try
            {
                int iPos = 0;

                string debugS = "";

                debugS += string.Format("maxI {0:F2} at {1}\n", dImax, 0.2 * iImaxPosition);

                // Averages the voltages at indices 50, 100 … 500, so a list with fewer than 501
                // samples throws and the result is 0.
                double Vavg = 0;
                for (int i = 1; i < 11; ++i)        //10 elemenu atlagos előfeszültség
                    Vavg += lMs[i * 50].voltage;
                Vavg /= 10.0;

                debugS += String.Format("Vavg {0:F2}\n", Vavg);

                debugS += string.Format("Vkapocs {0:F2} at {1}\n", dTerminalVoltage, 0.2 * iTermVoltPosition);
                // Below an average voltage of 5.0 no resistance is computed and the result is 0.
                if (Vavg < 5.0)
                {
                    dRbatt = 0;
                    return;
                }

                double R_sum = 0;
                double R_current = 0;
                int R_cnt = 0;
                // Positions run from peak-5 to peak+5 and each also reads iPos+1, so the peak
                // needs 5 samples before it and 6 after or indexing throws. Example: terminal
                // 12.6, neighbouring voltages 9.6 and 9.8, current 290 give (12.6 - 9.7) / 290 =
                // 0.01.
                for (int i = -5; i <= 5; i++)
                {

                    iPos = iImaxPosition + i;

                    R_current = (dTerminalVoltage - (lMs[iPos].voltage + lMs[iPos + 1].voltage) / 2) / lMs[iPos].current;

                    debugS += string.Format("R{2} {0:F4} at {1}\n", 1000 * R_current, 0.2 * iPos, i);

                    R_sum += R_current;
                    ++R_cnt;
                }

                // R_cnt is 11 once the loop completes.
                R_sum /= R_cnt;
                dRbatt = R_sum;

                debugS += string.Format("Calculated Rbatt {0}\n", 1000 * dRbatt);
            }
            catch (Exception)
            {
                dRbatt = 0;
            }
        }
    }

  
}
