/*
 * Supplies JTAG parameters for one device with a 5-bit instruction register and a boundary length
 * of 734. Each instance has its own ViewForm that receives signal vectors. The opcode table is
 * static: the first constructor call builds it, and every later instance shares it.
 */
using System.Collections.Specialized;

namespace obmevia
{
	public class xc2s100_tq144:JtagDevice,SignalListener
	{
	
		private ViewForm vf;
		private static StringDictionary inst=null;
		/// <summary>
		/// Thirteen opcodes, each five characters to match INSTRUCTION_LENGTH. A name added twice
		/// would make Add throw during the first construction.
		/// </summary>
		private static StringDictionary CreateInstruction(){
			StringDictionary temp=new StringDictionary();
			temp.Add("SAMPLE"   ,"00001");
			temp.Add("INTEST"   ,"00111");
			temp.Add("USERCODE" ,"01000");
			temp.Add("IDCODE"   ,"01001");
			temp.Add("HIGHZ"    ,"01010");
			temp.Add("JSTART"   ,"01100");
			temp.Add("RESERVED" ,"00110");
			temp.Add("CFG_OUT"  ,"00100");
			temp.Add("CFG_IN"   ,"00101");
			temp.Add("USER2"    ,"00011");
			temp.Add("USER1"    ,"00010");
			temp.Add("EXTEST"   ,"00000");
			temp.Add("BYPASS"   ,"11111");		
			return temp;
		}		
		public xc2s100_tq144()
		{
			if(inst==null)inst=CreateInstruction();
		}
		public string LSINAME{
			get {return "Spartan2 - XC2S100(TQFP144)";}
		}

		public double TAP_SCAN_CLOCK{
			//33.0Mhz
			get{return 33000000;}
		}

		public int INSTRUCTION_LENGTH{
			get{return 5;}
		}

		public StringDictionary INSTRUCTION_OPCODE{
			get {return inst;}
		}
		public string INSTRUCTION_CAPTURE{
			get {return "XXX01";}
		}
		public int BOUNDARY_LENGTH{
			get{return 734;}
		}
		public string GetInstruction(string instType){
			return inst[instType];
		}

		public void showViewForm(){
			if(vf==null)vf=new ViewForm(LSINAME);
				vf.Show();
		}
		public void disposeViewForm(){
			// Closing the form and clearing vf lets the next showViewForm build a fresh form.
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
