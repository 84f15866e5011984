/*
 * Theme enum whose only member, Fenlato, has value 0.
 */
namespace ClockSource
{
    public enum ThemeEnumration
    {
        Fenlato
    }
}
