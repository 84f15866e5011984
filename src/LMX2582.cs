using System;
using System.Collections.Generic;

namespace ClockSource
{
    public class LMX2582
    {
        /// <summary>
        /// Loop bandwidth choices for CalculateOutput and BW. _5kHz, _10kHz, _20kHz, _40kHz,
        /// _80kHz, _FMHIGH, _FMLOW, _HT1 and _HT2 get fixed charge-pump settings in BW; every other
        /// member goes to the search there, which reads its target from BandwithConstantValues.
        /// </summary>
        public enum Bandwith
        {
            _5kHz,
            _10kHz,
            _20kHz,
            _40kHz,
            _80kHz,
            _100kHz,
            _150kHz,
            _200kHz,
            _250kHz,
            _300kHz,
            _350kHz,
            _1MHz,
            _2MHz,
            _4MHz,
            _8MHz,
            _10MHz,
            _15MHz,
            _HT1,
            _HT2,
            _FMHIGH,
            _FMLOW
        }

        /// <summary>
        /// Target value per bandwidth for the search in BW, compared there with Kvco × 2 × CP × Fpd
        /// / Fvco. It has no entries for _HT1 or _HT2; those members never reach the lookup because
        /// BW handles them in their own cases.
        /// </summary>
        private Dictionary<Bandwith, double> BandwithConstantValues;
        /// <summary>
        /// The int fields from here to FJUMP_SIZE are register fields packed by Update_Registers.
        /// Each is masked there to its bit width, so a value too wide for its field loses its high
        /// bits rather than being rejected; the *_Update methods clamp some of them (PLL_R,
        /// PLL_R_PRE, MULT, OSC_2X, PLL_N) beforehand.
        /// </summary>
        public int LD_EN = 1;
        public int FCAL_HPFD_ADJ = 0;
        public int FCAL_LPFD_ADJ = 0;
        public int ACAL_EN = 1;
        public int FCAL_EN = 1;
        public int MUXOUT_SEL = 1;
        public int RESET = 0;
        public int POWERDOWN = 0;
        public int CAL_CLK_DIV = 0;
        public int ACAL_CMP_DLY = 25;
        public int VCO_IDAC_OVR = 0;
        public int VCO_CAPCTRL_OVR = 0;
        public int OSC_2X = 0;
        public int REF_EN = 1;
        public int MULT = 1;
        public int PLL_R = 1;
        public int PLL_R_PRE = 1;
        public int CP_EN = 1;
        public int PFD_CTL = 0;
        public int CP_IDN = 3;
        public int CP_IUP = 3;
        public int CP_ICOARSE = 0;
        public int VCO_IDAC = 300;
        public int ACAL_VCO_IDAC_STRT = 300;
        public int VCO_CAPCTRL = 0;
        public int FCAL_VCO_SEL_STRT = 0;
        public int VCO_SEL = 1;
        public int VCO_SEL_FORCE = 0;
        public int MASH_DITHER = 0;
        public int VCO_DISTB_PD = 1;
        public int VCO_DISTA_PD = 0;
        public int CHDIV_DIST_PD = 0;
        public int CHDIV_EN = 1;
        public int CHDIV_SEG2 = 1;
        public int CHDIV_SEG3_EN = 0;
        public int CHDIV_SEG2_EN = 0;
        public int CHDIV_SEG1 = 1;
        public int CHDIV_SEG1_EN = 1;
        public int CHDIV_DISTB_EN = 0;
        public int CHDIV_DISTA_EN = 1;
        public int CHDIV_SEG_SEL = 1;
        public int CHDIV_SEG3 = 1;
        public int PLL_N_PRE = 0;
        public int PLL_N = 27;
        public int PFD_DLY = 2;
        public int PLL_DEN = 1;
        public int MASH_SEED = 0;
        public int PLL_NUM = 0;
        public int OUTA_POW = 15;
        public int OUTB_POW = 15;
        public int OUTB_PD = 0;
        public int OUTA_PD = 0;
        public int MASH_ORDER = 3;
        public int OUTA_MUX = 0;
        public int OUTB_MUX = 0;
        public int MUXOUT_HDRV = 0;
        public int LD_TYPE = 1;
        public int ACAL_FAST = 0;
        public int FCAL_FAST = 0;
        public int AJUMP_SIZE = 3;
        public int FJUMP_SIZE = 7;
        /// <summary>
        /// Charge pump current computed by UpdateCPGain from CP_IUP and CP_ICOARSE, on the same
        /// scale as the ChargePump member names.
        /// </summary>
        public double CP = 0.0;
        public int CP_dec = 23;
        public int CP_GainMulti = 0;
        /// <summary>
        /// Reference input frequency; Fpd_Freq, Fvco_Freq and the output frequencies use the same
        /// unit. With the defaults, 100 gives Fpd 100, N 27, VCO 5400 and, through a divide of 3,
        /// an output of 1800.
        /// </summary>
        public double Fosc_Freq = 100;
        public double Fpd_Freq = 100.0;
        /// <summary>
        /// 0 or 1. When 1, UpdateVCOFrequency halves Fvco_Freq relative to the N-divider product,
        /// while VCO_MULTIPLIED_Freq, UpdateNDivider and the outputs use twice Fvco_Freq.
        /// </summary>
        public int VCO_2X = 0;
        public double Fvco_Freq = 5400.0;
        public double VCO_MULTIPLIED_Freq = 5400.0;
        /// <summary>
        /// VCO gain looked up from Fvco_Freq by UpdateVCOGain; the bandwidth search in BW reads it.
        /// </summary>
        public double CalculatedKvco = 53.0;
        public double FoutA_Freq = 1800.0;
        public double FoutB_Freq = 0.0;
        /// <summary>
        /// Total channel divide (product of the active segment ratios) set by CalculateChDiv or
        /// UpdateChDiv; UpdateOutMux divides the VCO by it.
        /// </summary>
        public int CalculatedTotalDivide = 3;
        public int OUTA_PWR = 15;
        public int OUTB_PWR = 5;
        /// <summary>
        /// 1.0 when the matching output is effectively off, 0.0 otherwise; set by
        /// UpdatePowerSettings.
        /// </summary>
        public double FoutA_PD = 0.0;
        public double FoutB_PD = 0.0;
        /// <summary>
        /// Packed 32-bit register words filled by Update_Registers. Bits 16 and up hold the
        /// register number (R38 carries 0x26), and the low 16 bits hold the data.
        /// </summary>
        public uint R0 = 0;
        public uint R1 = 0;
        public uint R2 = 0;
        public uint R4 = 0;
        public uint R7 = 0;
        public uint R8 = 0;
        public uint R9 = 0;
        public uint R10 = 0;
        public uint R11 = 0;
        public uint R12 = 0;
        public uint R13 = 0;
        public uint R14 = 0;
        public uint R19 = 0;
        public uint R20 = 0;
        public uint R22 = 0;
        public uint R23 = 0;
        public uint R24 = 0;
        public uint R25 = 0;
        public uint R28 = 0;
        public uint R29 = 0;
        public uint R30 = 0;
        public uint R31 = 0;
        public uint R32 = 0;
        public uint R33 = 0;
        public uint R34 = 0;
        public uint R35 = 0;
        public uint R36 = 0;
        public uint R37 = 0;
        public uint R38 = 0;
        public uint R39 = 0;
        public uint R40 = 0;
        public uint R41 = 0;
        public uint R42 = 0;
        public uint R43 = 0;
        public uint R44 = 0;
        public uint R45 = 0;
        public uint R46 = 0;
        public uint R47 = 0;
        public uint R48 = 0;
        public uint R59 = 0;
        public uint R61 = 0;
        public uint R62 = 0;
        public uint R64 = 0;
        /// <summary>
        /// Charge pump codes, named after the current each gives with coarse gain 1.0. Current does
        /// not rise with the code: 0–7 run from 0 in steps of 0.156, 8–15 start at 2.5, 16–23 start
        /// at 1.25 and 24–31 start at 3.75. UpdateCPGain applies the same piecewise rule.
        /// </summary>
        public enum ChargePump
        {
            _0 = 0,
            _0_156 = 1,
            _0_312 = 2,
            _0_468 = 3,
            _0_625 = 4,
            _0_781 = 5,
            _0_937 = 6,
            _1_093 = 7,
            _2_5 = 8,
            _2_656 = 9,
            _2_812 = 10,
            _2_968 = 11,
            _3_125 = 12,
            _3_281 = 13,
            _3_437 = 14,
            _3_593 = 15,
            _1_25 = 16,
            _1_406 = 17,
            _1_562 = 18,
            _1_718 = 19,
            _1_875 = 20,
            _2_031 = 21,
            _2_187 = 22,
            _2_343 = 23,
            _3_75 = 24,
            _3_906 = 25,
            _4_062 = 26,
            _4_218 = 27,
            _4_375 = 28,
            _4_531 = 29,
            _4_687 = 30,
            _4_843 = 31
        }
        /// <summary>
        /// Maps each ChargePump member to its own code as a double; every entry equals the member's
        /// enum value.
        /// </summary>
        Dictionary<ChargePump, double> CPvalues;
        /// <summary>
        /// Holds the best charge pump candidate during the bandwidth search.
        /// </summary>
        public struct BWtemp
        {
            public int CP_IUP;
            /// <summary>
            /// Multiplier 1.0, 1.5, 2.0 or 2.5, not the CP_ICOARSE code; BW converts it back to a
            /// code after the search.
            /// </summary>
            public double Gain;
        }

