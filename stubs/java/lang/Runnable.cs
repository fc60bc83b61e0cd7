// Replaces java.lang.Runnable (Java class library as IKVM exposes it).
namespace java.lang
{
	public interface Runnable
	{
		void run();
	}
}
