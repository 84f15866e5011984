/*
 * Collects calibration rows per FM frequency, each pairing an FM amplitude slider value with a
 * measured edge width, and keeps one table per frequency label. The grid always shows bind.Temp.
 * Changing the frequency box swaps bind.Temp between tables held in fulldata, and Add_to_grid
 * edits whichever table is shown. All the tables are saved to or loaded from XML as one list, or
 * handed to Save_To_EEPROM subscribers. CalculatePolyfit turns a point list into degree-4
 * least-squares coefficients plus the first and last X.
 */
using ML;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Xml;
using System.Xml.Serialization;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double;
using ZedGraph;
using System.IO;
namespace ClockSource.Feature_UserControls
{
    /// <summary>
    /// Interaction logic for Calibration_Wizzard.xaml
    /// </summary>
    /// 


    public partial class Calibration_Wizzard : UserControl
    {
        /// <summary>
        /// These labels are the keys used to match tables in fulldata, and shownFrequencyIndex
        /// indexes into this list.
        /// </summary>
        private List<string> FMFrequency { set; get; }
        /// <summary>
        /// Both values are kept as the strings taken from the slider and text box, and FMvalue keys
        /// a row within its table.
        /// </summary>
        public class Data
        {
            public string FMvalue { set; get; } //datasource member
            public string Edgewidth { set; get; } //datasource member
        }
        
        /// <summary>
        /// results is a public field, so XmlSerializer writes and reads it together with the label.
        /// </summary>
        public class FMfrequency
        {
            public string fmfrequency { set; get; }
            public ObservableCollection<Data> results;
        }
        
        /// <summary>
        /// Holds a table for each label selected so far or read from a file; this list is what gets
        /// saved and sent to Save_To_EEPROM.
        /// </summary>
        private List<FMfrequency> fulldata = new List<FMfrequency>();
        private MLMessageBox msg = new MLMessageBox();
        binding bind = new binding();
        private System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();
        /// <summary>
        /// Index of the label whose table is in the grid; it is -1 before the first selection and
        /// after a reset.
        /// </summary>
        private int shownFrequencyIndex = -1;
        private bool statusConnection;
        /// <summary>
        /// Set by a successful load and cleared by the next selection change.
        /// </summary>
        private bool isFileLoaded;

        public Calibration_Wizzard()
        {
            InitializeComponent();
            this.FMFrequency = new List<string>() { "40 KHz", "100 KHz", "500 KHz", "1 MHz", "1.3 MHz", "2 MHz", "2.5 MHz", "3 MHz", "3.5 MHz", "4 MHz", "10 MHz", "50 MHz" }; //clock divider
            this.datagrid_results.DataContext = bind;
            this.cb_FMFrequency.ItemsSource = FMFrequency;
            this.cb_FMFrequency.SelectedIndex = -1;
        }

        public void isConnected(bool value) { statusConnection = value; }

        /// <summary>
        /// Fits Y against X with a degree-4 least-squares polynomial. The result has seven slots:
        /// coefficients x^4 down to x^0, then the X of the first and last point in list order. Any
        /// exception returns the fallback array.
        /// </summary>
        public double[] CalculatePolyfit(PointPairList Data)
        {
            try
            {
                List<double> Fvalues = new List<double>();
                List<double> Yvalues = new List<double>();
                for (int i = 0; i < Data.Count(); i++)
                {
                    Fvalues.Add(Data[i].X);
                    Yvalues.Add(Data[i].Y);
                    Console.WriteLine(Fvalues[i] + " , " + Yvalues[i]);
                }
                int polFactor = 4;
                // The arguments go in as (Yvalues, Fvalues) and are swapped back inside
                // PolyfitFunction, so X is the input and Y the output.
                double[] calib_list = FilpData(PolyfitFunction(Yvalues, Fvalues, polFactor));
                int len = calib_list.Length;
                // len stops at the first coefficient exactly equal to zero. For {2,0,5,1,3}, len
                // is 1, coeff gets 3 slots, and the write to index 5 throws into the fallback.
                for (int i = 0; i < calib_list.Length; i++)
                { if (calib_list[i] == 0) { len = i; break; } }
                double[] coeff = new double[len + 2];
                for (int i = 0; i < len; i++)
                {
                    coeff[i] = calib_list[i];
                }
                coeff[5] = Fvalues[0];
                coeff[6] = Fvalues[Data.Count() - 1];
                return coeff;
            }
            catch
            {
                // In the highest-power-first layout the 1 at index 3 is the x^1 term, so the
                // fallback polynomial is y = x, with 0 and 4095 in the two range slots.
                return new double[7] { 0, 0, 0, 1, 0, 0, 4095 };
            }
        }

