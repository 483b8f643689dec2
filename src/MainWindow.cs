namespace ptt_deluxe
{
	public static class MainWindow
	{
		// True while the talk key is held down; nothing in this program holds it.
		public static bool unten;
	}
}
