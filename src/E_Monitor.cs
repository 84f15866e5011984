/*
 * Names a fixed set of clock settings: source and dividers, six RC filters, bandwidth, output
 * frequency, FM, PM, AM and BUJ parameters, the external reference and the TX2 divider.
 */
namespace ClockSource
{
    public enum E_Monitor
    {
        /// <summary>
        /// Values run from 0 in declaration order, so inserting or reordering a member shifts every
        /// later value.
        /// </summary>
        M_ClockSource,
        M_ClockOutDivider,
        M_RCFilter1,
        M_RCFilter2,
        M_RCFilter3,
        M_RCFilter4,
        M_RCFilter5,
        M_RCFilter6,
        M_Bandwith,
        M_OutputFrequency,
        M_FM_enable,
        M_FM_Frequency,
        M_FM_Amplitude,
        M_FMPhaseShift_Amplitude,
        M_FMRJ_Amplitude,
        M_PM_Enable,
        M_PM_Frequency,
        M_PM_Amplitude,
        M_PMPhase_Shift,
        M_PMRJ_Enable,
        M_PMRJ_Amplitude,
        M_PM_BUJ_Enable,
        M_PM_BUJ_Amplitude,
        M_PM_BUJ_LineRate,
        M_AM_Enable,
        M_AM_Amplitude,
        M_AMRJ_Amplitude,
        M_BUJ_Amplitude,
        M_BUJ_PRBS,
        M_BUJ_Invert,
        M_ExternalClockReference,
        M_TX2_Divider
    };
}
