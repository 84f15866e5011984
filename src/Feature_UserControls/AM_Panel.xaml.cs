/*
 * Wraps an AM enable checkbox and two amplitude sliders in a fixed 250×150 control. The owner
 * pushes values in through the setters and the connection state through isConnected. User changes
 * come back out through three events. The checkbox is bound to bindAM. Turning AM on is refused
 * while the stored connection state is false.
 */
using ML;
using System.Windows;
using System.Windows.Controls;

namespace ClockSource.Feature_UserControls
{
    /// <summary>
    /// Interaction logic for AM_Panel.xaml
    /// </summary>
    public partial class AM_Panel : UserControl
    {
        /// <summary>
        /// Used only as the checkbox's DataContext; the sliders are not bound to it.
        /// </summary>
        public bindingAM bindAM;
        private MLMessageBox msg = new MLMessageBox();
        /// <summary>
        /// Stays false until isConnected is called, so any attempt to check the box before then is
        /// refused.
        /// </summary>
        private bool statusConnection;

        public AM_Panel()
        {
            InitializeComponent();
            bindAM = new bindingAM();
            Height = 150;
            Width = 250;
            cb_EnableAM2.DataContext = bindAM;
        }

        public void isConnected(bool value) { statusConnection = value; }

        /// <summary>
        /// Setting IsChecked from code does not raise Click, so values pushed by the owner are not
        /// echoed back through OnAMcbPropertyChanged.
        /// </summary>
        public void cb_EnableAM_setter(bool value)
        { this.cb_EnableAM2.IsChecked = value; }

        public void sl_AMAmplitude_setter(string value)
        { this.sl_AMAmplitude.SliderValue = value; }

        public void sl_AMRJAmplitude_setter(string value)
        { this.sl_AMRJAmplitude.SliderValue = value; }

        public delegate void PropertyChangedEventHandler(object sender, RoutedPropertyChangedEventArgs<double> e, double value);
        public event PropertyChangedEventHandler OnAMPropertyChanged;
        /// <summary>
        /// The amplitude is read back from the slider's ValueAsDouble rather than taken from e.
        /// </summary>
        private void sl_AMAmplitude_OnValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            double amplitude = sl_AMAmplitude.ValueAsDouble;
            if (OnAMPropertyChanged != null)
                OnAMPropertyChanged(sender, e, amplitude);
        }

        public delegate void PropertycbChangedEventHandler(object sender, RoutedEventArgs e, bool value);
        public event PropertycbChangedEventHandler OnAMcbPropertyChanged;
        private void cb_EnableAM_Click(object sender, RoutedEventArgs e)
        {
            // Only switching AM on is blocked while disconnected; unchecking always passes through
            // and is reported.
            if (!statusConnection && cb_EnableAM2.IsChecked == true)
            {
                // The box is reverted before the message and the method returns, so no event is
                // raised for the refused change.
                cb_EnableAM2.IsChecked = false;
                msg.Show("Please check your connection and try again!", MLMessageBox.MESSAGEBUTTONS.OK, "Error", new string[] { "OK" });
                return;
            }
            // The cast requires IsChecked to be non-null, which holds for a two-state checkbox.
            bool check = (bool)cb_EnableAM2.IsChecked;
            if (OnAMcbPropertyChanged != null)
                OnAMcbPropertyChanged(sender, e, check);
        }

        public event PropertyChangedEventHandler OnAMRJPropertyChanged;
        private void sl_AMRJAmplitude_OnValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            double amplitude = sl_AMRJAmplitude.ValueAsDouble;
            if (OnAMRJPropertyChanged != null)
                OnAMRJPropertyChanged(sender, e, amplitude);
        }
    }
}
