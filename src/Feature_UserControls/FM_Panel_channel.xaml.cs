using System;
using System.Collections.Generic;
using ML;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;


namespace ClockSource.Feature_UserControls
{
    /// <summary>
    /// Interaction logic for FM_Panel.xaml
    /// </summary>
    public partial class FM_Panel : UserControl
    
    {
        /// <summary>
        /// Holds the FM enable flag; the constructor makes it the DataContext of cb_EnableFM2 only.
        /// </summary>
        public bindingFM bindFM;
        private bool statusConnection;
        /// <summary>
        /// Order matters: the index of each entry is what SetFreqPropertyChanged and
        /// OnFMPropertyChanged send, so inserting or reordering entries shifts the meaning of every
        /// index sent.
        /// </summary>
        private List<string> FMFrequency { get; set; }

        private MLMessageBox msg = new MLMessageBox();


        public FM_Panel()
        {
            InitializeComponent();
            bindFM = new bindingFM();
            // Size is set again in code to the same 310 by 250 the XAML declares, so both must
            // change together.
            this.Height = 310;
            this.Width = 250;

            this.FMFrequency = new List<string> { "40 KHz", "100 KHz", "500 KHz", "1 MHz", "1.3 MHz", "2 MHz", "2.5 MHz", "3 MHz", "3.5 MHz", "4 MHz", "10 MHz", "50 MHz"};
            this.cb_FMFrequency.ItemsSource = this.FMFrequency;
            // Starts with no frequency chosen, so handlers get index -1 until the user picks one.
            this.cb_FMFrequency.SelectedIndex = -1;

            cb_EnableFM2.DataContext = bindFM;

        }
        public void isConnected(bool value)
        {
            this.statusConnection = value;
        }

        public void setFMEnable(bool value)
        {
            this.cb_EnableFM2.IsChecked = value;
        }

        /// <summary>
        /// Takes a string because the slider's MinVal and MaxVal are strings; a calibration-mode
        /// call later resets them.
        /// </summary>
        public void sl_FMAmplitudeMin(string  value)
        {
            this.sl_FMAmplitude.MinVal = value;
        }

        public void sl_FMAmplitudeMax(string value)
        {
            this.sl_FMAmplitude.MaxVal =value;
        }

        public void sl_PhaseShiftAmplitude_setter(string value)
        {
            sl_PhaseShiftAmplitude.TextBoxContent = value;
        }

        public void sl_FMAmplitude_setter(string value)
        {
            sl_FMAmplitude.TextBoxContent = value;
        }

        public void sl_FMRJAmplitude_setter(string value)
        {
            sl_FMRJAmplitude.TextBoxContent = value;
        }
        public void tb_FMAmplitude_p_setter(string value)
        {
            this.tb_FMAmplitude_p.Text = value;
        }

        /// <summary>
        /// Unlike factory calibration, this leaves the slider range as it was, so any range set
        /// through sl_FMAmplitudeMin or sl_FMAmplitudeMax stays in force.
        /// </summary>
        public void Enable_cust_calibration()
        { 
            sl_FMAmplitude.Unit = "ps";
            tb_FMAmplitude_p.Visibility = Visibility.Visible;
            lb_FMUnit.Visibility = Visibility.Visible;
            sl_FMAmplitude.Step = "1";
        }
        public void Enable_fact_calibration()
        {
            sl_FMAmplitude.Unit = "ps";
            tb_FMAmplitude_p.Visibility = Visibility.Visible;
            lb_FMUnit.Visibility = Visibility.Visible;
            sl_FMAmplitude.Step = "1";
            sl_FMAmplitude.MinVal = "0";
            sl_FMAmplitude.MaxVal = "4095";
        }


        /// <summary>
        /// Returns the amplitude slider to raw steps 0 to 4095, matching its XAML defaults, and
        /// hides the ps readout.
        /// </summary>
        public void Disable_calibration()
        {
            sl_FMAmplitude.Unit = "Steps";
            tb_FMAmplitude_p.Visibility = Visibility.Hidden;
            lb_FMUnit.Visibility = Visibility.Hidden;
            sl_FMAmplitude.Step = "1";
            sl_FMAmplitude.MinVal = "0";
            sl_FMAmplitude.MaxVal = "4095";

        }


        //Events definition    


        /// <summary>
        /// Event to set QuarterRate for the Frequency
        /// </summary>
        public event SetFrquencyEventHandler SetFreqPropertyChanged;
        public delegate void SetFrquencyEventHandler(Object sender, RoutedEventArgs e, int value, string LineRate);


