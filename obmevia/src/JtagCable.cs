/*
 * Bit-level cable contract: toggle TCK, drive TMS and TDI, and sample TDO.
 */
namespace obmevia
{
	public interface JtagCable
	{	int Open();
		void Close();
		void Tcklow();
		void Tckhigh();
		void Tdiout(int tms, int tdi);
		int Tdoread();
	}
}
