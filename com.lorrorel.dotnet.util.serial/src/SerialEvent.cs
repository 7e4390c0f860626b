/*
 * Integer event identifiers named for received strings and device errors.
 */
namespace com.lorrorel.dotnet.util.serial
{
    public class SerialEvent
    {
        public const int RX_STRING = 1002;
        public const int DEVICE_ERR = 1003;
    }
}
