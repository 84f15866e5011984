/*
 * Stand-in for the clock-source board and its native library lib\ClockSource_API.dll, which
 * neither can be had here. It exports each entry point that src/Wrapper.cs imports and keeps the
 * board's state in memory for each instance number, so that what the program sets can be read
 * back. No network is used: connecting to any non-empty IP succeeds.
 *
 * - While an instance is not connected every call but APIGetAPIRev returns 0; a call that is
 *   done returns 1.
 * - APIAccessBoardRegister writes when Read_Write is 1 and reads otherwise; Index 0 holds the PLL
 *   registers that APISetFrequency writes.
 * - Settings are kept under the numbers of src/E_Monitor.cs, which APIMonitor reads.
 * - APILoadFMCalibrationValues layout: frequency index i (0 to 11) at Data[7*i] to Data[7*i+6],
 *   as APISaveFMCalibrationValues got them: five coefficients, highest power first, then the
 *   lowest and highest edge width in ps. Frequencies with no kept values are left as they were.
 */
#include <stdint.h>
#include <string.h>

enum E_Monitor
{
    M_ClockSource, M_ClockOutDivider, M_RCFilter1, M_RCFilter2, M_RCFilter3, M_RCFilter4,
    M_RCFilter5, M_RCFilter6, M_Bandwith, M_OutputFrequency, M_FM_enable, M_FM_Frequency,
    M_FM_Amplitude, M_FMPhaseShift_Amplitude, M_FMRJ_Amplitude, M_PM_Enable, M_PM_Frequency,
    M_PM_Amplitude, M_PMPhase_Shift, M_PMRJ_Enable, M_PMRJ_Amplitude, M_PM_BUJ_Enable,
    M_PM_BUJ_Amplitude, M_PM_BUJ_LineRate, M_AM_Enable, M_AM_Amplitude, M_AMRJ_Amplitude,
    M_BUJ_Amplitude, M_BUJ_PRBS, M_BUJ_Invert, M_ExternalClockReference, M_TX2_Divider,
    MONITOR_COUNT
};

#define REGISTER_INDEXES 8
#define REGISTERS 256
#define EEPROM_SIZE 4096
#define FM_FREQUENCIES 12
#define FM_CALIBRATION_VALUES 7

#define BOARD_ID 2582
#define FIRMWARE_REVISION 100
#define API_REVISION 1.0
#define SERIAL_NUMBER 1000001u
#define SERIAL_NUMBER_VERSION 1

struct board
{
    int connected;
    int pllWritten;
    int boardSN;
    uint16_t registers[REGISTER_INDEXES][REGISTERS];
    double eeprom[EEPROM_SIZE];
    double monitor[MONITOR_COUNT];
    uint32_t userPattern;
    int fmCalibrationKept[FM_FREQUENCIES];
    double fmCalibration[FM_FREQUENCIES][FM_CALIBRATION_VALUES];
    int fmCalibrationEnabled;
};

static struct board boards[256];

static int set_monitor(uint8_t instance, int status, double value)
{
    if (!boards[instance].connected)
        return 0;
    boards[instance].monitor[status] = value;
    return 1;
}

double APIGetAPIRev(void) { return API_REVISION; }

int APIConnect(uint8_t instance, const char *IP)
{
    if (IP == NULL || IP[0] == '\0')
        return 0;
    boards[instance].connected = 1;
    boards[instance].pllWritten = 0;
    return 1;
}

int APIDisconnect(uint8_t instance)
{
    if (!boards[instance].connected)
        return 0;
    boards[instance].connected = 0;
    return 1;
}

int APIReadBoardID(uint8_t instance) { return boards[instance].connected ? BOARD_ID : 0; }

int APIReadFirmwareRevision(uint8_t instance) { return boards[instance].connected ? FIRMWARE_REVISION : 0; }

int APIReadSerialNumber(uint8_t instance, uint64_t *SN, int *SNVersion)
{
    if (!boards[instance].connected)
        return 0;
    *SN = SERIAL_NUMBER;
    *SNVersion = SERIAL_NUMBER_VERSION;
    return 1;
}

int APIReadBoardSN(uint8_t instance) { return boards[instance].connected ? boards[instance].boardSN : 0; }

int APIWriteBoardSN(uint8_t instance, int boardSN)
{
    if (!boards[instance].connected)
        return 0;
    boards[instance].boardSN = boardSN;
    return 1;
}

