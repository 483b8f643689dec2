using System;
using System.Windows.Forms;
using Un4seen.Bass;

namespace ptt_deluxe
{
	public static class Program
	{
		[STAThread]
		private static void Main(string[] args)
		{
			Application.Run(Start(args));
		}
		// Opens the setup window and, owned by it, the jingle player; a file named in args plays as the music.
		public static PTT_Setup Start(string[] args)
		{
			Bass.BASS_Init(-1, 44100, BASSInit.BASS_DEVICE_DEFAULT, IntPtr.Zero);
			if (args.Length > 0)
			{
				Playliste.stream_jetzt = Bass.BASS_StreamCreateFile(args[0], 0L, 0L, BASSFlag.BASS_DEFAULT);
				Playliste.Volume = Player.solllautstärke;
				Bass.BASS_ChannelPlay(Playliste.stream_jetzt, restart: false);
			}
			PTT_Setup ptt_setup = new PTT_Setup();
			ptt_setup.Show();
			new Jingleplayer(ptt_setup).Show(ptt_setup);
			// Mono closes no owned form with its owner; the exit closes the jingle player, which saves its settings.
			ptt_setup.FormClosed += delegate { Application.Exit(); };
			return ptt_setup;
		}
	}
}
