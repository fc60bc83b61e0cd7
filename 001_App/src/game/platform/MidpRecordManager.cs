/*
 * Opens, deletes and lists MIDP record stores through RecordStore's static functions.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

#pragma warning disable CS0109

namespace game.platform {
	// IRecordManager over the static javax.microedition.rms.RecordStore functions.
	[SourceFile(null)]
	public sealed class MidpRecordManager : java.lang.Object, IRecordManager {
		[MethodImpl(MethodImplOptions.NoInlining)]
		public IRecordStore openRecordStore(string name, bool createIfNecessary) {
			// With createIfNecessary false a missing store throws instead; each call wraps a new
			// MidpRecordStore.
			return new MidpRecordStore(javax.microedition.rms.RecordStore.openRecordStore(name, createIfNecessary));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void deleteRecordStore(string name) {
			// lcdui refuses to delete a store that is still open.
			javax.microedition.rms.RecordStore.deleteRecordStore(name);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string[] listRecordStores() {
			// Null rather than an empty array when the MIDlet has no stores.
			return javax.microedition.rms.RecordStore.listRecordStores();
		}
	}
}
