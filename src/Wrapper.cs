/*
 * Exposes a native clock-source control library to .NET as one object per board index. Each public
 * method forwards to one exported function of lib\ClockSource_API.dll through P/Invoke, passing
 * the byte held in classInstance as the first argument. The wrapper keeps no connection state of
 * its own, so it does not enforce any required order of calls, such as connecting before
 * configuring. Most methods turn the native integer status into a bool that is true only for 1;
 * others pass the raw int or double straight back. Outputs come back either through ref scalars or
 * through caller-allocated double arrays that the native code fills in place.
 */
using System;
using System.Runtime.InteropServices;



namespace ClockSource
{
    /// <summary>
    /// Constructing an instance touches no native code. The DLL is loaded when the first extern
    /// method is actually called, so a missing library or entry point shows up as an exception from
    /// that call, not from the constructor.
    /// </summary>
    public class Wrapper
    {
        /// <summary>
        /// Board index sent with every native call except the revision query. It is set once in the
        /// constructor and never changed afterwards.
        /// </summary>
        private byte classInstance;
        /// <summary>
        /// The ushort is narrowed to a byte, which in the default unchecked context keeps only the
        /// low 8 bits: 5 stays 5, but 256 becomes 0 and 261 becomes 5. Callers must therefore keep
        /// indexes within 0–255 to reach the board they mean.
        /// </summary>
        public Wrapper(ushort instance)
        {
            classInstance = (byte)instance;
        }

         [System.Runtime.InteropServices.DllImport("lib\\ClockSource_API.dll", EntryPoint = "APIGetAPIRev")]
        private static extern double apiGetAPIRev();
        /// <summary>
        /// This is the only query with no board index, so it reports a library-wide value. The
        /// double is returned exactly as the native function produces it, with no status check.
        /// </summary>
        public double GetAPIRev()
        {
            return apiGetAPIRev();
        }

        private string IP = "";
        [System.Runtime.InteropServices.DllImport("lib\\ClockSource_API.dll", EntryPoint = "APIConnect")]
        private static extern int apiConnect(byte instance, string IP);
        /// <summary>
        /// The string is marshalled as a null-terminated ANSI buffer, which is the DllImport
        /// default. The method returns true only when the native code reports exactly 1. A result
        /// of 0, a negative code or 2 all become false, so the specific error code does not reach
        /// the caller.
        /// </summary>
        public bool Connect(string IP)
        {
            if (apiConnect(classInstance, IP) != 1)
                return false;
            else
                return true;
        }

        [System.Runtime.InteropServices.DllImport("lib\\ClockSource_API.dll", EntryPoint = "APIDisconnect")]
        private static extern int apiDisconnect(byte instance);
        /// <summary>
        /// Uses the same mapping as Connect: exactly 1 is success and every other code is failure.
        /// </summary>
        public bool Disconnect()
        {
            if (apiDisconnect(classInstance) != 1)
                return false;
            else
                return true;
        }

        [System.Runtime.InteropServices.DllImport("lib\\ClockSource_API.dll", EntryPoint = "APIReadBoardID")]
        private static extern int apiReadBoardID(byte instance);
        /// <summary>
        /// ReadBoardID, ReadBoardSN and ReadFirmwareRevision return the native integer unchanged.
        /// What that integer encodes is decided by the library.
        /// </summary>
        public int ReadBoardID()
        {
            return apiReadBoardID(classInstance);
        }

        [System.Runtime.InteropServices.DllImport("lib\\ClockSource_API.dll", EntryPoint = "APIReadSerialNumber")]
        private static extern int apiReadSerialNumber(byte instance, ref ulong SN, ref int SNVersion);
        /// <summary>
        /// Both locals start at zero and are passed by reference, so the native side writes
        /// straight into them. If it leaves them untouched, the method returns 0 and reports the
        /// old format, because the version test below then sees 0. Serial_NumberVersion is always
        /// assigned, whatever the native call does.
        /// </summary>
        public ulong ReadSerialNumber(ref SerialNumberVersion Serial_NumberVersion)
        {
            ulong SN = 0;
            int SNVersion = 0;

            apiReadSerialNumber(classInstance, ref SN, ref SNVersion);
            // A version code of 0 means the old format, and every other value means the new one.
            Serial_NumberVersion = SNVersion == 0 ? SerialNumberVersion.old : SerialNumberVersion.New;
            return SN;
        }