        /// <summary>
        /// Builds the two lookup tables. Dictionary.Add throws on a repeated key, so each enum
        /// member may appear only once; the order of the Add calls does not matter.
        /// </summary>
        public LMX2582()
        {
            BandwithConstantValues = new Dictionary<Bandwith, double>();
            BandwithConstantValues.Add(Bandwith._FMHIGH, 1010.0);
            BandwithConstantValues.Add(Bandwith._FMLOW, 1011.0);
            BandwithConstantValues.Add(Bandwith._10kHz, 1012.0);
            BandwithConstantValues.Add(Bandwith._20kHz, 1020.0);
            BandwithConstantValues.Add(Bandwith._40kHz, 1040.0);
            BandwithConstantValues.Add(Bandwith._80kHz, 3.27);
            BandwithConstantValues.Add(Bandwith._100kHz, 4.149);
            BandwithConstantValues.Add(Bandwith._150kHz, 6.334);
            BandwithConstantValues.Add(Bandwith._200kHz, 8.54);
            BandwithConstantValues.Add(Bandwith._250kHz, 10.8);
            BandwithConstantValues.Add(Bandwith._300kHz, 13.0);
            BandwithConstantValues.Add(Bandwith._350kHz, 15.4);
            BandwithConstantValues.Add(Bandwith._5kHz, 1005.0);
            BandwithConstantValues.Add(Bandwith._1MHz, 0.62);
            BandwithConstantValues.Add(Bandwith._2MHz, 1.7);
            BandwithConstantValues.Add(Bandwith._4MHz, 2.9);
            BandwithConstantValues.Add(Bandwith._8MHz, 0.5);
            BandwithConstantValues.Add(Bandwith._10MHz, 0.66);
            BandwithConstantValues.Add(Bandwith._15MHz, 1.2);
            CPvalues = new Dictionary<ChargePump, double>();
            CPvalues.Add(ChargePump._0, 0.0);
            CPvalues.Add(ChargePump._0_156, 1.0);
            CPvalues.Add(ChargePump._0_312, 2.0);
            CPvalues.Add(ChargePump._0_468, 3.0);
            CPvalues.Add(ChargePump._0_625, 4.0);
            CPvalues.Add(ChargePump._0_781, 5.0);
            CPvalues.Add(ChargePump._0_937, 6.0);
            CPvalues.Add(ChargePump._1_093, 7.0);
            CPvalues.Add(ChargePump._1_25, 16.0);
            CPvalues.Add(ChargePump._1_406, 17.0);
            CPvalues.Add(ChargePump._1_562, 18.0);
            CPvalues.Add(ChargePump._1_718, 19.0);
            CPvalues.Add(ChargePump._1_875, 20.0);
            CPvalues.Add(ChargePump._2_031, 21.0);
            CPvalues.Add(ChargePump._2_187, 22.0);
            CPvalues.Add(ChargePump._2_343, 23.0);
            CPvalues.Add(ChargePump._2_5, 8.0);
            CPvalues.Add(ChargePump._2_656, 9.0);
            CPvalues.Add(ChargePump._2_812, 10.0);
            CPvalues.Add(ChargePump._2_968, 11.0);
            CPvalues.Add(ChargePump._3_125, 12.0);
            CPvalues.Add(ChargePump._3_281, 13.0);
            CPvalues.Add(ChargePump._3_437, 14.0);
            CPvalues.Add(ChargePump._3_593, 15.0);
            CPvalues.Add(ChargePump._3_75, 24.0);
            CPvalues.Add(ChargePump._3_906, 25.0);
            CPvalues.Add(ChargePump._4_062, 26.0);
            CPvalues.Add(ChargePump._4_218, 27.0);
            CPvalues.Add(ChargePump._4_375, 28.0);
            CPvalues.Add(ChargePump._4_531, 29.0);
            CPvalues.Add(ChargePump._4_687, 30.0);
            CPvalues.Add(ChargePump._4_843, 31.0);
        }

        /// <summary>
        /// Puts the calculated fields back to a fixed starting point, so each CalculateOutput run
        /// starts from the same state. A few values differ from the field initializers (CP_IUP and
        /// CP_IDN 8, OUTB_POW 10, OUTB_PWR 15), and FoutB_Freq and the R words are not reset here.
        /// </summary>
        public void InitializeVariables()
        {
            LD_EN = 1;
            FCAL_HPFD_ADJ = 0;
            FCAL_LPFD_ADJ = 0;
            ACAL_EN = 1;
            FCAL_EN = 1;
            MUXOUT_SEL = 1;
            RESET = 0;
            POWERDOWN = 0;
            CAL_CLK_DIV = 0;
            ACAL_CMP_DLY = 25;
            VCO_IDAC_OVR = 0;
            VCO_CAPCTRL_OVR = 0;
            OSC_2X = 0;
            REF_EN = 1;
            MULT = 1;
            PLL_R = 1;
            PLL_R_PRE = 1;
            CP_EN = 1;
            PFD_CTL = 0;
            CP_IDN = 8;
            CP_IUP = 8;
            CP_ICOARSE = 0;
            VCO_IDAC = 300;
            ACAL_VCO_IDAC_STRT = 300;
            VCO_CAPCTRL = 0;
            FCAL_VCO_SEL_STRT = 0;
            VCO_SEL = 1;
            VCO_SEL_FORCE = 0;
            MASH_DITHER = 0;
            VCO_DISTB_PD = 1;
            VCO_DISTA_PD = 0;
            CHDIV_DIST_PD = 0;
            CHDIV_EN = 1;
            CHDIV_SEG2 = 1;
            CHDIV_SEG3_EN = 0;
            CHDIV_SEG2_EN = 0;
            CHDIV_SEG1 = 1;
            CHDIV_SEG1_EN = 1;
            CHDIV_DISTB_EN = 0;
            CHDIV_DISTA_EN = 1;
            CHDIV_SEG_SEL = 1;
            CHDIV_SEG3 = 1;
            PLL_N_PRE = 0;
            PLL_N = 27;
            PFD_DLY = 2;
            PLL_DEN = 1;
            MASH_SEED = 0;
            PLL_NUM = 0;
            OUTA_POW = 15;
            OUTB_POW = 10;
            OUTB_PD = 0;
            OUTA_PD = 0;
            MASH_ORDER = 3;
            OUTA_MUX = 0;
            OUTB_MUX = 0;
            MUXOUT_HDRV = 0;
            LD_TYPE = 1;
            ACAL_FAST = 0;
            FCAL_FAST = 0;
            AJUMP_SIZE = 3;
            FJUMP_SIZE = 7;
            CP = 0.0;
            CP_dec = 23;
            CP_GainMulti = 0;
            Fosc_Freq = 100;
            Fpd_Freq = 100.0;
            VCO_2X = 0;
            Fvco_Freq = 5400.0;
            VCO_MULTIPLIED_Freq = 5400.0;
            CalculatedKvco = 53.0;
            FoutA_Freq = 1800.0;
            CalculatedTotalDivide = 3;
            OUTA_PWR = 15;
            OUTB_PWR = 15;
            FoutA_PD = 0.0;
            FoutB_PD = 0.0;
        }

        /// <summary>
        /// Fin is the reference frequency and Fout the wanted frequency for both outputs; the ref
        /// arguments are only read, and the results stay in the fields and R words. Each stage
        /// needs the one before: the VCO target needs the reference, N needs both, and the
        /// bandwidth search reads the final Fpd, Kvco and VCO. Example: Fin 100 and Fout 1000 pick
        /// divide 4 and VCO 4000, and with Fpd 100 this gives N 20, NUM 0.
        /// </summary>
        public void CalculateOutput(ref double Fin, ref double Fout, Bandwith BandwithSelection)
        {
            InitializeVariables();

            Fosc_Freq = Fin;
            Fosc_FREQ_Update();
            Validate();

            // Output A is set before output B. Both take Fout, so B repeats the same divider
            // choice and VCO target.
            FoutA_Freq = Fout;
            FoutA_FREQ_Update();
            Validate();

            FoutB_Freq = Fout;
            FoutB_FREQ_Update();
            Validate();

            // Fpd is first aimed at 100 through the reference dividers; BW then re-aims it at 25
            // (for _5kHz) or 80 in every case.
            Fpd_Freq = 100.0;
            Fpd_Near2(Fpd_Freq);
            Fpd_FREQ_Update();
            Validate();
            BW(BandwithSelection);
            Validate();

            // Registers are packed last, from whatever state the steps above left.
            Update_Registers();
        }

        /// <summary>
        /// Runs the recalculation stages in dependency order and then Validate. Unlike
        /// Fosc_FREQ_Update it does not re-solve N, so the VCO follows the current N, NUM and DEN.
        /// </summary>
        void UpdateALL()
        {
            UpdateFpdFrequency();
            UpdateVCOFrequency();
            UpdateDistribution();
            UpdateCPGain();
            Validate();
        }

        /// <summary>
        /// Fpd = MULT × Fosc × (1 + OSC_2X) / (PLL_R_PRE × PLL_R). Example: Fosc 100, OSC_2X 1,
        /// PLL_R_PRE 3 and PLL_R 1 give 66.67.
        /// </summary>
        void UpdateFpdFrequency()
        {
            int FPDNumer = PLL_R_PRE * PLL_R;

            // A zero or negative divider product is treated as 1, so the division is never by zero
            // or by a negative number.
            if (FPDNumer < 1)
            {
                FPDNumer = 1;
            }

            Fpd_Freq = ((MULT * Fosc_Freq) / FPDNumer) * (1 + OSC_2X);
        }

        /// <summary>
        /// Rebuilds the VCO frequency from the divider fields: Fvco = (PLL_N + NUM/DEN) × 2 ×
        /// (PLL_N_PRE + 1) × Fpd / (VCO_2X + 1). With the defaults (N 27, NUM 0, DEN 1, N_PRE 0,
        /// Fpd 100) this is 5400. It inverts UpdateNDivider, so running the two in turn returns the
        /// VCO target except where dec2rat's fraction is not exact.
        /// </summary>
        void UpdateVCOFrequency()
        {
            double TempFpd = Fpd_Freq;
            double TempNUM = PLL_NUM;
            double TempDEN = PLL_DEN;
            double TempPLLN_PreDivide = PLL_N_PRE + 1;
            int TempNDivide = PLL_N;

            const double tempConst = 2.0;

            //protecting if writing manually
            if (TempDEN < 1.0)
            {
                TempDEN = 1.0;
            }

            // A numerator below 1 (0 or negative) counts as 0, which leaves the divider integer-N.
            if (TempNUM < 1.0)
            {
                TempNUM = 0.0;
            }

            double TempVCO = (((TempNDivide) + (TempNUM / TempDEN)) * (tempConst * TempPLLN_PreDivide) * TempFpd / (VCO_2X + 1));
            Fvco_Freq = TempVCO;
            VCO_MULTIPLIED_Freq = TempVCO * (VCO_2X + 1);
            // Kvco depends only on Fvco_Freq, so it is refreshed whenever the VCO is rebuilt.
            UpdateVCOGain();
        }