        /// <summary>
        /// Reverses lowest-first coefficients into a fixed five-slot array, highest first. A
        /// shorter input leaves trailing zeros, so {-1} becomes {-1,0,0,0,0}.
        /// </summary>
        private double[] FilpData(double[] data)
        {
            double[] Filpdata = new double[5];
            for (int i = 0; i < data.Length; i++)
            {
                int j = data.Length - 1 - i;
                Filpdata[i] = data[j];
            }
            return Filpdata;
        }

        /// <summary>
        /// Builds the Vandermonde matrix A[i,j] = x_i^j and solves least squares through QR. R is
        /// the top square block of the factor, A·R⁻¹ gives Q, and R⁻¹·Qᵀ·y is the coefficient
        /// vector, lowest power first. Any exception returns {-1}.
        /// </summary>
        public double[] PolyfitFunction(List<double> xValues, List<double> yValues, int degree)
        {
            try
            {
                double[] x = new double[xValues.Count];
                double[] y = new double[yValues.Count];
                for (int i = 0; i < xValues.Count; i++)
                {
                    // Because of this swap, x comes from the second argument and y from the first.
                    x[i] = yValues[i];
                    y[i] = xValues[i];
                }
                // R must be an invertible (degree+1)-square block, which takes at least degree+1
                // points with distinct x values.
                DenseMatrix A = new DenseMatrix(x.Length, degree + 1);
                for (int i = 0; i < A.RowCount; i++)
                {
                    for (int j = 0; j <= degree; j++)
                    {
                        A[i, j] = Math.Pow(x[i], j);
                    }
                }

                //Vandermonde matrix
                Matrix<double> rhs = new DenseVector(y).ToColumnMatrix();
                Matrix<double> R = A.QR().R.SubMatrix(0, degree + 1, 0, degree + 1);
                Matrix<double> CP1 = A.Multiply(R.Inverse());

                return (R.Inverse()).Multiply(CP1.TransposeThisAndMultiply(rhs)).Column(0).ToArray();

            }
            catch
            {
            }
            return new double[] { -1 };
        }      

        /// <summary>
        /// Needs a selected frequency and a DSO entry that parses as decimal, but the row keeps the
        /// text as typed. A row whose FMvalue equals the slider string gets its Edgewidth replaced;
        /// otherwise a new row is added, so each amplitude appears once per table.
        /// </summary>
        private void Add_to_grid(object sender, RoutedEventArgs e)
        {
            if (this.cb_FMFrequency.SelectedIndex == -1) { this.msg.Show("Please chose a FM frequency", MLMessageBox.MESSAGEBUTTONS.OK, "Error", new string[] { "OK" }); return; }
            decimal temp_d;
            if (decimal.TryParse(DSO_input.TextBoxContent, out temp_d))
            {
                if (bind.Temp.Where(x => x.FMvalue == sl_FMAmplitude.SliderValue).FirstOrDefault() != null)
                    bind.Temp.Where(x => x.FMvalue == sl_FMAmplitude.SliderValue).FirstOrDefault().Edgewidth = DSO_input.TextBoxContent;
                else
                    bind.Temp.Add(new Data { FMvalue = sl_FMAmplitude.SliderValue, Edgewidth = DSO_input.TextBoxContent });
            }
            else { msg.Show("The input must be numeric", MLMessageBox.MESSAGEBUTTONS.OK, "Error", new string[] { "OK" }); return; }
            // Data raises no change notifications, so an Edgewidth update only shows after this
            // refresh.
            datagrid_results.Items.Refresh();
        }

