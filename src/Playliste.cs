/*
 * Wraps the BASS handle of the current music stream. Volume reads and sets that stream's volume
 * attribute, titeldauer gives a file's length as mm:ss, and dateiendungOK accepts only .mp3 and
 * .wav files in any letter case.
 */
using System;
using System.IO;
using Un4seen.Bass;
using Un4seen.Bass.AddOn.Tags;

namespace ptt_deluxe
{
	public static class Playliste
	{
		public static int stream_jetzt;
		public static float Volume
		{
			get
			{
				float volume = 0f;
				Bass.BASS_ChannelGetAttribute(stream_jetzt, BASSAttribute.BASS_ATTRIB_VOL, ref volume);
				return volume;
			}
			set
			{
				Bass.BASS_ChannelSetAttribute(stream_jetzt, BASSAttribute.BASS_ATTRIB_VOL, value);
			}
		}
		/// <summary>
		/// Opens a stream only to read the duration and frees it at once. A file that BASS can't
		/// open gives "--:--". Example: 125.4 s is rounded to 125, which gives 02 and 05 and is
		/// shown as 02:05.
		/// </summary>
		public static string titeldauer(string pfad)
		{
			int stream = Bass.BASS_StreamCreateFile(pfad, 0L, 0L, BASSFlag.BASS_DEFAULT);
			if (stream == 0)
			{
				return "--:--";
			}
			TAG_INFO taginfo = new TAG_INFO(pfad);
			BassTags.BASS_TAG_GetFromFile(stream, taginfo);
			Bass.BASS_StreamFree(stream);
			int sekunden = Convert.ToInt32(taginfo.duration);
			return (sekunden / 60).ToString("00") + ":" + (sekunden % 60).ToString("00");
		}
		public static bool dateiendungOK(string pfad)
		{
			string endung = Path.GetExtension(pfad).ToLowerInvariant();
			return endung == ".mp3" || endung == ".wav";
		}
	}
}