        /// <summary>
        /// Piecewise-linear gain table over the VCO range 3550 to 7100. Each band starts at its
        /// listed value and rises by the listed amount across the band; below 3550 the gain is
        /// 24.25, and from 7100 up it is 57.06. Example: 5400 falls in 5008–5566 and gives 32.29 +
        /// 10.79 × 392 / 558 ≈ 39.87.
        /// </summary>
        void UpdateVCOGain()
        {
            double TempVCO = Fvco_Freq;
            double TempKvco;

            if (TempVCO < 3550.0)
            {
                TempKvco = 24.25;
            }
            else if (TempVCO < 4068.0)
            {
                TempKvco = 24.25 + (12.950000000000003 * (TempVCO - 3550)) / (4068 - 3550);
            }
            else if (TempVCO < 4530)
            {
                TempKvco = 26.44 + (12.459999999999997 * (TempVCO - 4068)) / (4530 - 4068);
            }
            else if (TempVCO < 5008)
            {
                TempKvco = 28.27 + (13.3 * (TempVCO - 4530)) / (5008 - 4530);
            }
            else if (TempVCO < 5566)
            {
                TempKvco = 32.29 + (10.79 * ((TempVCO) - 5008)) / (5566 - 5008);
            }
            else if (TempVCO < 6062)
            {
                TempKvco = 38.37 + (9.730000000000004 * (TempVCO - 5566)) / (6062 - 5566);
            }
            else if (TempVCO < 6594)
            {
                TempKvco = 44.03 + (11.439999999999998 * (TempVCO - 6062)) / (6594 - 6062);
            }
            else if (TempVCO < 7100)
            {
                TempKvco = 46.84 + (10.219999999999999 * (TempVCO - 6594)) / (7100 - 6594);
            }
            else
            {
                TempKvco = 57.06;
            }

            CalculatedKvco = TempKvco;
        }

        /// <summary>
        /// The divider comes first, because the output muxes divide by CalculatedTotalDivide; the
        /// power flags come last because they depend on the mux choices.
        /// </summary>
        void UpdateDistribution()
        {
            CalculateChDiv();
            UpdateOutMux();
            UpdatePowerSettings();
        }

        /// <summary>
        /// Turns segment codes into a total divide. SEG1 code 0 means 2 and 1 means 3; SEG2 and
        /// SEG3 codes 1, 2, 4, 8 mean 2, 4, 6, 8; any other code counts as 1. CHDIV_SEG_SEL 1 uses
        /// segment 1 only, 2 chains segments 1 and 2, and 4 chains all three. Defaults SEG1 1 and
        /// SEL 1 give 3; SEG1 1, SEG2 8, SEG3 8 with SEL 4 give 3 × 8 × 8 = 192.
        /// </summary>
        void CalculateChDiv()
        {
            int TempDIST1 = 1;
            int TempDIST2 = 1;
            int TempDIST3 = 1;
            int TempTOTDIV = 1;

            switch (CHDIV_SEG1)
            {
                case 0:
                    {
                        TempDIST1 = 2;
                        break;
                    }
                case 1:
                    {
                        TempDIST1 = 3;
                        break;
                    }

                default:
                    TempDIST1 = 1;
                    break;
            }

            switch (CHDIV_SEG2)
            {
                case 8:
                    {
                        TempDIST2 = 8;
                        break;
                    }
                case 4:
                    {
                        TempDIST2 = 6;
                        break;
                    }
                case 2:
                    {
                        TempDIST2 = 4;
                        break;
                    }
                case 1:
                    {
                        TempDIST2 = 2;
                        break;
                    }

                default:
                    TempDIST2 = 1;
                    break;
            }

            switch (CHDIV_SEG3)
            {
                case 8:
                    {
                        TempDIST3 = 8;
                        break;
                    }
                case 4:
                    {
                        TempDIST3 = 6;
                        break;
                    }
                case 2:
                    {
                        TempDIST3 = 4;
                        break;
                    }
                case 1:
                    {
                        TempDIST3 = 2;
                        break;
                    }

                default:
                    TempDIST3 = 1;
                    break;
            }

            switch (CHDIV_SEG_SEL)
            {
                case 4:
                    {
                        TempTOTDIV = TempDIST1 * TempDIST2 * TempDIST3;
                        break;
                    }
                case 2:
                    {
                        TempTOTDIV = TempDIST1 * TempDIST2;
                        break;
                    }

                // Any selector other than 2 or 4, including 1, uses segment 1 alone.
                default:
                    TempTOTDIV = TempDIST1;
                    break;
            }

            CalculatedTotalDivide = TempTOTDIV;
        }

        /// <summary>
        /// Mux value 0 takes the divided VCO; any other value takes the undivided VCO, doubled when
        /// VCO_2X is 1. Example: VCO 5400 with divide 3 gives 1800 on a divided output and 5400 on
        /// a direct one.
        /// </summary>
        void UpdateOutMux()
        {
            double tempFout;
            double VCOmulti = Fvco_Freq * (1 + VCO_2X);

            tempFout = (VCOmulti / CalculatedTotalDivide);

            if (OUTA_MUX == 0)
            {
                FoutA_Freq = tempFout;
            }
            else
            {
                FoutA_Freq = VCOmulti;
            }

            if (OUTB_MUX == 0)
            {
                FoutB_Freq = tempFout;
            }
            else
            {
                FoutB_Freq = VCOmulti;
            }

        }

        /// <summary>
        /// An output counts as off when its own power-down is set, or when its mux selects a
        /// disabled path: the divider path with CHDIV_DIST*_EN 0, or the direct VCO path with
        /// VCO_DIST*_PD 1. Both flags start at 0, so each call derives them afresh.
        /// </summary>
        void UpdatePowerSettings()
        {
            FoutA_PD = 0.0;
            FoutB_PD = 0.0;

            if ((OUTA_PD == 1) || (((OUTA_MUX == 0) && (CHDIV_DISTA_EN == 0)) || ((OUTA_MUX == 1) && (VCO_DISTA_PD == 1))))
            {
                FoutA_PD = 1.0;
            }

            if ((OUTB_PD == 1) || (((OUTB_MUX == 0) && (CHDIV_DISTB_EN == 0)) || ((OUTB_MUX == 1) && (VCO_DISTB_PD == 1))))
            {
                FoutB_PD = 1.0;
            }
        }

        /// <summary>
        /// CP = code-dependent base × coarse multiplier. CP_ICOARSE 0 gives 1.0, 1 gives 2.0, 2
        /// gives 1.5, 3 gives 2.5, and any other code 1.0. The base follows the ChargePump groups:
        /// codes 0–7 give 0.156 × code, and each higher group has its own offset. For example, code
        /// 8 gives 0.156 × 8 + 1.252 = 2.5, code 16 gives 1.25 and code 24 gives 3.75.
        /// </summary>
        void UpdateCPGain()
        {
            int CPNumerator = CP_IUP;
            double GainMulti;

            switch (CP_ICOARSE)
            {
                case 3:
                    GainMulti = 2.5;
                    break;
                case 2:
                    GainMulti = 1.5;
                    break;
                case 1:
                    GainMulti = 2.0;
                    break;

                default:
                    GainMulti = 1.0;
                    break;
            }

            if (CPNumerator < 8)
            {
                CP = CPNumerator * GainMulti * 0.156;
            }
            else if (CPNumerator < 16)
            {
                CP = (0.156 * CPNumerator + (2 - 0.748)) * GainMulti;
            }
            else if (CPNumerator < 24)
            {
                CP = (0.156 * CPNumerator + (1.25 - 2.496)) * GainMulti;
            }
            else
            {
                CP = (0.156 * CPNumerator + (3.75 - 3.744)) * GainMulti;
            }

            // The down current is kept equal to the up current.
            CP_IDN = CP_IUP;
        }