        [System.Runtime.InteropServices.DllImport("lib\\ClockSource_API.dll", EntryPoint = "APIReadBoardSN")]
        private static extern int apiReadBoardSN(byte instance);
        public int ReadBoardSN()
        {
            return apiReadBoardSN(classInstance);
        }

        [System.Runtime.InteropServices.DllImport("lib\\ClockSource_API.dll", EntryPoint = "APIReadFirmwareRevision")]
        private static extern int apiReadFirmwareRevision(byte instance);
        public int ReadFirmwareRevision()
        {
            return apiReadFirmwareRevision(classInstance);
        }
        
        [System.Runtime.InteropServices.DllImport("lib\\ClockSource_API.dll", EntryPoint = "APIAccessBoardRegister")]
        private static extern int apiAccessBoardRegister(byte instance, byte Read_Write, ushort Index, ushort Reg, ref ushort Data);
        /// <summary>
        /// Data is passed by reference, so one variable carries the value in and receives the
        /// result out. Read_Write is forwarded unchanged and its meaning is defined by the library.
        /// When the method returns false, the caller should not rely on Data.
        /// </summary>
        public bool AccessBoardRegister(byte Read_Write, ushort Index, ushort Reg, ref ushort Data)
        {
            if (apiAccessBoardRegister(classInstance, Read_Write, Index, Reg, ref Data) != 1)
                return false;
            else
                return true;
        }

        [System.Runtime.InteropServices.DllImport("lib\\ClockSource_API.dll", EntryPoint = "APIWriteBoardSN")]
        private static extern int apiWriteBoardSN(byte instance, int boardSN);
        /// <summary>
        /// Sends boardSN for the board chosen by classInstance. The result is true only for native
        /// status 1.
        /// </summary>
        public bool WriteBoardSN(byte instance, int boardSN)
        {
            if (apiWriteBoardSN(classInstance, boardSN) != 1)
                return false;
            else
                return true;
        }

        [System.Runtime.InteropServices.DllImport("lib\\ClockSource_API.dll", EntryPoint = "APIWriteEEPROMAddress")]
        private static extern int apiWriteEEPROMAddress(byte instance, UInt32 Address, UInt16 Data);
        /// <summary>
        /// Address goes out as a 32-bit unsigned location and Data as a 16-bit word, both by value.
        /// The result is true only for status 1.
        /// </summary>
        public bool WriteEEPROMAddress(UInt32 Address, UInt16 Data)
        {
            if (apiWriteEEPROMAddress(classInstance, Address, Data) != 1)
                return false;
            else
                return true;
        }

        [System.Runtime.InteropServices.DllImport("lib\\ClockSource_API.dll", EntryPoint = "APIReadEEPROMAddress")]
        private static extern int apiReadEEPROMAddress(byte instance, UInt32 Address, ref double Data);
        /// <summary>
        /// The reading arrives through a ref double, which is marshalled as a pointer to the
        /// caller's own variable. The value is meaningful only when the method returns true.
        /// </summary>
        public bool ReadEEPROMAddress(UInt32 Address, ref double Data)
        {

            if (apiReadEEPROMAddress(classInstance, Address, ref Data) != 1)
                return false;
            else
                return true;
        }

        [System.Runtime.InteropServices.DllImport("lib\\ClockSource_API.dll", EntryPoint = "APISetFrequency")]
        private static extern int apiSetFrequency(byte instance, Int32 Register, int Data);
        /// <summary>
        /// Both UInt16 arguments widen without loss to the Int32 and int parameters of the native
        /// declaration. Through this method, each argument can only carry values from 0 to 65535.
        /// </summary>
        public bool SetFrequency(UInt16 Register, UInt16 Data)
        {
            if (apiSetFrequency(classInstance, Register, Data) != 1)
                return false;
            else
                return true;
        }

        [System.Runtime.InteropServices.DllImport("lib\\ClockSource_API.dll", EntryPoint = "APISetOutputDivider")]
        private static extern int apiSetOutputDivider(byte instance, int Divider);
        /// <summary>
        /// Divider is forwarded unchanged, and exactly 1 from the library means success.
        /// </summary>
        public bool SetOutputDivider(Int32 Divider)
        {
            if (apiSetOutputDivider(classInstance, Divider) != 1)
                return false;
            else
                return true;
        }

