/*
 * Drives JTAG pins by bit-banging a PC parallel port through the giveio.dll port I/O functions.
 * TCK, TDI and TMS share the data register, so every write goes through the lastlpdat shadow copy,
 * which keeps the other bits unchanged. TDO is read back from the SLCT bit of the status register.
 */
using System.Runtime.InteropServices;

namespace obmevia
{
	public sealed class XilinxParallel:JtagCable
	{
		private const int D7=0x80;
		private const int D6=0x40;
		private const int D5=0x20;
		private const int D4=0x10;
		private const int D3=0x08;
		private const int D2=0x04;
		private const int D1=0x02;
		private const int D0=0x01;
		private const int TDIBIT=D0;
		private const int TCKBIT=D1;
		private const int TMSBIT=D2;
		private const int nBUSY=D7;
		private const int nACK=D6;
		private const int PE=D5;
		private const int SLCT=D4;
		private const int nERR=D3;
		private const int TDOBIT=SLCT;
		private const int DIRC=D5;
		private const int IRQE=D4;
		private const int SLIN=D3;
		private const int IPRT=D2;
		private const int ATFD=D1;
		private const int STRB=D0;

		int LPTBASE;
		int LPDAT;
		int LPSTA;
		int LPCON;
		int TDIPORT;
		int TCKPORT;
		int TDOPORT;
		/// <summary>
		/// Holds a copy of the last byte written to the data register, starting with D4 set.
		/// </summary>
		int lastlpdat = D4;
       
		[DllImport("giveio.dll")]
		private static extern int Opengiveio();

		[DllImport("giveio.dll")]
		private static extern int Inp(int port);

		[DllImport("giveio.dll")]
		private static extern void Outp(int port, int data);

		public XilinxParallel(int port){
			LPTBASE=port;
			LPDAT=LPTBASE+0;
			LPSTA=LPTBASE+1;
			LPCON=LPTBASE+2;
			TCKPORT=LPDAT;
			TDIPORT=LPDAT;
			TDOPORT=LPSTA;
		}
		public int Open(){
			int ret=Opengiveio();
			// Open is the only member that calls Opengiveio, and it does so before this first port
			// write, setting the control register to 0x0C.
			Outp(LPCON,SLIN | IPRT);			
			return ret;
		}
		public void Close(){
		}
		public void Tcklow(){
			Outp(TCKPORT, lastlpdat&=~TCKBIT);
		}
		public void Tckhigh(){
			Outp(TCKPORT, lastlpdat|=TCKBIT);
		}
		public int Tdoread(){
			return (Inp(TDOPORT)&TDOBIT)==0 ? 0:1;
		}
		public void Tdiout(int tms, int tdi){
			lastlpdat&=~(TMSBIT|TDIBIT);
			// tms and tdi must each be 0 or 1. For example, with tms=1 and tdi=1 on 0x12, the bits
			// are cleared to 0x12 and then ORed with 0x01|0x04, giving 0x17.
			lastlpdat|=tdi| tms*TMSBIT;
			Outp(TDIPORT,lastlpdat);
		}
	}
}
