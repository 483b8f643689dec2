/*
 * Holds the music's target volume, and a helper that turns on a control's non-public
 * DoubleBuffered property through reflection.
 */
using System.Reflection;
using System.Windows.Forms;

namespace ptt_deluxe
{
	public static class Player
	{
		// The music's target volume, 0 to 1.
		public static float solllautstärke = 1f;
		public static void SetDoubleBuffered(Control control)
		{
			typeof(Control).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(control, true, null);
		}
	}
}
