using System;

namespace com.lorrorel.dotnet.util.serial
{
    public abstract partial class Serial
    {
        public partial class RxThread
        {
            /// <summary>
            /// Polls Receive until stop is called; each text received goes to rxHandler as an
            /// RX_STRING event, and a device failure sends one DEVICE_ERR event and ends the loop.
            /// </summary>
            public virtual void run()

            {
                this.running = true;
                try
                {
                    while (this.running)
                    {
                        System.String s = enclosing_this.Receive();
                        if (s != null)
                            enclosing_this.rxHandler.actionPerformed(new java.awt.@event.ActionEvent(
                                enclosing_this, SerialEvent.RX_STRING, s));
                        else
                            java.lang.Thread.@yield();
                    }
                }
                catch (SerialException)
                {
                    enclosing_this.rxHandler.actionPerformed(new java.awt.@event.ActionEvent(
                        enclosing_this, SerialEvent.DEVICE_ERR, ""));
                }
            }
        }
    }
}
