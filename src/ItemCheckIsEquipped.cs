/// <summary>
/// Remembers the shop entry shown as equipped, so that one entry stays marked.
/// </summary>
public class ItemCheckIsEquipped {

	static ItemCheckIsEquipped _instance;

	public ItemMarket mOrigin;

	public static ItemCheckIsEquipped Instance () {
		if (_instance == null) {
			_instance = new ItemCheckIsEquipped ();
		}
		return _instance;
	}

	public void setEquipped (ItemMarket itemMarket, int type, string name) {
		mOrigin = itemMarket;
	}

	/// <summary>
	/// The entry shown as equipped before goes back to Equip.
	/// </summary>
	public void switchItemEquipped () {
		if (mOrigin != null) {
			mOrigin.cancelEquip ();
		}
	}
}
