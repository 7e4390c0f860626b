/*
 * Supplies the parameters of one JTAG device with an 8-bit instruction register. It routes signal
 * vectors to a per-instance ViewForm, which showViewForm creates on first use.
 */
using System.Collections.Specialized;

namespace obmevia
{
	public class XC18V01_SO20:JtagDevice,SignalListener
	{
	
		private ViewForm vf;
		private static StringDictionary inst=null;
		/// <summary>
		/// Each opcode is eight characters, matching INSTRUCTION_LENGTH. Adding a duplicate name
		/// here throws, because StringDictionary.Add rejects existing keys.
		/// </summary>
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
		public XC18V01_SO20()
		{
			if(inst==null)inst=CreateInstruction();
		}

		public string LSINAME{
			get {return "XC18V01_SO20";}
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
			get {return "XXXXXX01";}
		}

		public int BOUNDARY_LENGTH{
			get{return 25;}
		}

		public string GetInstruction(string instType){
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
			// Vectors that arrive before showViewForm or after disposeViewForm are dropped.
			if(vf!=null)vf.SendSignal(signalvector);
		}
	}
}
