/*
 * Opens named persistent record stores, creating one if asked, and also deletes and lists them.
 */
using IKVM.Attributes;

#pragma warning disable CS0109

namespace game.platform {
	[SourceFile(null)]
	public interface IRecordManager {
		IRecordStore openRecordStore(string name, bool createIfNecessary);
		void deleteRecordStore(string name);
		string[] listRecordStores();
	}
}
