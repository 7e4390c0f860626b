/*
 * Describes a JTAG device with the same six 8-bit opcodes and boundary length of 25 as the XC18V01
 * class; it differs from that class only in LSINAME and INSTRUCTION_CAPTURE. All instances share a
 * static opcode table, and a per-instance ViewForm receives signal vectors.
 */
using System.Collections.Specialized;

namespace obmevia
{
	public class xcf01s_vo20:JtagDevice,SignalListener
	{
	
		private ViewForm vf;
		private static StringDictionary inst=null;
		private static StringDictionary CreateInstruction(){
			StringDictionary temp=new StringDictionary();
			temp.Add("BYPASS" ,"11111111");
			temp.Add("SAMPLE" ,"00000001");
			temp.Add("EXTEST" ,"00000000");
			temp.Add("IDCODE" ,"11111110");
			temp.Add("USERCODE","11111101");
			temp.Add("HIGHZ"  ,"11111100");
			return temp;
		}
		public xcf01s_vo20()
		{
			if(inst==null)inst=CreateInstruction();
		 }
		
		public string LSINAME{
			get {return "xcf01s_vo20";}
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
			get {return "XXXXX001";}
		}

		public int BOUNDARY_LENGTH{
			get{return 25;}
		}
		public string GetInstruction(string instType){
			// The lookup ignores case: "idcode" returns "11111110", and an unknown name returns
			// null.
			return inst[instType];
		}
		public void showViewForm(){
			if(vf==null)vf=new ViewForm(LSINAME);
				vf.Show();
		}
		public void disposeViewForm(){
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
