/*
 * Describes a device with a 10-bit instruction register and a 774-bit boundary register, and shows
 * its boundary signals in a ViewForm opened on demand. The opcode table is static, built by the
 * first constructor call and shared by every instance.
 */
using System.Collections.Specialized;

namespace obmevia
{
	/// <summary>
	/// クラスの概要説明です。
	/// </summary>
	public class EP1C12F324 : JtagDevice,SignalListener {
		private ViewForm vf = null;
		static private StringDictionary inst = null;

		static private StringDictionary CreateInstruction(){
			StringDictionary H = new StringDictionary();
			H.Add("BYPASS","1111111111");
			H.Add("EXTEST","0000000000");
			H.Add("SAMPLE","0000000101");
			H.Add("IDCODE","0000000110");
			H.Add("USERCODE","0000000111");
			H.Add("CLAMP","0000001010");
			H.Add("HIGHZ","0000001011");
			H.Add("CONFIG_IO","0000001101");
			return H;
		}

		public EP1C12F324(){
			if( inst == null )inst = CreateInstruction();
		}
		public string LSINAME{get{return "Cyclone-EP1C12F324(BGA)";}}
		public double TAP_SCAN_CLOCK{get{return 10000000;}}//MAX
		public int INSTRUCTION_LENGTH{get{return 10;}}
		public StringDictionary INSTRUCTION_OPCODE{get{return inst;}}
		public string INSTRUCTION_CAPTURE{get{return "0101010101";}}
		public int BOUNDARY_LENGTH{get{return 774;}}
		/// <summary>
		/// StringDictionary keys are case-insensitive, and an unknown name returns null.
		/// </summary>
		public string GetInstruction(string instType){return inst[instType];}
		public void showViewForm(){
			if(vf==null)vf = new ViewForm(LSINAME);
			vf.Show();
		}
		/// <summary>
		/// Clearing vf makes the next showViewForm build a new form rather than reuse the closed
		/// one.
		/// </summary>
		public void disposeViewForm(){
			if(vf!=null){
				vf.Close();
				vf = null;
			}
		}

		/// <summary>
		/// Signals are dropped until showViewForm has opened a form.
		/// </summary>
		public void SendSignal(string signalvector){
			if(vf==null)return;
			vf.SendSignal(signalvector);
		}
	}
}
