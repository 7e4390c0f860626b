using System;
using System.Collections.Specialized;
using System.IO;
namespace obmevia {
	public class TinyNetMentor {
		private StringDictionary pinmap;

		public StringDictionary getPinmap() {
			return this.pinmap;
		}

		public TinyNetMentor() {}

		private string pass_string(string pass, StreamReader sr) {
			string ss = null;
			while ((ss = sr.ReadLine()) != null) {
				if (ss.IndexOf(pass) >= 0) {
					break;
				}
			}
			return ss;
		}

		private void create_PIN_MAP(StreamReader sr,string chipname) {
			pinmap = new StringDictionary();
			string s;
			while ((s = sr.ReadLine()) != null) {
				s = s.Trim();
				// Keeps only lines mentioning both NET and chipname. The second field, with its
				// first and last characters removed, becomes the net name.
				if (s.Length < 2 || s[0] == '#') continue;
				int st = s.IndexOf("NET");
				if (st < 0)
					continue;
				int cn = s.IndexOf(chipname);
				if (cn < 0)
					continue;
				string[] ps = s.Split(" ".ToCharArray(), 20);
				string netname;
				string pno;
				for (int i = 2; i < ps.Length; i++) {
					ps[i] = ps[i].Trim();
					int col = ps[i].IndexOf(chipname + "-");
					if (col==0) {
						col+=chipname.Length;
						// Skips chipname and "-" to reach the pin name.
						// Repeated names make Add throw, and readFile returns -1.
						pno=ps[i].Substring(col+1);
						netname = ps[1].Substring(1,ps[1].Length-2);
						Console.WriteLine("pin[" + pno + "]=" + netname);
						pinmap.Add(pno, netname);
					}
				}
			}
		}

		/* ---------------------------------------------------- */
		/* try to read netlist file.												 */
		/* ---------------------------------------------------- */
		public int readFile(string filename,string chipname) {
			try {
				using (StreamReader sr = new StreamReader(filename)) {
					create_PIN_MAP(sr,chipname);
					if (pinmap.Count == 0)
						return -1;
					return 0;//complete!
				}
			}
			catch (System.Exception) {
				return -1;
			}
		}
	}
}
