// Stand-in for the java.awt event classes of the Visual J# runtime (vjslib): only the members
// that com.lorrorel.dotnet.util.serial and its callers use.
namespace java.awt.@event
{
	public interface ActionListener
	{
		void actionPerformed(ActionEvent e);
	}

	public class ActionEvent
	{
		private object source;
		private int id;
		private string command;

		public ActionEvent(object source, int id, string command)
		{
			this.source = source;
			this.id = id;
			this.command = command;
		}

		public virtual object getSource()
		{
			return source;
		}

		public virtual int getID()
		{
			return id;
		}

		public virtual string getActionCommand()
		{
			return command;
		}
	}
}

namespace java.awt
{
	/// <summary>
	/// Hands each event to both listeners it joins.
	/// </summary>
	public class AWTEventMulticaster : java.awt.@event.ActionListener
	{
		private java.awt.@event.ActionListener a;
		private java.awt.@event.ActionListener b;

		protected AWTEventMulticaster(java.awt.@event.ActionListener a, java.awt.@event.ActionListener b)
		{
			this.a = a;
			this.b = b;
		}

		public static java.awt.@event.ActionListener add(java.awt.@event.ActionListener a, java.awt.@event.ActionListener b)
		{
			if (a == null)
				return b;
			if (b == null)
				return a;
			return new AWTEventMulticaster(a, b);
		}

		public virtual void actionPerformed(java.awt.@event.ActionEvent e)
		{
			a.actionPerformed(e);
			b.actionPerformed(e);
		}
	}
}
