/*
 * Holds the fixed JTAG description of a device with the same 15 opcodes, 8-bit instruction length,
 * capture string and boundary length of 432 as the PQFP160 class; only LSINAME differs. Each
 * instance may open its own ViewForm for signal vectors, while the opcode table is static and
 * built once.
 */
using System.Collections.Specialized;

namespace obmevia
{
	public class xc95144_tq100:JtagDevice,SignalListener
	{
	
		private ViewForm vf;
		private static StringDictionary inst=null;
		private static StringDictionary CreateInstruction(){
			StringDictionary temp=new StringDictionary();
			temp.Add("BYPASS" ,"11111111");
	            temp.Add("ISPEX"  ,"11110000");

	            temp.Add("EXTEST" ,"00000000");
	            temp.Add("FREASE" ,"11101100");
	            temp.Add("FBULK"  ,"11101101");
	            temp.Add("FPGM"   ,"11101010");
	            temp.Add("FPGMI"  ,"11101011");
	            temp.Add("FVFY"   ,"11101110");
	            temp.Add("FVFYI"  ,"11101111");
	             temp.Add("HIGHZ"  ,"11111100");
	            temp.Add("IDCODE" ,"11111110");
	            temp.Add("INTEST" ,"00000010");
	            temp.Add("ISPEN"  ,"11101000");
	            temp.Add("SAMPLE" ,"00000001");
	            temp.Add("USERCODE","11111101");
			return temp;
		}		
		public xc95144_tq100()
		{
			// Later constructions skip the rebuild, so every instance returns the same dictionary
			// object from INSTRUCTION_OPCODE.
			if(inst==null)inst=CreateInstruction();
		}
		public string LSINAME{
			get {return "XC95144(TQFP100)";}
		}

		public double TAP_SCAN_CLOCK{
			//10.0Mhz
			get {return 10000000;}
		}
		public int INSTRUCTION_LENGTH{
			get{return 8;}
		}

		public StringDictionary INSTRUCTION_OPCODE{
			get {return inst;}
		}
		public string INSTRUCTION_CAPTURE{
			get {return "000XXX01";}
		}
		public int BOUNDARY_LENGTH{
			get{return 432;}
		}
		public string GetInstruction(string instType){
			return inst[instType];
		}
		public void showViewForm(){
			if(vf==null)vf=new ViewForm(LSINAME);
				vf.Show();
		}
		public void disposeViewForm(){
			// The null check makes repeated calls harmless, and clearing vf makes the next
			// showViewForm create a new form.
			if(vf!=null){
				vf.Close();
				vf=null;
			}
		}
		public void SendSignal(string signalvector){
			if(vf!=null)vf.SendSignal(signalvector);
		}
	}
}
