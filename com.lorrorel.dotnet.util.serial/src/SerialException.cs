/*
 * FTDI232 throws this exception when a driver call reports a nonzero status.
 */
using System;

namespace com.lorrorel.dotnet.util.serial 
{
    public class SerialException : java.lang.Exception
    {
    }
}
