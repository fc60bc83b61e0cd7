namespace javax.microedition.media
{
	/// <summary>
	/// MMAPI (JSR-135): receives a Player's events (event names such as "started", data such as the media time).
	/// </summary>
	public interface PlayerListener
	{
	}
}
