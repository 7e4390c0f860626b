using System.Text;
using System.Threading;
using com.lorrorel.dotnet.util.serial;
using Xunit;

namespace obmevia.Tests
{
	public class SerialTests : java.awt.@event.ActionListener
	{
		private StringBuilder received = new StringBuilder();
		private int events;

		void java.awt.@event.ActionListener.actionPerformed(java.awt.@event.ActionEvent e)
		{
			// The lock is needed because the receive thread writes here while the test thread
			// reads.
			lock (received)
			{
				events++;
				if (e.getID() == SerialEvent.RX_STRING) received.Append(e.getActionCommand());
			}
		}

		private string Received(string expected)
		{
			for (int i = 0; i < 100 && Received() != expected; i++) Thread.Sleep(20);
			return Received();
		}

		private string Received()
		{
			lock (received) return received.ToString();
		}

		[Fact]
		public void RxThreadHandsReceivedTextToTheHandler()
		{
			FTDI232.GetNumDevices();
			FTDI232 ft = new FTDI232();
			Assert.Equal(0, ft.Open(0));
			ft.addRxHandler(this);
			ft.startRxThread();
			ft.Send("hello \u00ff");
			Assert.Equal("hello \u00ff", Received("hello \u00ff"));
			ft.stopRxThread();
			// The pause gives the receive loop time to stop before events is counted.
			Thread.Sleep(100);
			int before = events;
			ft.Send("more");
			Thread.Sleep(200);
			Assert.Equal(before, events);
			ft.Close();
			Assert.Equal(-1, ft.Send("more"));
		}
	}
}