        /// <summary>
        /// Sets the reference dividers and charge-pump current for a loop bandwidth. Every case
        /// first re-aims Fpd (25 for _5kHz, 80 otherwise) because both the fixed settings and the
        /// search depend on it. Example of a fixed case: _FMLOW uses code 31 with coarse code 3, so
        /// CP = (0.156 × 31 + 0.006) × 2.5 ≈ 12.1.
        /// </summary>
        void BW(Bandwith BandwithConstant)
        {
            switch (BandwithConstant)
            {
                case Bandwith._5kHz:
                    {
                        // Fpd_FREQ_Update normally gives back the PLL_R that Fpd_Near2 chose. Its
                        // other effects are setting PLL_N_PRE to 0 when Fpd is above 5 and
                        // re-solving N; Validate may then set PLL_N_PRE back to 1.
                        Fpd_Near2(25.0);
                        Fpd_FREQ_Update();
                        Validate();
                        CP_IUP = 1;
                        CP_ICOARSE = 0;
                        CP_IUP_Update();
                        break;
                    }
                case Bandwith._10kHz:
                    {
                        Fpd_Near2(80.0);
                        Fpd_FREQ_Update();
                        Validate();
                        CP_IUP = 1;
                        CP_ICOARSE = 0;
                        CP_IUP_Update();
                        break;
                    }
                case Bandwith._20kHz:
                    {
                        Fpd_Near2(80.0);
                        Fpd_FREQ_Update();
                        Validate();
                        CP_IUP = 2;
                        CP_ICOARSE = 2;
                        CP_IUP_Update();
                        break;
                    }
                case Bandwith._FMHIGH:
                    {
                        Fpd_Near2(80.0);
                        Fpd_FREQ_Update();
                        Validate();
                        CP_IUP = 8;
                        CP_ICOARSE = 0;
                        CP_IUP_Update();
                        break;
                    }
                case Bandwith._FMLOW:
                    {
                        Fpd_Near2(80.0);
                        Fpd_FREQ_Update();
                        Validate();
                        CP_IUP = 31;
                        CP_ICOARSE = 3;
                        CP_IUP_Update();
                        break;
                    }
                case Bandwith._40kHz:
                    {
                        Fpd_Near2(80.0);
                        Fpd_FREQ_Update();
                        Validate();
                        CP_IUP = 16;
                        CP_ICOARSE = 0;
                        CP_IUP_Update();
                        break;
                    }
                case Bandwith._80kHz:
                    {
                        Fpd_Near2(80.0);
                        Fpd_FREQ_Update();
                        Validate();
                        CP_IUP = 12;
                        CP_ICOARSE = 0;
                        CP_IUP_Update();
                        break;
                    }
                case Bandwith._HT1:
                    {
                        Fpd_Near2(80.0);
                        Fpd_FREQ_Update();
                        Validate();
                        CP_IUP = 8;
                        CP_ICOARSE = 0;
                        CP_IUP_Update();
                        break;
                    }
                case Bandwith._HT2:
                    {
                        Fpd_Near2(80.0);
                        Fpd_FREQ_Update();
                        Validate();
                        CP_IUP = 24;
                        CP_ICOARSE = 0;
                        CP_IUP_Update();
                        break;
                    }

                // Search case: tries all 31 codes with each of the four multipliers (124 pairs)
                // and keeps the pair whose Kvco × 2 × CP × Fpd / Fvco is closest to the table
                // value. Example: Kvco 40, Fpd 80 and VCO 5400 make the product about 1.185 × CP,
                // so the 100kHz target 4.149 calls for CP near 3.5.
                default:
                    {

                        Fpd_Near2(80.0);
                        Fpd_FREQ_Update();
                        Validate();

                        // VCO, Fpd and Kvco are copied before the loop; changing the charge pump
                        // inside it does not alter them.
                        double VCO = Fvco_Freq;
                        double FPD = Fpd_Freq;
                        double KVCO = CalculatedKvco;
                        double RESIDUAL = double.MaxValue;
                        BWtemp TEMP;
                        TEMP.CP_IUP = 1;
                        TEMP.Gain = 1.0;
                        int CP_ICOARSETEMP;
                        double RESIDUALTEMP;

                        for (int TEMPCPN = 1; TEMPCPN <= 31; ++TEMPCPN)
                        {
                            // The loop visits 1.0, 1.5, 2.0 and 2.5. Steps of 0.5 are exact in
                            // binary, so the == tests below match precisely.
                            for (double TEMPCPG = 1.0; TEMPCPG <= 2.5; TEMPCPG = TEMPCPG + 0.5)
                            {
                                // Gain 2.0 maps to coarse code 1, 1.5 to code 2 and 1.0 to code 0.
                                // This matches the multiplier table in UpdateCPGain.
                                if (TEMPCPG == 2.5) { CP_ICOARSETEMP = 3; }
                                else if (TEMPCPG == 1.5) { CP_ICOARSETEMP = 2; }
                                else if (TEMPCPG == 2.0) { CP_ICOARSETEMP = 1; }
                                else { CP_ICOARSETEMP = 0; }

                                // Writing the candidate into CP_IUP and CP_ICOARSE and calling
                                // CP_IUP_Update is how CP is computed for it. Every pass
                                // overwrites these fields, so the best pair is written back after
                                // the loop.
                                CP_IUP = TEMPCPN;
                                CP_ICOARSE = CP_ICOARSETEMP;
                                CP_IUP_Update();

                                RESIDUALTEMP = Math.Abs((KVCO * 2.0 * CP * FPD / VCO) - BandwithConstantValues[BandwithConstant]);

                                // The comparison is strict, so on a tie the earlier pair wins: the
                                // lower code and, for the same code, the lower multiplier.
                                if (Math.Abs(RESIDUAL) > RESIDUALTEMP)
                                {
                                    RESIDUAL = RESIDUALTEMP;
                                    TEMP.CP_IUP = CP_IUP;
                                    TEMP.Gain = TEMPCPG;
                                }
                            }
                        }

                        // Converts the winning multiplier back to its coarse code, using the same
                        // mapping as inside the loop.
                        if (TEMP.Gain == 2.5) { CP_ICOARSETEMP = 3; }
                        else if (TEMP.Gain == 1.5) { CP_ICOARSETEMP = 2; }
                        else if (TEMP.Gain == 2.0) { CP_ICOARSETEMP = 1; }
                        else { CP_ICOARSETEMP = 0; }

                        CP_IUP = TEMP.CP_IUP;
                        CP_IDN = TEMP.CP_IUP;
                        CP_ICOARSE = CP_ICOARSETEMP;
                        CP_IUP_Update();

                        break;
                    }
            }

        }

      
        /// <summary>
        /// Call after changing Fosc_Freq. N is re-solved from the kept Fvco_Freq before the VCO is
        /// rebuilt, so the VCO and outputs stay near their targets while Fpd moves; calling
        /// UpdateVCOFrequency first would instead scale the VCO with the reference.
        /// </summary>
        public void Fosc_FREQ_Update()
        {
            UpdateFpdFrequency();
            UpdateNDivider();
            UpdateVCOFrequency();
            UpdateDistribution();
        }

        /// <summary>
        /// Chooses how output A gets its frequency. Above 5500 the VCO is set to 5500 and fed
        /// straight out, so the output becomes 5500. From just above 3549.9 up to 5500 the VCO
        /// equals the wanted frequency and is fed straight out. Below 18.5 the VCO is 3550 with the
        /// largest divide, 192, giving about 18.49. Everything else goes through UpdateChDiv.
        /// </summary>
        void FoutA_FREQ_Update()
        {
            // The value rounded to 15 decimal places is used for the range tests and the
            // direct-VCO branch; the divider branch reads the unrounded FoutA_Freq.
            double FA = Math.Round(FoutA_Freq, 15);

            if (FA > 5500.0)
            {
                Fvco_Freq = 5500.0;
                UpdateNDivider();
                UpdateVCOFrequency();

                // Direct VCO path: mux 1, divider path disabled, VCO path powered up. The channel
                // divider fields keep their previous values.
                OUTA_MUX = 1;
                CHDIV_DISTA_EN = 0;
                VCO_DISTA_PD = 0;
                UpdateDistribution();
            }
            else if (FA > 3549.9)
            {
                Fvco_Freq = FA;
                UpdateNDivider();
                UpdateVCOFrequency();

                OUTA_MUX = 1;
                CHDIV_DISTA_EN = 0;
                VCO_DISTA_PD = 0;
                UpdateDistribution();
            }
            else if (FA < 18.5)
            {
                Fvco_Freq = 3550;
                UpdateNDivider();
                UpdateVCOFrequency();

                OUTA_MUX = 0;
                CHDIV_DISTA_EN = 1;
                VCO_DISTA_PD = 1;

                // Segment codes 1, 8, 8 with selector 4 give 3 × 8 × 8 = 192, the largest divide.
                CHDIV_SEG1 = 1;
                CHDIV_SEG2 = 8;
                CHDIV_SEG3 = 8;
                CHDIV_SEG_SEL = 4;
                CHDIV_SEG_SEL_Update();

                UpdateDistribution();
            }
            else
            {
                // Divider path for 18.5 to 3549.9. The divide must put the VCO between 3550 and
                // 7100, so the allowed window is 3550/F to 7100/F. Example: F 1000 gives 3.55 to
                // 7.1, UpdateChDiv picks 4, and the VCO target becomes 4000.
                OUTA_MUX = 0;
                CHDIV_DISTA_EN = 1;
                VCO_DISTA_PD = 1;

                double ChannelMinMumber = 3550.0 / FoutA_Freq;
                double ChannelMaxMumber = 7100.0 / FoutA_Freq;
                UpdateChDiv(ChannelMinMumber, ChannelMaxMumber);
                // The VCO target is set only once the divide is known. N is solved from it and the
                // VCO rebuilt from N; CHDIV_SEG_SEL_Update then sets the segment enables and
                // refreshes the outputs.
                Fvco_Freq = CalculatedTotalDivide * FoutA_Freq;
                UpdateNDivider();
                UpdateVCOFrequency();
                CHDIV_SEG_SEL_Update();
            }
        }

        /// <summary>
        /// Same scheme as FoutA_FREQ_Update, applied to output B's mux, enable and power-down
        /// fields. The two in-range branches also reset VCO_2X to 0; the above-5500 branch does
        /// not.
        /// </summary>
        void FoutB_FREQ_Update()
        {
            double FB = Math.Round(FoutB_Freq, 15);

            if (FB > 5500.0)
            {
                Fvco_Freq = 5500.0;
                UpdateNDivider();
                UpdateVCOFrequency();

                OUTB_MUX = 1;
                CHDIV_DISTB_EN = 0;
                VCO_DISTB_PD = 0;
                UpdateDistribution();
            }
            else if (FB > 3549.9)
            {
                Fvco_Freq = FB;
                VCO_2X = 0;
                UpdateNDivider();
                UpdateVCOFrequency();

                OUTB_MUX = 1;
                CHDIV_DISTB_EN = 0;
                VCO_DISTB_PD = 0;
                UpdateDistribution();
            }
            else if (FB < 18.5)
            {
                Fvco_Freq = 3550;
                VCO_2X = 0;
                UpdateNDivider();
                UpdateVCOFrequency();

                OUTB_MUX = 0;
                CHDIV_DISTB_EN = 1;
                VCO_DISTB_PD = 1;

                CHDIV_SEG1 = 1;
                CHDIV_SEG2 = 8;
                CHDIV_SEG3 = 8;
                CHDIV_SEG_SEL = 4;
                CHDIV_SEG_SEL_Update();

                UpdateDistribution();
            }
            else
            {
                OUTB_MUX = 0;
                CHDIV_DISTB_EN = 1;
                VCO_DISTB_PD = 1;
                VCO_2X = 0;

                double ChannelMinMumber = 3550.0 / FoutB_Freq;
                double ChannelMaxMumber = 7100.0 / FoutB_Freq;
                UpdateChDiv(ChannelMinMumber, ChannelMaxMumber);

                Fvco_Freq = CalculatedTotalDivide * FoutB_Freq;
                UpdateNDivider();
                UpdateVCOFrequency();
                CHDIV_SEG_SEL_Update();
            }
        }

