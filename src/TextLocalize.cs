using UnityEngine;
using UnityEngine.UI;

// Shows the localised text of key on the Text beside it: when the key is set, when enabled
// (scripts toggle the object to re-apply it) and when the language changes. An unknown key leaves
// the text as it is.
public class TextLocalize : MonoBehaviour
{
	[SerializeField]
	private string localizationKey;

	public string key
	{
		get { return this.localizationKey; }
		set
		{
			this.localizationKey = value;
			this.Localize();
		}
	}

	void OnEnable()
	{
		TextLocalization.languageChanged += this.Localize;
		this.Localize();
	}

	void OnDisable()
	{
		TextLocalization.languageChanged -= this.Localize;
	}

	void Start()
	{
		this.Localize();
	}

	private void Localize()
	{
		string text = TextLocalization.Get(this.localizationKey);
		Text label = this.GetComponent<Text>();
		if (text != null && label != null)
		{
			label.text = text;
		}
	}
}
