/*
 * Holds one boundary-scan cell's bit number, pin number, user tag, cell type and ignore flag, and
 * renders the cell as a ListView row.
 */
using System.Windows.Forms;

namespace obmevia {
	public class PinItem {
		public string bitno;
		public string pinno;
		public string usertag;
		public string bittype;
		public bool ignore;

		public PinItem() {}

		public PinItem(string b,string p,string u,string t,bool i) {
			this.bitno = b;
			this.pinno = p;
			this.usertag = u;
			this.ignore = i;
			this.bittype = t;
		}

		/// <summary>
		/// Fills five columns in the order bitno, pinno, usertag, bittype, then a fixed "X"; Tag
		/// links the row back to this PinItem.
		/// </summary>
		public ListViewItem getListViewItem() {
			ListViewItem.ListViewSubItem[] sl = new ListViewItem.ListViewSubItem[5];
			for (int i = 0; i < sl.Length; i++) sl[i] = new ListViewItem.ListViewSubItem();
			sl[0].Text = bitno;
			sl[1].Text = pinno;
			sl[2].Text = usertag;
			sl[3].Text = bittype;
			sl[4].Text = "X";
			ListViewItem l = new ListViewItem(sl, -1);
			l.Tag = this;
			return l;
		}

	}
}
