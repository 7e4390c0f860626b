/*
 * Joins two JTAG devices into one composite device, and because the chain is itself a JtagDevice,
 * chains can be nested to describe longer scan paths. Lengths and instruction/capture strings are
 * built by putting the first device's value before the second's, while the scan clock is the
 * slower of the two. View-form calls and boundary signals are passed on to both parts.
 */
using System.Collections.Specialized;

namespace obmevia
{
	/// <summary>
	/// クラスの概要説明です。
	/// </summary>
	public class DeviceChain : JtagDevice ,SignalListener{
		private JtagDevice car;
		private JtagDevice cdr;
		/// <summary>
		/// Most properties treat a null first device as an empty chain and ignore the second, while
		/// the view-form methods and SendSignal still use the second device in that case.
		/// </summary>
		public DeviceChain(JtagDevice ca,JtagDevice cd){
			car = ca;
			cdr = cd;
		}
		public string LSINAME{get{if(car==null)return null;else if(cdr==null)return car.LSINAME; else return car.LSINAME+" -> "+cdr.LSINAME;}}

		/// <summary>
		/// The chain can run only as fast as its slowest member, e.g. limits of 10 MHz and 5 MHz
		/// give 5 MHz.
		/// </summary>
		public double TAP_SCAN_CLOCK
		{get{if(car==null)return 0;else if(cdr==null)return car.TAP_SCAN_CLOCK; else if(car.TAP_SCAN_CLOCK<cdr.TAP_SCAN_CLOCK)return car.TAP_SCAN_CLOCK; else return cdr.TAP_SCAN_CLOCK;}}

		public int INSTRUCTION_LENGTH
		{get{if(car==null) return 1;else if(cdr==null) return car.INSTRUCTION_LENGTH; else return car.INSTRUCTION_LENGTH+cdr.INSTRUCTION_LENGTH;}}
		/// <summary>
		/// Returns only the first device's table, not a merged one.
		/// </summary>
		public StringDictionary INSTRUCTION_OPCODE{get{return car.INSTRUCTION_OPCODE;}}
		public string INSTRUCTION_CAPTURE{get{if(car==null) return null;else if(cdr==null) return car.INSTRUCTION_CAPTURE; else return car.INSTRUCTION_CAPTURE+cdr.INSTRUCTION_CAPTURE;}}

		public int BOUNDARY_LENGTH{get{if(car==null) return 1;else if(cdr==null) return car.BOUNDARY_LENGTH; else return car.BOUNDARY_LENGTH+cdr.BOUNDARY_LENGTH;}}
		/// <summary>
		/// Gives one opcode per device, joined end to end, e.g. BYPASS on two 10-bit devices gives
		/// twenty ones; a missing entry is null, which the + operator joins as empty.
		/// </summary>
		public string GetInstruction(string instType){if(car==null) return null;else if(cdr==null) return car.GetInstruction(instType); else return car.GetInstruction(instType)+cdr.GetInstruction(instType);}

		public void showViewForm(){
			if(car!=null)car.showViewForm();
			if(cdr!=null)cdr.showViewForm();
		}
		public void disposeViewForm(){
			if(car!=null)car.disposeViewForm();
			if(cdr!=null)cdr.disposeViewForm();
		}
		/// <summary>
		/// Splits the vector by position, e.g. with 774 and 480 bits, characters 0–773 go to the
		/// first device and 774–1253 to the second.
		/// </summary>
		public void SendSignal(string signalvector){
			if(car!=null){
				car.SendSignal(signalvector.Substring(0,car.BOUNDARY_LENGTH));
				if(cdr!=null)cdr.SendSignal(signalvector.Substring(car.BOUNDARY_LENGTH,cdr.BOUNDARY_LENGTH));
			}
			else if(cdr!=null)cdr.SendSignal(signalvector.Substring(0,cdr.BOUNDARY_LENGTH));
		}
	}
}
