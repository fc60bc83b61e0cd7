namespace javax.microedition.media
{
	/// <summary>
	/// MMAPI (JSR-135): plays one media; tells its PlayerListeners of "started", "stopped", "endOfMedia" and other events.
	/// </summary>
	public interface Player
	{
		void addPlayerListener(PlayerListener listener);

		[IKVM.Attributes.Throws(new string[] { "javax.microedition.media.MediaException" })]
		void start();

		void close();
	}
}
