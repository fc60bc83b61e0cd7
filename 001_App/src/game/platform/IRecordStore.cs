/*
 * A persistent store of byte records addressed by integer id, with add, overwrite, read, count and
 * close operations.
 */
using IKVM.Attributes;

#pragma warning disable CS0109

namespace game.platform {
	[SourceFile(null)]
	public interface IRecordStore {
		byte[] getRecord(int recordId);
		void closeRecordStore();
		int getNumRecords();
		void setRecord(int recordId, byte[] data, int offset, int count);
		void addRecord(byte[] data, int offset, int count);
	}
}
