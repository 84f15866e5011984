using Xunit;

namespace ClockSource.Tests
{
    /// <summary>
    /// With Fin 100 every bandwidth used here aims Fpd at 80, and the nearest that the dividers
    /// reach is 2*100/3 = 66.67, so N = VCO/(2*Fpd) = 3*VCO/400.
    /// </summary>
    public class LMX2582Tests
    {
        private static LMX2582 Calculate(double Fin, double Fout, LMX2582.Bandwith bandwith)
        {
            LMX2582 lmx = new LMX2582();
            lmx.CalculateOutput(ref Fin, ref Fout, bandwith);
            return lmx;
        }

        [Fact]
        public void CalculateOutput_IntegerN_InsideTheDividerRange()
        {
            // 3550/1800 to 7100/1800 is 1.97 to 3.94, so the divider is 2 and the VCO 3600: N 27.
            LMX2582 lmx = Calculate(100, 1800, LMX2582.Bandwith._100kHz);

            Assert.Equal(2, lmx.CalculatedTotalDivide);
            Assert.Equal(3600, lmx.Fvco_Freq, 6);
            Assert.Equal(27, lmx.PLL_N);
            Assert.Equal(0, lmx.PLL_NUM);
            Assert.Equal(0, lmx.MASH_ORDER);
            Assert.Equal(0x260036u, lmx.R38);
            Assert.Equal(1800, lmx.FoutA_Freq, 6);
        }

        [Fact]
        public void CalculateOutput_FractionalN()
        {
            // VCO 3601 gives N 27 + 3/400, and an N from 18 to 29 takes MASH order 3.
            LMX2582 lmx = Calculate(100, 1800.5, LMX2582.Bandwith._100kHz);

            Assert.Equal(3601, lmx.Fvco_Freq, 6);
            Assert.Equal(27, lmx.PLL_N);
            Assert.Equal(3, lmx.PLL_NUM);
            Assert.Equal(400, lmx.PLL_DEN);
            Assert.Equal(3, lmx.MASH_ORDER);
            Assert.Equal(1800.5, lmx.FoutA_Freq, 6);
        }

        [Fact]
        public void CalculateOutput_NamedBandwithTakesItsFixedChargePump()
        {
            LMX2582 lmx = Calculate(100, 1800, LMX2582.Bandwith._FMLOW);

            Assert.Equal(31, lmx.CP_IUP);
            Assert.Equal(3, lmx.CP_ICOARSE);
        }
    }
}