int APIAccessBoardRegister(uint8_t instance, uint8_t Read_Write, uint16_t Index, uint16_t Reg, uint16_t *Data)
{
    if (!boards[instance].connected || Index >= REGISTER_INDEXES || Reg >= REGISTERS)
        return 0;
    if (Read_Write == 1)
        boards[instance].registers[Index][Reg] = *Data;
    else
        *Data = boards[instance].registers[Index][Reg];
    return 1;
}

int APISetFrequency(uint8_t instance, int32_t Register, int32_t Data)
{
    if (!boards[instance].connected || Register < 0 || Register >= REGISTERS)
        return 0;
    boards[instance].registers[0][Register] = (uint16_t)Data;
    boards[instance].pllWritten = 1;
    return 1;
}

static int write_eeprom(uint8_t instance, uint32_t Address, double Data)
{
    if (!boards[instance].connected || Address >= EEPROM_SIZE)
        return 0;
    boards[instance].eeprom[Address] = Data;
    return 1;
}

int APIWriteEEPROMAddress(uint8_t instance, uint32_t Address, uint16_t Data) { return write_eeprom(instance, Address, Data); }

int APIWriteStatusToEEProm(uint8_t instance, uint32_t Address, double Data) { return write_eeprom(instance, Address, Data); }

int APIReadEEPROMAddress(uint8_t instance, uint32_t Address, double *Data)
{
    if (!boards[instance].connected || Address >= EEPROM_SIZE)
        return 0;
    *Data = boards[instance].eeprom[Address];
    return 1;
}

int APIReferenceClock(uint8_t instance, int source) { return set_monitor(instance, M_ClockSource, source); }

int APISetOutputDivider(uint8_t instance, int Divider) { return set_monitor(instance, M_ClockOutDivider, Divider); }

int APIEnable_DisableRCFilters(uint8_t instance, int32_t Filter_Index, int Status)
{
    if (Filter_Index < 1 || Filter_Index > 6)
        return 0;
    return set_monitor(instance, M_RCFilter1 + Filter_Index - 1, Status);
}

int APIReadRCFilters(uint8_t instance, int32_t Filter_Index, int32_t *Status)
{
    if (!boards[instance].connected || Filter_Index < 1 || Filter_Index > 6)
        return 0;
    *Status = (int32_t)boards[instance].monitor[M_RCFilter1 + Filter_Index - 1];
    return 1;
}

int APICheckVCOLock(uint8_t instance, int *VCOLockStatus)
{
    if (!boards[instance].connected)
        return 0;
    *VCOLockStatus = boards[instance].pllWritten;
    return 1;
}

int APICheckVCOVoltage(uint8_t instance, double *VCOVoltage)
{
    if (!boards[instance].connected)
        return 0;
    *VCOVoltage = 1.5;
    return 1;
}

double APITempRead(uint8_t instance, int index)
{
    if (!boards[instance].connected || index < 0 || index > 1)
        return 0;
    return index == 0 ? 35.0 : 40.0;
}

double APIMonitor(uint8_t instance, uint8_t StatusID, double *Data)
{
    if (!boards[instance].connected || StatusID >= MONITOR_COUNT)
        return 0;
    *Data = boards[instance].monitor[StatusID];
    return 1;
}

int APIEnable_DisableFM(uint8_t instance, int32_t FM_Status) { return set_monitor(instance, M_FM_enable, FM_Status); }
int APISetFMFrequency(uint8_t instance, double FM_Frequency) { return set_monitor(instance, M_FM_Frequency, FM_Frequency); }
int APISetFMAmplitude(uint8_t instance, int32_t FM_Amplitude) { return set_monitor(instance, M_FM_Amplitude, FM_Amplitude); }
int APISetFMPhaseShiftAmplitude(uint8_t instance, int32_t Amplitude) { return set_monitor(instance, M_FMPhaseShift_Amplitude, Amplitude); }
int APISetFMRJAmplitude(uint8_t instance, int32_t Amplitude) { return set_monitor(instance, M_FMRJ_Amplitude, Amplitude); }

int APISaveFMCalibrationValues(uint8_t instance, double Version, uint16_t frqIdx, const double *Data)
{
    if (!boards[instance].connected || frqIdx >= FM_FREQUENCIES)
        return 0;
    memcpy(boards[instance].fmCalibration[frqIdx], Data, sizeof boards[instance].fmCalibration[frqIdx]);
    boards[instance].fmCalibrationKept[frqIdx] = 1;
    return 1;
}

