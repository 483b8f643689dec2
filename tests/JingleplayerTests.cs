using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NAudio.Wave;
using ptt_deluxe;
using ptt_deluxe.Properties;
using Xunit;

public class JingleplayerTests : IDisposable
{
	private readonly string ordner = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
	private PTT_Setup ptt_setup;
	private Jingleplayer jingleplayer;
	public JingleplayerTests()
	{
		Directory.CreateDirectory(ordner);
		Settings.Default.Reset();
		PTT_Setup.GewählteSession = null;
		PTT_Setup.Controll_Musikfader = null;
	}
	public void Dispose()
	{
		ptt_setup?.Close();
		Directory.Delete(ordner, true);
	}
	private void Starten(params string[] args)
	{
		ptt_setup = Program.Start(args);
		jingleplayer = (Jingleplayer)ptt_setup.OwnedForms[0];
		Warte(() => jingleplayer.Visible);
	}
	private Button Slot(int n)
	{
		return (Button)jingleplayer.Controls.Find("button_jingle" + n, true)[0];
	}
	private string Wav(string name, double sekunden)
	{
		string pfad = Path.Combine(ordner, name);
		using (WaveFileWriter wav = new WaveFileWriter(pfad, new WaveFormat(8000, 8, 1)))
		{
			wav.Write(new byte[(int)(8000 * sekunden)], 0, (int)(8000 * sekunden));
		}
		return pfad;
	}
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
		Settings.Default.jinglepfade[1] = Wav("Tusch.wav", 3);
		Settings.Default.jingletexte[1] = "Tusch";
		Starten();
		Assert.Equal("Jingle 1\r\n--:--", Slot(1).Text);
		Assert.Equal("Tusch\r\n00:03", Slot(2).Text);
		Assert.Equal("Jingle 6\r\n--:--", Slot(6).Text);
	}
}
