/*
 * A setup window with two track bars, each 0 to 100: one for the music and one for the music after
 * a jingle. When the settings name a music source, constructing it opens a mixer session and keeps
 * that source's fader in static fields. Each new instance overwrites those fields.
 */
using System.Windows.Forms;
using Mixer;

namespace ptt_deluxe
{
	public class PTT_Setup : Form
	{
		public static MixerSession GewählteSession;
		public static MixerControl Controll_Musikfader;
		private Label label_musik;
		private Label label_soll_musik;
		public TrackBar trackBar_musik;
		public TrackBar trackBar_soll_musik;
		public PTT_Setup()
		{
			InitializeComponent();
			// An outside music source is dimmed through the fader of its mixer line.
			if (Properties.Settings.Default.musikquelle != "")
			{
				GewählteSession = new MixerSession();
				Controll_Musikfader = GewählteSession.Fader(Properties.Settings.Default.musikquelle);
			}
		}
		private void InitializeComponent()
		{
			this.label_musik = new System.Windows.Forms.Label();
			this.trackBar_musik = new System.Windows.Forms.TrackBar();
			this.label_soll_musik = new System.Windows.Forms.Label();
			this.trackBar_soll_musik = new System.Windows.Forms.TrackBar();
			base.SuspendLayout();
			this.label_musik.AutoSize = true;
			this.label_musik.Location = new System.Drawing.Point(12, 12);
			this.label_musik.Name = "label_musik";
			this.label_musik.Text = "Musik";
			this.trackBar_musik.Location = new System.Drawing.Point(12, 32);
			this.trackBar_musik.Maximum = 100;
			this.trackBar_musik.Name = "trackBar_musik";
			this.trackBar_musik.Size = new System.Drawing.Size(300, 45);
			this.trackBar_musik.TickFrequency = 10;
			this.trackBar_musik.Value = 100;
			this.label_soll_musik.AutoSize = true;
			this.label_soll_musik.Location = new System.Drawing.Point(12, 84);
			this.label_soll_musik.Name = "label_soll_musik";
			this.label_soll_musik.Text = "Musik nach dem Jingle";
			this.trackBar_soll_musik.Location = new System.Drawing.Point(12, 104);
			this.trackBar_soll_musik.Maximum = 100;
			this.trackBar_soll_musik.Name = "trackBar_soll_musik";
			this.trackBar_soll_musik.Size = new System.Drawing.Size(300, 45);
			this.trackBar_soll_musik.TickFrequency = 10;
			this.trackBar_soll_musik.Value = 100;
			base.ClientSize = new System.Drawing.Size(324, 160);
			base.Controls.Add(this.label_musik);
			base.Controls.Add(this.trackBar_musik);
			base.Controls.Add(this.label_soll_musik);
			base.Controls.Add(this.trackBar_soll_musik);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			base.MaximizeBox = false;
			base.Name = "PTT_Setup";
			this.Text = "PTT Setup";
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