        /// <summary>
        /// Sets the segment enables from the selector: 1 enables segment 1, 2 enables segments 1
        /// and 2, and 4 enables all three. Any other value leaves the enables unchanged. Outputs
        /// are then recomputed and Validate is run.
        /// </summary>
        void CHDIV_SEG_SEL_Update()
        {
            if (CHDIV_SEG_SEL == 1)
            {
                CHDIV_SEG1_EN = 1;
                CHDIV_SEG2_EN = 0;
                CHDIV_SEG3_EN = 0;
            }

            if (CHDIV_SEG_SEL == 2)
            {
                CHDIV_SEG1_EN = 1;
                CHDIV_SEG2_EN = 1;
                CHDIV_SEG3_EN = 0;
            }

            if (CHDIV_SEG_SEL == 4)
            {
                CHDIV_SEG1_EN = 1;
                CHDIV_SEG2_EN = 1;
                CHDIV_SEG3_EN = 1;
            }

            UpdateDistribution();
            Validate();
        }

        /// <summary>
        /// Picks the smallest divide from the list 2, 4, 6, 8, 12, 16, 18, 24, 32, 36, 48, 64, 96,
        /// 128, 192 that lies in [DivMin, DivMax], and writes segment codes that CalculateChDiv
        /// turns back into it. No two neighbours in the list differ by more than a factor of 2, so
        /// any window [a, 2a] with 1 ≤ a ≤ 192, such as the ones FoutA/FoutB_FREQ_Update pass,
        /// always holds one.
        /// </summary>
        void UpdateChDiv(double DivMin, double DivMax)
        {
            int TempDiv = 0;

            if ((2.0 >= DivMin) && (2.0 <= DivMax))
            {
                TempDiv = 2;

                CHDIV_SEG1 = 0;
                CHDIV_SEG2 = 1;
                CHDIV_SEG3 = 1;
            }
            else if ((4.0 >= DivMin) && (4.0 <= DivMax))
            {
                TempDiv = 4;

                CHDIV_SEG1 = 0;
                CHDIV_SEG2 = 1;
                CHDIV_SEG3 = 1;
            }
            else if ((6.0 >= DivMin) && (6.0 <= DivMax))
            {
                TempDiv = 6;

                CHDIV_SEG1 = 1;
                CHDIV_SEG2 = 1;
                CHDIV_SEG3 = 1;
            }
            else if ((8.0 >= DivMin) && (8.0 <= DivMax))
            {
                TempDiv = 8;

                CHDIV_SEG1 = 0;
                CHDIV_SEG2 = 2;
                CHDIV_SEG3 = 1;
            }
            else if ((12.0 >= DivMin) && (12.0 <= DivMax))
            {
                TempDiv = 12;

                CHDIV_SEG1 = 0;
                CHDIV_SEG2 = 4;
                CHDIV_SEG3 = 1;
            }
            else if ((16.0 >= DivMin) && (16.0 <= DivMax))
            {
                TempDiv = 16;

                CHDIV_SEG1 = 0;
                CHDIV_SEG2 = 8;
                CHDIV_SEG3 = 1;
            }
            else if ((18.0 >= DivMin) && (18.0 <= DivMax))
            {
                TempDiv = 18;

                CHDIV_SEG1 = 1;
                CHDIV_SEG2 = 4;
                CHDIV_SEG3 = 1;
            }
            else if ((24.0 >= DivMin) && (24.0 <= DivMax))
            {
                TempDiv = 24;

                CHDIV_SEG1 = 1;
                CHDIV_SEG2 = 8;
                CHDIV_SEG3 = 1;
            }
            else if ((32.0 >= DivMin) && (32.0 <= DivMax))
            {
                TempDiv = 32;

                CHDIV_SEG1 = 0;
                CHDIV_SEG2 = 8;
                CHDIV_SEG3 = 1;
            }
            else if ((36.0 >= DivMin) && (36.0 <= DivMax))
            {
                TempDiv = 36;

                CHDIV_SEG1 = 1;
                CHDIV_SEG2 = 4;
                CHDIV_SEG3 = 1;
            }
            else if ((48.0 >= DivMin) && (48.0 <= DivMax))
            {
                TempDiv = 48;

                CHDIV_SEG1 = 1;
                CHDIV_SEG2 = 8;
                CHDIV_SEG3 = 1;
            }
            else if ((64.0 >= DivMin) && (64.0 <= DivMax))
            {
                TempDiv = 64;

                CHDIV_SEG1 = 0;
                CHDIV_SEG2 = 8;
                CHDIV_SEG3 = 2;
            }
            else if ((96.0 >= DivMin) && (96.0 <= DivMax))
            {
                TempDiv = 96;

                CHDIV_SEG1 = 0;
                CHDIV_SEG2 = 8;
                CHDIV_SEG3 = 4;
            }
            else if ((128.0 >= DivMin) && (128.0 <= DivMax))
            {
                TempDiv = 128;

                CHDIV_SEG1 = 0;
                CHDIV_SEG2 = 8;
                CHDIV_SEG3 = 8;
            }
            else if ((192.0 >= DivMin) && (192.0 <= DivMax))
            {
                TempDiv = 192;

                CHDIV_SEG1 = 1;
                CHDIV_SEG2 = 8;
                CHDIV_SEG3 = 8;
            }


            // Divides up to 3 use segment 1 alone, 4 to 24 chain two segments, and 32 or more need
            // all three. If nothing matched, TempDiv stays 0: the selector becomes 1, the segment
            // codes keep their old values, and CalculatedTotalDivide becomes 0.
            if (TempDiv < 4)
            {
                CHDIV_SEG_SEL = 1;
            }
            else if (TempDiv < 25)
            {
                CHDIV_SEG_SEL = 2;
            }
            else
            {
                CHDIV_SEG_SEL = 4;
            }

            CalculatedTotalDivide = TempDiv;
        }

        /// <summary>
        /// Searches the reference path for the Fpd closest to the target: doubler 1 or 2,
        /// post-divider and pre-divider each 1 to 127, multiplier held at 1. Only a strictly
        /// smaller error replaces the best, so ties go to the first candidate in doubler,
        /// post-divider, pre-divider order. Example: Fosc 100 with target 25 is hit exactly by
        /// pre-divider 4. Target 80 cannot be hit, and 200 / 3 ≈ 66.67 (doubler on, pre-divider 3)
        /// is the closest.
        /// </summary>
        public void Fpd_Near2(double Fpd)
        {
            double FoscTEMP = Fosc_Freq;
            double TEMPMINERROR = double.MaxValue;
            FPDVaribles TEMP;
            // new FPDVaribles() is the default struct value, so all four fields start at 0, not at
            // the 1s set by the int constructor; the first finite error replaces them.
            TEMP = new FPDVaribles();
            for (int TEMPDOUBLERFPD = 1; TEMPDOUBLERFPD < 3; ++TEMPDOUBLERFPD)
            {
                for (int TEMPPOSTRFPD = 1; TEMPPOSTRFPD < 128; ++TEMPPOSTRFPD)
                {
                    for (int TEMPPREFPD = 1; TEMPPREFPD < 128; ++TEMPPREFPD)
                    {
                        double TEMPERROR = Math.Abs(FoscTEMP * TEMPDOUBLERFPD / TEMPPOSTRFPD / TEMPPREFPD - Fpd);
                        if (Math.Abs(TEMPERROR) < Math.Abs(TEMPMINERROR))
                        {
                            TEMPMINERROR = TEMPERROR;
                            TEMP.Doubler = TEMPDOUBLERFPD;
                            TEMP.Post_R = TEMPPOSTRFPD;
                            TEMP.Pre_R = TEMPPREFPD;
                            TEMP.Multilpier = 1;
                        }
                    }
                }
            }

            // Each setter's *_Update call recomputes Fpd and N from a partly written combination;
            // only the state after PLL_R_Update reflects the whole choice.
            OSC_2X = TEMP.Doubler - 1;
            OSC_2X_Update();
            // MULT is pinned to 1, so the search's Multilpier field has no effect here.
            MULT = 1;
            MULT_Update();
            PLL_R_PRE = TEMP.Pre_R;
            PLL_R_PRE_Update();
            PLL_R = TEMP.Post_R;
            PLL_R_Update();

            UpdateNDivider();
            UpdateVCOFrequency();
            UpdateDistribution();
        }

        /// <summary>
        /// Like Fpd_Near2, but with the doubler fixed at 1 and the multiplier tried from 1 to 5,
        /// skipping 2. The skip comes after the error test, so a multiplier-2 candidate never
        /// becomes the best and the best so far is kept.
        /// </summary>
        void Fpd_Near(double Fpd)
        {
            double FoscTEMP = Fosc_Freq;
            double TEMPMINERROR = double.MaxValue;
            FPDVaribles TEMP;
            TEMP = new FPDVaribles();

            for (int TEMPDOUBLERFPD = 1; TEMPDOUBLERFPD < 2; ++TEMPDOUBLERFPD)
            {
                for (int TEMPMULTFPD = 1; TEMPMULTFPD < 6; ++TEMPMULTFPD)
                {
                    for (int TEMPPOSTRFPD = 1; TEMPPOSTRFPD < 128; ++TEMPPOSTRFPD)
                    {
                        for (int TEMPPREFPD = 1; TEMPPREFPD < 128; ++TEMPPREFPD)
                        {
                            double TEMPERROR = Math.Abs(FoscTEMP * TEMPDOUBLERFPD * TEMPMULTFPD / TEMPPOSTRFPD / TEMPPREFPD - Fpd);
                            if (Math.Abs(TEMPERROR) < Math.Abs(TEMPMINERROR))
                            {
                                if (TEMPMULTFPD != 2)
                                {
                                    TEMPMINERROR = TEMPERROR;
                                    TEMP.Doubler = TEMPDOUBLERFPD;
                                    TEMP.Post_R = TEMPPOSTRFPD;
                                    TEMP.Pre_R = TEMPPREFPD;
                                    TEMP.Multilpier = TEMPMULTFPD;
                                }
                            }
                        }
                    }
                }
            }

            // Unlike Fpd_Near2, the chosen multiplier is written to MULT.
            OSC_2X = TEMP.Doubler - 1;
            OSC_2X_Update();
            MULT = TEMP.Multilpier;
            MULT_Update();
            PLL_R_PRE = TEMP.Pre_R;
            PLL_R_PRE_Update();
            PLL_R = TEMP.Post_R;
            PLL_R_Update();

            UpdateNDivider();
            UpdateVCOFrequency();
            UpdateDistribution();
        }

