// Stand-in for the GoFarm game server: the game jobs beyond the farm (items, scenes, chat, mail, rankings, top-up, …).
namespace GameServer
{
	public sealed partial class Session
	{
		private void Items(int sub, JavaReader r) { }

		private void Catalog15(int sub, JavaReader r) { }

		private void Social(int group, int sub, JavaReader r) { }

		private void Other(Message m, JavaReader r) { }
	}
}
