// Stand-in for the BASS audio library (Un4seen.Bass) with its FX and Tags add-ons: no registry serves it,
// and these machines have no sound card. Only the members that the program calls. A stream reads its
// length and format from a WAV file (NAudio.Core) or an MP3 file (NLayer); playing moves its position with
// the clock up to its length. Each play, stop and volume change is written as one line to standard error.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using NAudio.Wave;
using NLayer;

namespace Un4seen.Bass
{
	public enum BASSInit { BASS_DEVICE_DEFAULT }
	public enum BASSFlag { BASS_DEFAULT }
	public enum BASSActive { BASS_ACTIVE_STOPPED, BASS_ACTIVE_PLAYING }
	public enum BASSAttribute { BASS_ATTRIB_VOL }
	public enum BASSFXType { BASS_FX_BFX_DAMP }

	public static class Bass
	{
		private class Stream
		{
			public string File;
			public long Length;
			public double BytesPerSecond;
			public long Start;
			public Stopwatch Clock;
			public Dictionary<BASSAttribute, float> Attributes = new Dictionary<BASSAttribute, float>();
			public Dictionary<int, object> Fx = new Dictionary<int, object>();
			public long Position
			{
				get { return Clock == null ? Start : Math.Min(Length, Start + (long)(Clock.Elapsed.TotalSeconds * BytesPerSecond)); }
			}
		}

		private static bool init;
		private static int handles;
		private static readonly Dictionary<int, Stream> streams = new Dictionary<int, Stream>();

		/// <summary>
		/// Ignores all four arguments and always succeeds, while the real BASS_Init returns false
		/// when the device cannot be initialised.
		/// </summary>
		public static bool BASS_Init(int device, int freq, BASSInit flags, IntPtr win)
		{
			init = true;
			return true;
		}

		/// <summary>
		/// Ignores offset, length and flags and always reads the whole file, while the real call
		/// starts at offset and reads length bytes when these are given.
		/// </summary>
		public static int BASS_StreamCreateFile(string file, long offset, long length, BASSFlag flags)
		{
			if (!init || !System.IO.File.Exists(file))
			{
				return 0;
			}
			Stream stream = new Stream { File = file };
			try
			{
				using (WaveFileReader wav = new WaveFileReader(file))
				{
					stream.Length = wav.Length;
					stream.BytesPerSecond = wav.WaveFormat.AverageBytesPerSecond;
				}
			}
			catch (Exception)
			{
				try
				{
					using (MpegFile mp3 = new MpegFile(file))
					{
						stream.Length = mp3.Length;
						stream.BytesPerSecond = mp3.SampleRate * mp3.Channels * sizeof(float);
					}
				}
				catch (Exception)
				{
					return 0;
				}
			}
			if (stream.Length <= 0)
			{
				return 0;
			}
			streams[++handles] = stream;
			return handles;
		}

		public static bool BASS_ChannelPlay(int handle, bool restart)
		{
			Stream stream;
			if (!streams.TryGetValue(handle, out stream))
			{
				return false;
			}
			stream.Start = restart ? 0 : stream.Position;
			stream.Clock = Stopwatch.StartNew();
			Console.Error.WriteLine("BASS: stream " + handle + " plays " + stream.File);
			return true;
		}

		public static BASSActive BASS_ChannelIsActive(int handle)
		{
			Stream stream;
			if (streams.TryGetValue(handle, out stream) && stream.Clock != null && stream.Position < stream.Length)
			{
				return BASSActive.BASS_ACTIVE_PLAYING;
			}
			return BASSActive.BASS_ACTIVE_STOPPED;
		}

		public static bool BASS_ChannelStop(int handle)
		{
			Stream stream;
			if (!streams.TryGetValue(handle, out stream))
			{
				return false;
			}
			if (BASS_ChannelIsActive(handle) == BASSActive.BASS_ACTIVE_PLAYING)
			{
				Console.Error.WriteLine("BASS: stream " + handle + " stops");
			}
			stream.Start = stream.Position;
			stream.Clock = null;
			return true;
		}

		public static bool BASS_StreamFree(int handle)
		{
			BASS_ChannelStop(handle);
			return streams.Remove(handle);
		}

		public static long BASS_ChannelGetPosition(int handle)
		{
			Stream stream;
			return streams.TryGetValue(handle, out stream) ? stream.Position : -1;
		}

		public static double BASS_ChannelBytes2Seconds(int handle, long pos)
		{
			Stream stream;
			return streams.TryGetValue(handle, out stream) && pos >= 0 ? pos / stream.BytesPerSecond : -1;
		}

		internal static double Seconds(int handle)
		{
			Stream stream;
			return streams.TryGetValue(handle, out stream) ? stream.Length / stream.BytesPerSecond : -1;
		}

		public static bool BASS_ChannelSetAttribute(int handle, BASSAttribute attrib, float value)
		{
			Stream stream;
			if (!streams.TryGetValue(handle, out stream))
			{
				return false;
			}
			stream.Attributes[attrib] = value;
			Console.Error.WriteLine("BASS: stream " + handle + " volume " + value.ToString("0.00", CultureInfo.InvariantCulture));
			return true;
		}

		public static bool BASS_ChannelGetAttribute(int handle, BASSAttribute attrib, ref float value)
		{
			Stream stream;
			if (!streams.TryGetValue(handle, out stream))
			{
				return false;
			}
			if (!stream.Attributes.TryGetValue(attrib, out value))
			{
				value = 1f;
			}
			return true;
		}

		/// <summary>
		/// Stores a placeholder and applies no effect to the sound, unlike the real call, which
		/// adds the effect to the channel.
		/// </summary>
		public static int BASS_ChannelSetFX(int handle, BASSFXType type, int priority)
		{
			Stream stream;
			if (!streams.TryGetValue(handle, out stream))
			{
				return 0;
			}
			stream.Fx[++handles] = null;
			return handles;
		}

		public static bool BASS_FXSetParameters(int handle, object par)
		{
			foreach (Stream stream in streams.Values)
			{
				if (stream.Fx.ContainsKey(handle))
				{
					stream.Fx[handle] = par;
					return true;
				}
			}
			return false;
		}
	}
}

namespace Un4seen.Bass.AddOn.Fx
{
	public static class BassFx
	{
		/// <summary>
		/// Loads no library and always returns true, while the real LoadMe loads the native BASS_FX
		/// library.
		/// </summary>
		public static bool LoadMe()
		{
			return true;
		}
	}

	public class BASS_BFX_DAMP
	{
		public float fTarget;
		public float fQuiet;
		public float fRate;
		public float fGain;
		public float fDelay;

		public void Preset_Hard()
		{
			fTarget = 1f;
			fQuiet = 0f;
			fRate = 0.01f;
			fGain = 1f;
			fDelay = 0.5f;
		}
	}
}

namespace Un4seen.Bass.AddOn.Tags
{
	public class TAG_INFO
	{
		public string filename;
		public double duration;

		public TAG_INFO(string FileName)
		{
			filename = FileName;
		}
	}

	public static class BassTags
	{
		/// <summary>
		/// Fills in only duration, while the real call also reads the file's tags, such as title
		/// and artist.
		/// </summary>
		public static bool BASS_TAG_GetFromFile(int handle, TAG_INFO tags)
		{
			double seconds = Bass.Seconds(handle);
			if (seconds < 0)
			{
				return false;
			}
			tags.duration = seconds;
			return true;
		}
	}
}
