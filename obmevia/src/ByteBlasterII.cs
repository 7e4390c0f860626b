namespace obmevia
{
	/// <summary>
	/// クラスの概要説明です。
	/// </summary>
	public sealed class ByteBlasterII : JtagCable
	{
		/// <summary>
		/// Bit masks for the eight parallel-port bit positions, shared by the data, status and
		/// control registers.
		/// </summary>
		private const int D7 = 128;
		private const int D6 = 64;
		private const int D5 = 32;
		private const int D4 = 16;
		private const int D3 = 8;
		private const int D2 = 4;
		private const int D1 = 2;
		private const int D0 = 1;

		private const int TDIBIT = D6;
		private const int TCKBIT = D0;
		private const int TMSBIT = D1;

		private const int nBUSY = D7;//Tdo
		private const int nACK = D6;
		private const int PE = D5;
		private const int SLCT = D4;
		private const int nERR = D3;

		private const int TDOBIT = nBUSY;//Tdo

		private const int DIRC = D5;
		private const int IRQE = D4;
		private const int SLIN = D3;
		private const int IPRT = D2;
		private const int ATFD = D1;
		private const int STRB = D0;

		[System.Runtime.InteropServices.DllImport("giveio.dll")]
		private static extern int Opengiveio();
		[System.Runtime.InteropServices.DllImport("giveio.dll")]
		private static extern int Inp(int port);
		[System.Runtime.InteropServices.DllImport("giveio.dll")]
		private static extern void Outp(int port, int data);

		int LPTBASE, LPDAT, LPSTA, LPCON, TDIPORT, TCKPORT, TDOPORT;
		/// <summary>
		/// Shadow of the data register. TCK, TMS and TDI all sit on the data port, so every write
		/// sends this whole value. It starts with D3 set, and that bit is kept because writes only
		/// change their own bits.
		/// </summary>
		int lastlpdat = D3;

		/// <summary>
		/// ByteBlasterII 外部クロック動作の転送ライブラリ On LPT Port "port".
		/// </summary>
		/// <param name="port">ByteBlasterII が 接続された LPT Port</param>
		public ByteBlasterII(int port)
		{
			// Data register at base, status at base + 1, control at base + 2.
			LPTBASE = port;
			LPDAT = LPTBASE;
			LPSTA = LPTBASE + 1;
			LPCON = LPTBASE + 2;
			TCKPORT = LPDAT;
			TDIPORT = LPDAT;
			TDOPORT = LPSTA;
		}

		/// <summary>
		/// Quartus 方式の IOアクセスライブラリを開く
		/// </summary>
		/// <returns>0 = error</returns>
		public int Open()
		{
			int stat = Opengiveio();
			// The control register is written first. The data port is then set to the shadow
			// value, so the pins match lastlpdat before the first clock.
			Outp(LPCON, SLIN | IPRT);
			Outp(LPDAT, lastlpdat);
			return stat;
		}
		/// <summary>
		/// 動作クローズ
		/// </summary>
		public void Close()
		{
		}
		public void Tcklow()
		{ Outp(TCKPORT, lastlpdat = lastlpdat & (~TCKBIT)); }
		public void Tckhigh()
		{ Outp(TCKPORT, lastlpdat = lastlpdat | TCKBIT); }
		/// <summary>
		/// Tdo 線レベルを読む 0 or 1
		/// </summary>
		/// <returns></returns>
		public int Tdoread()
		{
			int TDO;
			// TDO is read inverted: a set BUSY bit returns 0 and a clear one returns 1.
			if ((Inp(TDOPORT) & TDOBIT) != 0) TDO = 0; else TDO = 1;
			return TDO;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="tms">tms bit 0 or 1</param>
		/// <param name="tdi">tdi bit 0 or 1</param>
		public void Tdiout(int tms, int tdi)
		{
			lastlpdat &= ~(TDIBIT | TMSBIT);
			// tms and tdi must be 0 or 1. For example, tms = 1 and tdi = 1 give 2 | 64 = 66.
			// Larger values would spill into other bits.
			lastlpdat |= (tdi * TDIBIT | tms * TMSBIT);
			Outp(TDIPORT, lastlpdat);
		}
	}
}
