/*
 * Each store is kept in memory as a map from record ID to bytes, sorted by ID. It is loaded from
 * its file on first open and rewritten whole after every add or set. Open stores are shared by
 * name in a static table with an open count. Each open raises the count and each close lowers it,
 * and at zero the store leaves the table, so a later open reads the file again. Opening, closing
 * and deleting lock the table, while record operations lock the store object.
 */
using System.Collections.Generic;
using emulator;
using java.io;
using java.lang;

namespace javax.microedition.rms
{
	// A record store is one file, "#<name>", in the RMS folder of the Options dialog (<rms>/<device>_<w>x<h>/),
	// written on every change so that it survives a restart.
	public class RecordStore : Object
	{
		private const string Prefix = "#";

		/// <summary>
		/// Maps a store name to its open store, and is also the lock for open, close and delete.
		/// </summary>
		private static readonly java.util.Hashtable openStores = new java.util.Hashtable();

		private readonly string name;

		private readonly SortedDictionary<int, byte[]> records = new SortedDictionary<int, byte[]>();

		/// <summary>
		/// IDs start at 1 and are saved with the store, so after a reload new IDs continue from
		/// where they stopped.
		/// </summary>
		private int nextRecordId = 1;

		private int version;

		private long lastModified;

		private int openCount;

		private RecordStore(string name)
		{
			this.name = name;
		}

		// The Options dialog writes the path with '\\' separators (and makes that folder); '/' serves on every system.
		private static string folder()
		{
			string path = Emulator.getEmulator().getProperty().getRmsFolderPath().Replace('\\', '/');
			// Creates the folder if it is missing, so both listing and writing can rely on it.
			new File(path).mkdirs();
			return path;
		}

		private static File fileOf(string name)
		{
			return new File(new StringBuilder().append(folder()).append(Prefix).append(name).toString());
		}

		public static RecordStore openRecordStore(string recordStoreName, bool createIfNecessary)
		{
			// A name must be 1 to 32 characters long; a 33-character name throws.
			if (recordStoreName == null || recordStoreName.Length == 0 || recordStoreName.Length > 32)
			{
				throw new IllegalArgumentException();
			}
			lock (openStores)
			{
				RecordStore store = (RecordStore)openStores.get(recordStoreName);
				if (store == null)
				{
					File file = fileOf(recordStoreName);
					store = new RecordStore(recordStoreName);
					if (file.exists())
					{
						store.load(file);
					}
					else
					{
						if (!createIfNecessary)
						{
							throw new RecordStoreNotFoundException(recordStoreName);
						}
						store.lastModified = java.lang.System.currentTimeMillis();
						// A new store is saved at once, so its file exists and listRecordStores
						// reports it.
						store.save();
					}
					openStores.put(recordStoreName, store);
				}
				// Opening a store that is already open returns the same object.
				store.openCount++;
				return store;
			}
		}

		public static void deleteRecordStore(string recordStoreName)
		{
			lock (openStores)
			{
				// A store that is still open cannot be deleted. Only the file is removed.
				if (openStores.get(recordStoreName) != null)
				{
					throw new RecordStoreException(new StringBuilder().append("Record store is open: ").append(recordStoreName).toString());
				}
				File file = fileOf(recordStoreName);
				if (!file.exists())
				{
					throw new RecordStoreNotFoundException(recordStoreName);
				}
				file.delete();
			}
		}

		public static string[] listRecordStores()
		{
			File[] files = new File(folder()).listFiles();
			java.util.Vector names = new java.util.Vector();
			for (int i = 0; files != null && i < files.Length; i++)
			{
				if (files[i].isFile() && files[i].getName().StartsWith(Prefix, global::System.StringComparison.Ordinal))
				{
					names.addElement(files[i].getName().Substring(Prefix.Length));
				}
			}
			if (names.size() == 0)
			{
				// When there are no stores, the result is null rather than an empty array.
				return null;
			}
			string[] result = new string[names.size()];
			names.copyInto(result);
			return result;
		}

