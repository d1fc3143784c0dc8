// The shell around the game: Settings, Tutorial, the main menu's privacy popup, mode art and localised labels,
// the PopUp feedback form and the Feedback component, and the ByteBuffer sample scene.
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneTable
{
	static void RegisterShell()
	{
		EngineHost.RegisterScene("Settings", SettingsScene);
		EngineHost.RegisterScene("Tutorial", TutorialScene);
		EngineHost.RegisterScene("ByteBufferSample", ByteBufferSample);
	}

	// A dropdown with its caption label, which the code reads as child 0.
	private static Dropdown Choice(string name, Transform parent)
	{
		Dropdown dropdown = Add<Dropdown>(name, parent);
		dropdown.captionText = Add<Text>("Label", dropdown.transform);
		return dropdown;
	}

	// A label with its localisation key, as a scene sets it.
	private static void LocalizedLabel(string name, Transform parent, string key)
	{
		Add<Text>(name, parent).gameObject.AddComponent<TextLocalize>().key = key;
	}

	// Called from MainMenu(): the privacy popup hidden until shown, localised labels.
	private static void ShellMainMenu(MainMenuScript menu)
	{
		PrivacyPolicyScript privacy = Add<PrivacyPolicyScript>("privacyPolicy", menu.transform);
		privacy.ralvenixPrivacyPopup = Panel("ralvenixPrivacyPopup", privacy.transform);
		menu.privacyPolicy = privacy;
		menu.btnOnline = new GameObject("btnOnline");
		menu.btnOnline.transform.SetParent(menu.transform, false);
		LocalizedLabel("Label", menu.btnOnline.transform, "styleevent_ingame");
		menu.btnWinner = new GameObject("btnWinner");
		menu.btnWinner.transform.SetParent(menu.transform, false);
		LocalizedLabel("Label", menu.btnWinner.transform, "winnertab");
		// The layout helpers on the menu's panels: one placed by the screen's aspect ratio, one sized for phone, tablet or iPhone X.
		Add<AspectRatioHelper>("ModeButtons", menu.transform);
		Add<iOSResolutionHandler>("ModeScroll", menu.transform);
	}

	// Called from PopUpScene(): PopUp's feedback form, and the Feedback component's own form inside the panel.
	private static void ShellPopUp(PopUp popup)
	{
		Transform panel = popup.feedBack.transform;
		popup.gender = Choice("gender", panel);
		popup.age = Choice("age", panel);
		popup.feedbackText = Add<InputField>("feedbackText", panel);
		popup.submitButton = Add<Button>("submitButton", panel);
		popup.submitButton.onClick.AddListener(popup.feedbacSubmitClick);
		Feedback form = Add<Feedback>("FeedbackForm", panel);
		form.gender = Choice("gender", form.transform);
		form.age = Choice("age", form.transform);
		form.feedbackText = Add<InputField>("feedbackText", form.transform);
		form.submitButton = Add<Button>("submitButton", form.transform);
		form.submitButton.onClick.AddListener(form.feedback);
	}

	private static void SettingsScene()
	{
		Settings settings = Add<Settings>("SettingsPanel");
		Dropdown language = Choice("languageSelected", settings.transform);
		foreach (string name in new[] { "English", "Français", "Italiano", "Español", "Português", "Deutsch", "Bahasa Indonesia", "Русский", "Türkçe", "日本語", "中文" })
		{
			language.options.Add(new Dropdown.OptionData { text = name });
		}
		Text label = language.transform.GetChild(0).GetComponent<Text>();
		language.onValueChanged.AddListener(value => settings.changelanguage(label));
		settings.languageSelected = language;
		SoundScript sound = Add<SoundScript>("SoundButton", settings.transform);
		sound.gameObject.AddComponent<Image>();
		sound.gameObject.AddComponent<Button>();
	}

	private static void TutorialScene()
	{
		TutorialHandler tutorial = Add<TutorialHandler>("TutorialPanel");
		tutorial.iPadSprites = Sprites(6);
		tutorial.iPhoneSprites = Sprites(6);
		tutorial.panel1 = Add<Image>("panel1", tutorial.transform).gameObject;
		tutorial.panel2 = Add<Image>("panel2", tutorial.transform).gameObject;
		tutorial.panel3 = Add<Image>("panel3", tutorial.transform).gameObject;
		tutorial.panel3_1 = Add<Image>("panel3_1", tutorial.transform).gameObject;
		tutorial.panel4 = Add<Image>("panel4", tutorial.transform).gameObject;
		tutorial.panel5 = Add<Image>("panel5", tutorial.transform).gameObject;
		tutorial.finalScreen = Panel("ReadyForMorePanel", null);
		tutorial.finalScreen.AddComponent<Button>().onClick.AddListener(tutorial.finalPressed);
	}

	// The ByteBuffer sample on its own, with its sample images where the install has them (Application.dataPath).
	private static void ByteBufferSample()
	{
		MainCamera();
		string samples = System.IO.Path.Combine(Application.dataPath, "AssetPacks", "ByteBuffer", "Samples");
		System.IO.Directory.CreateDirectory(samples);
		foreach (string name in new[] { "sample1", "sample2" })
		{
			System.IO.File.WriteAllBytes(System.IO.Path.Combine(samples, name + ".png"), StandInServer.BlankPng);
		}
		Add<ByteBufferTest>("ByteBufferTest");
	}
}
