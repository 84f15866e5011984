/*
 * Holds one FM frequency entry: its value and min–max range, the poly array, two integer fields
 * and six RC flags.
 */
namespace ClockSource
{
    public struct FMFrequency
    {
        public double Value;
        public double min;
        public double max;
        /// <summary>
        /// Copying the struct copies only this array reference, so copies share one array.
        /// </summary>
        public double[] poly;
        public int CP_IUP;
        public int CP_ICOARSE;
        public bool RC1;
        public bool RC2;
        public bool RC3;
        public bool RC4;
        public bool RC5;
        public bool RC6;

    }
}
