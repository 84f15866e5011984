/*
 * A bindable flag for the AM enable checkbox; the setter raises PropertyChanged only when the
 * value actually changes.
 */
namespace ClockSource.Feature_UserControls
{
    public class bindingAM : BaseCloneableBindable
    {
        private bool _Tx2_AM_enabled;

        public bool Tx2_AM_enabled
        {
            get { return _Tx2_AM_enabled; }
            set { if (value != _Tx2_AM_enabled) { _Tx2_AM_enabled = value; OnPropertyChanged("Tx2_AM_enabled"); } }
        }
    }
}
