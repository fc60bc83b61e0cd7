namespace javax.bluetooth
{
	/// <summary>
	/// JSR-82: the UUID of a Bluetooth service searched for.
	/// </summary>
	public class UUID : java.lang.Object
	{
	}
}
