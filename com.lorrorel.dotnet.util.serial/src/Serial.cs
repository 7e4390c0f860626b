/*
 * Abstract base for serial ports. Subclasses implement Open, Close, Send(string) and Receive, and
 * the byte-array and single-byte overloads turn their data into a string and pass it to Send or
 * SendSync. myHandle stays -1 until a subclass opens a device, and numDevices is a static count
 * shared by all instances. SendSync waits on SendBufferEmpty before it sends. Receive listeners
 * are chained with AWTEventMulticaster and handed to an RxThread started on its own named thread.
 */
using System;

namespace com.lorrorel.dotnet.util.serial
{
    public abstract partial class Serial
    {
        /// <summary>
        /// Shared by every instance. FTDI232.GetNumDevices fills it and FTDI232.Open bounds its
        /// device index with it.
        /// </summary>
        public static int numDevices;
        public java.awt.@event.ActionListener rxHandler = null;
        public Serial.RxThread rxThread;

        public Serial()

        {
            this.myHandle = -1;
        }

        public abstract int Open(int H);

        public abstract void Close();

        public virtual int SendSync(System.String s)

        {
            // Yields on each pass until the buffer drains, with no timeout. With the base
            // SendBufferEmpty, which returns true, it sends at once.
            while (!(SendBufferEmpty()))
                java.lang.Thread.@yield();
            return Send(s);
        }

        public abstract System.String Receive();

        public abstract int Send(System.String s);

        public virtual bool SendBufferEmpty()

        {
            return true;
        }

        public virtual int Send(sbyte[] b, int size)

        {
            return Send(com.ms.vjsharp.lang.StringImpl.createString(b, 0, size));
        }

        public virtual int SendSync(sbyte[] b, int size)

        {
            return SendSync(com.ms.vjsharp.lang.StringImpl.createString(b, 0, size));
        }

        public virtual int Send(sbyte b)

        {
            sbyte[] arr = new sbyte[1];
            arr[0] = b;
            return Send(arr, 1);
        }

        public virtual int SendSync(sbyte b)

        {
            sbyte[] arr = new sbyte[1];
            arr[0] = b;
            return SendSync(arr, 1);
        }

        public virtual void addRxHandler(java.awt.@event.ActionListener al)

        {
            // Chains the new listener onto any already registered, so a single rxHandler field can
            // notify them all.
            this.rxHandler = java.awt.AWTEventMulticaster.add(this.rxHandler, al);
        }

        public virtual void startRxThread()

        {
            if (this.rxHandler != null)
            {
                this.rxThread = new Serial.RxThread(this);
                java.lang.StringBuffer threadName = new java.lang.StringBuffer();

                threadName.append("RxThread");
                // Gives names such as "RxThread0" for device index 0, or "RxThread-1" when no
                // device is open.
                threadName.append(this.myHandle);
                new java.lang.Thread(this.rxThread, threadName.ToString()).start();
            }
        }

        public virtual void stopRxThread()

        {
            if (this.rxThread != null)
                this.rxThread.stop();
        }

        public int myHandle;

        public partial class RxThread : java.lang.Runnable
        {
            public bool running;

            public RxThread(Serial enclosing_this)

            {
                this.enclosing_this = enclosing_this;
                running = false;
            }

            public virtual void stop()

            {
                this.running = false;
            }

            private Serial enclosing_this;
        }
    }
}
