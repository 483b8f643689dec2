/*
 * Keeps the user's persisted settings through ApplicationSettingsBase. Each property reads and
 * writes its value by name in the base indexer, and its attribute gives the default used until a
 * saved value exists. Default is one synchronized instance shared by the program. Callers change
 * the jingle path and text collections in place, so the constructor reassigns both just before
 * each save.
 */
using System.Collections.Specialized;
using System.Configuration;
using System.Drawing;

namespace ptt_deluxe.Properties
{
	internal sealed class Settings : ApplicationSettingsBase
	{
		/// <summary>
		/// The default for both jingle collections: a serialized string array with six entries, so
		/// slots are indexed 0 to 5.
		/// </summary>
		private const string sechsLeere = "<?xml version=\"1.0\" encoding=\"utf-16\"?><ArrayOfString xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"><string> </string><string> </string><string> </string><string> </string><string> </string><string> </string></ArrayOfString>";
		/// <summary>
		/// The one shared instance; Synchronized wraps it so that access to its values is locked
		/// across threads.
		/// </summary>
		public static Settings Default { get; } = (Settings)Synchronized(new Settings());
		public Settings()
		{
			// Mono's Save() writes no value that still comes from its default, even one changed in place, as the
			// jingle player changes the collections; assigning them makes them count as set.
			SettingsSaving += delegate
			{
				// Reading the property returns the current collection, so the assignment stores
				// that same object back, now counted as set.
				this["jinglepfade"] = jinglepfade;
				this["jingletexte"] = jingletexte;
			};
		}
		[UserScopedSetting, DefaultSettingValue("1")]
		public float faktorX { get { return (float)this["faktorX"]; } set { this["faktorX"] = value; } }
		[UserScopedSetting, DefaultSettingValue("1")]
		public float faktorY { get { return (float)this["faktorY"]; } set { this["faktorY"] = value; } }
		[UserScopedSetting, DefaultSettingValue("100")]
		public int jinglelautstärke { get { return (int)this["jinglelautstärke"]; } set { this["jinglelautstärke"] = value; } }
		/// <summary>
		/// A percentage that the jingle setup window edits. The default of 30 is the 0.3 volume the
		/// tests expect the music to be dimmed to while a jingle plays.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("30")]
		public int musiklautstärke_beiJingle { get { return (int)this["musiklautstärke_beiJingle"]; } set { this["musiklautstärke_beiJingle"] = value; } }
		/// <summary>
		/// fadeout and fadein are step times that the setup window keeps between 1 and 1000. The
		/// tests show that a value of 1 jumps straight to the target volume.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("100")]
		public int fadeout { get { return (int)this["fadeout"]; } set { this["fadeout"] = value; } }
		[UserScopedSetting, DefaultSettingValue("100")]
		public int fadein { get { return (int)this["fadein"]; } set { this["fadein"] = value; } }
		[UserScopedSetting, DefaultSettingValue("0")]
		public int fadeouttime { get { return (int)this["fadeouttime"]; } set { this["fadeouttime"] = value; } }
		[UserScopedSetting, DefaultSettingValue("100, 100")]
		public Point jingleplayer_pos { get { return (Point)this["jingleplayer_pos"]; } set { this["jingleplayer_pos"] = value; } }
		[UserScopedSetting, DefaultSettingValue("True")]
		public bool zeige_jingleplayer { get { return (bool)this["zeige_jingleplayer"]; } set { this["zeige_jingleplayer"] = value; } }
		[UserScopedSetting, DefaultSettingValue(sechsLeere)]
		public StringCollection jinglepfade { get { return (StringCollection)this["jinglepfade"]; } set { this["jinglepfade"] = value; } }
		[UserScopedSetting, DefaultSettingValue(sechsLeere)]
		public StringCollection jingletexte { get { return (StringCollection)this["jingletexte"]; } set { this["jingletexte"] = value; } }
		/// <summary>
		/// An empty name leaves the dimming to the program's own BASS stream. Any other name makes
		/// PTT_Setup open that mixer line's fader, and the tests show the fader dimmed while the
		/// stream's volume stays at 1.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("")]
		public string musikquelle { get { return (string)this["musikquelle"]; } set { this["musikquelle"] = value; } }
	}
}
