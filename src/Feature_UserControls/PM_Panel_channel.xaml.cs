using System.Windows;
using System.Windows.Controls;
using ML;
using System.Collections.Generic;

namespace ClockSource.Feature_UserControls
{
    /// <summary>
    /// Interaction logic for PM_Panel.xaml
    /// </summary>
    public partial class PM_Panel : UserControl
    {
        /// <summary>
        /// Holds the PM enable flag; the constructor makes it the DataContext of cb_EnablePM2 only.
        /// </summary>
        public bindingPM bindPM;
        private bool statusConnection;
        /// <summary>
        /// Line rate labels; bt_SetLineRate_Click sends the chosen text itself, so the handler must
        /// parse these exact strings.
        /// </summary>
        private List<string> BUJLR { get; set; }
        private List<string> BUJPRBS { get; set; }
        private MLMessageBox msg = new MLMessageBox();

        public PM_Panel()
        {
            InitializeComponent();
            bindPM = new bindingPM();
            // Size is set again in code to the same 550 by 250 the XAML declares, so both must
            // change together.
            this.Height = 550;
            this.Width = 250;

            //BUJ Settings
            this.BUJLR = new List<string> {"10 Gbps", "5Gbps", "2.5Gbps", "1.25", "0.625"};
            // PRBS pattern labels; the pattern event sends the chosen text, so renaming an entry
            // changes what the handler receives.
            this.BUJPRBS = new List<string> { "PRBS7","PRBS15", "PRBS31", "User define" };
            this.cb_BUJ_LineRate.ItemsSource = this.BUJLR;
            this.cb_BUJ_PRBS.ItemsSource = this.BUJPRBS;

            cb_EnablePM2.DataContext = bindPM;
        }
        public void isConnected(bool value)
        {
            this.statusConnection = value;
        }


        
        //Write changed value to the Display 
        public void sl_PPG_Swing_setter(string value)
        {
            // These setters write SliderValue, while tb_PMRJ_Amplitude_setter writes the slider's
            // text box content instead.
            this.sl_PPG_Swing.SliderValue = value;
        }
        public void sl_PMAmplitude_setter(string value)
        {
            this.sl_PMAmplitude.SliderValue = value;
        }
        public void sl_PMPhaseShift_Amplitude_setter(string value)
        {
            this.sl_PMPhaseShift_Amplitude.SliderValue = value;
        }

        public void cb_EnablePM_setter(bool value)
        {
            this.cb_EnablePM2.IsChecked = value;
        }

        public void cb_EnablePMRJ_setter(bool value)
        {
            this.cb_EnablePMRJ.IsChecked = value;
        }

        public void sl_PMRJ_Amplitude_setter(string value)
        {
            this.sl_PMRJ_Amplitude.SliderValue = value;
        }

        public void cb_EnablePMBUJ_setter(bool value)
        {
            this.cb_EnablePMBUJ.IsChecked = value;
        }

        public void cb_PRBSInvert_setter(bool value)
        {
            this.cb_PRBSInvert.IsChecked = value;
        }

        public void sl_PMBUJ_Amplitude_setter(string value)
        {
            this.sl_PMBUJ_Amplitude.SliderValue = value;
        }

        /// <summary>
        /// An index of -1 clears the selection; the set-line-rate button then does nothing until a
        /// rate is picked again.
        /// </summary>
        public void cb_BUJ_LineRate_setter(int value)
        {
            this.cb_BUJ_LineRate.SelectedIndex = value;
        }

        /// <summary>
        /// Setting the index raises OnSelectionChange, so this also sends OnPMcb_BUJ_PRBS with the
        /// current invert state; an index of -1 clears the selection and sends nothing.
        /// </summary>
        public void cb_BUJ_PRBS_setter(int value)
        {
            this.cb_BUJ_PRBS.SelectedIndex = value;
        }

        public void tb_PMRJ_Amplitude_setter(string value)
        {
            this.sl_PMRJ_Amplitude.TextBoxContent = value;
        }




        //Events definition    

        /// <summary>
        /// Event used to pass the PM  checked value to the Main window
        /// </summary>
        //Event declaration
        public event PropertycbChangedEventHandler OnPMcb_EnablePM;
        public delegate void PropertycbChangedEventHandler(object sender, RoutedEventArgs e, bool value);
        /// <summary>
        /// Handles both check and uncheck of cb_EnablePM2.
        /// </summary>
        private void cb_EnablePM_Click(object sender, RoutedEventArgs e)
        {
            //Check if the generator is connected
            if (this.statusConnection == false && cb_EnablePM2.IsChecked == true)
            {
                // Unchecking here fires OnUnCheck, which calls this handler again; that pass
                // reports PM disabled before the message box is shown.
                cb_EnablePM2.IsChecked = false;
                msg.Show("Please check your connection and try again!", MLMessageBox.MESSAGEBUTTONS.OK, "Error", new string[] { "OK" });
                return;
            }

            // The cast throws if the check box is ever left indeterminate (null).
            bool value = (bool)cb_EnablePM2.IsChecked;

            if (OnPMcb_EnablePM != null)
            {
                // Call the event handler(s) if there's one to let them get the new value
                OnPMcb_EnablePM(sender, e, value);
            }


        }
        /// END Events -------------------------------------------------------------------

