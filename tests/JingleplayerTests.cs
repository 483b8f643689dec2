/*
 * xUnit tests that drive the whole program in-process. Each test starts it through Program.Start
 * and finds the jingle player as the setup window's first owned form. It then acts on the six slot
 * buttons as a user would, calling the protected drag-drop and window-procedure handlers through
 * reflection. Waits pump the Windows Forms message loop, so the forms' timers run on the test
 * thread. Sound and mixer come from the stubs, read back through Playliste.Volume and the fader's
 * Values. Each test begins with no saved settings and its own temporary folder for audio files.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using NAudio.Wave;
using ptt_deluxe;
using ptt_deluxe.Properties;
using Xunit;

public class JingleplayerTests : IDisposable
{
	/// <summary>
	/// xUnit makes a new instance for each test, so each test gets a fresh random folder, which
	/// Dispose deletes.
	/// </summary>
	private readonly string ordner = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
	private PTT_Setup ptt_setup;
	private Jingleplayer jingleplayer;
	/// <summary>
	/// Runs once, before the first test's constructor touches Settings, so the first settings load
	/// already uses the tests' folder.
	/// </summary>
	static JingleplayerTests()
	{
		// Mono keeps the settings below XDG_DATA_HOME: the tests' own folder, away from a user's.
		Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
	}
	public JingleplayerTests()
	{
		Directory.CreateDirectory(ordner);
		// Each test begins as a first start does, with no saved settings.
		string einstellungen = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
		if (Directory.Exists(einstellungen))
		{
			Directory.Delete(einstellungen, true);
		}
		// Reload drops the values held in memory, so the shared Default reads the now missing file
		// and falls back to its defaults.
		Settings.Default.Reload();
		// These statics outlive a test, and PTT_Setup sets them only when a music source is named.
		// Clearing them keeps a fader from an earlier test out of the next one.
		PTT_Setup.GewählteSession = null;
		PTT_Setup.Controll_Musikfader = null;
	}
	public void Dispose()
	{
		// ptt_setup stays null when a test ends before Starten.
		ptt_setup?.Close();
		Directory.Delete(ordner, true);
	}
	private void Starten(params string[] args)
	{
		ptt_setup = Program.Start(args);
		// Program.Start shows the jingle player with the setup window as its owner, so it is the
		// first owned form.
		jingleplayer = (Jingleplayer)ptt_setup.OwnedForms[0];
		Warte(() => jingleplayer.Visible);
	}
	private Button Slot(int n)
	{
		// Slots are named button_jingle1 to button_jingle6 and are searched at any depth. A
		// missing name throws at [0].
		return (Button)jingleplayer.Controls.Find("button_jingle" + n, true)[0];
	}
	/// <summary>
	/// At 8 kHz, 8-bit mono, one second is 8000 bytes, so lengths come out exact: 2.5 s writes
	/// 20000 zero bytes.
	/// </summary>
	private string Wav(string name, double sekunden)
	{
		string pfad = Path.Combine(ordner, name);
		using (WaveFileWriter wav = new WaveFileWriter(pfad, new WaveFormat(8000, 8, 1)))
		{
			wav.Write(new byte[(int)(8000 * sekunden)], 0, (int)(8000 * sekunden));
		}
		return pfad;
	}
	private string Mp3(string name, int frames)
	{
		// MPEG-1 Layer III frames of silence: 32 kbit/s, 32 kHz, mono, 144 bytes and 36 ms each.
		byte[] frame = new byte[144];
		frame[0] = 0xFF;
		frame[1] = 0xFB;
		frame[2] = 0x18;
		frame[3] = 0xC0;
		string pfad = Path.Combine(ordner, name);
		// Repeats the one frame. At 36 ms each, 56 frames last about 2.02 s, which the tests
		// expect to show as 00:02.
		File.WriteAllBytes(pfad, Enumerable.Repeat(frame, frames).SelectMany(f => f).ToArray());
		return pfad;
	}
	private static void Ziehen(Button slot, string pfad)
	{
		// Calls OnDragDrop directly, so the slot's DragDrop handler receives a file list without a
		// real drag.
		DataObject daten = new DataObject(DataFormats.FileDrop, new[] { pfad });
		typeof(Control).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(slot, new object[] { new DragEventArgs(daten, 0, 0, 0, DragDropEffects.All, DragDropEffects.All) });
	}
	private static void Menü(Button slot, string eintrag)
	{
		// WM_CONTEXTMENU, as a right click sends it; it also sets the menu's SourceControl.
		Message rechtsklick = Message.Create(slot.Handle, 0x7B, slot.Handle, new IntPtr(-1));
		typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(slot, new object[] { rechtsklick });
		// First throws when no item has that text, so a renamed menu entry fails the test here.
		slot.ContextMenuStrip.Items.Cast<ToolStripItem>().First(item => item.Text == eintrag).PerformClick();
	}
	private static void Umbenennen(Button slot, string name)
	{
		// Answers the modal dialog while it is shown.
		Timer antwort = new Timer { Interval = 50 };
		// The Windows Forms timer ticks through the message loop of the modal dialog, so it can
		// fill in and confirm the dialog while Menü is still blocked in the menu click.
		antwort.Tick += delegate
		{
			Form dialog = Application.OpenForms.OfType<Umbenennen>().FirstOrDefault(form => form.Visible);
			if (dialog != null)
			{
				// Stop comes first, so a later tick cannot answer the dialog a second time.
				antwort.Stop();
				dialog.Controls.OfType<TextBox>().First().Text = name;
				// The first Button is OK, which stores the name and closes the dialog, and that
				// lets the blocked click return.
				dialog.Controls.OfType<Button>().First().PerformClick();
			}
		};
		antwort.Start();
		Menü(slot, "Umbenennen");
	}
	private static void Pause(int ms)
	{
		Stopwatch uhr = Stopwatch.StartNew();
		Warte(() => uhr.ElapsedMilliseconds >= ms);
	}
	/// <summary>
	/// Pumps messages every 5 ms so the forms' timers and handlers run. After 5 s it gives up, and
	/// the final assert checks the condition once more and fails.
	/// </summary>
	private static void Warte(Func<bool> bis)
	{
		Stopwatch uhr = Stopwatch.StartNew();
		while (!bis() && uhr.ElapsedMilliseconds < 5000)
		{
			Application.DoEvents();
			Thread.Sleep(5);
		}
		Assert.True(bis());
	}
	[Fact]
	public void Start_zeigt_sechs_Slots_aus_den_Einstellungen()
	{
		// Index 1 is the second slot, because the collections count from 0 and the slot names from
		// 1.
		Settings.Default.jinglepfade[1] = Wav("Tusch.wav", 3);
		Settings.Default.jingletexte[1] = "Tusch";
		Starten();
		// An empty slot shows its default name over "--:--", on two lines.
		Assert.Equal("Jingle 1\r\n--:--", Slot(1).Text);
		Assert.Equal("Tusch\r\n00:03", Slot(2).Text);
		Assert.Equal("Jingle 6\r\n--:--", Slot(6).Text);
	}
	[Fact]
	public void Zuweisen_zeigt_Name_und_Dauer_und_übergeht_andere_Dateien()
	{
		Starten();
		Ziehen(Slot(1), Wav("Tusch.wav", 3));
		Ziehen(Slot(2), Mp3("Fanfare.mp3", 56));
		// A 50-character name is cut to its first 42 characters on the button, as the check below
		// expects.
		Ziehen(Slot(3), Wav(new string('x', 50) + ".wav", 1));
		// Notiz.txt is never written, and the slot stays empty.
		Ziehen(Slot(4), Path.Combine(ordner, "Notiz.txt"));
		Assert.Equal("Tusch\r\n00:03", Slot(1).Text);
		Assert.Equal("Fanfare\r\n00:02", Slot(2).Text);
		Assert.Equal(new string('x', 42) + "\r\n00:01", Slot(3).Text);
		Assert.Equal("Jingle 4\r\n--:--", Slot(4).Text);
	}
	[Fact]
	public void Klick_spielt_mit_Countdown_bis_zum_Ende()
	{
		Starten();
		Ziehen(Slot(1), Wav("Tusch.wav", 2));
		Slot(1).PerformClick();
		Assert.Equal(Color.Red, Slot(1).ForeColor);
		// The countdown reaches 00:01 as the stub stream's position advances with the clock.
		Warte(() => Slot(1).Text == "Tusch\r\n00:01");
		Warte(() => Slot(1).ForeColor == Color.Black);
		Assert.Equal("Tusch\r\n00:02", Slot(1).Text);
	}
	[Fact]
	public void Zweiter_Klick_stoppt_und_fehlende_Datei_leert_den_Slot()
	{
		Starten();
		Ziehen(Slot(1), Wav("Tusch.wav", 5));
		string weg = Wav("Weg.wav", 5);
		Ziehen(Slot(2), weg);
		Slot(1).PerformClick();
		// Lets the first jingle run a while, so the second click stops a stream that is playing.
		Pause(300);
		Slot(1).PerformClick();
		Assert.Equal(Color.Black, Slot(1).ForeColor);
		Assert.Equal("Tusch\r\n00:05", Slot(1).Text);
		// The file vanishes after it was assigned, and clicking its slot then clears the slot
		// instead of playing.
		File.Delete(weg);
		Slot(2).PerformClick();
		Assert.NotEqual(Color.Red, Slot(2).ForeColor);
		Assert.Equal("Jingle 2\r\n--:--", Slot(2).Text);
	}
	[Fact]
	public void Umbenennen_setzt_den_Namen_und_ein_leerer_Name_lässt_ihn()
	{
		Starten();
		Ziehen(Slot(1), Wav("Tusch.wav", 1));
		Umbenennen(Slot(1), "Applaus");
		Assert.Equal("Applaus\r\n00:01", Slot(1).Text);
		Umbenennen(Slot(1), "");
		Assert.Equal("Applaus\r\n00:01", Slot(1).Text);
	}
	[Fact]
	public void Entfernen_stoppt_und_leert_den_Slot()
	{
		Starten();
		Ziehen(Slot(1), Wav("Tusch.wav", 5));
		Slot(1).PerformClick();
		Menü(Slot(1), "Entfernen");
		Assert.Equal(Color.Black, Slot(1).ForeColor);
		Assert.Equal("Jingle 1\r\n--:--", Slot(1).Text);
		// Waits past some time of the stopped playback to check that nothing writes a time back
		// onto the cleared slot.
		Pause(200);
		Assert.Equal("Jingle 1\r\n--:--", Slot(1).Text);
	}
	[Fact]
	public void Schließen_speichert_die_Slots_für_den_nächsten_Start()
	{
		Starten();
		Ziehen(Slot(3), Wav("Tusch.wav", 2));
		Umbenennen(Slot(3), "Applaus");
		ptt_setup.Close();
		// A new instance reads the saved file, as the next process does.
		Settings gespeichert = new Settings();
		Assert.Equal("Applaus", gespeichert.jingletexte[2]);
		Assert.Equal(Path.Combine(ordner, "Tusch.wav"), gespeichert.jinglepfade[2]);
		// An untouched slot is saved as an empty path.
		Assert.Equal("", gespeichert.jinglepfade[0]);
		Starten();
		Assert.Equal("Applaus\r\n00:02", Slot(3).Text);
		// After a later start, closing the jingle player by itself only hides it and does not
		// dispose it.
		jingleplayer.Close();
		Assert.False(jingleplayer.Visible);
		Assert.False(jingleplayer.IsDisposed);
	}
	/// <summary>
	/// Sets the step times before Starten, which plays a 30 s file as the program's own music
	/// stream.
	/// </summary>
	private void MitMusikStarten(int fadeout, int fadein)
	{
		Settings.Default.fadeout = fadeout;
		Settings.Default.fadein = fadein;
		Starten(Wav("Musik.wav", 30));
	}
	[Fact]
	public void Jingle_blendet_die_eigene_Musik_aus_und_wieder_ein()
	{
		MitMusikStarten(5, 5);
		Ziehen(Slot(1), Wav("Tusch.wav", 1));
		Slot(1).PerformClick();
		// Exact float comparisons: the fade has to end on the target value itself, 30 % as 0.3f,
		// and not merely near it.
		Warte(() => Playliste.Volume == 0.3f);
		Assert.Equal(Color.Red, Slot(1).ForeColor);
		Warte(() => Playliste.Volume == 1f);
	}
	[Fact]
	public void Ausblenden_und_Einblenden_von_1_springen_auf_die_Lautstärke()
	{
		Settings.Default.musiklautstärke_beiJingle = 50;
		MitMusikStarten(1, 1);
		Ziehen(Slot(1), Wav("Tusch.wav", 1));
		Slot(1).PerformClick();
		// With a step time of 1, the volume is already 0.5 when PerformClick returns, with no
		// steps in between.
		Assert.Equal(0.5f, Playliste.Volume);
		Warte(() => Slot(1).ForeColor == Color.Black);
		Assert.Equal(1f, Playliste.Volume);
	}
	[Fact]
	public void Überlappende_Jingles_halten_die_Musik_unten_bis_zum_letzten()
	{
		MitMusikStarten(5, 5);
		Ziehen(Slot(1), Wav("Kurz.wav", 1));
		Ziehen(Slot(2), Wav("Lang.wav", 2));
		Slot(1).PerformClick();
		Slot(2).PerformClick();
		// Once the short jingle has ended, the longer one still plays, so the music has to stay at
		// 0.3.
		Warte(() => Slot(1).ForeColor == Color.Black);
		Pause(200);
		Assert.Equal(0.3f, Playliste.Volume);
		Warte(() => Slot(2).ForeColor == Color.Black && Playliste.Volume == 1f);
	}
	[Fact]
	public void Musik_kommt_fadeouttime_Sekunden_vor_dem_Ende_zurück()
	{
		// Asks for the music back 2 s before the end of a 4 s jingle, so it should return after
		// about 2 s; hence the window of 1 to 3 s.
		Settings.Default.fadeouttime = 2;
		MitMusikStarten(5, 5);
		Ziehen(Slot(1), Wav("Tusch.wav", 4));
		Stopwatch uhr = Stopwatch.StartNew();
		Slot(1).PerformClick();
		Warte(() => Playliste.Volume == 0.3f);
		Warte(() => Playliste.Volume == 1f);
		Assert.InRange(uhr.ElapsedMilliseconds, 1000, 3000);
		// The jingle plays on to its end.
		Pause(300);
		Assert.Equal(Color.Red, Slot(1).ForeColor);
	}
	[Fact]
	public void Entfernen_eines_stillen_Slots_lässt_die_Musik_wie_sie_ist()
	{
		MitMusikStarten(5, 5);
		Ziehen(Slot(1), Wav("Tusch.wav", 3));
		Ziehen(Slot(2), Wav("Still.wav", 3));
		Slot(1).PerformClick();
		Warte(() => Playliste.Volume == 0.3f);
		Menü(Slot(2), "Entfernen");
		Pause(200);
		Assert.Equal(0.3f, Playliste.Volume);
		Assert.Equal(Color.Red, Slot(1).ForeColor);
	}
	[Fact]
	public void Jingle_blendet_eine_fremde_Musikquelle_am_Mischpult_aus_und_ein()
	{
		Settings.Default.musikquelle = "Line-In";
		MitMusikStarten(5, 5);
		Ziehen(Slot(1), Wav("Tusch.wav", 1));
		Slot(1).PerformClick();
		// With an outside source, the fader's two channels and the Musik track bar go to 30, while
		// the program's own stream stays at full volume.
		Warte(() => ptt_setup.trackBar_musik.Value == 30 && PTT_Setup.Controll_Musikfader.Values.SequenceEqual(new[] { 30, 30 }));
		Assert.Equal(1f, Playliste.Volume);
		Warte(() => ptt_setup.trackBar_musik.Value == 100 && PTT_Setup.Controll_Musikfader.Values.SequenceEqual(new[] { 100, 100 }));
	}
	[Fact]
	public void Einstellungen_gelten_für_den_nächsten_Jingle_und_werden_gespeichert()
	{
		MitMusikStarten(5, 5);
		Button einstellungen = (Button)jingleplayer.Controls.Find("button_setup", true)[0];
		einstellungen.PerformClick();
		Form setup = Application.OpenForms.OfType<Jingleplayer_Setup>().Single(form => form.Visible);
		NumericUpDown musik = (NumericUpDown)setup.Controls.Find("numericUpDown_musiklautstärke", true)[0];
		Assert.Equal(30, musik.Value);
		// Setting Value fires ValueChanged, which applies at once, so the next jingle dims the
		// music to 0.6.
		musik.Value = 60;
		setup.Close();
		// After the first window has closed, a second click must again give exactly one visible
		// setup window.
		einstellungen.PerformClick();
		Assert.Single(Application.OpenForms.OfType<Jingleplayer_Setup>(), form => form.Visible);
		Ziehen(Slot(1), Wav("Tusch.wav", 1));
		Slot(1).PerformClick();
		Warte(() => Playliste.Volume == 0.6f);
		ptt_setup.Close();
		// Checks the file written on close rather than the shared Default held in memory.
		Assert.Equal(60, new Settings().musiklautstärke_beiJingle);
	}
}
