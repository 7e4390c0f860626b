/*
 * Drives FTDI USB serial devices through the native FTD2XX.dll driver and exposes them through the
 * Serial interface. GetNumDevices must run first. It resets the shared handle table and records
 * the device count in Serial.numDevices, and Open checks the requested index against that count.
 * Open stores the native handle in the static FTHANDLE table at the device index and keeps only
 * that index in myHandle, so later calls reach the driver through FTHANDLE[myHandle]. A driver
 * status counts as success only when it is zero. When no device is open, methods fall back to -1,
 * false, null or 0. On a failed driver call, some methods throw SerialException and others return
 * a sentinel.
 */
using System;

namespace com.lorrorel.dotnet.util.serial
{
    public class FTDI232 : Serial
    {
        public const int FTDI_MAXDEVICES = 32;

        /// <summary>
        /// Static, so every instance shares it. It maps a device index to the native handle FT_Open
        /// returned, and -1 marks an unopened slot.
        /// </summary>
        private static readonly int[] FTHANDLE = new int[FTDI_MAXDEVICES];

        [System.Runtime.InteropServices.DllImport("FTD2XX.dll")]
        public static extern int FT_ListDevices(int[] i, int zero, int type);

        [System.Runtime.InteropServices.DllImport("FTD2XX.dll")]
        public static extern int FT_Open(int PVOID, int[] FTHANDLE);

        [System.Runtime.InteropServices.DllImport("FTD2XX.dll")]
        public static extern int FT_SetBaudRate(int FT_HANDLE, int DWORD);

        [System.Runtime.InteropServices.DllImport("FTD2XX.dll")]
        public static extern int FT_Close(int FT_HANDLE);

        [System.Runtime.InteropServices.DllImport("FTD2XX.dll")]
        public static extern int FT_Write(int FT_HANDLE, sbyte[] LPVOID, int DWORD, int[] LPDWORD);

        [System.Runtime.InteropServices.DllImport("FTD2XX.dll")]
        public static extern int FT_GetStatus(int FT_HANDLE, int[] LPDWORD0, int[] LPDWORD1,
            int[] LPDWORD2);

        [System.Runtime.InteropServices.DllImport("FTD2XX.dll")]
        public static extern int FT_Read(int FT_HANDLE, sbyte[] LPVOID, int DWORD, int[] LPDWORD);

        [System.Runtime.InteropServices.DllImport("FTD2XX.dll")]
        public static extern int FT_GetLatencyTimer(int FT_HANDLE, sbyte[] PUCHAR);

        [System.Runtime.InteropServices.DllImport("FTD2XX.dll")]
        public static extern int FT_SetLatencyTimer(int FT_HANDLE, sbyte PUCHAR);

        [System.Runtime.InteropServices.DllImport("FTD2XX.dll")]
        public static extern int FT_GetBitMode(int FT_HANDLE, sbyte[] PUCHAR);

        [System.Runtime.InteropServices.DllImport("FTD2XX.dll")]
        public static extern int FT_SetBitMode(int FT_HANDLE, sbyte UCHAR1, sbyte UCHAR2);

        public static int GetNumDevices()

        {
            int i;
            int[] n;
            // Clears every slot to -1 before the count is taken, so handle values from earlier
            // opens are dropped from the table.
            for (i = 0; i < FTDI_MAXDEVICES; i++)
                FTHANDLE[i] = (-1);
            FT_ListDevices(n = new int[1], 0, int.MinValue);
            Serial.numDevices = n[0];
            return Serial.numDevices;
        }

        public virtual int Open(int H, int baud)

        {
            // H is a zero-based index into FTHANDLE, and a device already open on this instance is
            // closed before the new one is opened.
            if (H <= Serial.numDevices)
            {
                if (this.myHandle >= 0)
                    Close();
                int[] n;
                // FT_Open fills n[0] with the native handle. On a zero status the baud rate is set
                // and myHandle becomes the index H, not the native handle.
                if (FT_Open(H, n = new int[1]) == 0)
                {
                    FTHANDLE[H] = n[0];
                    FT_SetBaudRate(FTHANDLE[H], baud);
                    this.myHandle = H;
                }
                else
                    this.myHandle = (-1);
            }
            else
                this.myHandle = (-1);
            return this.myHandle;
        }

