// Style Events scenes: the event row of OnlineEventsLists, OpponentSearch, CompareScreen, AssetPurchase, and the Ingame timer.
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneTable
{
	/// <summary>
	/// Ties the three Style Events scene names to their builders.
	/// </summary>
	static void RegisterEvents()
	{
		EngineHost.RegisterScene("OpponentSearch", OpponentSearch);
		EngineHost.RegisterScene("CompareScreen", CompareScreen);
		EngineHost.RegisterScene("AssetPurchase", AssetPurchase);
	}

	// The Style Events list row: number, localised name and description, the score (on the completed patch), the locked overlay.
	private static GameObject StyleEventRow()
	{
		// The row has its script and a Button from Row, then its labels and the locked overlay as
		// children.
		GameObject row = Row<StyleEventUtility>("StyleEventButton");
		StyleEventUtility button = row.GetComponent<StyleEventUtility>();
		button.txtEvent = Localized("txtEvent", row.transform);
		button.txtDescription = Localized("txtDescription", row.transform);
		button.inActivePanel = Add<Text>("inActivePanel", row.transform).gameObject;
		// The completed patch is an active plain object, and the score Text hangs under it.
		button.levelCompletedImage = new GameObject("levelCompletedImage");
		button.levelCompletedImage.transform.SetParent(row.transform, false);
		button.txtScore = Add<Text>("txtScore", button.levelCompletedImage.transform);
		return row;
	}

	// The online Ingame's TimeKeeper: the clock, and the time-out, leave and bought-time popups (hidden at start).
	private static void EventsTimeKeeper(TimeKeeper keeper)
	{
		Transform t = keeper.transform;
		// Four sprites for the clock's ticks.
		keeper.clockTickSprites = Sprites(4);
		keeper.parentObject = new GameObject("parentObject");
		keeper.parentObject.transform.SetParent(t, false);
		// The clock text hangs under parentObject, not directly under the TimeKeeper.
		keeper.timer = Add<Text>("timer", keeper.parentObject.transform);
		keeper.blinkTimer = Panel("blinkTimer", t);
		// The time-out popup starts inactive; everything placed inside it below stays out of show
		// until it opens.
		keeper.timeOutPopup = Panel("timeOutPopup", t);
		Transform popup = keeper.timeOutPopup.transform;
		keeper.timeUpGOB = new GameObject("timeUpGOB");
		keeper.timeUpGOB.transform.SetParent(popup, false);
		keeper.timeUpText = Add<Text>("timeUpText", keeper.timeUpGOB.transform);
		keeper.responseTimer = Add<Text>("responseTimer", popup);
		// The submit button is stored as its GameObject, not as the Button.
		keeper.submitButton = Add<Button>("submitButton", popup).gameObject;
		keeper.submitText = Add<Text>("submitText", popup);
		keeper.submitText2 = Add<Text>("submitText2", popup);
		keeper.missingOutfitText = Add<Text>("missingOutfitText", popup);
		keeper.orText = Add<Text>("orText", popup);
		keeper.leavePopup = Panel("LeaveGamePopup", t);
		keeper.purchaseSuccessPopup = Panel("purchaseSuccessPopup", t);
	}

	private static void OpponentSearch()
	{
		SearchOpponent search = Add<SearchOpponent>("SearchOpponent");
		Transform t = search.transform;
		// Five bot pictures to go with five bot names.
		search.botUserImagePool = Sprites(5);
		search.botUserNamePool = new[] { "Amelia", "Sofia", "Maya", "Isla", "Chloe" };
		search.eventName = Localized("eventName", t);
		search.eventDescription = Localized("eventDescription", t);
		search.loadingPopup = Panel("loadingPopup", t);
	}

	private static void CompareScreen()
	{
		MainCamera();
		CompareScreen compare = Add<CompareScreen>("CompareScreen");
		Transform t = compare.transform;
		compare.playerProgressBar = Bar("playerProgressBar", 100);
		compare.botProgressBar = Bar("botProgressBar", 100);
		compare.compareExitPopup = Panel("CompareExit", t);
		compare.timerAlert = Panel("timerAlert", t);
		compare.timer = Add<Text>("timer", compare.timerAlert.transform);
		compare.playerBarAnim = Panel("playerBarAnim", t);
		compare.opponentBarAnim = Panel("opponentBarAnim", t);
		compare.winPatch = Panel("winPatch", t);
		// The effects script sits on the inactive winPatch, with the confetti panel under it.
		EffectsScript effects = compare.winPatch.AddComponent<EffectsScript>();
		effects.confettiAnim = Panel("confettiAnim", compare.winPatch.transform);
		// The next button hangs from the compare screen itself, not from winPatch, so it can open
		// on its own.
		effects.nextButton = Panel("nextButton", t);
	}

	private static void AssetPurchase()
	{
		GameObject thumb = Row<BuyBotLook>("BotLookThumbnail");
		BuyBotLook look = thumb.GetComponent<BuyBotLook>();
		// The selection patch starts inactive.
		look.selectionPatch = Add<Image>("selection", thumb.transform);
		look.selectionPatch.gameObject.SetActive(false);
		look.coins = Add<Text>("coins", thumb.transform);
		// The same coin pack prefab as Ingame's store, with its handler.
		GameObject pack = EngineHost.Prefab("IngameCoinPack");
		pack.AddComponent<CoinPackHandler>();
		IngameCoinStore store = Add<IngameCoinStore>("IngameCoinStore");
		store.coinPackPrefab = pack;
		store.ingameStorePatch = Panel("ingameStorePatch", store.transform);
		store.ingameStoreShoePatch = Panel("ingameStoreShoePatch", store.transform);
		// IAPText is created as a panel, so it is an inactive GameObject.
		store.IAPText = Panel("IAPText", store.transform);
		// The purchase script sits under a root slot named PurchaseBotLook.
		AssetPurchase purchase = Add<AssetPurchase>("AssetPurchase", Slot("PurchaseBotLook", null));
		Transform t = purchase.transform;
		purchase.lockedItemPrefab = thumb;
		purchase.ingameCoinStore = store;
		purchase.enoughCoinPopup = Panel("EnoughCoinAlert", t);
		Transform popup = purchase.enoughCoinPopup.transform;
		purchase.coinBalanceText = Add<Text>("coinBalanceText", popup);
		purchase.coinRequiredText = Add<Text>("coinRequiredText", popup);
		purchase.notenoughCoinText = Add<Text>("notenoughCoinText", popup);
		// The buy button is stored as its GameObject, inside the inactive coin popup.
		purchase.buyNowButton = Add<Button>("buyNowButton", popup).gameObject;
		purchase.freeItemTag = Panel("freeItemTag", t);
	}
}