int APILoadFMCalibrationValues(uint8_t instance, double *Data)
{
    int i;
    if (!boards[instance].connected)
        return 0;
    for (i = 0; i < FM_FREQUENCIES; i++)
        if (boards[instance].fmCalibrationKept[i])
            memcpy(Data + i * FM_CALIBRATION_VALUES, boards[instance].fmCalibration[i], sizeof boards[instance].fmCalibration[i]);
    return 1;
}

int APILoadDefaultCalibration(uint8_t instance)
{
    if (!boards[instance].connected)
        return 0;
    memset(boards[instance].fmCalibrationKept, 0, sizeof boards[instance].fmCalibrationKept);
    return 1;
}

int APIEnableFMFrequencyCalibration(uint8_t instance, int freqid, double *MinMax)
{
    if (!boards[instance].connected || freqid < 0 || freqid >= FM_FREQUENCIES || !boards[instance].fmCalibrationKept[freqid])
        return 0;
    MinMax[0] = boards[instance].fmCalibration[freqid][5];
    MinMax[1] = boards[instance].fmCalibration[freqid][6];
    boards[instance].fmCalibrationEnabled = 1;
    return 1;
}

int APIDisableFMFrequencyCalibration(uint8_t instance)
{
    if (!boards[instance].connected)
        return 0;
    boards[instance].fmCalibrationEnabled = 0;
    return 1;
}

int APIEnable_DisablePM(uint8_t instance, int PMStatus) { return set_monitor(instance, M_PM_Enable, PMStatus); }
int APISetPMFrequency(uint8_t instance, double PM_Frequency) { return set_monitor(instance, M_PM_Frequency, PM_Frequency); }
int APISetPMAmplitude(uint8_t instance, int32_t PM_Amplitude) { return set_monitor(instance, M_PM_Amplitude, PM_Amplitude); }
int APISetPMPhaseShiftAmplitude(uint8_t instance, int32_t Amplitude) { return set_monitor(instance, M_PMPhase_Shift, Amplitude); }
int APIEnable_DisablePMRJ(uint8_t instance, int32_t PMStatus) { return set_monitor(instance, M_PMRJ_Enable, PMStatus); }
int APISetPMRJAmplitude(uint8_t instance, int32_t PMRJ_Amplitude) { return set_monitor(instance, M_PMRJ_Amplitude, PMRJ_Amplitude); }
int APIEnable_DisablePM_BUJ(uint8_t instance, int32_t PM_BUJ_Status) { return set_monitor(instance, M_PM_BUJ_Enable, PM_BUJ_Status); }
int APIPM_BUJ_Amplitude(uint8_t instance, int32_t PM_BUJ_Amplitude) { return set_monitor(instance, M_PM_BUJ_Amplitude, PM_BUJ_Amplitude); }
int APIPM_BUJ_LineRateGeneration(uint8_t instance, int32_t LineRateIndex) { return set_monitor(instance, M_PM_BUJ_LineRate, LineRateIndex); }

int APIEnable_DisableAM(uint8_t instance, int AMStatus) { return set_monitor(instance, M_AM_Enable, AMStatus); }
int APIAMAmplitude(uint8_t instance, int32_t AMAmplitude) { return set_monitor(instance, M_AM_Amplitude, AMAmplitude); }
int APIAMRJ_Amplitude(uint8_t instance, int32_t AMRJAmplitude) { return set_monitor(instance, M_AMRJ_Amplitude, AMRJAmplitude); }

int APIBUJ_Amplitude(uint8_t instance, int32_t BUJ_Amplitude) { return set_monitor(instance, M_BUJ_Amplitude, BUJ_Amplitude); }

int APIBUJ_PRBS(uint8_t instance, int32_t BUJ_PRBS_Index, int Invert)
{
    if (!set_monitor(instance, M_BUJ_PRBS, BUJ_PRBS_Index))
        return 0;
    return set_monitor(instance, M_BUJ_Invert, Invert);
}

int APIBUJ_UserDefinedPattern(uint8_t instance, uint32_t Pattern)
{
    if (!boards[instance].connected)
        return 0;
    boards[instance].userPattern = Pattern;
    return 1;
}
