/*
 * A two-value serial-number version enum: old is 0, New is 1.
 */
using System.Windows;
using System.Windows.Controls;
using System.Net.Sockets;



using System.Windows.Threading;


namespace ClockSource
{
    public enum SerialNumberVersion
    {
        old,
        New
    }
}