        public delegate void FMFrequencyPropertyChangedEventHandler(object sender, System.Windows.Controls.SelectionChangedEventArgs e, string Frequency);
        public event FMFrequencyPropertyChangedEventHandler OnFMFrequencyPropertyCWChanged;
        /// <summary>
        /// Stores the grid collection into the previously shown frequency's table, then shows the
        /// newly selected table, creating an empty one on first visit. On the first selection
        /// shownFrequencyIndex is the new index, so the stash targets that same entry.
        /// </summary>
        private void cb_FMFrequency_OnSelectionChange(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (cb_FMFrequency.SelectedIndex == -1) return;
            if (shownFrequencyIndex == -1) shownFrequencyIndex = cb_FMFrequency.SelectedIndex;
            // The first visit to a label creates its empty table; later visits reuse it.
            if (fulldata.Where(frequency => frequency.fmfrequency == cb_FMFrequency.SelectedItem.ToString()).FirstOrDefault() == null)
            {
                fulldata.Add(new FMfrequency { fmfrequency = cb_FMFrequency.SelectedItem.ToString() , results = new ObservableCollection<Data>() });                
            }       
            // Skipped once after a file load so the grid's pre-load collection does not replace a
            // loaded table.
            if (!isFileLoaded)
            {
                fulldata.Where(frequency => frequency.fmfrequency == this.FMFrequency[shownFrequencyIndex]).FirstOrDefault().results = bind.Temp;
            }
            isFileLoaded = false;
            shownFrequencyIndex = cb_FMFrequency.SelectedIndex;
            // The grid now shares the same collection object held in fulldata, so rows added later
            // land directly in that table.
            bind.Temp = fulldata.Where(frequency => frequency.fmfrequency == this.FMFrequency[shownFrequencyIndex]).FirstOrDefault().results;
            FMFrequencyChanged(sender, e);
        }

        private void FMFrequencyChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Subscribers receive the label text, for example "2.5 MHz".
            string frequency = cb_FMFrequency.SelectedItem.ToString();
            if (OnFMFrequencyPropertyCWChanged != null)
                OnFMFrequencyPropertyCWChanged(sender, e, frequency); //return a value  
        }
        