        /// <summary>
        /// Holds one candidate reference-path setting during the Fpd searches. The int constructor
        /// sets every field to 1 and does not read its argument.
        /// </summary>
        public struct FPDVaribles
        {
            public int Doubler;
            public int Pre_R;
            public int Multilpier;
            public int Post_R;
            public FPDVaribles(int a)
            {
                Doubler = 1;
                Pre_R = 1;
                Multilpier = 1;
                Post_R = 1;
            }
        }


        /// <summary>
        /// Clamps MULT to 1..6, then reruns the full chain (Fpd, N, VCO, outputs) so the VCO stays
        /// at its target.
        /// </summary>
        void MULT_Update()
        {
            if (MULT > 6)
            {
                MULT = 6;
            }
            else if (MULT < 1)
            {
                MULT = 1;
            }
            UpdateFpdFrequency();
            UpdateNDivider();
            UpdateVCOFrequency();
            UpdateDistribution();
        }

        /// <summary>
        /// Clamps OSC_2X to 0 or 1; with 1, UpdateFpdFrequency doubles the reference.
        /// </summary>
        public void OSC_2X_Update()
        {
            if (OSC_2X > 1)
            {
                OSC_2X = 1;
            }
            else if (OSC_2X < 0)
            {
                OSC_2X = 0;
            }

            UpdateFpdFrequency();
            UpdateNDivider();
            UpdateVCOFrequency();
            UpdateDistribution();
        }

        /// <summary>
        /// Solves the feedback divider for the current VCO target: A = Fvco × (VCO_2X + 1) / Fpd /
        /// (2 × (PLL_N_PRE + 1)). PLL_N is the integer part, and the fraction becomes NUM/DEN
        /// through dec2rat. Example: VCO 5450, Fpd 100 and N_PRE 0 give A = 27.25, so N 27, NUM 1,
        /// DEN 4; VCO 5400 gives N 27, NUM 0, DEN 1.
        /// </summary>
        void UpdateNDivider()
        {
            double TempVCO = Fvco_Freq * (VCO_2X + 1);
            double TempPLLN_PreDivide = 2 * (PLL_N_PRE + 1);
            double TempFpd = Fpd_Freq;
            // An Fpd below 1e-7 is forced to 1, both here and in Fpd_Freq, which keeps A finite.
            if (TempFpd < 0.0000001)
            {
                TempFpd = 1.0;
                Fpd_Freq = 1.0;
            }

            //calculation
            double A = ((TempVCO / TempFpd) / TempPLLN_PreDivide);
            // A is positive for a positive VCO and Fpd, so Floor followed by the cast gives the
            // integer part.
            int B = (int)Math.Floor(A);
            double C = A - B;
            // N is not clamped here; Validate, through Adapt and PLL_N_Update, keeps it at 9 or
            // above.
            rat toAssign = dec2rat(C);
            PLL_NUM = toAssign.Fnum;
            PLL_DEN = toAssign.Fden;
            PLL_N = B;
        }

        /// <summary>
        /// Call after setting Fvco_Freq directly: it re-solves N/NUM/DEN and rebuilds the VCO and
        /// outputs.
        /// </summary>
        public void Fvco_FREQ_Update()
        {
            UpdateNDivider();
            UpdateVCOFrequency();
            UpdateDistribution();
        }

        /// <summary>
        /// Brings Fpd into range by stepping PLL_R_PRE one step at a time: a computed Fpd below
        /// 0.25 lowers the pre-divider, and one above 200.01 raises it. Example: Fosc 1 with
        /// pre-divider 8 gives 0.125, and stepping down stops at 4, where Fpd is 0.25.
        /// </summary>
        void Adapt()
        {
            double TempOSCFREQ = Fosc_Freq;
            double TempOSCDOUBLE = OSC_2X;
            int TempFpd_PREDIVIDE = PLL_R_PRE;
            int TempFpd_POSTDIVIDE = PLL_R;
            int TempFpd_MULTIPLY = MULT;
            double TempFpd_Calc;
            int TempPLL_R_PRE;

            TempFpd_Calc = TempOSCFREQ * (TempOSCDOUBLE + 1) / TempFpd_PREDIVIDE * TempFpd_MULTIPLY / TempFpd_POSTDIVIDE;

            if (TempFpd_Calc < 0.25)
            {
                for (; TempFpd_Calc < 0.25; TempFpd_Calc = TempOSCFREQ * (TempOSCDOUBLE + 1) / TempFpd_PREDIVIDE * TempFpd_MULTIPLY / TempFpd_POSTDIVIDE)
                {
                    // A pre-divider stepped down to 0 makes the quotient infinite or NaN, which
                    // ends the loop; PLL_R_PRE_Update then clamps the value to 1.
                    --TempFpd_PREDIVIDE;
                }
            }
            else if (TempFpd_Calc > 200.01)
            {
                for (; TempFpd_Calc > 200.01; TempFpd_Calc = TempOSCFREQ * (TempOSCDOUBLE + 1) / TempFpd_PREDIVIDE * TempFpd_MULTIPLY / TempFpd_POSTDIVIDE)
                {
                    ++TempFpd_PREDIVIDE;
                }
            }

            // The Fpd_Freq set here is overwritten at once, because PLL_R_PRE_Update recomputes it
            // from all the dividers through UpdateFpdFrequency.
            Fpd_Freq = TempFpd_Calc;
            PLL_R_PRE = TempFpd_PREDIVIDE;
            PLL_R_PRE_Update();

            TempPLL_R_PRE = PLL_R_PRE;

            // Then raises the pre-divider one step at a time while N is 10 or less and the
            // pre-divider is below 128. Each step lowers Fpd, and PLL_R_PRE_Update re-solves N,
            // which rises as Fpd falls; PLL_N is re-read after every step.
            for (int TempPLL_N = PLL_N; TempPLL_N <= 10 && TempPLL_R_PRE < 128; TempPLL_N = PLL_N)
            {
                ++TempPLL_R_PRE;
                PLL_R_PRE = TempPLL_R_PRE;
                PLL_R_PRE_Update();
            }
        }

        /// <summary>
        /// Treats Fpd_Freq as the target and keeps the doubler, multiplier and pre-divider. PLL_R
        /// becomes the rounded ratio, clamped to 1..128, and Fpd_Freq is set to the value that
        /// PLL_R gives. Example: Fosc 100, pre-divider 1 and target 30 give 100 / 30 = 3.33, so
        /// PLL_R is 3 and Fpd is 33.33.
        /// </summary>
        public void Fpd_FREQ_Update()
        {
            // Above 5 the N pre-divider is switched off; Validate sets PLL_N_PRE back to 1 when
            // Fpd ends at 5.0001 or below.
            if (Fpd_Freq > 5.0)
            {
                PLL_N_PRE = 0;
            }

            // Reference frequency after the doubler, multiplier and pre-divider, before PLL_R.
            double TempFpd = (OSC_2X + 1) * MULT * Fosc_Freq / PLL_R_PRE;

            double tempFpdFREQUPDATE = Fpd_Freq;

            // A target near zero falls back to the current PLL_R, so the ratio becomes that PLL_R
            // again.
            if (tempFpdFREQUPDATE < 0.0001)
            {
                tempFpdFREQUPDATE = TempFpd / PLL_R;
            }

            //round integer
            int TempCalFpdUPD = (int)Math.Floor(TempFpd / tempFpdFREQUPDATE + 0.5);

            if (TempCalFpdUPD < 1)
            {
                TempCalFpdUPD = 1;
            }
            else if (TempCalFpdUPD > 128)
            {
                TempCalFpdUPD = 128;
            }

            // Fpd_Freq is rewritten from the integer PLL_R, so it can differ from the requested
            // value.
            PLL_R = TempCalFpdUPD;
            Fpd_Freq = TempFpd / PLL_R;

            UpdateNDivider();
            UpdateVCOFrequency();
            UpdateDistribution();
        }

        /// <summary>
        /// Clamps the pre-divider to 1..128 and reruns the chain, keeping the VCO target while Fpd
        /// changes.
        /// </summary>
        void PLL_R_PRE_Update()
        {
            if (PLL_R_PRE < 1)
            {
                PLL_R_PRE = 1;
            }
            else if (PLL_R_PRE > 128)
            {
                PLL_R_PRE = 128;
            }

            UpdateFpdFrequency();
            UpdateNDivider();
            UpdateVCOFrequency();
            UpdateDistribution();
        }

        /// <summary>
        /// Same clamp and chain as PLL_R_PRE_Update, applied to the post-divider.
        /// </summary>
        public void PLL_R_Update()
        {
            if (PLL_R > 128)
            {
                PLL_R = 128;
            }
            else if (PLL_R < 1)
            {
                PLL_R = 1;
            }

            UpdateFpdFrequency();
            UpdateNDivider();
            UpdateVCOFrequency();
            UpdateDistribution();
        }

        /// <summary>
        /// Re-solves N after PLL_N_PRE changes. With PLL_N_PRE 1 the divisor in UpdateNDivider
        /// doubles from 2 to 4, so N roughly halves for the same VCO.
        /// </summary>
        void PLL_N_PRE_Update()
        {
            UpdateNDivider();
            UpdateVCOFrequency();
            UpdateDistribution();
        }

        /// <summary>
        /// Clamps N to the range the register accepts. An N of 9 or less becomes 9. Values above
        /// 4095 are replaced with 4095.
        /// </summary>
        void PLL_N_Update()
        {
            if (PLL_N < 9)
            {
                PLL_N = 9;
            }
            else if (PLL_N > 4095)
            {
                PLL_N = 4095;
            }

            // Only the VCO is rebuilt from the clamped N; NUM and DEN keep their values.
            UpdateVCOFrequency();
            UpdateDistribution();
        }

