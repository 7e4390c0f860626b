// Stand-in for the java.lang classes of the Visual J# runtime (vjslib): only the members that
// com.lorrorel.dotnet.util.serial calls, done with the .NET Framework's own classes.
namespace java.lang
{
	public interface Runnable
	{
		void run();
	}

	public class Exception : System.Exception
	{
	}

	public class Thread
	{
		private System.Threading.Thread thread;

		public Thread(Runnable target, string name)
		{
			thread = new System.Threading.Thread(target.run);
			thread.Name = name;
		}

		public virtual void start()
		{
			thread.Start();
		}

		public static void @yield()
		{
			System.Threading.Thread.Yield();
		}
	}

	public class StringBuffer
	{
		private System.Text.StringBuilder sb = new System.Text.StringBuilder();

		public virtual StringBuffer append(string s)
		{
			sb.Append(s);
			return this;
		}

		public virtual StringBuffer append(int i)
		{
			sb.Append(i);
			return this;
		}

		public override string ToString()
		{
			return sb.ToString();
		}
	}
}
