/*
 * Shows device status in a WPF control: a lock or unlock icon for the VCO, the VCO voltage as
 * text, and two temperature readings whose icon and colour change by band. Callers push new values
 * through UpdateVCOLock, UpdateVCOVoltage and UpdateTemp. ClearStatus resets every indicator and
 * makes the next temperatures redraw. The updateTemp array carries readings from one call to the
 * next, so UpdateTemp can skip unchanged ones. An info button opens a popup holding the grd_info
 * element.
 */
using Microsoft.Win32.SafeHandles;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace ClockSource.Feature_UserControls
{
    /// <summary>
    /// Interaction logic for UC_Status.xaml
    /// </summary>
    /// 

    public partial class UC_Status : UserControl
    {
        /// <summary>
        /// Starts as the control's own instance until SetSharedVariables replaces it with the
        /// caller's object.
        /// </summary>
        private SharedVariables sharedVariables = new SharedVariables();
        private bool VCOLock;
        private double VCOVoltage;
        private bool updateFlag;

        
        /// <summary>
        /// Last temperatures shown for the two sensors; UpdateTemp compares against these to skip
        /// redraws when a reading has not changed. NaN differs from every reading, so the first one
        /// is always drawn.
        /// </summary>
        private double[] updateTemp = new double[] { double.NaN, double.NaN };





        public UC_Status()
        {
            InitializeComponent();

            // Starts unlocked, so the icon matches VCOLock being false before any status arrives.
            e_VCOLock.Source = new BitmapImage(new Uri("pack://application:,,,/Images/Unlock.PNG"));
            VCOVoltage = 00.00;
            VCOLock = false;

        }

        public void SetSharedVariables(ref SharedVariables sharedVariables)
        {
            this.sharedVariables = sharedVariables;
        }

        public void UpdateVCOLock(bool VCOStatus)
        {
            updateFlag = false;
            {
                VCOLock = VCOStatus;
            }
            updateFlag = true;

            if (updateFlag == false)
                return;

            // The icon is rebuilt on every call, even when the status has not changed.
            if (VCOLock)
                e_VCOLock.Source = new BitmapImage(new Uri("pack://application:,,,/Images/Lock.PNG"));
            else
                e_VCOLock.Source = new BitmapImage(new Uri("pack://application:,,,/Images/Unlock.PNG"));
            
        }

        public void UpdateVCOVoltage(double VCOvoltage)
        {
            updateFlag = false;
            {
                VCOVoltage = VCOvoltage;
            }
            updateFlag = true;
            if (updateFlag == false)
                return;

            // The "00.00" format pads to two integer digits and rounds to two decimals, e.g. 3.456
            // shows as 03.46.
            tb_VCOVoltage.Text = VCOVoltage.ToString("00.00");
        }

        public void ClearStatus()
        {
            e_VCOLock.Source = new BitmapImage(new Uri("pack://application:,,,/Images/Unlock.PNG"));
            tb_VCOVoltage.Text = "";
        

            l_Temp0.Foreground = Brushes.White;
            // Zero is stored here only to show "0°C" on both labels, and is replaced by NaN just
            // below.
            updateTemp[0] = 00;
            updateTemp[1] = 00;
            l_Temp0.Content = updateTemp[0] + "°C";  
            l_Temp1.Content = updateTemp[1] + "°C";
            // The next reading, 0 included, is always redrawn.
            updateTemp[0] = double.NaN;
            updateTemp[1] = double.NaN;

            l_Temp0.Foreground = Brushes.White; l_Temp1.Foreground = Brushes.White;
            l_Temp0_img.Source = new BitmapImage(new Uri("pack://application:,,,/Images/tab_temp_0.png"));
            l_Temp1_img.Source = new BitmapImage(new Uri("pack://application:,,,/Images/tab_temp_0.png"));
        }

        /// <summary>
        /// Needs at least two readings: index 0 drives l_Temp0 and index 1 drives l_Temp1, each
        /// redrawn only when it differs from the cached value. A NaN reading never equals the
        /// cache, so it is redrawn on every call and lands in the red band.
        /// </summary>
        public void UpdateTemp(double[] value)
        {
            if (updateTemp[0] != value[0])
            {
                updateTemp[0] = value[0];

                // Bands: below 50 is green with tab_temp_1, 50 to below 70 is orange with
                // tab_temp_2, and 70 or more is red with tab_temp_3. For example, 50 is orange and
                // 70 is red.
                if (value[0] < 50)
                {
                    l_Temp0_img.Source = new BitmapImage(new Uri("pack://application:,,,/Images/tab_temp_1.png"));
                    l_Temp0.Foreground = Brushes.ForestGreen;
                }

                else if (value[0] < 70)
                {
                    l_Temp0_img.Source = new BitmapImage(new Uri("pack://application:,,,/Images/tab_temp_2.png"));
                    l_Temp0.Foreground = Brushes.Orange;
                }

                else
                {
                    l_Temp0_img.Source = new BitmapImage(new Uri("pack://application:,,,/Images/tab_temp_3.png"));
                    l_Temp0.Foreground = Brushes.Red;
                }

                // Uses the default double formatting, e.g. 45.5 shows as "45.5°C".
                l_Temp0.Content = value[0] + "°C";
            }

            // Same caching and bands as sensor 0, applied to the second reading.
            if (updateTemp[1] != value[1])
            {
                updateTemp[1] = value[1];

                if (value[1] < 50)
                {
                    l_Temp1_img.Source = new BitmapImage(new Uri("pack://application:,,,/Images/tab_temp_1.png"));
                    l_Temp1.Foreground = Brushes.ForestGreen;
                }

                else if (value[1] < 70)
                {
                    l_Temp1_img.Source = new BitmapImage(new Uri("pack://application:,,,/Images/tab_temp_2.png"));
                    l_Temp1.Foreground = Brushes.Orange;
                }

                else
                {
                    l_Temp1_img.Source = new BitmapImage(new Uri("pack://application:,,,/Images/tab_temp_3.png"));
                    l_Temp1.Foreground = Brushes.Red;
                }

                l_Temp1.Content = value[1] + "°C";
            }
        }

        private void btninfo_Click(object sender, RoutedEventArgs e)
        {
            // A new popup is built on each click, 150 by 120, aligned RightBottom against the
            // clicked button.
            ML.MLPopup popup = new ML.MLPopup();
            popup.Name = "InnerPopup";
            popup.PopupContent = grd_info;
            popup.PopupProperties = new ML.PopupProperties { width = 150, height = 120 };
            popup.PopupAlignment = ML.PopupAlignment.RightBottom;

            ML.MLPopupManager.getManager().ShowPopup(popup, sender, false, false);
        }
    }
}