		private void load(File file)
		{
			DataInputStream input = new DataInputStream(new FileInputStream(file));
			try
			{
				// Reads fields in the same order that save writes them.
				this.nextRecordId = input.readInt();
				this.version = input.readInt();
				this.lastModified = input.readLong();
				int count = input.readInt();
				for (int i = 0; i < count; i++)
				{
					int id = input.readInt();
					byte[] data = new byte[input.readInt()];
					input.readFully(data);
					this.records[id] = data;
				}
			}
			finally
			{
				input.close();
			}
		}

		private void save()
		{
			DataOutputStream output = new DataOutputStream(new FileOutputStream(fileOf(this.name)));
			try
			{
				// The file layout is: next ID, version, last-modified milliseconds and record
				// count, then the ID, length and bytes of each record in ascending ID order. One
				// 3-byte record takes 31 bytes.
				output.writeInt(this.nextRecordId);
				output.writeInt(this.version);
				output.writeLong(this.lastModified);
				output.writeInt(this.records.Count);
				foreach (KeyValuePair<int, byte[]> record in this.records)
				{
					output.writeInt(record.Key);
					output.writeInt(record.Value.Length);
					output.write(record.Value);
				}
			}
			finally
			{
				output.close();
			}
		}

		private void changed()
		{
			// The version and time change before the save, so the file carries them. An
			// IOException becomes a RecordStoreException.
			this.version++;
			this.lastModified = java.lang.System.currentTimeMillis();
			try
			{
				this.save();
			}
			catch (IOException ex)
			{
				throw new RecordStoreException(Throwable.instancehelper_toString(ex));
			}
		}

		private void checkOpen()
		{
			// A handle kept after the last close fails here.
			if (this.openCount <= 0)
			{
				throw new RecordStoreNotOpenException(this.name);
			}
		}

		private byte[] record(int recordId)
		{
			this.checkOpen();
			byte[] data;
			if (!this.records.TryGetValue(recordId, out data))
			{
				throw new InvalidRecordIDException(String.valueOf(recordId));
			}
			return data;
		}

		public virtual void closeRecordStore()
		{
			lock (openStores)
			{
				this.checkOpen();
				this.openCount--;
				// At zero the store leaves the table. The next open builds a new object from the
				// file.
				if (this.openCount == 0)
				{
					openStores.remove(this.name);
				}
			}
		}

		public virtual int getNumRecords()
		{
			lock (this)
			{
				this.checkOpen();
				return this.records.Count;
			}
		}

		public virtual int addRecord(byte[] data, int offset, int numBytes)
		{
			lock (this)
			{
				this.checkOpen();
				// The data is copied so that later changes to the caller's array do not reach the
				// store. When numBytes is 0 the record is empty and data is never read.
				byte[] copy = new byte[numBytes];
				if (numBytes > 0)
				{
					global::System.Array.Copy(data, offset, copy, 0, numBytes);
				}
				// The first add to a new store returns 1 and leaves nextRecordId at 2.
				int id = this.nextRecordId++;
				this.records[id] = copy;
				this.changed();
				return id;
			}
		}

		public virtual void setRecord(int recordId, byte[] newData, int offset, int numBytes)
		{
			lock (this)
			{
				// This call only checks: it throws if the store is closed or the ID is unknown.
				this.record(recordId);
				byte[] copy = new byte[numBytes];
				if (numBytes > 0)
				{
					global::System.Array.Copy(newData, offset, copy, 0, numBytes);
				}
				this.records[recordId] = copy;
				this.changed();
			}
		}

		public virtual byte[] getRecord(int recordId)
		{
			lock (this)
			{
				byte[] data = this.record(recordId);
				// An empty record reads back as null. Any other record is returned as a copy.
				if (data.Length == 0)
				{
					return null;
				}
				return (byte[])data.Clone();
			}
		}
	}
}
