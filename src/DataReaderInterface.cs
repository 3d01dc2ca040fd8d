using System.Collections.Generic;

/// <summary>
/// Told when the saved data has been read (onDataReader) or converted from the old layout
/// (onUpdateReader, with the converted levels and market).
/// </summary>
public interface DataReaderInterface {

	void onDataReader ();

	void onUpdateReader (List<LevelInWorld> listWorldLevels, List<ItemSet> listItemSet);
}
