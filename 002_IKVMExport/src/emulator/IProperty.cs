namespace emulator
{
	public interface IProperty
	{
		bool updateController();
	}
}
