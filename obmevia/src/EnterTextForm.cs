/*
 * A small dialog asking for one line of text. Its OK and Cancel buttons set DialogResult, so
 * ShowDialog closes and returns which one was pressed. TEXT, MESSAGE and TITLE pass straight
 * through to the text box, the label and the window caption.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace obmevia
{
	/// <summary>
	/// EnterTextForm の概要の説明です。
	/// </summary>
	public class EnterTextForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.RichTextBox msgBox;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Label msgLabel;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public EnterTextForm()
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
			// The components container is disposed only on an explicit Dispose, not from a
			// finalizer.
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
			this.msgBox = new System.Windows.Forms.RichTextBox();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.msgLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// msgBox
			// 
			this.msgBox.Location = new System.Drawing.Point(124, 20);
			this.msgBox.Multiline = false;
			this.msgBox.Name = "msgBox";
			this.msgBox.Size = new System.Drawing.Size(180, 24);
			this.msgBox.TabIndex = 0;
			this.msgBox.Text = "richTextBox1";
			// 
			// button1
			// 
			this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button1.Location = new System.Drawing.Point(44, 72);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(84, 28);
			this.button1.TabIndex = 1;
			this.button1.Text = "OK";
			// 
			// button2
			// 
			this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button2.Location = new System.Drawing.Point(196, 72);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(84, 28);
			this.button2.TabIndex = 2;
			this.button2.Text = "Cancel";
			// 
			// msgLabel
			// 
			this.msgLabel.Location = new System.Drawing.Point(12, 28);
			this.msgLabel.Name = "msgLabel";
			this.msgLabel.Size = new System.Drawing.Size(100, 16);
			this.msgLabel.TabIndex = 3;
			this.msgLabel.Text = "label1";
			// 
			// EnterTextForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(332, 117);
			this.Controls.Add(this.msgLabel);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.msgBox);
			this.Name = "EnterTextForm";
			this.Text = "EnterTextForm";
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Set before showing to replace the designer's placeholder text, and read after closing to
		/// get the entry.
		/// </summary>
		public string TEXT
		{ get { return this.msgBox.Text; } set { this.msgBox.Text = value; } }
		public string MESSAGE
		{ get { return this.msgLabel.Text; } set { this.msgLabel.Text = value; } }
		public string TITLE
		{ get { return this.Text; } set { this.Text = value; } }
	}
}