        private void btn_save_OnClick(object sender, RoutedEventArgs e)
        {
            if (cb_FMFrequency.SelectedIndex == -1) { msg.Show("Please fill in at least one frequency", MLMessageBox.MESSAGEBUTTONS.OK, "Warning", new string[] { "OK" }); return; }
            // Every table must have five rows, including tables that were only selected and left
            // empty. Five is also the number of points a degree-4 fit needs.
            for (int i = 0; i<fulldata.Count;i++) if (fulldata[i].results.Count<5) { msg.Show("Table "+fulldata[i].fmfrequency+" should contain at least 5 values", MLMessageBox.MESSAGEBUTTONS.OK, "Warning", new string[] { "OK" }); return; }
            sfd.Filter = "XML (*.xml)|*.xml";
            sfd.FileName = "ML407PAM Calibration.xml";
            if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                try
                {                    
                    using (StreamWriter sw = new StreamWriter(sfd.FileName))
                    {
                        // Serializes the whole List<FMfrequency>, the same type that load reads
                        // back.
                        XmlSerializer x = XmlSerializer.FromTypes(new Type[] { fulldata.GetType() })[0];
                        x.Serialize(sw, fulldata);
                        sw.Flush();
                        sw.Close();
                    }
                }
                
                catch (IOException ex)
                {
                    msg.Show("It wasn't possible to write the data to the disk." + ex.Message, MLMessageBox.MESSAGEBUTTONS.OK, "Error", new string[] { "OK" });
                }
            }
            else
            {
                // Also shown when the user cancels the dialog.
                this.msg.Show("No Record To Export !!!", MLMessageBox.MESSAGEBUTTONS.OK, "Error", new string[] { "OK" });
            }
        }

        /// <summary>
        /// Replaces fulldata with the file's tables. The grid keeps its current collection until
        /// the next selection change, where isFileLoaded stops that collection from being written
        /// into the loaded data.
        /// </summary>
        private void btn_load_OnClick(object sender, RoutedEventArgs e)
        {
           
            var ofd = new System.Windows.Forms.OpenFileDialog
            {
                InitialDirectory = @"C:\",
                RestoreDirectory = true,
                Multiselect = false,
                Title = "Browse XML Calibration File",
                DefaultExt = "xml",
                Filter = "xml files (*.xml)|*.xml",
                FilterIndex = 2,
                CheckFileExists = true,
                CheckPathExists = true,
            };
            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    using (StreamReader sr = new StreamReader(ofd.FileName))
                    {
                        XmlSerializer x = XmlSerializer.FromTypes(new Type[] { fulldata.GetType() })[0];
                        // DTDs are ignored and no resolver is set, so no external resources are
                        // fetched while reading.
                        fulldata = (List<FMfrequency>)x.Deserialize(XmlReader.Create(sr, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }));
                        sr.Close();
                        isFileLoaded = true;
                        msg.Show("File was read successfully.", MLMessageBox.MESSAGEBUTTONS.OK, "Success", new string[] { "OK" });
                    }
                }

                catch (IOException ex)
                {
                    msg.Show("It wasn't possible to write the data to the disk." + ex.Message, MLMessageBox.MESSAGEBUTTONS.OK, "Error", new string[] { "OK" });
                }
                catch (InvalidOperationException ex)
                {
                    msg.Show("The file is not a calibration file. " + ex.Message, MLMessageBox.MESSAGEBUTTONS.OK, "Error", new string[] { "OK" });
                }
            }
        }
        
        public delegate void PropertyChangedEventHandler(object sender, RoutedEventArgs e, List<FMfrequency> value);
        public event PropertyChangedEventHandler Save_To_EEPROM;
         /// <summary>
         /// Subscribers get the fulldata list itself, not a copy.
         /// </summary>
         private void save_to_eeprom_btn_OnClick(object sender, RoutedEventArgs e)
        {
            if (Save_To_EEPROM != null)
                Save_To_EEPROM(sender, e, fulldata);
        }       

        private void btn_reset_OnClick(object sender, RoutedEventArgs e)
        {
            fulldata = new List<FMfrequency>();
            this.bind.Temp = new ObservableCollection<Data>();
            // The selection handler returns at its -1 check, so nothing is stashed into the
            // cleared list.
            cb_FMFrequency.SelectedIndex = -1;
            // With shownFrequencyIndex back at -1, the next selection starts a fresh stash cycle.
            shownFrequencyIndex = -1;
        }

        public delegate void FMPropertyChangedEventHandler(object sender, RoutedPropertyChangedEventArgs<double> e, double FMAmplitude, double FMFrequency);
        public event FMPropertyChangedEventHandler OnFMPropertyCWChanged;
        private void sl_FMAmplitudeCW_OnValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            double _FMAmplitude = sl_FMAmplitude.ValueAsDouble;
            // The frequency passed out is the selected index as a double, for example 3 for "1
            // MHz", or -1 when nothing is selected.
            double _FMFrequency = cb_FMFrequency.SelectedIndex;
            if (OnFMPropertyCWChanged != null)
                OnFMPropertyCWChanged(sender, e, _FMAmplitude, _FMFrequency); //return a value          
        }
    }
    class DataGrid_Structure
    {
        
    }
}
