namespace javax.microedition.io
{
	public interface ContentConnection : StreamConnection
	{
		string getType();

		string getEncoding();

		long getLength();
	}
}
