/*
 * Reads a BSDL file into a PinItem array indexed by boundary cell number. readFile walks one
 * forward-only StreamReader. It finds PIN_MAP_STRING and fills pinmap with port-to-pin pairs, then
 * reads the cell count from BOUNDARY_LENGTH, then reads the cell lines after BOUNDARY_REGISTER, so
 * the sections must come in that order. It returns 0 on success and -1 on any failure, including
 * exceptions.
 */
using System;
using System.Collections.Specialized;
using System.IO;

namespace obmevia {

	public class TinyBsdl {
		private StringDictionary pinmap;
		private PinItem[] pi;

		public PinItem[] getPinItem() {
			return pi;
		}

		public TinyBsdl() {}

		/// <summary>
		/// Consumes lines up to the first one that contains pass and returns that line, or null at
		/// end of file, so the next search starts after it.
		/// </summary>
		private string pass_string(string pass, StreamReader sr) {
			string ss = null;
			while ((ss = sr.ReadLine()) != null) {
				if (ss.IndexOf(pass) >= 0) {
					break;
				}
			}
			return ss;
		}

		/// <summary>
		/// Reads quoted "name:pin" pairs until a line without a complete quoted part. A duplicate
		/// name makes Add throw, and readFile turns that into -1.
		/// </summary>
		private void create_PIN_MAP(StreamReader sr) {
			pinmap = new StringDictionary();
			string s;
			while ((s = sr.ReadLine()) != null) {
				s = s.Trim();
				if (s.Length < 2 || s[0] == '-') continue;
				int st = s.IndexOf("\"");
				if (st < 0) return;
				int ed = s.IndexOf("\"", st + 1);
				if (ed < 0) return;
				string pin_string = s.Substring(st + 1, ed - st - 1);
				string[] ps = pin_string.Split(",".ToCharArray());
				string pno;
				string bname;
				for (int i = 0; i < ps.Length; i++) {
					ps[i] = ps[i].Trim();
					int col = ps[i].IndexOf(":");
					if (col < 0) {
						break;
					}
					bname = ps[i].Substring(0, col);
					bname = bname.Trim();
					pno = ps[i].Substring(col + 1);
					pno = pno.Trim();
					pinmap.Add(bname, pno);
				}
			}
		}

		/// <summary>
		/// Takes the cell number between the first quote and "(" and splits the text inside the
		/// parentheses into at most four fields: field 1 is the port name and the pinmap key, and
		/// field 2 is the cell type. For a quoted 3 (BC_1, A2, input, X), pi[3] gets usertag A2,
		/// bittype input and A2's pin, or null if A2 is not mapped. Returns 0 once bits lines are
		/// stored, and -1 if the file ends first.
		/// </summary>
		private int create_PIN_ITEM(StreamReader sr,int bits) {
			string s;
			int cc = 0;
			pi = new PinItem[bits];
			while ((s = sr.ReadLine()) != null) {
				s = s.Trim();
				if (s.Length < 2 || s[0] == '-') continue;
				int st = s.IndexOf("\"");
				if (st < 0) return -1;
				int t1 = s.IndexOf("(");
				int t2 = s.IndexOf(")");
				if (t1 < 0 || t2 < 0) return -1;
				string num = s.Substring(st + 1, t1 - st - 1);
				int bn = 0;
				try {
					bn = System.Int32.Parse(num);
					// Keeps bn a valid index into pi; a non-numeric value makes Parse throw, which
					// also gives -1.
					if (bn >= bits || bn < 0) return -1;
				}
				catch {
					return -1;
				}
				string pin_string = s.Substring(t1 + 1, t2 - t1 - 1);
				string[] ps = pin_string.Split(",".ToCharArray(), 4);
				for (int i = 0; i < ps.Length; i++) ps[i] = ps[i].Trim();
				string pno = pinmap[ps[1]];
				pi[bn] = new PinItem();
				pi[bn].bitno = bn.ToString();
				pi[bn].pinno = pno;
				pi[bn].usertag = ps[1];
				pi[bn].bittype = ps[2];
				if (++cc >= bits) return 0;
			}
			return -1;
		}

		/* ---------------------------------------------------- */
		/* try to read bsdl file.													 */
		/* ---------------------------------------------------- */
		public int readFile(string filename) {
			try {
				using (StreamReader sr = new StreamReader(filename)) {
					string s;
					if ((s = pass_string("PIN_MAP_STRING", sr)) != null)
					{
						create_PIN_MAP(sr);

						if (pinmap.Count == 0) return -1;
						if ((s = pass_string("BOUNDARY_LENGTH", sr)) == null) return -1;
						int l = s.IndexOf(" is ");
						if (l < 0) return -1;
						// Takes the text from after " is " up to ";". For example
						// "BOUNDARY_LENGTH of X : entity is 8; -- cells" gives "8".
						string num = s.Substring(l + 4).Split(';')[0];
						// A non-numeric length throws here, and the outer catch turns that into
						// -1.
						int bits = System.Int32.Parse(num);
						if ((s = pass_string("BOUNDARY_REGISTER", sr)) != null) {
							return create_PIN_ITEM(sr, bits);
						}

					}
					return -1;
				}
			}
			catch (System.Exception) {
				return -1;
			}

		}


	}
}