        /// <summary>
        /// Keeps the down current equal to the up current and recomputes CP.
        /// </summary>
        public void CP_IUP_Update()
        {
            CP_IDN = CP_IUP;
            UpdateCPGain();
        }

        /// <summary>
        /// This hook and the similar CHDIV_* hooks below recompute the divide, outputs and power
        /// flags from the current fields and then run Validate; none of them changes the field it
        /// is named after.
        /// </summary>
        public void CHDIV_DIST_PD_Update()
        {
            UpdateDistribution();
            Validate();
        }

        public void CHDIV_DISTA_EN_Update()
        {
            UpdateDistribution();
            Validate();
        }

        public void CHDIV_DISTB_EN_Update()
        {
            UpdateDistribution();
            Validate();
        }

        public void CHDIV_EN_Update()
        {
            UpdateDistribution();
            Validate();
        }

        public void CHDIV_SEG1_EN_Update()
        {
            UpdateDistribution();
            Validate();
        }

        public void CHDIV_SEG1_Update()
        {
            UpdateDistribution();
            Validate();
        }

        public void CHDIV_SEG2_EN_Update()
        {
            UpdateDistribution();
            Validate();
        }

        public void CHDIV_SEG2_Update()
        {
            UpdateDistribution();
            Validate();
        }

        public void CHDIV_SEG3_EN_Update()
        {
            UpdateDistribution();
            Validate();
        }

        public void CHDIV_SEG3_Update()
        {
            UpdateDistribution();
            Validate();
        }

        /// <summary>
        /// CP_EN is not read by UpdateCPGain, so this only refreshes CP from CP_IUP and CP_ICOARSE.
        /// </summary>
        public void CP_EN_Update()
        {
            UpdateCPGain();
        }

        public void CP_ICOARSE_Update()
        {
            UpdateCPGain();
        }

        /// <summary>
        /// Routes output A. Mux 0 selects the divider path: A's divider enable is set, the direct
        /// VCO path to A is powered down, and the shared divider distribution is powered up. Any
        /// other value selects the direct VCO path, disables A's divider path and leaves
        /// CHDIV_DIST_PD unchanged.
        /// </summary>
        public void OUTA_MUX_Update()
        {
            if (OUTA_MUX == 0)
            {
                VCO_DISTA_PD = 1;
                CHDIV_DISTA_EN = 1;
                CHDIV_DIST_PD = 0;
            }
            else
            {
                VCO_DISTA_PD = 0;
                CHDIV_DISTA_EN = 0;
            }

            UpdateDistribution();
        }

        /// <summary>
        /// Power-down takes priority over the mux: with OUTA_PD 1 both of A's paths are turned off.
        /// Otherwise the paths are set as OUTA_MUX_Update sets them, except that CHDIV_DIST_PD is
        /// left unchanged.
        /// </summary>
        public void OUTA_PD_Update()
        {
            if (OUTA_PD == 1)
            {
                VCO_DISTA_PD = 1;
                CHDIV_DISTA_EN = 0;
            }
            else if (OUTA_MUX == 0)
            {
                VCO_DISTA_PD = 1;
                CHDIV_DISTA_EN = 1;
            }
            else
            {
                VCO_DISTA_PD = 0;
                CHDIV_DISTA_EN = 0;
            }
            UpdateDistribution();
            Validate();
        }

        public void OUTA_PWR_Update()
        {
            Validate();
        }

        /// <summary>
        /// Same routing as OUTA_MUX_Update, applied to output B's fields.
        /// </summary>
        public void OUTB_MUX_Update()
        {
            if (OUTB_MUX == 0)
            {
                VCO_DISTB_PD = 1;
                CHDIV_DISTB_EN = 1;
                CHDIV_DIST_PD = 0;
            }
            else
            {
                VCO_DISTB_PD = 0;
                CHDIV_DISTB_EN = 0;
            }

            UpdateDistribution();
        }

        public void OUTB_PD_Update()
        {
            if (OUTB_PD == 1)
            {
                VCO_DISTB_PD = 1;
                CHDIV_DISTB_EN = 0;
            }
            else if (OUTB_MUX == 0)
            {
                VCO_DISTB_PD = 1;
                CHDIV_DISTB_EN = 1;
            }
            else
            {
                VCO_DISTB_PD = 0;
                CHDIV_DISTB_EN = 0;
            }
            UpdateDistribution();
            Validate();
        }

        public void OUTB_PWR_Update()
        {
            Validate();
        }
        
        /// <summary>
        /// Rebuilds the VCO from the new fraction without re-solving N, so here the VCO follows the
        /// register values rather than a target.
        /// </summary>
        public void PLL_DEN_Update()
        {
            UpdateVCOFrequency();
            UpdateDistribution();
        }

        public void PLL_NUM_Update()
        {
            UpdateVCOFrequency();
            UpdateDistribution();
        }

        public void VCO_DISTA_PD_Update()
        {
            UpdateDistribution();
            Validate();
        }

        public void VCO_DISTB_PD_Update()
        {
            UpdateDistribution();
            Validate();
        }


        /// <summary>
        /// Derives dependent fields from the current frequencies and keeps them in range. Because
        /// it may call Adapt, MULT_Update and PLL_N_PRE_Update, it can also change Fpd, N and the
        /// VCO. The steps run in this order: calibration clock divide from Fosc, MULT check, Fpd
        /// range, FCAL adjust from Fpd, N pre-divider, N range, then MASH order and PFD delay from
        /// N.
        /// </summary>
        public void Validate()
        {
            double TempOSC = Fosc_Freq;
            int CalcedICAL_CLK_DIV;

            // Calibration clock divide: up to 200 gives 0, up to 400 gives 1, up to 800 gives 2,
            // and above that 3, each limit with 0.01 of slack. Example: Fosc 250 gives 1.
            if (TempOSC < 200.01)
            {
                CalcedICAL_CLK_DIV = 0;
            }
            else if (TempOSC < 400.01)
            {
                CalcedICAL_CLK_DIV = 1;
            }
            else if (TempOSC < 800.01)
            {
                CalcedICAL_CLK_DIV = 2;
            }
            else
            {
                CalcedICAL_CLK_DIV = 3;
            }

            if (CAL_CLK_DIV != CalcedICAL_CLK_DIV)
            {
                CAL_CLK_DIV = CalcedICAL_CLK_DIV;
            }

            // MULT 2 is reset to 1 with a full recompute; a value above 6 is set to 1 without one.
            // Values 3 to 6 are kept.
            if (MULT != 1)
            {
                if (MULT == 2)
                {
                    MULT = 1;
                    MULT_Update();
                }
                else if (MULT > 6)
                {
                    MULT = 1;
                }
            }

            // An Fpd outside 0.25..200 is pulled back by Adapt, which steps the pre-divider.
            if (Fpd_Freq < 0.25 || Fpd_Freq > 200.0)
            {
                Adapt();
            }

            double TempFpd = Fpd_Freq;

            int TempLPFD_ADJ;
            int TempHPFD_ADJ;

            // FCAL adjust codes by Fpd: below 2.5 gives low 3, below 5 low 2, below 10 low 1,
            // below 100.1 none, below 150.1 high 1, below 200.1 high 2, and above that high 3.
            // Example: Fpd 66.67 gives 0 and 0.
            if (TempFpd < 2.5)
            {
                TempLPFD_ADJ = 3;
                TempHPFD_ADJ = 0;
            }
            else if (TempFpd < 5.0)
            {
                TempLPFD_ADJ = 2;
                TempHPFD_ADJ = 0;
            }
            else if (TempFpd < 10.0)
            {
                TempLPFD_ADJ = 1;
                TempHPFD_ADJ = 0;
            }
            else if (TempFpd < 100.1)
            {
                TempLPFD_ADJ = 0;
                TempHPFD_ADJ = 0;
            }
            else if (TempFpd < 150.1)
            {
                TempLPFD_ADJ = 0;
                TempHPFD_ADJ = 1;
            }
            else if (TempFpd < 200.1)
            {
                TempLPFD_ADJ = 0;
                TempHPFD_ADJ = 2;
            }
            else
            {
                TempLPFD_ADJ = 0;
                TempHPFD_ADJ = 3;
            }

            if (FCAL_LPFD_ADJ != TempLPFD_ADJ)
            {
                FCAL_LPFD_ADJ = TempLPFD_ADJ;
            }

            if (FCAL_HPFD_ADJ != TempHPFD_ADJ)
            {
                FCAL_HPFD_ADJ = TempHPFD_ADJ;
            }

            // At low Fpd the N pre-divider is switched on, and N is re-solved against the doubled
            // divisor, so it roughly halves.
            if ((PLL_N_PRE == 0) && (Fpd_Freq < 5.0001))
            {
                PLL_N_PRE = 1;
                PLL_N_PRE_Update();
            }

            int PLLNAssign = PLL_N;

            // An N below 9 makes Adapt raise the pre-divider until N is 11 or more or the
            // pre-divider reaches 128; PLL_N_Update then clamps whatever N remains.
            if (PLLNAssign < 9)
            {
                Adapt();
            }

            PLL_N_Update();
            PLLNAssign = PLL_N;

            // MASH order and PFD delay from N: 9–10 give 0 and 1, 11–15 give 1 and 1, 16–17 give 2
            // and 2, 18–29 give 3 and 2, and 30 or more give 4 and 8. Example: N 27 gives order 3
            // and delay 2.
            if (PLLNAssign >= 9 && PLLNAssign < 11)
            {
                MASH_ORDER = 0;
                PFD_DLY = 1;
            }
            else if (PLLNAssign >= 11 && PLLNAssign < 16)
            {
                MASH_ORDER = 1;
                PFD_DLY = 1;
            }
            else if (PLLNAssign >= 16 && PLLNAssign < 18)
            {
                MASH_ORDER = 2;
                PFD_DLY = 2;
            }
            else if (PLLNAssign >= 18 && PLLNAssign < 30)
            {
                MASH_ORDER = 3;
                PFD_DLY = 2;
            }
            else if (PLLNAssign >= 30)
            {
                MASH_ORDER = 4;
                PFD_DLY = 8;
            }

            // A zero numerator means integer-N, so the MASH order is forced to 0 whatever N gave;
            // with the defaults (N 27, NUM 0) the order ends as 0.
            if (PLL_NUM == 0)
            {
                MASH_ORDER = 0;
            }

            // The power flags are refreshed last so they match the final state.
            UpdatePowerSettings();
        }

