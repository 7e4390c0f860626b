/*
 * Receives signal vector strings pushed by other parts of the program.
 */
namespace obmevia
{
	public interface SignalListener
	{
		void SendSignal(string signalvector);
	}
}
