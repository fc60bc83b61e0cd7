namespace javax.microedition.media
{
	/// <summary>
	/// MMAPI (JSR-135): a media operation failed.
	/// </summary>
	public class MediaException : java.lang.Exception
	{
	}
}
