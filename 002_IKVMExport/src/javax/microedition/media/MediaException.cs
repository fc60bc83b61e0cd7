namespace javax.microedition.media
{
	/// <summary>
	/// MMAPI (JSR-135): a media operation failed.
	/// </summary>
	public class MediaException : java.lang.Exception
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public MediaException()
			: base()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public MediaException(string reason)
			: base(reason)
		{
		}
	}
}
