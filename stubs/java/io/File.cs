// Replaces java.io.File and java.io.FileFilter (Java class library as IKVM exposes them) over System.IO.
using System.Collections.Generic;
using System.IO;

namespace java.io
{
	public interface FileFilter
	{
		bool accept(File pathname);
	}

	public class File : java.lang.Object
	{
		private readonly string path;

		public File(string pathname)
		{
			if (pathname == null)
			{
				throw new java.lang.NullPointerException();
			}
			// Backslashes become the separator on every platform, whereas Java's File on Unix
			// keeps them as name characters.
			path = pathname.Replace('\\', Path.DirectorySeparatorChar);
			if (path.Length > 1 && path[path.Length - 1] == Path.DirectorySeparatorChar)
			{
				path = path.TrimEnd(Path.DirectorySeparatorChar); // Java drops a trailing separator
			}
		}

		public File(File parent, string child)
		{
			// Under Path.Combine an absolute child replaces the parent, where Java's File appends
			// it to the parent; neither child constructor normalizes the child.
			path = parent == null ? child : Path.Combine(parent.path, child);
		}

		public File(string parent, string child)
		{
			path = parent == null ? child : Path.Combine(parent, child);
		}

		public virtual string getName()
		{
			return Path.GetFileName(path);
		}

		public virtual string getPath()
		{
			return path;
		}

		public virtual string getAbsolutePath()
		{
			// GetFullPath resolves . and .., which Java's getAbsolutePath keeps.
			return Path.GetFullPath(path);
		}

		public virtual bool exists()
		{
			return System.IO.File.Exists(path) || Directory.Exists(path);
		}

		public virtual bool isDirectory()
		{
			return Directory.Exists(path);
		}

		public virtual bool isFile()
		{
			return System.IO.File.Exists(path);
		}

		public virtual bool createNewFile()
		{
			if (exists())
			{
				return false;
			}
			try
			{
				using (new FileStream(path, FileMode.CreateNew))
				{
				}
				return true;
			}
			catch (System.IO.IOException ex)
			{
				if (exists())
				{
					return false;
				}
				throw new IOException(ex.Message);
			}
		}

		public virtual bool mkdir()
		{
			if (exists())
			{
				return false;
			}
			string parent = Path.GetDirectoryName(Path.GetFullPath(path));
			if (parent != null && !Directory.Exists(parent))
			{
				return false;
			}
			try
			{
				Directory.CreateDirectory(path);
				return true;
			}
			catch (global::System.Exception)
			{
				return false;
			}
		}

		public virtual bool mkdirs()
		{
			if (exists())
			{
				return false;
			}
			try
			{
				Directory.CreateDirectory(path);
				return true;
			}
			catch (global::System.Exception)
			{
				return false;
			}
		}

		public virtual bool delete()
		{
			try
			{
				if (Directory.Exists(path))
				{
					Directory.Delete(path);
					return true;
				}
				if (System.IO.File.Exists(path))
				{
					System.IO.File.Delete(path);
					return true;
				}
			}
			catch (global::System.Exception)
			{
			}
			return false;
		}

		public virtual File[] listFiles()
		{
			return listFiles(null);
		}

		public virtual File[] listFiles(FileFilter filter)
		{
			if (!Directory.Exists(path))
			{
				return null;
			}
			List<File> files = new List<File>();
			foreach (string entry in Directory.GetFileSystemEntries(path))
			{
				File f = new File(this, Path.GetFileName(entry));
				if (filter == null || filter.accept(f))
				{
					files.Add(f);
				}
			}
			return files.ToArray();
		}

		public override bool equals(object obj)
		{
			return obj is File && ((File)obj).path == path;
		}

		public override int hashCode()
		{
			return java.lang.String.instancehelper_hashCode(path) ^ 1234321;
		}

		public override string toString()
		{
			return path;
		}
	}
}