        /// <summary>
        /// Event used to pass the PM BUJ checked value to the Main window
        /// </summary>
        //Event declaration
        public event PropertycbChangedEventHandler OnPMcb_EnablePMBUJ_Click;
        /// <summary>
        /// No connection check here, unlike the main PM enable; the bounded jitter flag is sent
        /// even while disconnected.
        /// </summary>
        private void cb_EnablePMBUJ_Click(object sender, RoutedEventArgs e)
        {
            bool value = (bool)cb_EnablePMBUJ.IsChecked;

            if (OnPMcb_EnablePMBUJ_Click != null)
            {
                // Call the event handler(s) if there's one to let them get the new value
                OnPMcb_EnablePMBUJ_Click(sender, e, value);
            }
        }
        /// END Events -------------------------------------------------------------------

        /// <summary>
        /// Event used to pass the PM RJ checked value to the Main window
        /// </summary>
        //Event declaration
        public event PropertycbChangedEventHandler OnPMcb_EnablePMRJ_Click;
        /// <summary>
        /// No connection check here either; the random jitter flag is sent whatever the connection
        /// state.
        /// </summary>
        private void cb_EnablePMRJ_Click(object sender, RoutedEventArgs e)
        {
            bool value = (bool)cb_EnablePMRJ.IsChecked;

            if (OnPMcb_EnablePMRJ_Click != null)
            {
                // Call the event handler(s) if there's one to let them get the new value
                OnPMcb_EnablePMRJ_Click(sender, e, value);
            }
        }
        /// END Events -------------------------------------------------------------------




        /// <summary>
        ///  PPG Swing slider
        /// </summary>

        /// <summary>
        /// Event used to pass the PPG Swing value to the Main window
        /// </summary>
        //Event declaration
        public event PropertyChangedEventHandler OnPMsl_PPG_Swing;
        public delegate void PropertyChangedEventHandler(object sender, RoutedPropertyChangedEventArgs<double> e, double value);
        /// END Events -------------------------------------------------------------------
        private void sl_PPG_Swing_PreviewMouseUp(object sender, RoutedPropertyChangedEventArgs<double> e)
        {

            double value = sl_PPG_Swing.ValueAsDouble;

            if (OnPMsl_PPG_Swing != null)
            {
                // Call the event handler(s) if there's one to let them get the new value
                OnPMsl_PPG_Swing(sender, e, value);
            }

        }


        /// <summary>
        /// Event used to pass the PMBUJ Amplitude slider value to the Main window
        /// </summary>
        //Event declaration
        public event PropertyChangedEventHandler OnPMsl_PMBUJ_Amplitude;
        /// END Events -------------------------------------------------------------------
        private void sl_PMBUJ_Amplitude_OnValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {

            double value = sl_PMBUJ_Amplitude.ValueAsDouble;

            if (OnPMsl_PMBUJ_Amplitude != null)
            {
                // Call the event handler(s) if there's one to let them get the new value
                OnPMsl_PMBUJ_Amplitude(sender, e, value);
            }

        }

        /// <summary>
        /// Event used to pass the PM Amplitude value to the Main window
        /// </summary>
        //Event declaration
        public event PM_Panel.PropertyChangedEventHandler OnPMsl_PMAmplitude;
        /// END Events -------------------------------------------------------------------
        private void sl_PMAmplitude_OnValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {

            double value = sl_PMAmplitude.ValueAsDouble;

            if (OnPMsl_PMAmplitude != null)
            {
                // Call the event handler(s) if there's one to let them get the new value
                OnPMsl_PMAmplitude(sender, e, value);
            }

        }

        /// <summary>
        /// Event used to pass the PM phase shift ampliude value to the Main window
        /// </summary>
        //Event declaration
        public event PropertyChangedEventHandler OnPMsl_PMPhaseShift_Amplitude;
        /// END Events -------------------------------------------------------------------
        private void sl_PMPhaseShift_Amplitude_PropertyChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {

            double value = sl_PMPhaseShift_Amplitude.ValueAsDouble;

            if (OnPMsl_PMPhaseShift_Amplitude != null)
            {
                // Call the event handler(s) if there's one to let them get the new value
                OnPMsl_PMPhaseShift_Amplitude(sender, e, value);
            }

        }

