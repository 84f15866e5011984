/*
 * Drives Wrapper end to end: calls are refused before connecting and after disconnecting, settings
 * come back through Monitor, board registers and EEPROM read back what was written, and a saved FM
 * calibration can be enabled and loaded.
 */
using Xunit;

namespace ClockSource.Tests
{
    /// <summary>
    /// Runs Wrapper against the board stand-in in stubs/ClockSource_API. Each test drives its own
    /// instance number, so the tests share no board state.
    /// </summary>
    public class WrapperTests
    {
        private static Wrapper Connected(ushort instance)
        {
            Wrapper wrapper = new Wrapper(instance);
            Assert.True(wrapper.Connect("127.0.0.1"));
            return wrapper;
        }

        private static double Monitor(Wrapper wrapper, E_Monitor status)
        {
            // Starting at -1 makes the test fail if Monitor writes nothing, since every expected
            // value is nonnegative.
            double value = -1;
            Assert.Equal(1, wrapper.Monitor((byte)status, ref value));
            return value;
        }

        [Fact]
        public void Connect_ReadSerialNumber_Disconnect()
        {
            Wrapper wrapper = new Wrapper(1);
            // An empty address must fail, and commands before a connection must return false.
            Assert.False(wrapper.Connect(""));
            Assert.False(wrapper.Enable_DisableFM(1));

            Assert.True(wrapper.Connect("127.0.0.1"));
            SerialNumberVersion version = SerialNumberVersion.old;
            Assert.Equal(1000001UL, wrapper.ReadSerialNumber(ref version));
            Assert.Equal(SerialNumberVersion.New, version);

            Assert.True(wrapper.Disconnect());
            Assert.False(wrapper.Enable_DisableFM(1));
        }

        [Fact]
        public void ModulationSettings_ComeBackFromMonitor()
        {
            Wrapper wrapper = Connected(2);

            Assert.True(wrapper.SetFMAmplitude(1234));
            Assert.True(wrapper.SetPMAmplitude(567));
            Assert.True(wrapper.AMAmplitude(89));

            Assert.Equal(1234, Monitor(wrapper, E_Monitor.M_FM_Amplitude));
            Assert.Equal(567, Monitor(wrapper, E_Monitor.M_PM_Amplitude));
            Assert.Equal(89, Monitor(wrapper, E_Monitor.M_AM_Amplitude));
        }

        [Fact]
        public void BoardRegisterAndEEPROM_ReadBackWhatWasWritten()
        {
            Wrapper wrapper = Connected(3);

            ushort written = 0xBEEF;
            // The call with 1 stores the value, and the call with 0 reads it back from the same
            // two addresses.
            Assert.True(wrapper.AccessBoardRegister(1, 2, 7, ref written));
            ushort read = 0;
            Assert.True(wrapper.AccessBoardRegister(0, 2, 7, ref read));
            Assert.Equal(0xBEEF, read);

            Assert.True(wrapper.WriteEEPROMAddress(40, 321));
            double stored = 0;
            Assert.True(wrapper.ReadEEPROMAddress(40, ref stored));
            Assert.Equal(321, stored);
        }

        [Fact]
        public void SavedFMCalibration_EnablesWithItsRangeAndLoadsInPlace()
        {
            Wrapper wrapper = Connected(4);
            // Seven fit values per frequency; enabling calibration must return the last two as the
            // range.
            double[] fit = { 0.5, -0.25, 2, 10, 3, 12.5, 80 };
            Assert.Equal(1, wrapper.SaveFMCalibrationValues(0, 1.0, 3, fit));

            double[] MinMax = new double[2];
            Assert.Equal(1, wrapper.EnableFMFrequencyCalibration(3, ref MinMax));
            Assert.Equal(new[] { 12.5, 80 }, MinMax);

            // The load fills the caller's array in place, 12 tables of 7 values, so index 3's
            // table starts at 3 * 7 = 21.
            double[] values = new double[12 * 7];
            double[] sameArray = values;
            Assert.True(wrapper.LoadFMCalibrationValues(ref values));
            Assert.Same(sameArray, values);
            Assert.Equal(fit, new System.ArraySegment<double>(values, 3 * 7, 7));
        }
    }
}
