// Stand-in for the board maker's WPF control library (ML-Framework), which no registry serves:
// only the members that ClockSource uses.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ML
{
    /// <summary>
    /// A slider with its value box and unit. The range, step and value are strings, as the XAML
    /// and the panels set them; a value typed into the box moves the slider on Enter or on
    /// leaving the box. Until MinVal and MaxVal are set the range is 0 to 4095, the amplitude
    /// steps that the FM panel gives its slider.
    /// </summary>
    public class MLHorizontalSlider : UserControl
    {
        private Slider slider = new Slider { Width = 150, Minimum = 0, Maximum = 4095, TickFrequency = 1, SmallChange = 1, IsSnapToTickEnabled = true };
        private TextBox valueBox = new TextBox { Width = 50 };
        private TextBlock unitText = new TextBlock { Margin = new Thickness(4, 0, 0, 0) };

        public event RoutedPropertyChangedEventHandler<double> OnValueChanged;

        public MLHorizontalSlider()
        {
            StackPanel panel = new StackPanel { Orientation = Orientation.Horizontal };
            panel.Children.Add(slider);
            panel.Children.Add(valueBox);
            panel.Children.Add(unitText);
            Content = panel;

            valueBox.Text = SliderValue;
            slider.ValueChanged += slider_ValueChanged;
            valueBox.LostFocus += (sender, e) => TextBoxContent = valueBox.Text;
            valueBox.KeyDown += (sender, e) => { if (e.Key == Key.Enter) TextBoxContent = valueBox.Text; };
        }

        private void slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            valueBox.Text = SliderValue;
            if (OnValueChanged != null)
                OnValueChanged(this, e);
        }

        public double ValueAsDouble
        {
            get { return slider.Value; }
        }

        public string SliderValue
        {
            get { return slider.Value.ToString(); }
            set { slider.Value = double.Parse(value); }
        }

        /// <summary>
        /// The value box; a number written here also moves the slider, which then shows the value
        /// it kept inside its range.
        /// </summary>
        public string TextBoxContent
        {
            get { return valueBox.Text; }
            set
            {
                double number;
                valueBox.Text = value;
                if (double.TryParse(value, out number))
                {
                    slider.Value = number;
                    valueBox.Text = SliderValue;
                }
            }
        }

        public string MinVal
        {
            get { return slider.Minimum.ToString(); }
            set { slider.Minimum = double.Parse(value); }
        }

        public string MaxVal
        {
            get { return slider.Maximum.ToString(); }
            set { slider.Maximum = double.Parse(value); }
        }

        public string Step
        {
            get { return slider.TickFrequency.ToString(); }
            set { slider.TickFrequency = slider.SmallChange = double.Parse(value); }
        }

        public string Unit
        {
            get { return unitText.Text; }
            set { unitText.Text = value; }
        }
    }
}
