/*
 * Lets the user pick a cable type and port and build a list of chip objects for the scan chain.
 * Start turns the list into a DeviceChain, opens the cable and loads SAMPLE. If the instruction
 * capture fits, it samples the whole boundary register every 500 ms through timer1. cable, jp and
 * chain are set together only after the capture fits. A non-null cable marks a running session,
 * which Stop, or a second Start, ends by stopping the timer, closing the view forms and closing
 * the cable.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace obmevia
{
	/// <summary>
	/// Picks the cable and the chips of the scan chain, and samples the chain while started.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label cableLabel;
		private System.Windows.Forms.ComboBox cableBox;
		private System.Windows.Forms.Label portLabel;
		private System.Windows.Forms.TextBox portBox;
		private System.Windows.Forms.Label deviceLabel;
		private System.Windows.Forms.ComboBox deviceBox;
		private System.Windows.Forms.Button addButton;
		private System.Windows.Forms.Button clearButton;
		private System.Windows.Forms.ListBox chainBox;
		private System.Windows.Forms.Button startButton;
		private System.Windows.Forms.Button stopButton;
		private System.Windows.Forms.Label nameLabel;
		private System.Windows.Forms.Label clockLabel;
		private System.Windows.Forms.Timer timer1;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// stopButton_Click sets cable back to null but leaves jp and chain holding their last
		/// values.
		/// </summary>
		private JtagCable cable = null;
		private JtagPort jp = null;
		private DeviceChain chain = null;

		public MainForm()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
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
			this.components = new System.ComponentModel.Container();
			this.cableLabel = new System.Windows.Forms.Label();
			this.cableBox = new System.Windows.Forms.ComboBox();
			this.portLabel = new System.Windows.Forms.Label();
			this.portBox = new System.Windows.Forms.TextBox();
			this.deviceLabel = new System.Windows.Forms.Label();
			this.deviceBox = new System.Windows.Forms.ComboBox();
			this.addButton = new System.Windows.Forms.Button();
			this.clearButton = new System.Windows.Forms.Button();
			this.chainBox = new System.Windows.Forms.ListBox();
			this.startButton = new System.Windows.Forms.Button();
			this.stopButton = new System.Windows.Forms.Button();
			this.nameLabel = new System.Windows.Forms.Label();
			this.clockLabel = new System.Windows.Forms.Label();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// cableLabel
			// 
			this.cableLabel.Location = new System.Drawing.Point(12, 16);
			this.cableLabel.Name = "cableLabel";
			this.cableLabel.Size = new System.Drawing.Size(80, 16);
			this.cableLabel.TabIndex = 0;
			this.cableLabel.Text = "Cable";
			// 
			// cableBox
			// 
			this.cableBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cableBox.Items.AddRange(new object[] {
				"ByteBlasterII",
				"ByteBlasterMV",
				"XilinxParallel",
				"FTDI232Cable"});
			this.cableBox.Location = new System.Drawing.Point(100, 12);
			this.cableBox.Name = "cableBox";
			this.cableBox.Size = new System.Drawing.Size(180, 20);
			this.cableBox.TabIndex = 1;
			this.cableBox.SelectedIndex = 0;
			// 
			// portLabel
			// 
			this.portLabel.Location = new System.Drawing.Point(12, 44);
			this.portLabel.Name = "portLabel";
			this.portLabel.Size = new System.Drawing.Size(80, 16);
			this.portLabel.TabIndex = 2;
			this.portLabel.Text = "Port (hex)";
			// 
			// portBox
			// 
			this.portBox.Location = new System.Drawing.Point(100, 40);
			this.portBox.Name = "portBox";
			this.portBox.Size = new System.Drawing.Size(180, 20);
			this.portBox.TabIndex = 3;
			this.portBox.Text = "378";
			// 
			// deviceLabel
			// 
			this.deviceLabel.Location = new System.Drawing.Point(12, 76);
			this.deviceLabel.Name = "deviceLabel";
			this.deviceLabel.Size = new System.Drawing.Size(80, 16);
			this.deviceLabel.TabIndex = 4;
			this.deviceLabel.Text = "Chip";
			// 
			// deviceBox
			// 
			this.deviceBox.DisplayMember = "Name";
			this.deviceBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.deviceBox.Items.AddRange(new object[] {
				typeof(EP1C12F324),
				typeof(EP1C6Q240),
				typeof(EPF10K10LC84),
				typeof(XC18V01_SO20),
				typeof(xc2s100_tq144),
				typeof(xc2s30_tq144),
				typeof(xc95108_pc84),
				typeof(xc95144_pq160),
				typeof(xc95144_tq100),
				typeof(xcf01s_vo20)});
			this.deviceBox.Location = new System.Drawing.Point(100, 72);
			this.deviceBox.Name = "deviceBox";
			this.deviceBox.Size = new System.Drawing.Size(180, 20);
			this.deviceBox.TabIndex = 5;
			this.deviceBox.SelectedIndex = 0;
			// 
			// addButton
			// 
			this.addButton.Location = new System.Drawing.Point(288, 68);
			this.addButton.Name = "addButton";
			this.addButton.Size = new System.Drawing.Size(72, 28);
			this.addButton.TabIndex = 6;
			this.addButton.Text = "Add";
			this.addButton.Click += new System.EventHandler(this.addButton_Click);
			// 
			// clearButton
			// 
			this.clearButton.Location = new System.Drawing.Point(288, 100);
			this.clearButton.Name = "clearButton";
			this.clearButton.Size = new System.Drawing.Size(72, 28);
			this.clearButton.TabIndex = 7;
			this.clearButton.Text = "Clear";
			this.clearButton.Click += new System.EventHandler(this.clearButton_Click);
			// 
			// chainBox
			// 
			this.chainBox.DisplayMember = "LSINAME";
			this.chainBox.Location = new System.Drawing.Point(100, 100);
			this.chainBox.Name = "chainBox";
			this.chainBox.Size = new System.Drawing.Size(180, 100);
			this.chainBox.TabIndex = 8;
			// 
			// startButton
			// 
			this.startButton.Location = new System.Drawing.Point(100, 212);
			this.startButton.Name = "startButton";
			this.startButton.Size = new System.Drawing.Size(84, 28);
			this.startButton.TabIndex = 9;
			this.startButton.Text = "Start";
			this.startButton.Click += new System.EventHandler(this.startButton_Click);
			// 
			// stopButton
			// 
			this.stopButton.Location = new System.Drawing.Point(196, 212);
			this.stopButton.Name = "stopButton";
			this.stopButton.Size = new System.Drawing.Size(84, 28);
			this.stopButton.TabIndex = 10;
			this.stopButton.Text = "Stop";
			this.stopButton.Click += new System.EventHandler(this.stopButton_Click);
			// 
			// nameLabel
			// 
			this.nameLabel.Location = new System.Drawing.Point(12, 252);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(348, 32);
			this.nameLabel.TabIndex = 11;
			// 
			// clockLabel
			// 
			this.clockLabel.Location = new System.Drawing.Point(12, 288);
			this.clockLabel.Name = "clockLabel";
			this.clockLabel.Size = new System.Drawing.Size(348, 16);
			this.clockLabel.TabIndex = 12;
			// 
			// timer1
			// 
			this.timer1.Interval = 500;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(372, 316);
			this.Controls.Add(this.clockLabel);
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.stopButton);
			this.Controls.Add(this.startButton);
			this.Controls.Add(this.chainBox);
			this.Controls.Add(this.clearButton);
			this.Controls.Add(this.addButton);
			this.Controls.Add(this.deviceBox);
			this.Controls.Add(this.deviceLabel);
			this.Controls.Add(this.portBox);
			this.Controls.Add(this.portLabel);
			this.Controls.Add(this.cableBox);
			this.Controls.Add(this.cableLabel);
			this.Name = "MainForm";
			this.Text = "obmevia";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The first chip in the list is the one nearest TDI.
		/// </summary>
		private void addButton_Click(object sender, System.EventArgs e)
		{
			// deviceBox holds Type objects and shows them by Name, so each Add creates a new
			// instance of the chosen chip type.
			chainBox.Items.Add(System.Activator.CreateInstance((System.Type)deviceBox.SelectedItem));
		}

		private void clearButton_Click(object sender, System.EventArgs e)
		{
			chainBox.Items.Clear();
		}

		/// <summary>
		/// An X in the expected capture fits either bit.
		/// </summary>
		public static bool CaptureFits(string captured, string expected)
		{
			// For example, captured 10 fits expected 1X, but 00 does not because the first bit
			// differs. Strings of different lengths never fit.
			if (captured.Length != expected.Length) return false;
			for (int i = 0; i < expected.Length; i++)
				if (expected[i] != 'X' && expected[i] != captured[i]) return false;
			return true;
		}

		private void startButton_Click(object sender, System.EventArgs e)
		{
			if (chainBox.Items.Count == 0)
			{
				MessageBox.Show(this, "Add a chip to the chain first.", this.Text);
				return;
			}
			// A second Start first ends the running session, so only one cable is open and the
			// timer samples only the new chain.
			if (cable != null) stopButton_Click(sender, e);
			DeviceChain dc = null;
			// The chain is built from the last item back, so the first item is outermost. With
			// items A and B this gives DeviceChain(A, DeviceChain(B, null)).
			for (int i = chainBox.Items.Count - 1; i >= 0; i--)
				dc = new DeviceChain((JtagDevice)chainBox.Items[i], dc);
			// The port is read as hexadecimal, so the default text 378 gives 0x378, which is 888.
			int port = System.Convert.ToInt32(portBox.Text, 16);
			JtagCable jc;
			// The cases follow the order of the items in cableBox, and any index past 2 gives
			// FTDI232Cable.
			switch (cableBox.SelectedIndex)
			{
				case 0: jc = new ByteBlasterII(port); break;
				case 1: jc = new ByteBlasterMV(port); break;
				case 2: jc = new XilinxParallel(port); break;
				default: jc = new FTDI232Cable(port); break;
			}
			// The parallel cables return giveio's status, 0 on error; FTDI232Cable returns 0 on
			// success.
			int stat = jc.Open();
			if ((jc is FTDI232Cable) ? stat != 0 : stat == 0)
			{
				MessageBox.Show(this, "Cannot open " + cableBox.Text + " (" + stat + ")", this.Text);
				return;
			}
			JtagPort p = new JtagPort(jc);
			p.RunTestIdle();
			// The bits shifted out while the chain's SAMPLE instruction is loaded are the capture
			// checked below.
			string captured = p.InstPath(dc.GetInstruction("SAMPLE"));
			if (!CaptureFits(captured, dc.INSTRUCTION_CAPTURE))
			{
				MessageBox.Show(this, "Instruction capture " + captured + " does not fit " + dc.INSTRUCTION_CAPTURE, this.Text);
				// The cable is closed here because cable is not yet set, so Stop would not close
				// it.
				jc.Close();
				return;
			}
			cable = jc;
			jp = p;
			chain = dc;
			nameLabel.Text = chain.LSINAME;
			clockLabel.Text = "TAP_SCAN_CLOCK " + chain.TAP_SCAN_CLOCK + " Hz";
			chain.showViewForm();
			timer1.Start();
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			// Each tick shifts zeros through the whole boundary register and passes the bits
			// shifted out to the chain. Under SAMPLE, a standard JTAG instruction, the zeros only
			// fill the register and are not driven onto the pins.
			chain.SendSignal(jp.DataPath(new string('0', chain.BOUNDARY_LENGTH)));
		}

		private void stopButton_Click(object sender, System.EventArgs e)
		{
			// Stop with nothing running does nothing.
			if (cable == null) return;
			// The timer is stopped first so that no later tick shifts through the closed cable.
			timer1.Stop();
			chain.disposeViewForm();
			cable.Close();
			cable = null;
		}
	}
}