        [System.Runtime.InteropServices.DllImport("lib\\ClockSource_API.dll", EntryPoint = "APIWriteStatusToEEProm")]
        private static extern int apiWriteStatusToEEProm(byte instance, UInt32 Address, double Data);
        /// <summary>
        /// Unlike the bool-returning methods, this returns the raw native code. Callers must
        /// interpret it themselves, because nothing here maps it to success or failure.
        /// </summary>
        public int WriteStatusToEEProm(UInt32 Address, double Data)
        {
            return apiWriteStatusToEEProm(classInstance, Address, Data);
        }

        [System.Runtime.InteropServices.DllImport("lib\\ClockSource_API.dll", EntryPoint = "APICheckVCOLock")]
        private static extern int apiCheckVCOLock(byte instance, ref int VCOLockStatus);
        /// <summary>
        /// VCOLockStatus is written through the pointer the ref creates. Its encoding comes from
        /// the library, and only a return of true means the call itself succeeded.
        /// </summary>
        public bool CheckVCOLock(ref int VCOLockStatus)
        {
            if (apiCheckVCOLock(classInstance, ref VCOLockStatus) != 1)
                return false;
            else
                return true;
        }

        [System.Runtime.InteropServices.DllImport("lib\\ClockSource_API.dll", EntryPoint = "APICheckVCOVoltage")]
        private static extern int apiCheckVCOVoltage(byte instance, ref double VCOVoltage);
        /// <summary>
        /// Follows the same pattern as CheckVCOLock, but the result is a double written into the
        /// caller's variable.
        /// </summary>
        public bool CheckVCOVoltage(ref double VCOVoltage)
        {
            if (apiCheckVCOVoltage(classInstance, ref VCOVoltage) != 1)
                return false;
            else
                return true;
        }

        [System.Runtime.InteropServices.DllImport("lib\\ClockSource_API.dll", EntryPoint = "APIEnable_DisableRCFilters")]
        private static extern int apiEnableDisableRCFilters(byte instance, Int32 Filter_Index, int Status);
        /// <summary>
        /// Filter_Index and Status are forwarded as plain ints. ReadRCFilters below reads the same
        /// filters back through a ref Int32.
        /// </summary>
        public bool EnableDisableRCFilters(Int32 Filter_Index, int Status)
        {
            if (apiEnableDisableRCFilters(classInstance, Filter_Index, Status) != 1)
                return false;
            else
                return true;
        }

        [System.Runtime.InteropServices.DllImport("lib\\ClockSource_API.dll", EntryPoint = "APIReadRCFilters")]
        private static extern int apiReadRCFilters(byte instance, Int32 Filter_Index, ref Int32 Status);
        /// <summary>
        /// Status is filled only through the pointer. Check the bool before trusting it.
        /// </summary>
        public bool ReadRCFilters(Int32 Filter_Index, ref Int32 Status)
        {
            if (apiReadRCFilters(classInstance, Filter_Index, ref Status) != 1)
                return false;
            else
                return true;
        }

        [System.Runtime.InteropServices.DllImport("lib\\ClockSource_API.dll", EntryPoint = "APIEnable_DisableFM")]
        private static extern int apiEnable_DisableFM(byte instance, Int32 FM_Status);
        /// <summary>
        /// This method and the four FM setters after it each send one value by value. Each returns
        /// true only when the library answers 1.
        /// </summary>
        public bool Enable_DisableFM(Int32 FM_Status)
        {
            if (apiEnable_DisableFM(classInstance, FM_Status) != 1)
                return false;
            else
                return true;
        }

        [System.Runtime.InteropServices.DllImport("lib\\ClockSource_API.dll", EntryPoint = "APISetFMFrequency")]
        private static extern int apiSetFMFrequency(byte instance, double FM_Frequency);
        public bool SetFMFrequency(double FM_Frequency)
        {
            if (apiSetFMFrequency(classInstance, FM_Frequency) != 1)
                return false;
            else
                return true;
        }

        [System.Runtime.InteropServices.DllImport("lib\\ClockSource_API.dll", EntryPoint = "APISetFMAmplitude")]
        private static extern int apiSetFMAmplitude(byte instance, Int32 FM_Amplitdue);
        public bool SetFMAmplitude(Int32 FM_Amplitdue)
        {
            if (apiSetFMAmplitude(classInstance, FM_Amplitdue) != 1)
                return false;
            else
                return true;
        }

