/*
 * Holds the collection the calibration grid is bound to; assigning Temp raises
 * PropertyChanged("Temp"), so the grid switches to another table.
 */
using System.Collections.ObjectModel;


namespace ClockSource.Feature_UserControls
{
    public class binding : BaseCloneableBindable
    {
        private ObservableCollection<Calibration_Wizzard.Data> _temp = new ObservableCollection<Calibration_Wizzard.Data>();
        public ObservableCollection<Calibration_Wizzard.Data> Temp
        {
            get { return _temp; }
            set { _temp = value; OnPropertyChanged("Temp"); }
        }

        
    }
}
