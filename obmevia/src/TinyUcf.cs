using System;
using System.Collections.Specialized;
using System.IO;
namespace obmevia {
	/// <summary>
	/// Summary description for TinyUcf.
	/// </summary>
	public class TinyUcf {
		private StringDictionary pinmap;

		public StringDictionary getPinmap() {
			return this.pinmap;
		}

		public TinyUcf() {}

		private string pass_string(string pass, StreamReader sr) {
			string ss = null;
			while ((ss = sr.ReadLine()) != null) {
				if (ss.IndexOf(pass) >= 0) {
					break;
				}
			}
			return ss;
		}

		private void create_PIN_MAP(StreamReader sr) {
			pinmap = new StringDictionary();
			string s;
			while ((s = sr.ReadLine()) != null) {
				s = s.Trim();
				if (s.Length < 2 || s[0] == '#') continue;
				int st = s.IndexOf("NET");
				if (st < 0)
					continue;
				// Multiple spaces leave empty pieces; these are packed to the front. The old
				// entries remain at the tail.
				string[] ps = s.Split(" ".ToCharArray(), 20);
				for (int i = 0; i < ps.Length; i++) 			ps[i]=ps[i].Trim();
				for (int i = 0,j=0; i < ps.Length; i++) {
					if(ps[i]=="") continue;
					ps[j++]=ps[i];
				}
				// Only LOC lines name a pin, and they need five fields. The second field, with its
				// outer characters stripped, is the name. The fifth field, less a trailing ";",
				// two leading characters and one trailing character, is the pin. A short line
				// throws, and readFile returns -1.
				if (ps[2] != "LOC") continue;
				string netname = ps[1].Substring(1,ps[1].Length-2);
				string pno=ps[4].TrimEnd(';');
				pno=pno.Substring(2,pno.Length-3);
				pinmap.Add(pno, netname);
			}
		}

		/* ---------------------------------------------------- */
		/* try to read ucf file.													 */
		/* ---------------------------------------------------- */
		public int readFile(string filename) {
			try {
				using (StreamReader sr = new StreamReader(filename)) {
					create_PIN_MAP(sr);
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
