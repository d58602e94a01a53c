/*
 * Names four measurement modes with fixed integer values zero through three.
 */
namespace CurrentTester2
{
    public enum MeasureMode
    {
        CURRENT = 0,
        SIGNALDEVICE = 1,
        BATTERY = 2,
        GENERATOR = 3
    }
}
