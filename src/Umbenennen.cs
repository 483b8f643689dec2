/*
 * A small dialog whose OK button, which is also its accept button, hands the typed text to
 * Jingleplayer.buttonname and closes the dialog.
 */
using System;
using System.Windows.Forms;

namespace ptt_deluxe
{
	public class Umbenennen : Form
	{
		private TextBox textBox_name;
		private Button button_ok;
		public Umbenennen()
		{
			InitializeComponent();
		}
		private void button_ok_Click(object sender, EventArgs e)
		{
			Jingleplayer.buttonname = textBox_name.Text;
			// The next rename starts with an empty box that has the focus.
			textBox_name.Clear();
			textBox_name.Select();
			Close();
		}
		private void InitializeComponent()
		{
			this.textBox_name = new System.Windows.Forms.TextBox();
			this.button_ok = new System.Windows.Forms.Button();
			base.SuspendLayout();
			this.textBox_name.Location = new System.Drawing.Point(12, 12);
			this.textBox_name.Name = "textBox_name";
			this.textBox_name.Size = new System.Drawing.Size(260, 22);
			this.textBox_name.TabIndex = 0;
			this.button_ok.Location = new System.Drawing.Point(197, 42);
			this.button_ok.Name = "button_ok";
			this.button_ok.Size = new System.Drawing.Size(75, 26);
			this.button_ok.TabIndex = 1;
			this.button_ok.Text = "OK";
			this.button_ok.UseVisualStyleBackColor = true;
			this.button_ok.Click += new System.EventHandler(button_ok_Click);
			base.AcceptButton = this.button_ok;
			base.ClientSize = new System.Drawing.Size(284, 80);
			base.Controls.Add(this.textBox_name);
			base.Controls.Add(this.button_ok);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "Umbenennen";
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Umbenennen";
			base.TopMost = true;
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
