/*
 * Line sink where the emulator prints its errors and notices.
 */
namespace emulator
{
	public interface ILogStream
	{
		void println(string str);
	}
}