        [System.Runtime.InteropServices.DllImport("lib\\ClockSource_API.dll", EntryPoint = "APISetFMPhaseShiftAmplitude")]
        private static extern int apiSetFMPhaseShiftAmplitude(byte instance, Int32 FMPhaseShift_Amplitdue);
        public bool SetFMPhaseShiftAmplitude(Int32 FMPhaseShift_Amplitdue)
        {
            if (apiSetFMPhaseShiftAmplitude(classInstance, FMPhaseShift_Amplitdue) != 1)
                return false;
            else
                return true;
        }

        [System.Runtime.InteropServices.DllImport("lib\\ClockSource_API.dll", EntryPoint = "APISetFMRJAmplitude")]
        private static extern int apiSetFMRJAmplitude(byte instance, Int32 FMRJ_Amplitdue);
        public bool SetFMRJAmplitude(Int32 FMRJ_Amplitdue)
        {
            if (apiSetFMRJAmplitude(classInstance, FMRJ_Amplitdue) != 1)
                return false;
            else
                return true;
        }

        [System.Runtime.InteropServices.DllImport("lib\\ClockSource_API.dll", EntryPoint = "APISaveFMCalibrationValues", CallingConvention = CallingConvention.StdCall)]
        private static extern int APISaveFMCalibrationValues(byte instance, double Version, ushort frqIdx, double[] Data);
        /// <summary>
        /// The double[] is blittable, so it is pinned for the call and passed as a pointer to its
        /// first element. No length travels with it, so the array must be at least as long as the
        /// library reads for frqIdx. The explicit StdCall matches the default convention the other
        /// declarations use on Windows. The raw status is returned.
        /// </summary>
        public int SaveFMCalibrationValues(byte instance, double Version, ushort frqIdx, double[] Data)
        {
            return APISaveFMCalibrationValues(classInstance, Version, frqIdx, Data);
        }

        [System.Runtime.InteropServices.DllImport("lib\\ClockSource_API.dll", EntryPoint = "APILoadFMCalibrationValues")]
        private static extern int apiLoadFMCalibrationValues(byte instance, double[] Data);
        /// <summary>
        /// The pinned array is filled in place, so the caller's existing array receives the values.
        /// The array reference itself is never replaced. Allocate it to the size the library writes
        /// before calling, since no length is passed.
        /// </summary>
        public bool LoadFMCalibrationValues(ref double[] Data)
        {
            if (apiLoadFMCalibrationValues(classInstance, Data) != 1)
                return false;
            else
                return true;
        }
        
        [System.Runtime.InteropServices.DllImport("lib\\ClockSource_API.dll", EntryPoint = "APILoadDefaultCalibration")]
        private static extern int APILoadDefaultCalibration(byte instance);
        /// <summary>
        /// Returns the native code unchanged, with no bool mapping.
        /// </summary>
        public int LoadDefaultCalibration()
        {
            return APILoadDefaultCalibration(classInstance);
        }
        
        [System.Runtime.InteropServices.DllImport("lib\\ClockSource_API.dll", EntryPoint = "APIEnableFMFrequencyCalibration")]
        private static extern int APIEnableFMFrequencyCalibration(byte instance, int freqid, double[] MinMax);
        /// <summary>
        /// MinMax is handed over as a pointer to a pinned array, exactly as in
        /// LoadFMCalibrationValues. The native side fills the caller's array in place, so it must
        /// be allocated beforehand. The raw status comes back as an int.
        /// </summary>
        public int EnableFMFrequencyCalibration(int freqid, ref double[] MinMax)
        {
            return APIEnableFMFrequencyCalibration(classInstance, freqid, MinMax);
        }

        [System.Runtime.InteropServices.DllImport("lib\\ClockSource_API.dll", EntryPoint = "APIDisableFMFrequencyCalibration")]
        private static extern int APIDisableFMFrequencyCalibration(byte instance);
        /// <summary>
        /// Like LoadDefaultCalibration, this passes only the board index and returns the raw code.
        /// </summary>
        public int DisableFMFrequencyCalibration()
        {
            return APIDisableFMFrequencyCalibration(classInstance);
        }

        [System.Runtime.InteropServices.DllImport("lib\\ClockSource_API.dll", EntryPoint = "APIReferenceClock")]
        private static extern int apiReferenceClock(byte instance, int source);
        /// <summary>
        /// source is forwarded unchanged, and the native integer result is returned as is.
        /// </summary>
        public int ReferenceClock(int source)
        {
            return apiReferenceClock(classInstance, source);
        }

