/*
 * Two recursive filters that smooth a sample array into a new array of the same length, leaving
 * the input unchanged.
 */
using System;

namespace CurrentTester
{
    internal static class Filter
    {
        public static double[] LowPass(double[] values, int cutoff)
        {
            double[] valuesOut = new double[values.Length];

            double RC = 1.0 / (cutoff * 2 * 3.14);
            double dt = 1.0 / 1000;

            // Example: cutoff 10 gives RC ≈ 0.01592 and alpha ≈ 0.0591, so each output moves about
            // 6% of the way toward its input; values needs at least one element.
            double alpha = dt / (RC + dt);
            valuesOut[0] = values[0];
            for (int i = 1; i < values.Length; ++i)
            {
                valuesOut[i] = alpha * values[i] + (1 - alpha) * valuesOut[i - 1];
            }
            return valuesOut;
        }

        public static double[] Butterworth(double[] values, double dMeasurePeriod, double dMeasuredFreq)
        {
            double dFreqCutoff = 2.0 * dMeasuredFreq;
            double[] output = new double[values.Length];
            double RC = 1.0 / (dFreqCutoff * 2 * 3.141592);
            double dt = dMeasurePeriod;

            const double sqrt2 = 1.4142135623730950488016887242097;
            double a = Math.Pow(RC / dt, 2d);
            double b = sqrt2 * RC / dt;
            // The cutoff is twice dMeasuredFreq. With period 0.0001 and frequency 700, a ≈ 1.292,
            // b ≈ 1.608 and alpha ≈ 0.331.
            double alpha = a / (1d + b + a);

            // Only index 1 is seeded, so output[0] stays 0 and values needs at least two elements.
            output[1] = values[1];
            for (int i = 2; i < values.Length; ++i)
            {
                output[i] = alpha * values[i] + 2 * alpha * values[i - 1] + alpha * values[i - 2] + (2 * alpha - 2) * output[i - 1] - (1 - 2 * alpha + a * alpha) * output[i - 2];
            }
            return output;
        }
    }
}
