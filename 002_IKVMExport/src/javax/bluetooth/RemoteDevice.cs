namespace javax.bluetooth
{
	/// <summary>
	/// JSR-82: a Bluetooth device found by discovery (the emulator finds none).
	/// </summary>
	public class RemoteDevice : java.lang.Object
	{
	}
}
