namespace ClockSource
{
    /// <summary>
    /// State shared between the main window and UC_Status, handed over by SetSharedVariables. No
    /// member of it is read yet.
    /// </summary>
    public class SharedVariables
    {
    }
}
