namespace emulator.graphics3D
{
	/// <summary>
	/// The emulator's 3D renderer for micro3d (Graphics3DBinder), from IEmulator.getGraphics3D().
	/// </summary>
	public interface IGraphics3D
	{
		void v3bind(javax.microedition.lcdui.Graphics g);

		void v3flush();

		void v3release(javax.microedition.lcdui.Graphics g);
	}
}
