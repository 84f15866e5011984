/*
 * Connects the window's panels to one board: each panel event is turned into a single Wrapper
 * call, and on connect every board setting is read back through Monitor and pushed into the
 * panels. While connected, a one-second DispatcherTimer polls the temperatures and the VCO lock
 * and voltage on the UI thread. A change of FM frequency computes the LMX2582 registers from the
 * line rate and reference clock, then writes them to the board. The calibration wizard's tables
 * are fitted and saved per FM frequency. The FM handlers share FMFrequencyIndex and FMCalibration,
 * so the frequency last sent with an amplitude is the one a later calibration enable uses.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using ML;
using ZedGraph;
using ClockSource.Feature_UserControls;
using ClockSource.Properties;

namespace ClockSource
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml: joins the panels' events to the board through one
    /// Wrapper, and computes the PLL registers with LMX2582.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Instance 0 of the board; the Wrapper tests use other instance numbers so that their
        /// state stays apart.
        /// </summary>
        private Wrapper wrapper = new Wrapper(0);
        private LMX2582 lmx = new LMX2582();
        private bindingMain bindMain = new bindingMain();
        private SharedVariables sharedVariables = new SharedVariables();
        private MLMessageBox msg = new MLMessageBox();
        /// <summary>
        /// Started only after a successful connect and stopped first on disconnect, so ticks never
        /// poll a board that was never connected.
        /// </summary>
        private DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
        /// <summary>
        /// Kept in step by SetPanelsConnected; rb_Reference_Checked reads it to decide whether a
        /// reference change also goes to the board.
        /// </summary>
        private bool statusConnection;
        /// <summary>
        /// Last FM frequency index sent with an amplitude; -1 until the user picks one.
        /// </summary>
        private int FMFrequencyIndex = -1;
        /// <summary>
        /// True only while FM is enabled with calibration ticked; it makes amplitude changes echo
        /// into the panel's text box.
        /// </summary>
        private bool FMCalibration;

        public MainWindow()
        {
            InitializeComponent();
            tb_IP.Text = Settings.Default.IP;
            (Settings.Default.rb_index == 1 ? rb_External : rb_Internal).IsChecked = true;
            tb_ExternalClock.DataContext = bindMain;
            cb_Bandwith.ItemsSource = Enum.GetValues(typeof(LMX2582.Bandwith));
            // Preselecting index 0 means SelectedItem is set when the register calculation casts
            // it.
            cb_Bandwith.SelectedIndex = 0;
            uc_Status.SetSharedVariables(ref sharedVariables);
            timer.Tick += timer_Tick;
        }

        private void ShowBoardMessage(BoardMessages message)
        {
            tb_BoardMessage.Text = message.ToString();
        }

        private void ShowNotNumeric()
        {
            msg.Show("The input must be numeric", MLMessageBox.MESSAGEBUTTONS.OK, "Error", new string[] { "OK" });
        }

        private void SetPanelsConnected(bool value)
        {
            statusConnection = value;
            uc_FMPanel.isConnected(value);
            uc_PMPanel.isConnected(value);
            uc_AMPanel.isConnected(value);
            uc_CalibrationWizzard.isConnected(value);
        }

        /// <summary>
        /// The value starts at 0 and holds whatever wrapper.Monitor writes into it; callers read
        /// flags as nonzero meaning on.
        /// </summary>
        private double Monitor(E_Monitor status)
        {
            double value = 0;
            wrapper.Monitor((byte)status, ref value);
            return value;
        }

        private void bt_Connect_Click(object sender, RoutedEventArgs e)
        {
            ShowBoardMessage(BoardMessages.Connecting);
            // On failure the method returns before the panels are marked connected, so the timer
            // stays stopped and the IP is not saved.
            if (!wrapper.Connect(tb_IP.Text))
            {
                ShowBoardMessage(BoardMessages.ErrorConnection);
                msg.Show("Please check your connection and try again!", MLMessageBox.MESSAGEBUTTONS.OK, "Error", new string[] { "OK" });
                return;
            }
            // The panels refuse to tick their enable boxes while disconnected, so they learn of the
            // connection before they show the board's state.
            SetPanelsConnected(true);
            // The IP is remembered only once a connection has worked.
            Settings.Default.IP = tb_IP.Text;
            Settings.Default.Save();

            SerialNumberVersion serialNumberVersion = SerialNumberVersion.old;
            uc_Status.lbl_SerialNumber.Content = "Serial Number: " + wrapper.ReadSerialNumber(ref serialNumberVersion);
            uc_Status.lbl_BoardNumber.Content = "Board Number: " + wrapper.ReadBoardSN();
            // The reference choice may have changed while disconnected, when rb_Reference_Checked
            // only saved it, so it is sent now.
            wrapper.ReferenceClock(Settings.Default.rb_index);

            // Each control is loaded from the board's current value; amplitudes reach the slider
            // setters as strings.
            uc_FMPanel.setFMEnable(Monitor(E_Monitor.M_FM_enable) != 0);
            uc_FMPanel.sl_FMAmplitude_setter(Monitor(E_Monitor.M_FM_Amplitude).ToString());
            uc_FMPanel.sl_PhaseShiftAmplitude_setter(Monitor(E_Monitor.M_FMPhaseShift_Amplitude).ToString());
            uc_FMPanel.sl_FMRJAmplitude_setter(Monitor(E_Monitor.M_FMRJ_Amplitude).ToString());

            uc_PMPanel.cb_EnablePM_setter(Monitor(E_Monitor.M_PM_Enable) != 0);
            uc_PMPanel.sl_PMAmplitude_setter(Monitor(E_Monitor.M_PM_Amplitude).ToString());
            uc_PMPanel.sl_PMPhaseShift_Amplitude_setter(Monitor(E_Monitor.M_PMPhase_Shift).ToString());
            uc_PMPanel.cb_EnablePMRJ_setter(Monitor(E_Monitor.M_PMRJ_Enable) != 0);
            uc_PMPanel.sl_PMRJ_Amplitude_setter(Monitor(E_Monitor.M_PMRJ_Amplitude).ToString());
            uc_PMPanel.cb_EnablePMBUJ_setter(Monitor(E_Monitor.M_PM_BUJ_Enable) != 0);
            uc_PMPanel.sl_PMBUJ_Amplitude_setter(Monitor(E_Monitor.M_PM_BUJ_Amplitude).ToString());
            // The monitored double is truncated to an int and used as the combo box index.
            uc_PMPanel.cb_BUJ_LineRate_setter((int)Monitor(E_Monitor.M_PM_BUJ_LineRate));
            uc_PMPanel.sl_PPG_Swing_setter(Monitor(E_Monitor.M_BUJ_Amplitude).ToString());
            // Choosing the pattern sends it with the invert box's state, so the box is set first.
            uc_PMPanel.cb_PRBSInvert_setter(Monitor(E_Monitor.M_BUJ_Invert) != 0);
            uc_PMPanel.cb_BUJ_PRBS_setter((int)Monitor(E_Monitor.M_BUJ_PRBS));

            uc_AMPanel.cb_EnableAM_setter(Monitor(E_Monitor.M_AM_Enable) != 0);
            uc_AMPanel.sl_AMAmplitude_setter(Monitor(E_Monitor.M_AM_Amplitude).ToString());
            uc_AMPanel.sl_AMRJAmplitude_setter(Monitor(E_Monitor.M_AMRJ_Amplitude).ToString());

            // Polling begins only after every panel holds the board's state.
            timer.Start();
            ShowBoardMessage(BoardMessages.Connected);
        }

        private void bt_Disconnect_Click(object sender, RoutedEventArgs e)
        {
            // The timer stops before the wrapper disconnects, so no tick runs against a closed
            // connection.
            timer.Stop();
            wrapper.Disconnect();
            SetPanelsConnected(false);
            uc_Status.ClearStatus();
            ShowBoardMessage(BoardMessages.Disconnected);
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // Sensors 0 and 1 are read on every tick; the VCO counts as locked only when the
            // status is exactly 1.
            uc_Status.UpdateTemp(new double[] { wrapper.TempRead(0), wrapper.TempRead(1) });
            int VCOLockStatus = 0;
            wrapper.CheckVCOLock(ref VCOLockStatus);
            uc_Status.UpdateVCOLock(VCOLockStatus == 1);
            double VCOVoltage = 0;
            wrapper.CheckVCOVoltage(ref VCOVoltage);
            uc_Status.UpdateVCOVoltage(VCOVoltage);
        }

        private void rb_Reference_Checked(object sender, RoutedEventArgs e)
        {
            // Both radio buttons share this handler: External maps to 1 and anything else to 0.
            // The choice is saved even while disconnected.
            Settings.Default.rb_index = sender == rb_External ? 1 : 0;
            Settings.Default.Save();
            if (statusConnection)
                wrapper.ReferenceClock(Settings.Default.rb_index);
        }

        //FM Panel

        /// <summary>
        /// The line rate is in Gbps and the board's clock is its quarter rate. The reference is the
        /// internal 100 MHz, LMX2582's own Fosc default, or the external clock when chosen.
        /// </summary>
        private void uc_FMPanel_SetFreqPropertyChanged(object sender, RoutedEventArgs e, int value, string LineRate)
        {
            double lineRate;
            // Fin keeps 100 unless the external reference is checked; a failed parse returns
            // before Fin or lineRate is used.
            double Fin = 100.0;
            if (!double.TryParse(LineRate, out lineRate) || (rb_External.IsChecked == true && !double.TryParse(bindMain.External_clk, out Fin)))
            {
                ShowNotNumeric();
                return;
            }
            // The quarter-rate clock in MHz: a line rate of 10 gives 10 * 1000 / 4 = 2500.
            double Fout = lineRate * 1000 / 4;
            // Fin and Fout go by ref, so CalculateOutput may write to them; the registers are read
            // from lmx afterwards.
            lmx.CalculateOutput(ref Fin, ref Fout, (LMX2582.Bandwith)cb_Bandwith.SelectedItem);

            // R0 goes last, as it starts the calibration of what the others set.
            uint[] registers = { lmx.R64, lmx.R62, lmx.R61, lmx.R59, lmx.R48, lmx.R47, lmx.R46, lmx.R45, lmx.R44, lmx.R43, lmx.R42, lmx.R41, lmx.R40, lmx.R39, lmx.R38, lmx.R37, lmx.R36, lmx.R35, lmx.R34, lmx.R33, lmx.R32, lmx.R31, lmx.R30, lmx.R29, lmx.R28, lmx.R25, lmx.R24, lmx.R23, lmx.R22, lmx.R20, lmx.R19, lmx.R14, lmx.R13, lmx.R12, lmx.R11, lmx.R10, lmx.R9, lmx.R8, lmx.R7, lmx.R4, lmx.R2, lmx.R1, lmx.R0 };
            // Each 32-bit register goes as two 16-bit halves, high first: 0x0012ABCD is sent as
            // 0x0012 and 0xABCD.
            foreach (uint R in registers)
                wrapper.SetFrequency((ushort)(R >> 16), (ushort)(R & 0xFFFF));

            // A negative value means no FM frequency was chosen, so only the clock registers are
            // written.
            if (value >= 0)
                wrapper.SetFMFrequency(value);
        }

        private void uc_FMPanel_OnFMcbPropertyChanged(object sender, RoutedEventArgs e, bool EnbableFM, bool EnableDisableCalibration)
        {
            // The enable flag goes to the board first; calibration mode is entered only when FM is
            // being enabled.
            wrapper.Enable_DisableFM(EnbableFM ? 1 : 0);
            FMCalibration = EnbableFM && EnableDisableCalibration;
            if (FMCalibration)
            {
                double[] MinMax = new double[2];
                // A return of 1 yields a saved range in MinMax that bounds the amplitude slider;
                // any other return loads the default calibration. FMFrequencyIndex is -1 until an
                // amplitude has been sent.
                if (wrapper.EnableFMFrequencyCalibration(FMFrequencyIndex, ref MinMax) == 1)
                {
                    uc_FMPanel.sl_FMAmplitudeMin(MinMax[0].ToString());
                    uc_FMPanel.sl_FMAmplitudeMax(MinMax[1].ToString());
                    uc_FMPanel.Enable_cust_calibration();
                }
                else
                {
                    wrapper.LoadDefaultCalibration();
                    uc_FMPanel.Enable_fact_calibration();
                }
            }
            else
            {
                wrapper.DisableFMFrequencyCalibration();
                uc_FMPanel.Disable_calibration();
            }
        }

        private void uc_FMPanel_OnFMPropertyChanged(object sender, RoutedPropertyChangedEventArgs<double> e, double FMAmplitude, string LineRate, double FMFrequency)
        {
            // Remembered for the next calibration enable; both frequency and amplitude are
            // truncated to int.
            FMFrequencyIndex = (int)FMFrequency;
            wrapper.SetFMAmplitude((int)FMAmplitude);
            // The amplitude is echoed to the text box only in calibration mode.
            if (FMCalibration)
                uc_FMPanel.tb_FMAmplitude_p_setter(FMAmplitude.ToString());
        }

        private void uc_FMPanel_OnFMPSAPropertyChanged(object sender, RoutedPropertyChangedEventArgs<double> e, double value)
        {
            wrapper.SetFMPhaseShiftAmplitude((int)value);
        }

        private void uc_FMPanel_OnFMRJAPropertyChanged(object sender, RoutedPropertyChangedEventArgs<double> e, double value)
        {
            wrapper.SetFMRJAmplitude((int)value);
        }

        //PM Panel

        private void uc_PMPanel_OnPMcb_EnablePM(object sender, RoutedEventArgs e, bool value)
        {
            wrapper.Enable_DisablePM(value ? 1 : 0);
        }

        private void uc_PMPanel_OnPMcb_EnablePMRJ_Click(object sender, RoutedEventArgs e, bool value)
        {
            wrapper.Enable_DisablePMRJ(value ? 1 : 0);
        }

        private void uc_PMPanel_OnPMcb_EnablePMBUJ_Click(object sender, RoutedEventArgs e, bool value)
        {
            wrapper.Enable_DisablePM_BUJ(value ? 1 : 0);
        }

        private void uc_PMPanel_OnPMsl_PMAmplitude(object sender, RoutedPropertyChangedEventArgs<double> e, double value)
        {
            wrapper.SetPMAmplitude((int)value);
        }

        private void uc_PMPanel_OnPMsl_PMPhaseShift_Amplitude(object sender, RoutedPropertyChangedEventArgs<double> e, double value)
        {
            wrapper.SetPMPhaseShiftAmplitude((int)value);
        }

        private void uc_PMPanel_OnPMsl_PMRJ_Amplitude(object sender, RoutedPropertyChangedEventArgs<double> e, double value)
        {
            wrapper.SetPMRJAmplitude((int)value);
        }

        private void uc_PMPanel_OnPMsl_PMBUJ_Amplitude(object sender, RoutedPropertyChangedEventArgs<double> e, double value)
        {
            wrapper.PM_BUJ_Amplitude((int)value);
        }

        private void uc_PMPanel_OnPMsl_PPG_Swing(object sender, RoutedPropertyChangedEventArgs<double> e, double value)
        {
            wrapper.BUJ_Amplitude((int)value);
        }

        private void uc_PMPanel_OnPMbt_SetPMFrequency(object sender, RoutedEventArgs e, string value)
        {
            double frequency;
            if (double.TryParse(value, out frequency))
                wrapper.SetPMFrequency(frequency);
            else
                ShowNotNumeric();
        }

        private void uc_PMPanel_OnPMbt_SetLineRate(object sender, RoutedEventArgs e, string value)
        {
            // The line rate is sent as the position of the chosen text in the combo box's items.
            wrapper.PM_BUJ_LineRateGeneration(uc_PMPanel.cb_BUJ_LineRate.Items.IndexOf(value));
        }

        private void uc_PMPanel_OnPMcb_BUJ_PRBS(object sender, RoutedEventArgs e, string item, bool invert)
        {
            // The pattern goes as its position in the items list, with the invert flag as 0 or 1.
            wrapper.BUJ_PRBS(uc_PMPanel.cb_BUJ_PRBS.Items.IndexOf(item), invert ? 1 : 0);
        }

        private void uc_PMPanel_OnPMbt_SetUserDefinedPattern(object sender, RoutedEventArgs e, string value)
        {
            uint pattern;
            // The text is read as hexadecimal in the invariant culture: "1F" gives 31.
            if (uint.TryParse(value, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out pattern))
                wrapper.BUJ_UserDefinedPattern(pattern);
            else
                ShowNotNumeric();
        }

        //AM Panel

        private void uc_AMPanel_OnAMcbPropertyChanged(object sender, RoutedEventArgs e, bool value)
        {
            wrapper.Enable_DisableAM(value ? 1 : 0);
        }

        private void uc_AMPanel_OnAMPropertyChanged(object sender, RoutedPropertyChangedEventArgs<double> e, double value)
        {
            wrapper.AMAmplitude((int)value);
        }

        private void uc_AMPanel_OnAMRJPropertyChanged(object sender, RoutedPropertyChangedEventArgs<double> e, double value)
        {
            wrapper.AMRJ_Amplitude((int)value);
        }

        //Calibration Wizzard

        private void uc_CalibrationWizzard_OnFMFrequencyPropertyCWChanged(object sender, SelectionChangedEventArgs e, string Frequency)
        {
            // The board receives the combo box's selected index, not the frequency text.
            wrapper.SetFMFrequency(((MLComboBox)sender).SelectedIndex);
        }

        /// <summary>
        /// Sends raw steps while the user measures the edge width that each gives.
        /// </summary>
        private void uc_CalibrationWizzard_OnFMPropertyCWChanged(object sender, RoutedPropertyChangedEventArgs<double> e, double FMAmplitude, double FMFrequency)
        {
            wrapper.SetFMAmplitude((int)FMAmplitude);
        }

        /// <summary>
        /// Fits each table, steps over edge width in ps, and saves the fit for the table's
        /// frequency. CalculatePolyfit takes the first and last X as the range, so the points are
        /// sorted by X.
        /// </summary>
        private void uc_CalibrationWizzard_Save_To_EEPROM(object sender, RoutedEventArgs e, List<Calibration_Wizzard.FMfrequency> value)
        {
            // A failed table clears the flag, but the loop goes on and tries to save the remaining
            // tables.
            bool saved = true;
            foreach (Calibration_Wizzard.FMfrequency table in value)
            {
                PointPairList points = new PointPairList();
                foreach (Calibration_Wizzard.Data row in table.results)
                {
                    double edgewidth, FMvalue;
                    // One non-numeric cell ends the whole save with no summary message; tables
                    // already sent stay saved on the board.
                    if (!double.TryParse(row.Edgewidth, out edgewidth) || !double.TryParse(row.FMvalue, out FMvalue))
                    {
                        ShowNotNumeric();
                        return;
                    }
                    // X is the edge width and Y the FM step, so the fit maps picoseconds to steps.
                    points.Add(edgewidth, FMvalue);
                }
                points.Sort();
                // The table's frequency is stored under its position in the wizard's frequency
                // list, the same index SetFMFrequency receives.
                ushort frequencyIndex = (ushort)uc_CalibrationWizzard.cb_FMFrequency.Items.IndexOf(table.fmfrequency);
                // Only a return of exactly 1 counts as saved.
                if (wrapper.SaveFMCalibrationValues(0, 1.0, frequencyIndex, uc_CalibrationWizzard.CalculatePolyfit(points)) != 1)
                    saved = false;
            }
            if (saved)
                msg.Show("The calibration was saved to the board.", MLMessageBox.MESSAGEBUTTONS.OK, "Success", new string[] { "OK" });
            else
                msg.Show("Not every table could be saved to the board.", MLMessageBox.MESSAGEBUTTONS.OK, "Error", new string[] { "OK" });
        }
    }
}