        [System.Runtime.InteropServices.DllImport("lib\\ClockSource_API.dll", EntryPoint = "APITempRead")]
        private static extern double apiITempRead(byte instance, int index);
        /// <summary>
        /// The native function returns a double directly, so no separate status code reaches the
        /// caller. index is forwarded unchanged.
        /// </summary>
        public double TempRead(int index)
        {
            return apiITempRead(classInstance, index);
        }

        [System.Runtime.InteropServices.DllImport("lib\\ClockSource_API.dll", EntryPoint = "APIMonitor")]
        private static extern double apiMonitor(byte instance, byte StatusID, ref double Data);
        /// <summary>
        /// Two values come back from this call: the double return value and Data, written through
        /// its pointer. StatusID is forwarded unchanged, and the library defines what each ID
        /// reports.
        /// </summary>
        public double Monitor(byte StatusID, ref double Data)
        {
            return apiMonitor(classInstance, StatusID, ref Data);
        }

        [System.Runtime.InteropServices.DllImport("lib\\ClockSource_API.dll", EntryPoint = "APIEnable_DisablePM")]
        private static extern int apiEnable_DisablePM(byte instance, int PMStatus);
        /// <summary>
        /// The PM enable and setter methods below follow the FM pattern. Each sends one value and
        /// returns true only for status 1.
        /// </summary>
        public bool Enable_DisablePM(Int32 PMStatus)
        {
            if (apiEnable_DisablePM(classInstance, PMStatus) != 1)
                return false;
            else
                return true;
        }

        [System.Runtime.InteropServices.DllImport("lib\\ClockSource_API.dll", EntryPoint = "APISetPMFrequency")]
        private static extern int apiSetPMFrequency(byte instance, double PM_Frequency);
        public bool SetPMFrequency(double PM_Frequency)
        {
            if (apiSetPMFrequency(classInstance, PM_Frequency) != 1)
                return false;
            else
                return true;
        }

        [System.Runtime.InteropServices.DllImport("lib\\ClockSource_API.dll", EntryPoint = "APISetPMAmplitude")]
        private static extern int apiSetPMAmplitude(byte instance, Int32 PM_Amplitude);
        public bool SetPMAmplitude(Int32 PM_Amplitdue)
        {
            if (apiSetPMAmplitude(classInstance, PM_Amplitdue) != 1)
                return false;
            else
                return true;
        }

        [System.Runtime.InteropServices.DllImport("lib\\ClockSource_API.dll", EntryPoint = "APISetPMPhaseShiftAmplitude")]
        private static extern int apiSetPMPhaseShiftAmplitude(byte instance, Int32 PM_Phase_ShiftAmplitude);
        public bool SetPMPhaseShiftAmplitude(Int32 PM_Phase_ShiftAmplitdue)
        {
            if (apiSetPMPhaseShiftAmplitude(classInstance, PM_Phase_ShiftAmplitdue) != 1)
                return false;
            else
                return true;
        }

        [System.Runtime.InteropServices.DllImport("lib\\ClockSource_API.dll", EntryPoint = "APIEnable_DisablePMRJ")]
        private static extern int apiEnable_DisablePMRJ(byte instance, Int32 PMStatus);
        /// <summary>
        /// Enable_DisablePMRJ and SetPMRJAmplitude break from their neighbours by returning the raw
        /// native int instead of a bool.
        /// </summary>
        public int Enable_DisablePMRJ(Int32 PMStatus)
        {
            return apiEnable_DisablePMRJ(classInstance, PMStatus);
        }

        [System.Runtime.InteropServices.DllImport("lib\\ClockSource_API.dll", EntryPoint = "APISetPMRJAmplitude")]
        private static extern int apiSetPMRJAmplitude(byte instance, Int32 PMRJ_Amplitude);
        public int SetPMRJAmplitude(Int32 PMRJ_Amplitude)
        {
            return apiSetPMRJAmplitude(classInstance, PMRJ_Amplitude);
        }

        [System.Runtime.InteropServices.DllImport("lib\\ClockSource_API.dll", EntryPoint = "APIEnable_DisablePM_BUJ")]
        private static extern int apiEnable_DisablePM_BUJ(byte instance, Int32 PM_BUJ_Status);
        /// <summary>
        /// This starts the PM_BUJ group: enable, amplitude and line-rate index. Each forwards one
        /// Int32 and maps status 1 to true.
        /// </summary>
        public bool Enable_DisablePM_BUJ(Int32 PM_BUJ_Status)
        {
            if (apiEnable_DisablePM_BUJ(classInstance, PM_BUJ_Status) != 1)
                return false;
            else
                return true;
        }

