using System.Collections.Specialized;

namespace obmevia
{
	/// <summary>
	/// Chip description; opcode strings must have INSTRUCTION_LENGTH characters.
	/// </summary>
	public interface JtagDevice:SignalListener
	{	//string prop
		string LSINAME{
			get;
		}
		//double prop
		double TAP_SCAN_CLOCK{
			get;
		}
		//int prop
		int INSTRUCTION_LENGTH{
			get;
		}
		//StringDictionary prop
		StringDictionary INSTRUCTION_OPCODE{
			get;
		}
		//string prop
		string INSTRUCTION_CAPTURE{
			get;
		}
		//int prop
		int BOUNDARY_LENGTH{
			get;
		}
		//string meth
		string GetInstruction(string instType);
		//View Form
		void showViewForm();
		void disposeViewForm();
	}
}
