namespace com.sprintpcs.media
{
	/// <summary>
	/// Sprint media: receives the Sprint Player's events with the clip played (as PlayerListenerAdapter sends them:
	/// 0 device unavailable, 1 end of media, 2 error, 3 started, 4 and 5 stopped, 6 started again part-way).
	/// </summary>
	public interface PlayerListener
	{
		void playerUpdate(int @event, object eventData);
	}
}
