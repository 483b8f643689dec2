/*
 * Edits five jingle-player values in a small settings window. On Load the number boxes copy
 * Jingleplayer's static fields, and each box's ValueChanged handler writes its value straight
 * back. A change therefore applies at once, with no confirm or cancel step. InitializeComponent
 * builds the boxes, sets their ranges and wires the handlers and the Load event.
 */
using System;
using System.Windows.Forms;

namespace ptt_deluxe
{
	public class Jingleplayer_Setup : Form
	{
		private Label label_jinglelautstärke;
		private Label label_musiklautstärke;
		private Label label_fadeout;
		private Label label_fadein;
		private Label label_fadeouttime;
		private NumericUpDown numericUpDown_jinglelautstärke;
		private NumericUpDown numericUpDown_musiklautstärke;
		private NumericUpDown numericUpDown_fadeout;
		private NumericUpDown numericUpDown_fadein;
		private NumericUpDown numericUpDown_fadeouttime;
		public Jingleplayer_Setup()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Load runs after InitializeComponent has wired ValueChanged, so each assignment here also
		/// fires its handler, which writes the same value back. A stored value outside a box's
		/// Minimum and Maximum makes the assignment throw; boxes without their own limits keep
		/// NumericUpDown's default of 0 to 100.
		/// </summary>
		private void Jingleplayer_Setup_Load(object sender, EventArgs e)
		{
			numericUpDown_jinglelautstärke.Value = Jingleplayer.jinglelautstärke;
			numericUpDown_musiklautstärke.Value = Jingleplayer.musiklautstärke;
			numericUpDown_fadeout.Value = Jingleplayer.fadeout;
			numericUpDown_fadein.Value = Jingleplayer.fadein;
			numericUpDown_fadeouttime.Value = Jingleplayer.fadeouttime;
		}
		private void numericUpDown_jinglelautstärke_ValueChanged(object sender, EventArgs e)
		{
			Jingleplayer.jinglelautstärke = (int)numericUpDown_jinglelautstärke.Value;
		}
		private void numericUpDown_musiklautstärke_ValueChanged(object sender, EventArgs e)
		{
			Jingleplayer.musiklautstärke = (int)numericUpDown_musiklautstärke.Value;
		}
		private void numericUpDown_fadeout_ValueChanged(object sender, EventArgs e)
		{
			Jingleplayer.fadeout = (int)numericUpDown_fadeout.Value;
		}
		private void numericUpDown_fadein_ValueChanged(object sender, EventArgs e)
		{
			Jingleplayer.fadein = (int)numericUpDown_fadein.Value;
		}
		private void numericUpDown_fadeouttime_ValueChanged(object sender, EventArgs e)
		{
			Jingleplayer.fadeouttime = (int)numericUpDown_fadeouttime.Value;
		}
		private void InitializeComponent()
		{
			this.label_jinglelautstärke = new System.Windows.Forms.Label();
			this.label_musiklautstärke = new System.Windows.Forms.Label();
			this.label_fadeout = new System.Windows.Forms.Label();
			this.label_fadein = new System.Windows.Forms.Label();
			this.label_fadeouttime = new System.Windows.Forms.Label();
			this.numericUpDown_jinglelautstärke = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown_musiklautstärke = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown_fadeout = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown_fadein = new System.Windows.Forms.NumericUpDown();
			this.numericUpDown_fadeouttime = new System.Windows.Forms.NumericUpDown();
			base.SuspendLayout();
			this.label_jinglelautstärke.AutoSize = true;
			this.label_jinglelautstärke.Location = new System.Drawing.Point(12, 14);
			this.label_jinglelautstärke.Text = "Jingle-Lautstärke (%)";
			this.label_musiklautstärke.AutoSize = true;
			this.label_musiklautstärke.Location = new System.Drawing.Point(12, 44);
			this.label_musiklautstärke.Text = "Musik beim Jingle (%)";
			this.label_fadeout.AutoSize = true;
			this.label_fadeout.Location = new System.Drawing.Point(12, 74);
			this.label_fadeout.Text = "Ausblenden (ms je Schritt)";
			this.label_fadein.AutoSize = true;
			this.label_fadein.Location = new System.Drawing.Point(12, 104);
			this.label_fadein.Text = "Einblenden (ms je Schritt)";
			this.label_fadeouttime.AutoSize = true;
			this.label_fadeouttime.Location = new System.Drawing.Point(12, 134);
			this.label_fadeouttime.Text = "Einblenden Sekunden vor Ende";
			this.numericUpDown_jinglelautstärke.Location = new System.Drawing.Point(220, 12);
			this.numericUpDown_jinglelautstärke.Name = "numericUpDown_jinglelautstärke";
			this.numericUpDown_jinglelautstärke.ValueChanged += new System.EventHandler(numericUpDown_jinglelautstärke_ValueChanged);
			this.numericUpDown_musiklautstärke.Location = new System.Drawing.Point(220, 42);
			this.numericUpDown_musiklautstärke.Name = "numericUpDown_musiklautstärke";
			this.numericUpDown_musiklautstärke.ValueChanged += new System.EventHandler(numericUpDown_musiklautstärke_ValueChanged);
			this.numericUpDown_fadeout.Location = new System.Drawing.Point(220, 72);
			this.numericUpDown_fadeout.Maximum = 1000;
			this.numericUpDown_fadeout.Minimum = 1;
			this.numericUpDown_fadeout.Name = "numericUpDown_fadeout";
			this.numericUpDown_fadeout.ValueChanged += new System.EventHandler(numericUpDown_fadeout_ValueChanged);
			this.numericUpDown_fadein.Location = new System.Drawing.Point(220, 102);
			this.numericUpDown_fadein.Maximum = 1000;
			this.numericUpDown_fadein.Minimum = 1;
			this.numericUpDown_fadein.Name = "numericUpDown_fadein";
			this.numericUpDown_fadein.ValueChanged += new System.EventHandler(numericUpDown_fadein_ValueChanged);
			this.numericUpDown_fadeouttime.Location = new System.Drawing.Point(220, 132);
			this.numericUpDown_fadeouttime.Maximum = 4;
			this.numericUpDown_fadeouttime.Name = "numericUpDown_fadeouttime";
			this.numericUpDown_fadeouttime.ValueChanged += new System.EventHandler(numericUpDown_fadeouttime_ValueChanged);
			base.ClientSize = new System.Drawing.Size(350, 166);
			base.Controls.Add(this.label_jinglelautstärke);
			base.Controls.Add(this.label_musiklautstärke);
			base.Controls.Add(this.label_fadeout);
			base.Controls.Add(this.label_fadein);
			base.Controls.Add(this.label_fadeouttime);
			base.Controls.Add(this.numericUpDown_jinglelautstärke);
			base.Controls.Add(this.numericUpDown_musiklautstärke);
			base.Controls.Add(this.numericUpDown_fadeout);
			base.Controls.Add(this.numericUpDown_fadein);
			base.Controls.Add(this.numericUpDown_fadeouttime);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			base.Name = "Jingleplayer_Setup";
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Jingleplayer Einstellungen";
			base.TopMost = true;
			base.Load += new System.EventHandler(Jingleplayer_Setup_Load);
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
