/*
 * Static helpers that reduce an int array to its median or truncated mean, and a second-order
 * Butterworth low-pass filter. The filter smooths a sampled double array by running forward and
 * then backward over it, which cancels the phase shift of a single pass.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CurrentTester2
{
    class Filter
    {


        public static int Med(int[] iaMed)
        {
            List<int> iLstMed = new List<int>();
            foreach (int i in iaMed)
            {
                iLstMed.Add(i);
            }
            iLstMed.Sort();
            // For an even count this picks the upper middle value: {5,1,3,2} sorts to {1,2,3,5},
            // and index 2 gives 3. An empty array throws.
            return iLstMed[iLstMed.Count / 2];

        }
        public static int Avg(int[] iaMed)
        {
            List<int> iLstMed = new List<int>();
            int Count = 0;
            int Total = 0;
            foreach (int i in iaMed)
            {
                Count++;
                Total += i;
            }
            // Integer division truncates: {1,2} gives 1. An empty array divides by zero and
            // throws.
            return (Total / Count);
        }
        public static double[] Butterworth(double[] indata, double deltaTimeinsec, double CutOff)
        {

            if (indata == null) return null;
            if (CutOff == 0) return indata;

            double Samplingrate = 1 / deltaTimeinsec;
            long inrow = indata.LongLength - 1;

            double[] mInData = new double[inrow + 4];
            // outdata refers to the same array as indata, so the caller's array is overwritten
            // with the result.
            double[] outdata = indata;
            double[] ans;
            for (long i = 0; i < inrow; i++)
            {
                mInData[2 + i] = indata[i];
            }
            mInData[1] = mInData[0] = indata[0];
            mInData[inrow + 3] = mInData[inrow + 2] = indata[inrow];

            // Prewarped cutoff: with deltaTimeinsec 0.001 (1000 Hz) and CutOff 50, wc =
            // tan(0.157), about 0.158.
            double wc = Math.Tan(CutOff * Math.PI / Samplingrate);
            double k1 = 1.414213562 * wc; // Sqrt(2) * wc
            double k2 = wc * wc;
            double a = k2 / (1 + k1 + k2);
            double b = 2 * a;
            double c = a;
            double k3 = b / k2;
            double d = -2 * a + k3;
            double e = 1 - (2 * a) - k3;
            ans = new double[inrow + 4];

            ans[1] = ans[0] = indata[0];
            for (long i = 2; i < inrow + 2; i++)
            {
                ans[i] = a * mInData[i] + b * mInData[i - 1] + c * mInData[i - 2] + d * ans[i - 1] + e * ans[i - 2];
            }
            ans[inrow + 3] = ans[inrow + 2] = ans[inrow + 1];

            double[] mArray02 = new double[inrow + 2];
            mArray02[inrow] = ans[inrow + 2];
            mArray02[inrow + 1] = ans[inrow + 3];
            // Backward pass: -i runs from inrow-1 down to 0 and feeds the forward result back
            // through the same coefficients.
            for (long i = -(inrow - 1); i <= 0; i++)
                mArray02[-i] = a * ans[-i + 2] + b * ans[-i + 3] + c * ans[-i + 4]
                                + d * mArray02[-i + 1] + e * mArray02[-i + 2];
            for (long i = 0; i < inrow; i++)
                outdata[i] = mArray02[i];
            return outdata;
        }
    }
}
