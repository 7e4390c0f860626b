/*
 * Describes one JTAG device to the rest of the program: fixed scan parameters, a 10-bit opcode
 * table, and a ViewForm that is created on demand and receives signal vectors. The opcode table is
 * static. The first constructor call builds it, and all instances share it. Each instance owns its
 * own form.
 */
using System.Collections.Specialized;

namespace obmevia
{
	public class EP1C6Q240:JtagDevice,SignalListener
	{
		private ViewForm vf;
		private static StringDictionary inst=null;
		private static StringDictionary CreateInstruction(){
			StringDictionary temp=new StringDictionary();
			temp.Add("BYPASS"   ,"1111111111");
			temp.Add("EXTEST"   ,"0000000000");
			temp.Add("SAMPLE"   ,"0000000101");
			temp.Add("IDCODE"   ,"0000000110");
			temp.Add("USERCODE" ,"0000000111");
			temp.Add("CLAMP"    ,"0000001010");
			temp.Add("HIGHZ"    ,"0000001011");
			temp.Add("CONFIG_IO","0000001101");
			return temp;
		}

		public EP1C6Q240()
		{
			if(inst==null)inst=CreateInstruction();
		}

		public string LSINAME{
			get {return "Cyclone-EP1C6Q240";}
		}

		public double TAP_SCAN_CLOCK{
			//10.0Mhz
			get{return 10000000;}
		}

		public int INSTRUCTION_LENGTH{
			get {return 10;}
		}
		public StringDictionary INSTRUCTION_OPCODE{
			get {return inst;}
		}

		public string INSTRUCTION_CAPTURE{
			get {return "0101010101";}
		}

		public int BOUNDARY_LENGTH{
			get{return 582;}
		}
		public string GetInstruction(string instType){
			// StringDictionary lookups ignore the case of the key and return null for an unknown
			// name, so "idcode" yields "0000000110".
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
