namespace javax.bluetooth
{
	/// <summary>
	/// JSR-82: told of the devices and services a DiscoveryAgent finds (the emulator finds none).
	/// </summary>
	public interface DiscoveryListener
	{
	}
}
