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
        public void CalculateOutput_ExactLastFractionIsTaken()
        {
            // Divider 6, VCO 3750: N 28 + 1/8.
            LMX2582 lmx = Calculate(100, 625, LMX2582.Bandwith._100kHz);

            Assert.Equal(28, lmx.PLL_N);
            Assert.Equal(1, lmx.PLL_NUM);
            Assert.Equal(8, lmx.PLL_DEN);
            Assert.Equal(625, lmx.FoutA_Freq, 6);
        }

        [Fact]
        public void CalculateOutput_AboveTheVCORange_RoutesTheVCOStraight()
        {
            LMX2582 lmx = Calculate(100, 6000, LMX2582.Bandwith._100kHz);

            Assert.Equal(1, lmx.OUTA_MUX);
            Assert.Equal(5500, lmx.FoutA_Freq, 6);
        }

        [Fact]
        public void CalculateOutput_BelowTheDividerRange_DividesTheLowestVCOBy192()
        {
            LMX2582 lmx = Calculate(100, 10, LMX2582.Bandwith._100kHz);

            Assert.Equal(192, lmx.CalculatedTotalDivide);
            Assert.Equal(3550.0 / 192, lmx.FoutA_Freq, 6);
        }

        [Fact]
        public void CalculateOutput_NamedBandwithTakesItsFixedChargePump()
        {
            LMX2582 lmx = Calculate(100, 1800, LMX2582.Bandwith._FMLOW);

            Assert.Equal(31, lmx.CP_IUP);
            Assert.Equal(3, lmx.CP_ICOARSE);
        }

        [Fact]
        public void CalculateOutput_BandwithSearchTriesTheUnitGain()
        {
            // CP_IUP 11 at gain 1.0 gives 2.968 mA and Kvco*2*CP*Fpd/VCO 4.116, nearer the _100kHz
            // constant 4.149 than any current at the other gains.
            LMX2582 lmx = Calculate(156.25, 4000, LMX2582.Bandwith._100kHz);

            Assert.Equal(11, lmx.CP_IUP);
            Assert.Equal(0, lmx.CP_ICOARSE);
        }
    }
}