        /// <summary>
        /// Packs the fields into register words. Each word ORs fixed bits, including the register
        /// number in bits 16 and up, with masked and shifted fields; nothing is clamped here.
        /// Example with defaults: R0 = 0x2000 (LD_EN) | 0x200 | 0x10 (ACAL_EN) | 0x8 (FCAL_EN) |
        /// 0x4 (MUXOUT_SEL) = 0x221C, and R38 with N 27 is 0x260000 | 27 &lt;&lt; 1 = 0x260036.
        /// </summary>
        public void Update_Registers()
        {
            R0 = (uint)(((LD_EN & 0x01) << 13) | (0x0200) | ((FCAL_HPFD_ADJ & 0x03) << 7) | ((FCAL_LPFD_ADJ & 0x03) << 5) | ((ACAL_EN & 0x01) << 4) | ((FCAL_EN & 0x01) << 3) | ((MUXOUT_SEL & 0x01) << 2) | ((RESET & 0x01) << 1) | (POWERDOWN & 0x01));
            R1 = (uint)(0x10808 | (CAL_CLK_DIV & 0x07));
            R2 = 0x20500;
            R4 = (uint)(((ACAL_CMP_DLY & 0xff) << 8) | 0x40043);
            R7 = 0x728B2;
            R8 = (uint)(((VCO_IDAC_OVR & 0x01) << 13) | ((VCO_CAPCTRL_OVR & 1) << 10) | 0x81084);
            R9 = (uint)(((OSC_2X & 0x01) << 11) | ((REF_EN & 0x01) << 9) | 0x90102);
            R10 = (uint)(((MULT & 0x1f) << 7) | 0xa1058);
            R11 = (uint)(((PLL_R & 0xff) << 4) | 0xb0008);
            R12 = (uint)((PLL_R_PRE & 0xfff) | 0xc7000);
            R13 = (uint)(((CP_EN & 0x01) << 14) | ((PFD_CTL & 0x03) << 8) | 0xd0000);
            // Both current fields are filled from CP_IUP; CP_IUP_Update keeps CP_IDN equal to it.
            R14 = (uint)(((CP_IUP & 0x1f) << 7) | ((CP_IUP & 0x1f) << 2) | (CP_ICOARSE & 0x03) | 0xe0000);
            R19 = (uint)(((VCO_IDAC & 0x1ff) << 3) | 0x130005);
            R20 = (uint)((ACAL_VCO_IDAC_STRT & 0x1ff) | 0x140000);
            R22 = (uint)((VCO_CAPCTRL & 0xff) | 0x162300);
            R23 = (uint)(((FCAL_VCO_SEL_STRT & 0x01) << 14) | ((VCO_SEL & 0x07) << 11) | ((VCO_SEL_FORCE & 0x01) << 10) | 0x178042);
            R24 = 0x180509;
            R25 = 0x190000;
            R28 = 0x1c2924;
            R29 = 0x1d0084;
            R30 = (uint)(((MASH_DITHER & 0x01) << 10) | 0x1e0034);
            R31 = (uint)(((VCO_DISTB_PD & 0x01) << 10) | ((VCO_DISTA_PD & 0x01) << 9) | ((CHDIV_DIST_PD & 0x01) << 7) | 0x1f0001);
            R32 = 0x20210a;
            R33 = 0x212a0a;
            R34 = (uint)(((CHDIV_EN & 0x01) << 5) | 0x22c3ca);
            R35 = (uint)(((CHDIV_SEG2 & 0x0f) << 9) | ((CHDIV_SEG3_EN & 0x01) << 8) | ((CHDIV_SEG2_EN & 0x01) << 7) | ((CHDIV_SEG1 & 0x01) << 2) | ((CHDIV_SEG1_EN & 0x01) << 1) | 0x230019);
            R36 = (uint)(((CHDIV_DISTB_EN & 0x01) << 11) | ((CHDIV_DISTA_EN & 0x01) << 10) | ((CHDIV_SEG_SEL & 0x07) << 4) | (CHDIV_SEG3 & 0x0f) | 0x240000);
            R37 = (uint)(((PLL_N_PRE & 0x01) << 12) | 0x254000);
            R38 = (uint)(((PLL_N & 0xfff) << 1) | 0x260000);
            R39 = (uint)(0x278004 | ((PFD_DLY & 0x1f) << 8));
            // 32-bit values are split over two words, high half first: DEN 4 gives R40 = 0x280000
            // and R41 = 0x290004. MASH_SEED and PLL_NUM are split the same way.
            R40 = (uint)(((PLL_DEN >> 16) & 0xffff) | 0x280000);
            R41 = (uint)((PLL_DEN & 0xffff) | 0x290000);
            R42 = (uint)(((MASH_SEED >> 16) & 0xffff) | 0x2a0000);
            R43 = (uint)((MASH_SEED & 0xffff) | 0x2b0000);
            R44 = (uint)(((PLL_NUM >> 16) & 0xffff) | 0x2c0000);
            R45 = (uint)((PLL_NUM & 0xffff) | 0x2d0000);
            R46 = (uint)(((OUTA_POW & 0x1f) << 8) | ((OUTB_PD & 0x01) << 7) | ((OUTA_PD & 0x01) << 6) | (MASH_ORDER & 0x07) | 0x2e0020);
            R47 = (uint)(((OUTA_MUX & 0x03) << 11) | ((OUTB_POW & 0x3f)) | 0x2f00c0);
            R48 = (uint)(((OUTB_MUX & 0x03)) | 0x3003fc);
            R59 = (uint)(((MUXOUT_HDRV & 1) << 5) | 0x3b0000);
            R61 = (uint)((LD_TYPE & 1) | 0x3d0000);
            R62 = 0x3e0000;
            R64 = (uint)(((ACAL_FAST & 0x01) << 9) | ((FCAL_FAST & 0x01) << 8) | ((AJUMP_SIZE & 0x07) << 5) | (FJUMP_SIZE & 0x0f) | 0x400010);
        }

        /// <summary>
        /// Numerator/denominator pair returned by dec2rat; UpdateNDivider copies it into PLL_NUM
        /// and PLL_DEN.
        /// </summary>
        public struct rat
        {
            public int Fnum;
            public int Fden;
        }
        /// <summary>
        /// Converts a fraction in [0,1) to NUM/DEN by continued fractions. Zero or negative input
        /// gives 0/1. The loop stops when a numerator or denominator reaches 2^32-1 or the error
        /// drops below 1e-20. The last convergent is used when it meets all three limits, else the
        /// one before it. If the int cast turns it negative, the previous convergent is used instead.
        /// Example: 0.25 gives 1/4.
        /// </summary>
        private rat dec2rat(double X)
        {
            rat rational;

            List<double> QALevels = new List<double>();
            List<double> Fden = new List<double>();
            List<double> Fnum = new List<double>();
            List<double> error = new List<double>();
            int n = 1;

            const double maxPowerBase2 = 32;
            double upperBound = Math.Pow(2.0, maxPowerBase2) - 1;
            double lowerBound = Math.Pow(10, -20);

            if (X <= 0)
            {
                rational.Fnum = 0; rational.Fden = 1;
            }
            else
            {
                // initializing these for readability reasons
                QALevels.Add(X);
                // Two seed entries let the first pass read indices n and n − 1. The denominator
                // seeds 0 and 1 make the first real denominator floor(1 / X).
                QALevels.Add(X);
                Fden.Add(0);
                Fden.Add(1);
                Fnum.Add(1);
                Fnum.Add(1);
                error.Add(1);
                error.Add(1);
                // here's the loop, which terminates when the fnumerator or fdenominator get too large, or when the error is small enough
                while ((Fnum[n] < upperBound) && (Fden[n] < upperBound) && (error[n] > lowerBound))
                {
                    // Next partial quotient: the reciprocal of the fractional part of the previous
                    // level. Only denominators follow the continued-fraction recurrence; each
                    // numerator is the nearest integer to X × denominator. Trace for X = 0.25: the
                    // level is 1 / 0.25 = 4, the denominator 1 × 4 + 0 = 4, the numerator round(1)
                    // = 1 and the error 0, so the loop stops with n = 2.
                    QALevels.Add(1.0 / (QALevels[n] - Math.Floor(QALevels[n])));
                    Fden.Add(Fden[n] * Math.Floor(QALevels[n + 1]) + Fden[n - 1]);
                    Fnum.Add(Math.Round(X * Fden[n + 1]));
                    error.Add(Math.Abs((X - Fnum[n + 1] / Fden[n + 1])));
                    n++;
                }

                // find the first useable conversion, if it exists
                int loopCounter = 2;
                // Only the last convergent n can be exact. When it is not, or it passed the size
                // bound, the one before it is taken.
                for (loopCounter = 2; loopCounter <= n; loopCounter++)
                {
                    if ((Fnum[loopCounter] < upperBound) && (Fden[loopCounter] < upperBound) && (error[loopCounter] < lowerBound))
                    {
                        break;
                    }
                }
                // Example: X = 1e-10 gives a first denominator of 1e10, above the bound, so n is
                // 2, index 2 fails, and the seed pair 1/1 at index 1 is returned.
                if (loopCounter > n) loopCounter = n - 1;

                // fill in the struct and return
                rational.Fden = (int)Fden[loopCounter];
                rational.Fnum = (int)Fnum[loopCounter];

                if ((rational.Fden < 0) || (rational.Fnum < 0))
                {
                    rational.Fden = (int)Fden[loopCounter - 1];
                    rational.Fnum = (int)Fnum[loopCounter - 1];
                }
            }

            return rational;
        }
    }
}
