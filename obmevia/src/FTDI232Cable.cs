/*
 * Drives JTAG lines by bit-banging an FTDI232 device: TDI, TMS and TCK sit on the TXD, DSR and CTS
 * bit positions, and TDO is read from the RXD bit. OUTBITS holds the current output byte, and each
 * pin method edits its bits and sends the whole byte. Open must return 0 before any pin call, and
 * Close leaves bit mode.
 */
using System;
using System.Windows.Forms;
using com.lorrorel.dotnet.util.serial;
using System.IO.Ports;
namespace obmevia {

	public class FTDI232Cable : JtagCable {
		private const int D7 = 0x80;
		private const int D6 = 0x40;
		private const int D5 = 0x20;
		private const int D4 = 0x10;
		private const int D3 = 0x08;
		private const int D2 = 0x04;
		private const int D1 = 0x02;
		private const int D0 = 0x01;
		private const int RI = 0x80;
		private const int DCD = 0x40;
		private const int DSR = 0x20;
		private const int DTR = 0x10;
		private const int CTS = 0x08;
		private const int RTS = 0x04;
		private const int RXD = 2;
		private const int TXD = 1;

		private const int TDI = TXD;
		private const int TMS = DSR;
		private const int TCK = CTS;
		private const int TDO = RXD;

		/// <summary>
		/// Comes to 0x29 (TMS 0x20, TCK 0x08, TDI 0x01); TDO is left out because it is read, not
		/// driven.
		/// </summary>
		private const int OUTMASK = TMS | TDI | TCK;
		private const int USEMASK = TMS | TDI | TCK | TDO;
		private const int DEVNO = 0; //default
		private const int BAUD = 9600;

		public FTDI232 ft;
		public int OUTBITS = 0;
		public int devno = DEVNO;

		public FTDI232Cable(int deviceno) {
			devno = deviceno;
		}
		public int Open() {
			try {
				// Device numbers start at 0, so devno 1 needs at least two devices; otherwise -1,
				// and -2 if the native DLL is not found.
				if (FTDI232.GetNumDevices() > devno) {
					ft = new FTDI232();
					ft.Open(devno, BAUD);
					ft.SetLatencyTimer(100);
					ft.SetBitMode(OUTMASK, 1);
					ft.Send((sbyte)OUTBITS);
					return 0;
				}
			}
			catch (DllNotFoundException) {
				return -2;
			}

			return -1;
		}
		public void Close() {
			if (ft != null) {
				ft.SetBitMode(OUTMASK, 0);
				ft.Close();
			}
		}

		public void Tcklow() {
			this.OUTBITS &= ~TCK;
			while (ft.Receive() != null)		;
			ft.Send((sbyte)OUTBITS);
		}
		public void Tckhigh() {
			this.OUTBITS |= TCK;
			ft.Send((sbyte)OUTBITS);
		}

		public void Tdiout(int tms, int tdi) {
			this.OUTBITS &= ~(TDI | TMS);
			// With 0/1 inputs, tms=1 and tdi=1 set 0x21, and TCK keeps its previous state.
			this.OUTBITS |= tms * TMS | tdi;
			ft.Send((sbyte)OUTBITS);
		}
		public int Tdoread() {
			int databits = ft.GetBitMode();
			return (databits & TDO) == 0 ? 0 : 1;
		}
	}
}