        public override int Open(int H)

        {
            // Uses 19200 baud when no rate is given.
            return Open(H, 19200);
        }

        public virtual int GetLatencyTimer()

        {
            if (this.myHandle >= 0)
            {
                sbyte[] b;
                // Returns the single byte the driver writes, as a signed value. Returns -1 if no
                // device is open or the call fails.
                if (FT_GetLatencyTimer(FTHANDLE[this.myHandle],
                    b = new sbyte[1]) == 0)
                    return b[0];
            }
            return (-1);
        }

        public virtual int SetLatencyTimer(int ms)

        {
            // Only the low 8 bits of ms are passed, so 300 & 255 gives 44. The driver status is
            // returned as is, so 0 means success.
            if (this.myHandle >= 0)
                return FT_SetLatencyTimer(FTHANDLE[this.myHandle],
                    ((sbyte)(ms & 255)));
            return (-1);
        }

        /// <summary>
        /// Clears myHandle, so later calls act as on a device that is not open.
        /// </summary>
        public override void Close()

        {
            if (this.myHandle >= 0)
                FT_Close(FTHANDLE[this.myHandle]);
            this.myHandle = (-1);
        }

        public override int Send(System.String s)

        {
            if (this.myHandle >= 0)
            {
                // length counts the characters of s and is passed to FT_Write as the byte count.
                // n[0] receives the number of bytes actually written, and that is the return
                // value.
                int length = s.Length;
                sbyte[] bytes = com.ms.vjsharp.lang.StringImpl.getBytes(s);
                int[] n = new int[1];
                if (FT_Write(FTHANDLE[this.myHandle], bytes, length, n) != 0)
                    throw new SerialException();
                return n[0];
            }
            return (-1);
        }

        public override bool SendBufferEmpty()

        {
            if (this.myHandle >= 0)
            {
                int[] n0;
                int[] n1;
                int[] n2;
                // FT_GetStatus reports receive-queue bytes, transmit-queue bytes and event status
                // in that order. The buffer counts as empty only when the transmit count is zero,
                // and a failed call reads as not empty.
                if (FT_GetStatus(FTHANDLE[this.myHandle],
                    n0 = new int[1],
                    n1 = new int[1],
                    n2 = new int[1]) != 0)
                    return false;
                return ((n1[0]) == 0);
            }
            return false;
        }

        public override System.String Receive()

        {
            if (this.myHandle >= 0)
            {
                int[] n0;
                int[] n1;
                int[] n2;
                int result;
                sbyte[] b;
                int[] n;
                // Reads exactly the number of bytes waiting in the receive queue (n0[0]) in one
                // call. It returns null when nothing was waiting or nothing was read, and a status
                // or read failure throws SerialException.
                if (FT_GetStatus(FTHANDLE[this.myHandle],
                        n0 = new int[1],
                        n1 = new int[1],
                        n2 = new int[1]) != 0)
                    throw new SerialException();
                else if ((n0[0]) == 0)
                    return null;
                else if (FT_Read(FTHANDLE[this.myHandle],
                    b = new sbyte[n0[0]], n0[0],
                    n = new int[1]) != 0)
                    throw new SerialException();
                else if ((result = n[0]) > 0)
                    return com.ms.vjsharp.lang.StringImpl.createString(b, 0, result);
            }
            return null;
        }

        public virtual int GetBitMode()

        {
            if (this.myHandle >= 0)
            {
                sbyte[] b;
                // Returns 0, not -1, when no device is open.
                if (FT_GetBitMode(FTHANDLE[this.myHandle],
                    b = new sbyte[1]) != 0)
                    throw new SerialException();
                return b[0];
            }
            return 0;
        }

        public virtual int SetBitMode(sbyte MASK, sbyte ENABLE)

        {
            if (this.myHandle >= 0)
            {
                // MASK and ENABLE go straight to the driver. The method returns 0 on success and
                // -1 when no device is open.
                if (FT_SetBitMode(FTHANDLE[this.myHandle], MASK, ENABLE) != 0)
                    throw new SerialException();
                return 0;
            }
            return (-1);
        }
    }
}
