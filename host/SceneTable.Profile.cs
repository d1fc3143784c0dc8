// Profile scenes: the profile page (stats, closet, saved looks, full view and share) and MoreDesigns (a level's five best outfits).
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneTable
{
	/// <summary>
	/// Maps each profile scene name to the method that builds it; Register in SceneTable.cs calls
	/// this.
	/// </summary>
	static void RegisterProfile()
	{
		EngineHost.RegisterScene("Profile", Profile);
		EngineHost.RegisterScene("MoreDesigns", MoreDesigns);
	}

	// A Text with the text the scene gives it.
	private static Text Label(string name, Transform parent, string text)
	{
		// Add creates a new GameObject under parent, or at the scene root when parent is null, and
		// returns its new Text. The text is set here before the Text is returned.
		Text label = Add<Text>(name, parent);
		label.text = text;
		return label;
	}

	/// <summary>
	/// Builds two templates first, a closet item and a saved look, and hands them to ProfilePage as
	/// prefab fields. The rest is the panel tree, where alerts, holders and share parts each nest
	/// under their own panel.
	/// </summary>
	private static void Profile()
	{
		GameObject item = EngineHost.Prefab("UnlockedItem");
		UnlockOutfitScript outfit = item.AddComponent<UnlockOutfitScript>();
		outfit.itemImage = Add<Image>("itemImage", item.transform);
		outfit.coins = Add<Text>("coins", item.transform);
		// The look: showShareOption finds EventName_Text, EventName_Multiplayer, Score and crown among its children.
		GameObject look = EngineHost.Prefab("Creation");
		look.AddComponent<Button>();
		CreationScript creation = look.AddComponent<CreationScript>();
		creation.bgImage = Add<Image>("bg", look.transform);
		creation.modelImage = Add<Image>("model", look.transform);
		creation.crownImage = Add<Image>("crown", look.transform);
		// Localized attaches a TextLocalize; the itemAlert setup below relies on this when it
		// reads one back to set its key.
		creation.eventNameText = Localized("EventName_Text", look.transform);
		creation.eventNameTextMultiplayer = Add<Text>("EventName_Multiplayer", look.transform);
		creation.scoreText = Add<Text>("Score", look.transform);
		creation.eventNameHeaderText = Localized("EventName_Header", look.transform);
		creation.eventNameHeaderMultiplayer = Add<Text>("EventName_HeaderMultiplayer", look.transform);

		GameObject root = new GameObject("ProfilePanel");
		Transform t = root.transform;
		Add<Image>("ProfileImage", t).gameObject.AddComponent<ProfileImageHandler>();
		// The camera sits at the scene root, outside ProfilePanel, and starts disabled so it draws
		// nothing with the scene. The page only holds it in screenshotCamera.
		Camera camera = Add<Camera>("ScreenshotCamera");
		camera.enabled = false;
		ProfilePage page = Add<ProfilePage>("ProfilePage", t);
		page.screenshotCamera = camera;
		page.unlockedItemPrefab = item;
		page.CreationPrefab = look;
		page.closetScroller = new GameObject("closetScroller");
		page.closetScroller.transform.SetParent(t, false);
		// unlockItemContent goes inside closetScroller, so the closet's items and its empty-closet
		// alert share one subtree.
		page.unlockItemContent = new GameObject("unlockItemContent");
		page.unlockItemContent.transform.SetParent(page.closetScroller.transform, false);
		page.itemAlert = Localized("itemAlert", page.closetScroller.transform);
		page.itemAlert.GetComponent<TextLocalize>().key = "nothinginthecloset";
		page.styleDiaryLooksPanel = Panel("styleDiaryLooksPanel", t);
		// Each look panel holds a bare container for its outfits and a fallback label. Both panels
		// are built the same way.
		page.ParentOutfitHolderStyleDiary = new GameObject("ParentOutfitHolderStyleDiary");
		page.ParentOutfitHolderStyleDiary.transform.SetParent(page.styleDiaryLooksPanel.transform, false);
		page.lookAlertStyleDiary = Label("lookAlertStyleDiary", page.styleDiaryLooksPanel.transform, "No Style Diary looks yet!");
		page.styleEventLooksPanel = Panel("styleEventLooksPanel", t);
		page.ParentOutfitHolderStyleEvent = new GameObject("ParentOutfitHolderStyleEvent");
		page.ParentOutfitHolderStyleEvent.transform.SetParent(page.styleEventLooksPanel.transform, false);
		page.lookAlertStyleEvent = Label("lookAlertStyleEvent", page.styleEventLooksPanel.transform, "No Style Event looks yet!");
		// The page keeps the button's GameObject, not the Button; the button's caption is a child
		// Text.
		page.btnLoadMore = Add<Button>("btnLoadMore", t).gameObject;
		Label("Label", page.btnLoadMore.transform, "Load More");
		page.loadingScreen = Panel("loadingScreen", t);
		page.sharePanel = Panel("ProfileSharePanel", t);
		page.shareImageDisplay = new GameObject("shareImageDisplay");
		page.shareImageDisplay.transform.SetParent(page.sharePanel.transform, false);
		page.styleDiarySharePanelScore = Add<Text>("styleDiarySharePanelScore", page.sharePanel.transform);
		page.styleDiaryName = Add<Text>("styleDiaryName", page.sharePanel.transform);
		page.styleEventName = Add<Text>("styleEventName", page.sharePanel.transform);
		// A maxValue of 150 replaces Unity's default of 1, so a value of 75 shows the bar half
		// full.
		page.progressBar = Add<Slider>("progressBar", t);
		page.progressBar.maxValue = 150;
	}

	private static void MoreDesigns()
	{
		// The component sits at the scene root, with the two arrows as panels under it.
		ProfilePageMoreDesigns designs = Add<ProfilePageMoreDesigns>("MoreDesigns");
		designs.leftArrow = Panel("leftArrow", designs.transform);
		designs.rightArrow = Panel("rightArrow", designs.transform);
	}
}
