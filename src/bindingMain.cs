/*
 * A bindable external clock string that starts at "156.25"; notification fires only when a
 * different string is assigned.
 */
using ClockSource.Feature_UserControls;

namespace ClockSource
{
    public class bindingMain : BaseCloneableBindable
    {
        private string _external_clk = "156.25";
        public string External_clk
        {
            get { return _external_clk; }
            set { if (value != _external_clk) { _external_clk = value; OnPropertyChanged("External_clk"); } }
        }
    }
}
