/*
 * An empty class with no members, holding no state or behaviour.
 */
namespace emulator.ui.swt
{
    internal sealed class ConsoleOutputAccessor : java.lang.Object
    {
    }
}