        [System.Runtime.InteropServices.DllImport("lib\\ClockSource_API.dll", EntryPoint = "APIPM_BUJ_Amplitude")]
        private static extern int apiPM_BUJ_Amplitude(byte instance, Int32 PM_BUJ_Amplitude);
        public bool PM_BUJ_Amplitude(Int32 PM_BUJ_Amplitude)
        {
            if (apiPM_BUJ_Amplitude(classInstance, PM_BUJ_Amplitude) != 1)
                return false;
            else
                return true;
        }

        [System.Runtime.InteropServices.DllImport("lib\\ClockSource_API.dll", EntryPoint = "APIPM_BUJ_LineRateGeneration")]
        private static extern int apiPM_BUJ_LineRateGeneration(byte instance, Int32 LineRateIndex);
        public bool PM_BUJ_LineRateGeneration(Int32 LineRateIndex)
        {
            if (apiPM_BUJ_LineRateGeneration(classInstance, LineRateIndex) != 1)
                return false;
            else
                return true;
        }

        [System.Runtime.InteropServices.DllImport("lib\\ClockSource_API.dll", EntryPoint = "APIEnable_DisableAM")]
        private static extern int apiEnable_DisableAM(byte instance, int AMStatus);
        /// <summary>
        /// The AM enable and amplitude calls send ints by value. Their bool results follow the rule
        /// of exactly 1 for success.
        /// </summary>
        public bool Enable_DisableAM(int AMStatus)
        {
            if (apiEnable_DisableAM(classInstance, AMStatus) != 1)
                return false;
            else
                return true;
        }

        [System.Runtime.InteropServices.DllImport("lib\\ClockSource_API.dll", EntryPoint = "APIAMAmplitude")]
        private static extern int apiAMAmplitude(byte instance, Int32 AMAmplitude);
        public bool AMAmplitude(Int32 AMAmplitude)
        {
            if (apiAMAmplitude(classInstance, AMAmplitude) != 1)
                return false;
            else
                return true;
        }

        [System.Runtime.InteropServices.DllImport("lib\\ClockSource_API.dll", EntryPoint = "APIAMRJ_Amplitude")]
        private static extern int apiAMRJ_Amplitude(byte instance, Int32 AMRJAmplitude);
        public bool AMRJ_Amplitude(Int32 AMRJAmplitude)
        {
            if (apiAMRJ_Amplitude(classInstance, AMRJAmplitude) != 1)
                return false;
            else
                return true;
        }

        [System.Runtime.InteropServices.DllImport("lib\\ClockSource_API.dll", EntryPoint = "APIBUJ_Amplitude")]
        private static extern int apiBUJ_Amplitude(byte instance, Int32 BUJ_Amplitude);
        /// <summary>
        /// This and the two pattern methods that follow form the BUJ group, each reporting success
        /// only for native status 1.
        /// </summary>
        public bool BUJ_Amplitude(Int32 BUJ_Amplitude)
        {
            if (apiBUJ_Amplitude(classInstance, BUJ_Amplitude) != 1)
                return false;
            else
                return true;
        }

        [System.Runtime.InteropServices.DllImport("lib\\ClockSource_API.dll", EntryPoint = "APIBUJ_PRBS")]
        private static extern int apiBUJ_PRBS(byte instance, Int32 BUJ_PRBS_Index, int Invert);
        /// <summary>
        /// Invert is forwarded as a plain int alongside the index. Both values are interpreted by
        /// the library.
        /// </summary>
        public bool BUJ_PRBS(Int32 BUJ_PRBS_Index, int Invert)
        {
            if (apiBUJ_PRBS(classInstance, BUJ_PRBS_Index, Invert) != 1)
                return false;
            else
                return true;
        }

        [System.Runtime.InteropServices.DllImport("lib\\ClockSource_API.dll", EntryPoint = "APIBUJ_UserDefinedPattern")]
        private static extern int apiBUJ_UserDefinedPattern(byte instance, uint BUJ_PRBS_Index);
        /// <summary>
        /// The uint is sent by value without conversion. The result is true only when the native
        /// call returns 1.
        /// </summary>
        public bool BUJ_UserDefinedPattern(uint BUJ_PRBS_Index)
        {
            if (apiBUJ_UserDefinedPattern(classInstance, BUJ_PRBS_Index) != 1)
                return false;
            else
                return true;
        }
    }
}