        /// <summary>
        /// Also runs when the calibration box is checked, since the XAML wires its OnCheck here;
        /// unchecking it raises nothing.
        /// </summary>
        private void bt_SetFrequency_Click(object sender, RoutedEventArgs e)
        {

            // SelectedIndex is -1 when no frequency is chosen; it is passed on as is.
            int value = this.cb_FMFrequency.SelectedIndex;
            string LineRate = this.tb_lineRate.TextBoxContent;

            if (SetFreqPropertyChanged != null)
            {
                // Call the event handler(s) if there's one to let them get the new value
                SetFreqPropertyChanged(sender, e, value, LineRate);
            }
        }




        /// <summary>
        /// Event used to pass the FM  checked value to the Main window
        /// </summary>
        //Event declaration
        public event PropertycbChangedEventHandler OnFMcbPropertyChanged;
        public delegate void PropertycbChangedEventHandler(Object sender, RoutedEventArgs e, bool EnbableFM, bool EnableDisableCalibration);
        /// <summary>
        /// Handles both check and uncheck of cb_EnableFM2.
        /// </summary>
        private void cb_EnableFM_Click(object sender, RoutedEventArgs e)
        {
            //Check if the generator is connected
            if (this.statusConnection == false && cb_EnableFM2.IsChecked == true)
            {
 
                // Unchecking here fires OnUnCheck, which calls this handler again; that pass finds
                // the box unchecked and reports FM disabled.
                cb_EnableFM2.IsChecked = false;
                msg.Show("Please check your connection and try again!", MLMessageBox.MESSAGEBUTTONS.OK, "Error", new string[] { "OK" });
                return;
            }


            // The casts of IsChecked to bool throw if either check box is ever in the
            // indeterminate (null) state.
            bool enableFM = (bool)cb_EnableFM2.IsChecked;

            // The calibration state goes with the FM flag so the handler can choose a mode without
            // asking the panel.
            bool EnableDisableCalibration = (bool)cb_EnableDisableCalibration.IsChecked;   // new  >= 2.0.2

            if (OnFMcbPropertyChanged != null)
            {
                // Call the event handler(s) if there's one to let them get the new value
                OnFMcbPropertyChanged(sender, e, enableFM, EnableDisableCalibration);  // new >= 2.0.2 added a bool value
            }


        }


        /// <summary>
        /// Event used to pass the FM amplitude in ps value to the Main window
        /// </summary>
        //Event declaration
        public event FMPropertyChangedEventHandler OnFMPropertyChanged;
        public delegate void FMPropertyChangedEventHandler(object sender, RoutedPropertyChangedEventArgs<double> e, double FMAmplitude, string LineRate, double FMFrequency);
        private void sl_FMAmplitude_OnValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            double value = sl_FMAmplitude.ValueAsDouble;

            string LineRate = this.tb_lineRate.TextBoxContent;

            // The frequency is sent as the combo index converted to double, not as a value in
            // hertz; -1 means none selected.
            double cbFMFrequency = this.cb_FMFrequency.SelectedIndex;   // >=  2.0.0 additional parameter

            if (OnFMPropertyChanged != null)
            {
                // Call the event handler(s) if there's one to let them get the new value
                OnFMPropertyChanged(sender, e, value,  LineRate, cbFMFrequency);
            }
        }
        /// END Events -------------------------------------------------------------------


        /// <summary>
        /// Event used to pass the FM phase shift amplitude  value to the Main window
        /// </summary>
        //Event declaration
        public event PropertyChangedEventHandler OnFMPSAPropertyChanged;
        public delegate void PropertyChangedEventHandler(object sender, RoutedPropertyChangedEventArgs<double> e, double value);
        private void sl_PhaseShiftAmplitude_OnValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            double value = sl_PhaseShiftAmplitude.ValueAsDouble;

            if (OnFMPSAPropertyChanged != null)
            {
                // Call the event handler(s) if there's one to let them get the new value
                OnFMPSAPropertyChanged(sender, e, value);
            }
        }
        /// END Events -------------------------------------------------------------------


        /// <summary>
        /// Event used to pass the FM Random Jitter amplitude value to the Main window
        /// </summary>
        //Event declaration
        public event FM_Panel.PropertyChangedEventHandler OnFMRJAPropertyChanged;

        private void sl_FMRJAmplitude_OnValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            double value = sl_FMRJAmplitude.ValueAsDouble;

            if (OnFMRJAPropertyChanged != null)
            {
                // Call the event handler(s) if there's one to let them get the new value
                OnFMRJAPropertyChanged(sender, e, value);
            }
        }
        /// END Events -------------------------------------------------------------------

    }

    /// <summary>
    /// Bindable holder for the FM enable state; raises a change notice only when the value actually
    /// differs.
    /// </summary>
    public class bindingFM : BaseCloneableBindable
    {
        private bool _FM_enabled;
        public bool FM_enabled
        {
            get { return _FM_enabled; }
            set
            {
                if (value != this._FM_enabled)
                {
                    this._FM_enabled = value;
                    this.OnPropertyChanged("FM_enabled");
                }
            }
        }

        public bindingFM()
        {
        }
    }
}
