// Stand-in for the board maker's WPF control library (ML-Framework), which no registry serves:
// only the members that ClockSource uses.
using System.Windows;
using System.Windows.Controls;

namespace ML
{
    public class MLCheckBox : CheckBox
    {
        public event RoutedEventHandler OnCheck;
        public event RoutedEventHandler OnUnCheck;

        public MLCheckBox()
        {
            Checked += (sender, e) => { if (OnCheck != null) OnCheck(this, e); };
            Unchecked += (sender, e) => { if (OnUnCheck != null) OnUnCheck(this, e); };
        }
    }

    public class MLComboBox : ComboBox
    {
        /// <summary>
        /// Raised with the combo box itself as sender.
        /// </summary>
        public event SelectionChangedEventHandler OnSelectionChange;

        public MLComboBox()
        {
            SelectionChanged += (sender, e) => { if (OnSelectionChange != null) OnSelectionChange(this, e); };
        }
    }

    public class MLTextBox : TextBox
    {
        public string TextBoxContent
        {
            get { return Text; }
            set { Text = value; }
        }
    }

    public class MLButton : Button
    {
        public event RoutedEventHandler OnClick;

        public MLButton()
        {
            Click += (sender, e) => { if (OnClick != null) OnClick(this, e); };
        }
    }

    public class MLMessageBox
    {
        public enum MESSAGEBUTTONS
        {
            OK
        }

        /// <summary>
        /// Shows the text in a message box with an OK button; the button captions are not used.
        /// </summary>
        public void Show(string text, MESSAGEBUTTONS buttons, string caption, string[] buttonCaptions)
        {
            MessageBox.Show(text, caption, MessageBoxButton.OK);
        }
    }
}
