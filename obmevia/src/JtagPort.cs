/*
 * Runs the JTAG TAP state machine over a JtagCable one clock at a time. Bitio lowers TCK, samples
 * TDO, sets TMS and TDI, then raises TCK, so each call returns the bit that was out before its own
 * TDI is clocked in.
 */
using System.Text;

namespace obmevia {
	public class JtagPort {
		JtagCable jc = null;
		public JtagPort(JtagCable j) {
			jc = j;
		}

		public int Bitio(int tms,int tdi) {
			jc.Tcklow();
			int tdo = jc.Tdoread();
			jc.Tdiout(tms, tdi);
			jc.Tckhigh();
			return tdo;
		}

		/// <summary>
		/// Five TMS=1 clocks reach Test-Logic-Reset from any state, and the final 0 enters
		/// Run-Test/Idle.
		/// </summary>
		public void RunTestIdle() {
			Bitio(1, 1);
			Bitio(1, 1);
			Bitio(1, 1);
			Bitio(1, 1);
			Bitio(1, 1);
			Bitio(0, 1);
		}


		public string InstPath(string inst)
		{
			int w;
			StringBuilder ss = new StringBuilder(inst);

			Bitio(1, 1);
			Bitio(1, 1);
			Bitio(0, 1);
			Bitio(0, 1);
			// Starts from Run-Test/Idle and shifts the last character first; the bit at index 0
			// uses TMS=1 to leave Shift-IR.
			for (w = inst.Length - 1; w > 0; w--)
				ss[w] = (char)('0' + Bitio(0, (inst[w] - '0')));
			ss[0] = (char)('0' + Bitio(1, (inst[0] - '0')));
			Bitio(1, 1);
			Bitio(0, 1);
			Bitio(0, 1);
			return ss.ToString();
		}

		public string DataPath(string data)
		{
			int w;
			StringBuilder ss = new StringBuilder(data);

			Bitio(1, 1);
			Bitio(0, 1);
			Bitio(0, 1);
			for (w = data.Length - 1; w > 0; w--)
				ss[w] = (char)('0' + Bitio(0, data[w] - '0'));
			ss[0] = (char)('0' + Bitio(1, data[0] - '0'));
			Bitio(1, 1);
			Bitio(0, 1);
			return ss.ToString();
		}
	}
}
