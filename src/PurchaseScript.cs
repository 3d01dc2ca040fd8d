/*
 * Registers three consumable coin packs with the store, fills each price text from the store's
 * listing and starts a purchase when a buy button is pressed. The store field stays null until
 * OnInitialized hands over the controller, so calls made before then only ask the store to start
 * again, leave the prices empty and buy nothing. ProcessPurchase finds the pack by its product id,
 * adds that pack's gold to the score, saves, refreshes the gold display and opens the acquired
 * panel.
 */
using System;
using CalveLin;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// The coin packs bought with real money through the store. A completed purchase adds the pack's
/// gold to the score, saves it and shows the acquired panel.
/// </summary>
public class PurchaseScript : MonoBehaviour, IStoreListener {

	public static readonly string[] packIds = { "coins_pack_small", "coins_pack_medium", "coins_pack_big" };
	/// <summary>
	/// Indexed like packIds: pack i gives packGold[i] gold, and ProcessPurchase passes the same
	/// index on to the acquired panel.
	/// </summary>
	public static readonly float[] packGold = { 100000f, 300000f, 1000000f };

	public Text[] priceTexts;

	private IStoreController store;

	void initStore () {
		if (store != null) {
			return;
		}
		ConfigurationBuilder builder = ConfigurationBuilder.Instance ();
		foreach (string id in packIds) {
			builder.AddProduct (id, ProductType.Consumable);
		}
		UnityPurchasing.Initialize (this, builder);
	}

	/// <summary>
	/// Each pack's price as the store lists it.
	/// </summary>
	public void inizializePriceString () {
		initStore ();
		for (int i = 0; i < packIds.Length && i < priceTexts.Length; i++) {
			Product product = store == null ? null : store.WithID (packIds [i]);
			priceTexts [i].text = product != null ? product.metadata.localizedPriceString : "";
		}
	}

	public void buyCoinsPack1 () { buyPack (0); }

	public void buyCoinsPack2 () { buyPack (1); }

	public void buyCoinsPack3 () { buyPack (2); }

	void buyPack (int pack) {
		initStore ();
		if (store != null) {
			store.InitiatePurchase (packIds [pack]);
		}
	}

	public void OnInitialized (IStoreController controller) {
		store = controller;
	}

	public void OnInitializeFailed (InitializationFailureReason error) {
		Debug.Log ("Store not available: " + error);
	}

	public PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs e) {
		int pack = Array.IndexOf (packIds, e.purchasedProduct.definition.id);
		if (pack >= 0) {
			DataGameNinjaKnight.Instance.addSCORE (packGold [pack]);
			DataGameNinjaKnight.Instance.updateStringData ();
			if (ControllerGOLD.Instance () != null) {
				ControllerGOLD.Instance ().updateScore ();
			}
			ExecutorSingleton.Instance.mMainManagerCanvas.openPanelAcquired (packGold [pack], pack);
		}
		// An id that is not in packIds adds nothing, but the purchase is still reported as
		// complete.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed (Product product, PurchaseFailureReason reason) {
		Debug.Log ("Purchase failed: " + reason);
	}
}
