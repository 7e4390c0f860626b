/*
 * Opens an FTDI232 device by the index given as DEVICE and sets its latency timer. It then
 * registers an instance of this class as the receive handler, starts the receive thread and sends
 * TEXT twice, once with Send and once with SendSync. actionPerformed runs on the receive thread,
 * prints each text that arrives and adds its length to received. Main polls that count to know
 * when both copies are back, then stops the thread and closes the device.
 */
using System;

namespace com.lorrorel.dotnet.util.serial
{
    /// <summary>
    /// Sends a text through device DEVICE and prints what comes back: SerialExample DEVICE TEXT.
    /// </summary>
    public class SerialExample : java.awt.@event.ActionListener
    {
        /// <summary>
        /// Characters received so far. The receive thread adds to it and Main's wait loop reads it;
        /// two copies of TEXT make 2 * TEXT.Length.
        /// </summary>
        private int received = 0;

        public virtual void actionPerformed(java.awt.@event.ActionEvent e)

        {
            if (e.getID() == SerialEvent.RX_STRING)
            {
                Console.WriteLine("received: " + e.getActionCommand());
                this.received += e.getActionCommand().Length;
            }
            else if (e.getID() == SerialEvent.DEVICE_ERR)
                Console.WriteLine("device error");
        }

        public static int Main(System.String[] args)

        {
            // Exit code 2 means a usage error, 1 a device that cannot be opened, and 0 a finished
            // run.
            if (args.Length < 2)
            {
                Console.WriteLine("usage: SerialExample DEVICE TEXT");
                return 2;
            }
            Console.WriteLine(FTDI232.GetNumDevices() + " device(s)");
            FTDI232 ft = new FTDI232();
            if (ft.Open(Int32.Parse(args[0])) < 0)
            {
                Console.WriteLine("cannot open device " + args[0]);
                return 1;
            }
            ft.SetLatencyTimer(20);
            Console.WriteLine("latency timer: " + ft.GetLatencyTimer() + " ms");
            SerialExample handler = new SerialExample();
            // The handler is added before the thread starts because run hands every received text
            // to rxHandler.
            ft.addRxHandler(handler);
            ft.startRxThread();
            Console.WriteLine("sent: " + ft.Send(args[1]));
            Console.WriteLine("sent: " + ft.SendSync(args[1]));
            // Waits up to two seconds for both copies to come back.
            for (int i = 0; i < 100 && handler.received < 2 * args[1].Length; i++)
                System.Threading.Thread.Sleep(20);
            ft.stopRxThread();
            ft.Close();
            return 0;
        }
    }
}
