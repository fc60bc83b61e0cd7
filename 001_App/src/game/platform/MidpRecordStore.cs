/*
 * Wraps one open RecordStore and forwards reads, writes and closing to it.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

#pragma warning disable CS0109

namespace game.platform {
	// IRecordStore over javax.microedition.rms.RecordStore.
	[SourceFile(null)]
	public sealed class MidpRecordStore : java.lang.Object, IRecordStore {
		private javax.microedition.rms.RecordStore store;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MidpRecordStore(javax.microedition.rms.RecordStore store) {
			this.store = store;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte[] getRecord(int recordId) {
			// Record ids start at 1; a record holding no data comes back as null.
			return store.getRecord(recordId);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void closeRecordStore() {
			store.closeRecordStore();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int getNumRecords() {
			// A count, not the highest id, since ids of deleted records are not reused.
			return store.getNumRecords();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void setRecord(int recordId, byte[] data, int offset, int count) {
			store.setRecord(recordId, data, offset, count);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void addRecord(byte[] data, int offset, int count) {
			// Appends a new record; the id RecordStore assigns is not passed back to the caller.
			store.addRecord(data, offset, count);
		}
	}
}