        /// <summary>
        /// Event used to pass the PM RJ ampliude value to the Main window
        /// </summary>
        //Event declaration
        public event PropertyChangedEventHandler OnPMsl_PMRJ_Amplitude;
        /// END Events -------------------------------------------------------------------
        private void sl_PMRJ_Amplitude_PreviewMouseUp(object sender, RoutedPropertyChangedEventArgs<double> e)
        {

            double value = sl_PMRJ_Amplitude.ValueAsDouble;

            if (OnPMsl_PMRJ_Amplitude != null)
            {
                // Call the event handler(s) if there's one to let them get the new value
                OnPMsl_PMRJ_Amplitude(sender, e, value);
            }

        }



        /// <summary>
        /// Event used to pass the PM Freqeuncy value to the Main window
        /// </summary>
        //Event declaration
        public event PropertytbChangedEventHandler OnPMbt_SetPMFrequency;
        public delegate void PropertytbChangedEventHandler(object sender, RoutedEventArgs e, string value);
        /// END Events -------------------------------------------------------------------
        private void bt_SetPMFrequency_Click(object sender, RoutedEventArgs e)
        {

            // Sends the raw text unparsed; empty or non-numeric input reaches the handler as is.
            string value = this.tb_PMFrequency.TextBoxContent;

            if (OnPMbt_SetPMFrequency != null)
            {
                // Call the event handler(s) if there's one to let them get the new value
                OnPMbt_SetPMFrequency(sender, e, value);
            }
        }




        /// <summary>
        /// Event used to pass the UserDefinedPattern  value to the Main window
        /// </summary>
        //Event declaration
        public event PropertytbChangedEventHandler OnPMbt_SetUserDefinedPattern;
        /// END Events -------------------------------------------------------------------
        private void bt_SetUserDefinedPattern_Click(object sender, RoutedEventArgs e)
        {
            // With no pattern chosen the click is ignored and no event is raised.
            if (this.cb_BUJ_PRBS.SelectedItem == null)
            {
                return;
            }
            // Sends the pattern typed into tb_UserDefinedPattern beside the Set button.
            string value = this.tb_UserDefinedPattern.Text;

            if (OnPMbt_SetUserDefinedPattern != null)
            {
                // Call the event handler(s) if there's one to let them get the new value
                OnPMbt_SetUserDefinedPattern(sender, e, value);
            }
        }



        /// <summary>
        /// Event used to pass the LineRate  value to the Main window
        /// </summary>
        //Event declaration
        public event PropertytbChangedEventHandler OnPMbt_SetLineRate;
        /// END Events -------------------------------------------------------------------
        private void bt_SetLineRate_Click(object sender, RoutedEventArgs e)
        {
            // With no line rate chosen the click is ignored and no event is raised.
            if(this.cb_BUJ_LineRate.SelectedItem == null)
            {
                return;
            }
            string value = this.cb_BUJ_LineRate.SelectedItem.ToString();

            if (OnPMbt_SetLineRate != null)
            {
                // Call the event handler(s) if there's one to let them get the new value
                OnPMbt_SetLineRate(sender, e, value);
            }
        }

        /// <summary>
        /// Event used to pass the BUJ PRBS  value to the Main window
        /// </summary>
        //Event declaration
        public event PropertycombChangedEventHandler OnPMcb_BUJ_PRBS;
        public delegate void PropertycombChangedEventHandler(object sender, RoutedEventArgs e, string item, bool invert);
        /// END Events -------------------------------------------------------------------
        private void cb_BUJ_PRBS_DropDownClosed(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // A cleared selection (index -1) sends nothing, as in the button handlers.
            if (this.cb_BUJ_PRBS.SelectedItem == null)
            {
                return;
            }
            string item = this.cb_BUJ_PRBS.SelectedItem.ToString();
            // Toggling cb_PRBSInvert alone raises nothing; the invert state is only read when the
            // pattern selection changes.
            bool invert = (bool)this.cb_PRBSInvert.IsChecked;

            if (OnPMcb_BUJ_PRBS != null)
            {
                // Call the event handler(s) if there's one to let them get the new value
                OnPMcb_BUJ_PRBS(sender, e, item, invert);
            }

        }
    }
    /// <summary>
    /// Bindable holder for the PM enable state; raises a change notice only when the value actually
    /// differs.
    /// </summary>
    public class bindingPM : BaseCloneableBindable
    {
        private bool _Tx2_PM_enabled;
        public bool Tx2_PM_enabled
        {
            get { return _Tx2_PM_enabled; }
            set
            {
                if (value != this._Tx2_PM_enabled)
                {
                    this._Tx2_PM_enabled = value;
                    this.OnPropertyChanged("Tx2_PM_enabled");
                }
            }
        }

        public bindingPM()
        {
        }
    }

}
