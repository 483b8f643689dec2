/*
 * Runs up to six jingle slots, each a button in a flow panel, whose paths and labels are loaded
 * from and saved to the application settings. Slot data is kept in parallel lists, all indexed by
 * the button's position in jinglebuttons. A button click creates and plays a BASS stream, starts a
 * 100 ms per-slot timer, and lowers the music. The music is lowered either on the playlist
 * stream's BASS volume or, for an external source, through a trackbar and a mixer control. A
 * shared counter of running jingles makes the music fade back only once the last jingle ends, or
 * reaches its set seconds before the end.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Un4seen.Bass;
using Un4seen.Bass.AddOn.Fx;
using Un4seen.Bass.AddOn.Tags;

namespace ptt_deluxe
{
	public class Jingleplayer : Form
	{
		/// <summary>
		/// Reused by the settings button; it is recreated there if showing it fails.
		/// </summary>
		private Jingleplayer_Setup setup = new Jingleplayer_Setup();
		private PTT_Setup ptt_setup;
		/// <summary>
		/// Count of jingles that have lowered the music and not yet released it. Dimme_lautstärke
		/// raises it and Reset_Lautstärke lowers it, and only a drop below one fades the music
		/// back.
		/// </summary>
		private int laufendeJingles;
		public static string buttonname = "";
		/// <summary>
		/// Target for a fade back up: a BASS volume for the internal source, or a trackbar value
		/// for the external source.
		/// </summary>
		private float ursprungslautstärke;
		/// <summary>
		/// Music level during a jingle, in different units per source. It is musiklautstärke itself
		/// for the trackbar path, and musiklautstärke / 100 on the 0..1 BASS volume scale for the
		/// internal path.
		/// </summary>
		public static float lautstärkebeijingle;
		/// <summary>
		/// Volume the internal fade timers step from, 0.1 per tick.
		/// </summary>
		private float aktuellelautstärke;
		public static int musiklautstärke;
		public static int fadein;
		public static int fadeout;
		public static int fadeouttime;
		public static int jinglelautstärke;
		private TAG_INFO taginfo;
		private IContainer components;
		private ContextMenuStrip contextMenuStrip1;
		private ToolStripMenuItem umbenennenToolStripMenuItem;
		private Button button_setup;
		private Timer timer_leiser;
		private Timer timer_lauter;
		private ToolStripMenuItem entfernenToolStripMenuItem;
		private Timer timer_externLeiser;
		private Timer timer_externLauter;
		private FlowLayoutPanel flowLayoutPanel1;
		private BASS_BFX_DAMP damp = new BASS_BFX_DAMP();
		private Form umbenennen = new Umbenennen();
		/// <summary>
		/// One stream handle per slot, where 0 means no stream has been created yet; it is cleared
		/// and refilled with zeros on each load.
		/// </summary>
		public static List<int> jinglestreams = new List<int>();
		private List<string> jinglepfade = new List<string>();
		private List<Timer> jingletimer = new List<Timer>();
		/// <summary>
		/// Set when the slot's timer has found the run finished, so the next part of the same tick
		/// resets the button.
		/// </summary>
		private List<bool> resets = new List<bool>();
		/// <summary>
		/// Set once the slot has released its share of the music dimming in this run, which guards
		/// against calling Reset_Lautstärke twice.
		/// </summary>
		private List<bool> resets_2 = new List<bool>();
		private List<string> jingletexte = new List<string>();
		/// <summary>
		/// Duration of the slot's file in whole seconds, read from its tags at start and used for
		/// the countdown.
		/// </summary>
		private List<int> titeldauer_streams = new List<int>();
		private int jingleanzahl = 6;
		private List<Button> jinglebuttons = new List<Button>();
		public Jingleplayer(PTT_Setup pset)
		{
			InitializeComponent();
			Player.SetDoubleBuffered(flowLayoutPanel1);
			ptt_setup = pset;
		}
		/// <summary>
		/// The form size is scaled by the stored X and Y factors, and the FX add-on is loaded
		/// before any slot can apply the damp effect.
		/// </summary>
		private void Jingleplayer_Load(object sender, EventArgs e)
		{
			Width = Convert.ToInt32(340f * Properties.Settings.Default.faktorX);
			Height = Convert.ToInt32(365f * Properties.Settings.Default.faktorY);
			BassFx.LoadMe();
			Laden();
		}
		/// <summary>
		/// Rebuilds all slots from settings, clearing every parallel list first so that index i
		/// lines up across all of them. The window is also marked as shown in the saved settings.
		/// </summary>
		private void Laden()
		{
			Application.DoEvents();
			jingleanzahl = 0;
			jinglebuttons.Clear();
			jinglepfade.Clear();
			jingletexte.Clear();
			jinglestreams.Clear();
			titeldauer_streams.Clear();
			resets.Clear();
			resets_2.Clear();
			jingletimer.Clear();
			jingleanzahl = 6;
			jinglelautstärke = Properties.Settings.Default.jinglelautstärke;
			musiklautstärke = Properties.Settings.Default.musiklautstärke_beiJingle;
			fadeout = Properties.Settings.Default.fadeout;
			fadein = Properties.Settings.Default.fadein;
			fadeouttime = Properties.Settings.Default.fadeouttime;
			Location = Properties.Settings.Default.jingleplayer_pos;
			Properties.Settings.Default.zeige_jingleplayer = true;
			Properties.Settings.Default.Save();
			flowLayoutPanel1.Controls.Clear();
			flowLayoutPanel1.VerticalScroll.Enabled = false;
			flowLayoutPanel1.HorizontalScroll.Enabled = false;
			for (int j = 0; j < jingleanzahl; j++)
			{
				resets.Add(false);
				resets_2.Add(false);
				titeldauer_streams.Add(0);
				jinglestreams.Add(0);
				try
				{
					// A single space in the stored collection means an empty slot, and an index
					// beyond the stored count throws and is caught, so the slot also falls back to
					// "".
					if (Properties.Settings.Default.jinglepfade[j] != " ")
					{
						jinglepfade.Add(Properties.Settings.Default.jinglepfade[j]);
					}
					else
					{
						jinglepfade.Add("");
					}
				}
				catch
				{
					jinglepfade.Add("");
				}
				try
				{
					if (Properties.Settings.Default.jingletexte[j] != " ")
					{
						jingletexte.Add(Properties.Settings.Default.jingletexte[j]);
					}
					else
					{
						jingletexte.Add("");
					}
				}
				catch
				{
					jingletexte.Add("");
				}
			}
			// Each slot gets its own timer, all sharing timer_Tick, which finds its slot by
			// reference. The button names run from button_jingle1 to button_jingle6, and the menu
			// handlers match slots by that name.
			for (int i = 0; i < jingleanzahl; i++)
			{
				Timer timer = new Timer();
				timer.Interval = 100;
				timer.Tick += timer_Tick;
				jingletimer.Add(timer);
				Button button = new Button();
				button.Height = Convert.ToInt32(43f * Properties.Settings.Default.faktorY);
				button.ContextMenuStrip = contextMenuStrip1;
				button.Name = "button_jingle" + (i + 1);
				button.Width = Convert.ToInt32(325f * Properties.Settings.Default.faktorX);
				button.Click += button_jingle_Click;
				button.DragDrop += button_jingle_DragDrop;
				button.DragEnter += button_jingle_DragEnter;
				button.AllowDrop = true;
				// Label is the text plus the file's duration, or "--:--" when there is no path; a
				// slot without text shows "Jingle n".
				if (jingletexte[i] != "")
				{
					if (jinglepfade[i] != "")
					{
						button.Text = jingletexte[i] + "\r\n" + Playliste.titeldauer(jinglepfade[i]);
					}
					else
					{
						button.Text = jingletexte[i] + "\r\n--:--";
					}
				}
				else
				{
					button.Text = "Jingle " + (i + 1) + "\r\n--:--";
				}
				jinglebuttons.Add(button);
			}
			flowLayoutPanel1.Controls.AddRange(jinglebuttons.ToArray());
		}
		/// <summary>
		/// Stops every timer except the two external fade timers, saves settings, frees all streams
		/// and puts the playlist stream back at Player.solllautstärke.
		/// </summary>
		private void Jingleplayer_FormClosing(object sender, FormClosingEventArgs e)
		{
			foreach (Timer item in jingletimer)
			{
				item.Enabled = false;
			}
			timer_leiser.Enabled = false;
			timer_lauter.Enabled = false;
			setup.Close();
			Properties.Settings.Default.fadein = fadein;
			Properties.Settings.Default.fadeout = fadeout;
			Properties.Settings.Default.fadeouttime = fadeouttime;
			Properties.Settings.Default.musiklautstärke_beiJingle = musiklautstärke;
			Properties.Settings.Default.jinglelautstärke = jinglelautstärke;
			Properties.Settings.Default.jingleplayer_pos = Location;
			Properties.Settings.Default.jinglepfade.Clear();
			Properties.Settings.Default.jinglepfade.AddRange(jinglepfade.ToArray());
			Properties.Settings.Default.jingletexte.Clear();
			Properties.Settings.Default.jingletexte.AddRange(jingletexte.ToArray());
			Properties.Settings.Default.Save();
			stop();
			ursprungslautstärke = Player.solllautstärke;
			Bass.BASS_ChannelSetAttribute(Playliste.stream_jetzt, BASSAttribute.BASS_ATTRIB_VOL, ursprungslautstärke);
			// A user close is cancelled and the form is only hidden, and it is marked as not
			// shown. Other close reasons are not cancelled.
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				Properties.Settings.Default.zeige_jingleplayer = false;
				Properties.Settings.Default.Save();
				Hide();
			}
			Hide();
		}
		/// <summary>
		/// Toggles the slot: a slot that is not playing starts, and a playing one stops and
		/// releases its dimming. The slot index is the sender's position in jinglebuttons.
		/// </summary>
		private void button_jingle_Click(object sender, EventArgs e)
		{
			int num = 0;
			foreach (Button jinglebutton in jinglebuttons)
			{
				if (jinglebutton == sender)
				{
					break;
				}
				num++;
			}
			// The active state is compared by its enum name, so paused or stalled streams also
			// count as not playing and will restart.
			if (Bass.BASS_ChannelIsActive(jinglestreams[num]).ToString() != "BASS_ACTIVE_PLAYING")
			{
				if (File.Exists(jinglepfade[num]))
				{
					// A new stream handle is made on every start; the finished handle in this slot is
					// freed first, since once replaced nothing could free it.
					Bass.BASS_StreamFree(jinglestreams[num]);
					jinglestreams[num] = Bass.BASS_StreamCreateFile(jinglepfade[num], 0L, 0L, BASSFlag.BASS_DEFAULT);
					taginfo = new TAG_INFO(jinglepfade[num]);
					BassTags.BASS_TAG_GetFromFile(jinglestreams[num], taginfo);
					// Tag duration in seconds, rounded to an int; timer_Tick counts down from it.
					titeldauer_streams[num] = Convert.ToInt32(taginfo.duration);
					// Slider value 0..100 mapped to BASS volume, for example 80 becomes 0.8.
					Bass.BASS_ChannelSetAttribute(jinglestreams[num], BASSAttribute.BASS_ATTRIB_VOL, jinglelautstärke / 100f);
					// A new damp effect with the hard preset is added to every new stream.
					int handle = Bass.BASS_ChannelSetFX(jinglestreams[num], BASSFXType.BASS_FX_BFX_DAMP, 0);
					damp.Preset_Hard();
					Bass.BASS_FXSetParameters(handle, damp);
					Bass.BASS_ChannelPlay(jinglestreams[num], restart: false);
					jinglebuttons[num].ForeColor = Color.Red;
					jingletimer[num].Enabled = true;
					Dimme_lautstärke();
				}
				else
				{
					// A vanished file clears the slot back to its default label and an empty path.
					jingletexte[num] = "Jingle " + (num + 1);
					jinglebuttons[num].Text = jingletexte[num] + "\r\n--:--";
					jinglepfade[num] = "";
				}
			}
			else
			{
				jinglebuttons[num].ForeColor = Color.Black;
				Bass.BASS_ChannelStop(jinglestreams[num]);
				Bass.BASS_StreamFree(jinglestreams[num]);
				// Skipped if the slot's run has already ended or its fade-back already happened, so
				// laufendeJingles is not decremented twice.
				if (jingletimer[num].Enabled && !resets_2[num])
				{
					Reset_Lautstärke();
				}
				// Clearing both flags and the slot timer leaves the slot ready for a fresh start.
				jingletimer[num].Enabled = false;
				resets[num] = false;
				resets_2[num] = false;
				timer_leiser.Enabled = false;
				jinglebuttons[num].Text = jingletexte[num] + "\r\n" + Playliste.titeldauer(jinglepfade[num]);
			}
		}
		/// <summary>
		/// Stops and frees the slot's stream, releases its dimming if still held, and returns the
		/// slot to its default empty state.
		/// </summary>
		private void Gelöscht(int num)
		{
			jinglebuttons[num].ForeColor = Color.Black;
			Bass.BASS_ChannelStop(jinglestreams[num]);
			Bass.BASS_StreamFree(jinglestreams[num]);
			// Skipped if the slot is not playing or this run's fade-back already happened, so
			// laufendeJingles is not decremented twice.
			if (jingletimer[num].Enabled && !resets_2[num])
			{
				Reset_Lautstärke();
			}
			jingletimer[num].Enabled = false;
			resets_2[num] = false;
			jingletexte[num] = "Jingle " + (num + 1);
			jinglebuttons[num].Text = jingletexte[num] + "\r\n--:--";
			jinglepfade[num] = "";
		}
		/// <summary>
		/// Only the first dropped file is used, and only if Playliste accepts its extension. Other
		/// drops leave the slot unchanged.
		/// </summary>
		private void button_jingle_DragDrop(object sender, DragEventArgs e)
		{
			int num = 0;
			foreach (Button jinglebutton in jinglebuttons)
			{
				if (jinglebutton == sender)
				{
					break;
				}
				num++;
			}
			string[] dateien = (string[])e.Data.GetData(DataFormats.FileDrop, autoConvert: false);
			if (dateien != null && Playliste.dateiendungOK(dateien[0]))
			{
				jinglepfade[num] = dateien[0];
				// Names of 42 characters or more are cut to the first 42, for both the label and
				// the saved text.
				if (Path.GetFileNameWithoutExtension(jinglepfade[num]).Length < 42)
				{
					jinglebuttons[num].Text = Path.GetFileNameWithoutExtension(jinglepfade[num]) + "\r\n" + Playliste.titeldauer(jinglepfade[num]);
					jingletexte[num] = Path.GetFileNameWithoutExtension(jinglepfade[num]);
				}
				else
				{
					jinglebuttons[num].Text = Path.GetFileNameWithoutExtension(jinglepfade[num]).Substring(0, 42) + "\r\n" + Playliste.titeldauer(jinglepfade[num]);
					jingletexte[num] = Path.GetFileNameWithoutExtension(jinglepfade[num]).Substring(0, 42);
				}
			}
		}
		private void button_jingle_DragEnter(object sender, DragEventArgs e)
		{
			e.Effect = DragDropEffects.All;
		}
		/// <summary>
		/// Show throws on a form that has been closed and disposed; a fresh setup form is made
		/// then.
		/// </summary>
		private void button_setup_Click(object sender, EventArgs e)
		{
			try
			{
				setup.Show();
			}
			catch
			{
				setup = new Jingleplayer_Setup();
				setup.Show();
			}
		}
		/// <summary>
		/// The slot is found through the context menu's source button, matched by Name. After the
		/// modal rename dialog closes, a non-empty buttonname becomes the slot text, and it is
		/// cleared either way.
		/// </summary>
		private void umbenennenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ContextMenuStrip contextMenuStrip = ((ToolStripMenuItem)sender).Owner as ContextMenuStrip;
			Button button = (Button)contextMenuStrip.SourceControl;
			umbenennen.ShowDialog();
			int num = 0;
			foreach (Button item in jinglebuttons)
			{
				if (item.Name == button.Name)
				{
					if (buttonname != "")
					{
						jingletexte[num] = buttonname;
						item.Text = buttonname + "\r\n" + Playliste.titeldauer(jinglepfade[num]);
					}
					buttonname = "";
					break;
				}
				num++;
			}
		}
		/// <summary>
		/// Clears the text and path here and again in Gelöscht, which also stops any running
		/// stream.
		/// </summary>
		private void entfernenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ContextMenuStrip contextMenuStrip = ((ToolStripMenuItem)sender).Owner as ContextMenuStrip;
			Button button = (Button)contextMenuStrip.SourceControl;
			int num = 0;
			foreach (Button item in jinglebuttons)
			{
				if (item.Name == button.Name)
				{
					jingletexte[num] = "Jingle " + (num + 1);
					item.Text = jingletexte[num] + "\r\n--:--";
					jinglepfade[num] = "";
					Gelöscht(num);
					break;
				}
				num++;
			}
		}
		/// <summary>
		/// Adds one running jingle and cancels any fade back up, so a new jingle during a fade-in
		/// dims again.
		/// </summary>
		private void Dimme_lautstärke()
		{
			laufendeJingles++;
			timer_lauter.Enabled = false;
			timer_externLauter.Enabled = false;
			// External path: a non-empty music source, a chosen session and MainWindow.unten
			// false. The trackbar steps down every fadeout ms.
			if (PTT_Setup.GewählteSession != null && Properties.Settings.Default.musikquelle != "" & !MainWindow.unten)
			{
				timer_externLeiser.Interval = fadeout;
				lautstärkebeijingle = musiklautstärke;
				timer_externLeiser.Enabled = true;
			}
			// Internal path: the playlist stream is faded from Player.solllautstärke down to the
			// jingle level.
			if (Properties.Settings.Default.musikquelle == "")
			{
				lautstärkebeijingle = musiklautstärke / 100f;
				// A fadeout of 1 means jump at once instead of fading.
				if (fadeout == 1)
				{
					aktuellelautstärke = Player.solllautstärke;
					Bass.BASS_ChannelSetAttribute(Playliste.stream_jetzt, BASSAttribute.BASS_ATTRIB_VOL, lautstärkebeijingle);
					return;
				}
				timer_leiser.Interval = fadeout;
				ursprungslautstärke = Player.solllautstärke;
				aktuellelautstärke = ursprungslautstärke;
				timer_leiser.Enabled = true;
			}
		}
		/// <summary>
		/// Releases one jingle's hold on the dimming. With two jingles running, the first release
		/// only brings the count to 1 and returns; the second fades the music back.
		/// </summary>
		private void Reset_Lautstärke()
		{
			laufendeJingles--;
			if (laufendeJingles >= 1)
			{
				return;
			}
			// Reset to 0 so that an extra release cannot leave the count negative.
			laufendeJingles = 0;
			timer_leiser.Enabled = false;
			timer_externLeiser.Enabled = false;
			if (PTT_Setup.GewählteSession != null && Properties.Settings.Default.musikquelle != "" & !MainWindow.unten)
			{
				timer_externLauter.Interval = fadein;
				// The external fade back targets the trackbar's set value, not the value from
				// before dimming.
				ursprungslautstärke = ptt_setup.trackBar_soll_musik.Value;
				timer_externLauter.Enabled = true;
			}
			// With an external source the BASS stream volume is left alone.
			if (Properties.Settings.Default.musikquelle != "")
			{
				return;
			}
			if (fadein == 1)
			{
				aktuellelautstärke = Player.solllautstärke;
				Bass.BASS_ChannelSetAttribute(Playliste.stream_jetzt, BASSAttribute.BASS_ATTRIB_VOL, Player.solllautstärke);
				return;
			}
			// The fade back starts from the dimmed level, since a fade-down cut short by
			// timer_leiser being disabled might not have reached it.
			aktuellelautstärke = lautstärkebeijingle;
			timer_lauter.Interval = fadein;
			timer_lauter.Enabled = true;
		}
		/// <summary>
		/// Stops and frees every slot's handle, including zero handles of slots never played.
		/// </summary>
		private void stop()
		{
			foreach (int jinglestream in jinglestreams)
			{
				Bass.BASS_ChannelStop(jinglestream);
				Bass.BASS_StreamFree(jinglestream);
			}
		}
		/// <summary>
		/// Runs every 100 ms while a slot plays. It updates the countdown, releases the dimming
		/// once at the set seconds before the end, and resets the slot when the stream stops.
		/// </summary>
		private void timer_Tick(object sender, EventArgs e)
		{
			int num = 0;
			foreach (Timer item in jingletimer)
			{
				if (item == sender)
				{
					break;
				}
				num++;
			}
			// Remaining seconds are the tag duration minus the played position, rounded; for
			// example 30 − 12.4 gives 18, shown as 00:18.
			int restsekunden = Convert.ToInt32(titeldauer_streams[num] - Bass.BASS_ChannelBytes2Seconds(jinglestreams[num], Bass.BASS_ChannelGetPosition(jinglestreams[num])));
			string minuten = (restsekunden / 60).ToString("00");
			string sekunden = (restsekunden % 60).ToString("00");
			string restzeit = minuten + ":" + sekunden;
			jinglebuttons[num].Text = jingletexte[num] + "\r\n" + restzeit;
			// The fadeouttime setting selects which remaining time, 4 down to 1 seconds, triggers
			// the early fade back. Matching on the displayed text works because at 100 ms per tick
			// each second is seen several times.
			if (fadeouttime == 4 & (restzeit == "00:04") && !resets_2[num])
			{
				resets_2[num] = true;
				Reset_Lautstärke();
			}
			if (fadeouttime == 3 & (restzeit == "00:03") && !resets_2[num])
			{
				resets_2[num] = true;
				Reset_Lautstärke();
			}
			if (fadeouttime == 2 & (restzeit == "00:02") && !resets_2[num])
			{
				resets_2[num] = true;
				Reset_Lautstärke();
			}
			if (fadeouttime == 1 & (restzeit == "00:01") && !resets_2[num])
			{
				resets_2[num] = true;
				Reset_Lautstärke();
			}
			// At 00:00 with fadeouttime 0, or when the stream has stopped before any release, the
			// dimming is released and the slot is flagged for reset in this same tick.
			if (((fadeouttime == 0 && (restzeit == "00:00")) || Bass.BASS_ChannelIsActive(jinglestreams[num]).ToString() != "BASS_ACTIVE_PLAYING") && !resets_2[num])
			{
				resets[num] = true;
				resets_2[num] = true;
				Reset_Lautstärke();
			}
			// After an early fade back, resets is still false, so the slot ends through the branch
			// below once BASS reports the stream no longer playing.
			if (resets[num])
			{
				resets[num] = false;
				resets_2[num] = false;
				jingletimer[num].Enabled = false;
				jinglebuttons[num].ForeColor = Color.Black;
				jinglebuttons[num].Text = jingletexte[num] + "\r\n" + Playliste.titeldauer(jinglepfade[num]);
			}
			else if (Bass.BASS_ChannelIsActive(jinglestreams[num]).ToString() != "BASS_ACTIVE_PLAYING")
			{
				// This branch also frees the stream, which the resets branch above does not do.
				Bass.BASS_ChannelStop(jinglestreams[num]);
				Bass.BASS_StreamFree(jinglestreams[num]);
				resets[num] = false;
				resets_2[num] = false;
				jingletimer[num].Enabled = false;
				jinglebuttons[num].ForeColor = Color.Black;
				jinglebuttons[num].Text = jingletexte[num] + "\r\n" + Playliste.titeldauer(jinglepfade[num]);
			}
		}
		/// <summary>
		/// Each tick lowers the playlist volume by 0.1, so going from 1.0 to 0.3 takes about seven
		/// ticks of fadeout ms each. It also disables timer_lauter so the two fades cannot run
		/// together.
		/// </summary>
		private void timer_leiser_Tick(object sender, EventArgs e)
		{
			timer_lauter.Enabled = false;
			if (aktuellelautstärke > lautstärkebeijingle)
			{
				aktuellelautstärke -= 0.1f;
				Bass.BASS_ChannelSetAttribute(Playliste.stream_jetzt, BASSAttribute.BASS_ATTRIB_VOL, aktuellelautstärke);
				return;
			}
			timer_leiser.Enabled = false;
			Playliste.Volume = lautstärkebeijingle;
		}
		/// <summary>
		/// Mirrors timer_leiser_Tick upward to Player.solllautstärke, disabling timer_leiser first.
		/// </summary>
		private void timer_lauter_Tick(object sender, EventArgs e)
		{
			timer_leiser.Enabled = false;
			if (aktuellelautstärke < Player.solllautstärke)
			{
				aktuellelautstärke += 0.1f;
				Bass.BASS_ChannelSetAttribute(Playliste.stream_jetzt, BASSAttribute.BASS_ATTRIB_VOL, aktuellelautstärke);
				return;
			}
			// Once the music is back up, the jingle streams are stopped and freed, but not while a
			// jingle still plays the seconds after its fade-back.
			if (!jingletimer.Exists(item => item.Enabled))
			{
				stop();
			}
			timer_lauter.Enabled = false;
			Playliste.Volume = Player.solllautstärke;
		}
		/// <summary>
		/// Steps the music trackbar down by 10 per tick toward musiklautstärke, and the mixer
		/// control follows the trackbar.
		/// </summary>
		private void timer_externLeiser_Tick(object sender, EventArgs e)
		{
			if (ptt_setup.trackBar_musik.Value > musiklautstärke)
			{
				try
				{
					// A step past the trackbar's minimum throws, and the catch clamps to the
					// target instead.
					ptt_setup.trackBar_musik.Value -= 10;
				}
				catch
				{
					ptt_setup.trackBar_musik.Value = musiklautstärke;
				}
				PTT_Setup.Controll_Musikfader.Parent.ControlVolume.set_Volume(0, ptt_setup.trackBar_musik.Value);
				// The right channel is set only on a two-channel control; channel 0 is always set.
				if (PTT_Setup.Controll_Musikfader.Parent.ControlVolume.Channels == 2)
				{
					PTT_Setup.Controll_Musikfader.Parent.ControlVolume.set_Volume(1, ptt_setup.trackBar_musik.Value);
				}
			}
			else
			{
				ptt_setup.trackBar_musik.Value = musiklautstärke;
				PTT_Setup.Controll_Musikfader.Parent.ControlVolume.set_Volume(0, ptt_setup.trackBar_musik.Value);
				if (PTT_Setup.Controll_Musikfader.Parent.ControlVolume.Channels == 2)
				{
					PTT_Setup.Controll_Musikfader.Parent.ControlVolume.set_Volume(1, ptt_setup.trackBar_musik.Value);
				}
				timer_externLeiser.Enabled = false;
			}
		}
		/// <summary>
		/// Steps the trackbar up by 10 per tick toward ursprungslautstärke, clamping through the
		/// catch when a step leaves the trackbar's range, then stops at the target.
		/// </summary>
		private void timer_externLauter_Tick(object sender, EventArgs e)
		{
			if (ptt_setup.trackBar_musik.Value < ursprungslautstärke)
			{
				try
				{
					ptt_setup.trackBar_musik.Value += 10;
				}
				catch
				{
					ptt_setup.trackBar_musik.Value = (int)ursprungslautstärke;
				}
				PTT_Setup.Controll_Musikfader.Parent.ControlVolume.set_Volume(0, ptt_setup.trackBar_musik.Value);
				if (PTT_Setup.Controll_Musikfader.Parent.ControlVolume.Channels == 2)
				{
					PTT_Setup.Controll_Musikfader.Parent.ControlVolume.set_Volume(1, ptt_setup.trackBar_musik.Value);
				}
			}
			else
			{
				ptt_setup.trackBar_musik.Value = (int)ursprungslautstärke;
				PTT_Setup.Controll_Musikfader.Parent.ControlVolume.set_Volume(0, ptt_setup.trackBar_musik.Value);
				if (PTT_Setup.Controll_Musikfader.Parent.ControlVolume.Channels == 2)
				{
					PTT_Setup.Controll_Musikfader.Parent.ControlVolume.set_Volume(1, ptt_setup.trackBar_musik.Value);
				}
				timer_externLauter.Enabled = false;
			}
		}
		/// <summary>
		/// Disposes the designer container, which holds the four fade timers and the context menu
		/// but not the per-slot timers.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Builds the fixed controls: the setup button docked at the bottom, the top-down flow
		/// panel filling the rest, the menu, and the four fade timers. The jingle buttons are added
		/// later, in Laden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ptt_deluxe.Jingleplayer));
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.umbenennenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.entfernenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.button_setup = new System.Windows.Forms.Button();
			this.timer_leiser = new System.Windows.Forms.Timer(this.components);
			this.timer_lauter = new System.Windows.Forms.Timer(this.components);
			this.timer_externLeiser = new System.Windows.Forms.Timer(this.components);
			this.timer_externLauter = new System.Windows.Forms.Timer(this.components);
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.contextMenuStrip1.SuspendLayout();
			base.SuspendLayout();
			this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.umbenennenToolStripMenuItem, this.entfernenToolStripMenuItem });
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(167, 52);
			this.umbenennenToolStripMenuItem.Name = "umbenennenToolStripMenuItem";
			this.umbenennenToolStripMenuItem.Size = new System.Drawing.Size(166, 24);
			this.umbenennenToolStripMenuItem.Text = "Umbenennen";
			this.umbenennenToolStripMenuItem.Click += new System.EventHandler(umbenennenToolStripMenuItem_Click);
			this.entfernenToolStripMenuItem.Name = "entfernenToolStripMenuItem";
			this.entfernenToolStripMenuItem.Size = new System.Drawing.Size(166, 24);
			this.entfernenToolStripMenuItem.Text = "Entfernen";
			this.entfernenToolStripMenuItem.Click += new System.EventHandler(entfernenToolStripMenuItem_Click);
			this.button_setup.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.button_setup.Location = new System.Drawing.Point(0, 389);
			this.button_setup.Margin = new System.Windows.Forms.Padding(4);
			this.button_setup.Name = "button_setup";
			this.button_setup.Size = new System.Drawing.Size(380, 28);
			this.button_setup.TabIndex = 1;
			this.button_setup.Text = "Einstellungen";
			this.button_setup.UseVisualStyleBackColor = true;
			this.button_setup.Click += new System.EventHandler(button_setup_Click);
			this.timer_leiser.Tick += new System.EventHandler(timer_leiser_Tick);
			this.timer_lauter.Tick += new System.EventHandler(timer_lauter_Tick);
			this.timer_externLeiser.Tick += new System.EventHandler(timer_externLeiser_Tick);
			this.timer_externLauter.Tick += new System.EventHandler(timer_externLauter_Tick);
			this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
			this.flowLayoutPanel1.Size = new System.Drawing.Size(380, 389);
			this.flowLayoutPanel1.TabIndex = 3;
			base.AutoScaleDimensions = new System.Drawing.SizeF(8f, 16f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(380, 417);
			base.Controls.Add(this.flowLayoutPanel1);
			base.Controls.Add(this.button_setup);
			base.DoubleBuffered = true;
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			base.Icon = ((System.Drawing.Icon)resources.GetObject("$this.Icon"));
			base.Margin = new System.Windows.Forms.Padding(4);
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "Jingleplayer";
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Jingleplayer";
			base.TopMost = true;
			base.FormClosing += new System.Windows.Forms.FormClosingEventHandler(Jingleplayer_FormClosing);
			base.Load += new System.EventHandler(Jingleplayer_Load);
			this.contextMenuStrip1.ResumeLayout(false);
			base.ResumeLayout(false);
		}
	}
}
