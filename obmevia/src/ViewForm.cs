/*
 * Lists one chip's boundary-scan cells, one row per cell, with bit, pin, tag, type and value
 * columns built from the PinItem objects that TinyBsdl yields. A UCF file or a netlist then
 * renames rows by package pin through setUserTag. SendSignal writes each cell's captured bit into
 * the value column. setUserTag and SendSignal both cast each row's Tag to PinItem and read it, so
 * they find rows only after readBsdl has filled the list.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace obmevia
{
	/// <summary>
	/// One chip's boundary-scan cells, read from a BSDL file, with their live values.
	/// </summary>
	public class ViewForm : System.Windows.Forms.Form, SignalListener
	{
		private System.Windows.Forms.ListView pinList;
		private System.Windows.Forms.ColumnHeader bitHeader;
		private System.Windows.Forms.ColumnHeader pinHeader;
		private System.Windows.Forms.ColumnHeader tagHeader;
		private System.Windows.Forms.ColumnHeader typeHeader;
		private System.Windows.Forms.ColumnHeader valueHeader;
		private System.Windows.Forms.Button bsdlButton;
		private System.Windows.Forms.Button ucfButton;
		private System.Windows.Forms.Button netButton;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// lsiname becomes the window title, which is how callers tell one chip's view from another
		/// among the open forms.
		/// </summary>
		public ViewForm(string lsiname)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			this.Text = lsiname;
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.pinList = new System.Windows.Forms.ListView();
			this.bitHeader = new System.Windows.Forms.ColumnHeader();
			this.pinHeader = new System.Windows.Forms.ColumnHeader();
			this.tagHeader = new System.Windows.Forms.ColumnHeader();
			this.typeHeader = new System.Windows.Forms.ColumnHeader();
			this.valueHeader = new System.Windows.Forms.ColumnHeader();
			this.bsdlButton = new System.Windows.Forms.Button();
			this.ucfButton = new System.Windows.Forms.Button();
			this.netButton = new System.Windows.Forms.Button();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.SuspendLayout();
			// 
			// pinList
			// 
			this.pinList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pinList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.bitHeader,
				this.pinHeader,
				this.tagHeader,
				this.typeHeader,
				this.valueHeader});
			this.pinList.FullRowSelect = true;
			this.pinList.Location = new System.Drawing.Point(8, 44);
			this.pinList.Name = "pinList";
			this.pinList.Size = new System.Drawing.Size(416, 352);
			this.pinList.TabIndex = 3;
			this.pinList.View = System.Windows.Forms.View.Details;
			// 
			// bitHeader
			// 
			this.bitHeader.Text = "bit";
			this.bitHeader.Width = 48;
			// 
			// pinHeader
			// 
			this.pinHeader.Text = "pin";
			this.pinHeader.Width = 64;
			// 
			// tagHeader
			// 
			this.tagHeader.Text = "tag";
			this.tagHeader.Width = 140;
			// 
			// typeHeader
			// 
			this.typeHeader.Text = "type";
			this.typeHeader.Width = 80;
			// 
			// valueHeader
			// 
			this.valueHeader.Text = "value";
			this.valueHeader.Width = 60;
			// 
			// bsdlButton
			// 
			this.bsdlButton.Location = new System.Drawing.Point(8, 8);
			this.bsdlButton.Name = "bsdlButton";
			this.bsdlButton.Size = new System.Drawing.Size(84, 28);
			this.bsdlButton.TabIndex = 0;
			this.bsdlButton.Text = "BSDL...";
			this.bsdlButton.Click += new System.EventHandler(this.bsdlButton_Click);
			// 
			// ucfButton
			// 
			this.ucfButton.Location = new System.Drawing.Point(100, 8);
			this.ucfButton.Name = "ucfButton";
			this.ucfButton.Size = new System.Drawing.Size(84, 28);
			this.ucfButton.TabIndex = 1;
			this.ucfButton.Text = "UCF...";
			this.ucfButton.Click += new System.EventHandler(this.ucfButton_Click);
			// 
			// netButton
			// 
			this.netButton.Location = new System.Drawing.Point(192, 8);
			this.netButton.Name = "netButton";
			this.netButton.Size = new System.Drawing.Size(84, 28);
			this.netButton.TabIndex = 2;
			this.netButton.Text = "Netlist...";
			this.netButton.Click += new System.EventHandler(this.netButton_Click);
			// 
			// ViewForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(432, 404);
			this.Controls.Add(this.netButton);
			this.Controls.Add(this.ucfButton);
			this.Controls.Add(this.bsdlButton);
			this.Controls.Add(this.pinList);
			this.Name = "ViewForm";
			this.Text = "ViewForm";
			this.ResumeLayout(false);

		}
		#endregion

		private void bsdlButton_Click(object sender, System.EventArgs e)
		{
			if (openFileDialog1.ShowDialog() == DialogResult.OK)
				readBsdl(openFileDialog1.FileName);
		}

		private void ucfButton_Click(object sender, System.EventArgs e)
		{
			if (openFileDialog1.ShowDialog() == DialogResult.OK)
				readUcf(openFileDialog1.FileName);
		}

		/// <summary>
		/// Asks for the chip's name in the netlist, for example U1; Cancel or an empty name loads
		/// nothing.
		/// </summary>
		private void netButton_Click(object sender, System.EventArgs e)
		{
			// The file dialog comes first, so the chip name is asked for only after a file has
			// been chosen.
			if (openFileDialog1.ShowDialog() != DialogResult.OK) return;
			EnterTextForm etf = new EnterTextForm();
			etf.TITLE = "Netlist";
			etf.MESSAGE = "Chip name";
			etf.TEXT = "";
			if (etf.ShowDialog(this) == DialogResult.OK && etf.TEXT != "")
				readNetlist(openFileDialog1.FileName, etf.TEXT);
		}

		/// <summary>
		/// Fills the list with one row a cell; a file that cannot be read leaves it as it was.
		/// </summary>
		public void readBsdl(string filename)
		{
			TinyBsdl tb = new TinyBsdl();
			if (tb.readFile(filename) < 0)
			{
				MessageBox.Show(this, "Cannot read BSDL file " + filename, this.Text);
				return;
			}
			// BeginUpdate and EndUpdate keep the list from redrawing once for every row added.
			pinList.BeginUpdate();
			pinList.Items.Clear();
			// Null entries in getPinItem's array are skipped, so the row count can be below the
			// array's length.
			foreach (PinItem p in tb.getPinItem())
				if (p != null) pinList.Items.Add(p.getListViewItem());
			pinList.EndUpdate();
		}

		public void readUcf(string filename)
		{
			TinyUcf tu = new TinyUcf();
			if (tu.readFile(filename) < 0)
				MessageBox.Show(this, "Cannot read UCF file " + filename, this.Text);
			else
				setUserTag(tu.getPinmap());
		}

		public void readNetlist(string filename, string chipname)
		{
			TinyNetMentor tn = new TinyNetMentor();
			if (tn.readFile(filename, chipname) < 0)
				MessageBox.Show(this, "Cannot read " + chipname + " in netlist " + filename, this.Text);
			else
				setUserTag(tn.getPinmap());
		}

		/// <summary>
		/// pinmap maps a package pin to the name given to it.
		/// </summary>
		private void setUserTag(System.Collections.Specialized.StringDictionary pinmap)
		{
			// Rows whose cell has no pin, such as a control cell given as * in the BSDL, are
			// skipped. Pins absent from pinmap keep their old tag, so a UCF and a netlist can be
			// applied one after the other, each naming only its own pins.
			foreach (ListViewItem l in pinList.Items)
			{
				PinItem p = (PinItem)l.Tag;
				if (p.pinno == null || !pinmap.ContainsKey(p.pinno)) continue;
				p.usertag = pinmap[p.pinno];
				// Column 2 is the tag column, and it is kept equal to the PinItem's usertag.
				l.SubItems[2].Text = p.usertag;
			}
		}

		/// <summary>
		/// signalvector is this chip's boundary register as captured: cell n is at index
		/// Length-1-n, since cell 0 is shifted out first.
		/// </summary>
		public void SendSignal(string signalvector)
		{
			foreach (ListViewItem l in pinList.Items)
			{
				int n = System.Int32.Parse(((PinItem)l.Tag).bitno);
				// A BSDL file of a larger chip has cells beyond this chip's register.
				if (n >= signalvector.Length) continue;
				// For example, with cells 0 to 2 the vector 001 gives cell 0 the 1 at index 2 and
				// gives cells 1 and 2 a 0 each.
				string v = signalvector[signalvector.Length - 1 - n].ToString();
				// Text is written only when it changes, so unchanged rows are left alone on each
				// timer tick.
				if (l.SubItems[4].Text != v) l.SubItems[4].Text = v;
			}
		}
	}
}
