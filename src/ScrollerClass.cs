using UnityEngine;

// Lays out the scrolling lists: a grid of rows built from a prefab (alignButtons), and the
// level lists that show a window of pooled cards (expandContainer, handleStyleDiaryPage). Each
// row gets its data by index from the list its kind names.
public class ScrollerClass : MonoBehaviour
{
	// A level card is 670 units high with a 10 unit gap, as the list managers scroll by.
	private const float levelRowHeight = 680f;

	private static ScrollerClass ins;

	public int itemCount;
	public int columnCount = 1;
	public RectTransform rowRectTransform;
	public RectTransform containerRectTransform;

	// The lists call it from their Awake, possibly before this one's: the first scroller found
	// in the scenes answers, or a new one.
	public static ScrollerClass instance
	{
		get
		{
			if (ScrollerClass.ins == null)
			{
				ScrollerClass.ins = FindObjectOfType<ScrollerClass>();
			}
			if (ScrollerClass.ins == null)
			{
				ScrollerClass.ins = new GameObject("ScrollerClass").AddComponent<ScrollerClass>();
			}
			return ScrollerClass.ins;
		}
	}

	void Awake()
	{
		ScrollerClass.ins = this;
	}

	// Replaces the holder's rows with count new rows in a grid: two columns for the vote and
	// winner lists, one otherwise, each cell as wide as a column and as high as the prefab scaled
	// to that width. kind picks the data: "styleDiary" (level index), "voting" and "winner" (the
	// events of GameDatas.xmls), "winnerList" (the won events of GameDatas.resultXML).
	public void alignButtons(GameObject holder, GameObject prefab, int count, string kind)
	{
		foreach (Transform child in holder.transform)
		{
			Destroy(child.gameObject);
		}
		if (kind == "voting" && !object.ReferenceEquals(MainMenuScript.instance, null))
		{
			MainMenuScript.instance.eventsList.Clear();
		}
		this.itemCount = count;
		this.columnCount = (kind == "voting" || kind == "winner") ? 2 : 1;
		this.containerRectTransform = holder.GetComponent<RectTransform>();
		this.rowRectTransform = prefab.GetComponent<RectTransform>();

		float width = this.containerRectTransform.rect.width / (float)this.columnCount;
		float ratio = this.rowRectTransform.rect.width > 0f ? width / this.rowRectTransform.rect.width : 1f;
		float height = this.rowRectTransform.rect.height * ratio;
		int rowCount = count / this.columnCount;
		if (count % this.columnCount > 0)
		{
			rowCount++;
		}
		float scrollHeight = height * (float)rowCount;
		this.containerRectTransform.offsetMin = new Vector2(this.containerRectTransform.offsetMin.x, -scrollHeight / 2f);
		this.containerRectTransform.offsetMax = new Vector2(this.containerRectTransform.offsetMax.x, scrollHeight / 2f);

		int row = 0;
		for (int i = 0; i < count; i++)
		{
			if (i % this.columnCount == 0)
			{
				row++;
			}
			GameObject item = Instantiate(prefab, holder.transform);
			item.name = holder.name + " item at (" + i + "," + row + ")";
			RectTransform rectTransform = item.GetComponent<RectTransform>();
			float x = -this.containerRectTransform.rect.width / 2f + width * (float)(i % this.columnCount);
			float y = this.containerRectTransform.rect.height / 2f - height * (float)row;
			rectTransform.offsetMin = new Vector2(x, y);
			rectTransform.offsetMax = new Vector2(x + width, y + height);

			switch (kind)
			{
			case "voting":
				if (!object.ReferenceEquals(MainMenuScript.instance, null))
				{
					MainMenuScript.instance.eventsList.Add(item);
				}
				item.GetComponent<VoteButtonUtility>().initVoteEvents(GameDatas.instance.xmls[i].ChildNodes);
				break;
			case "winner":
				item.GetComponent<WinnerButtonUtility>().initPastEvents(GameDatas.instance.xmls[i].ChildNodes);
				break;
			case "winnerList":
				item.GetComponent<ResultButtonUtility>().initWinner(GameDatas.instance.resultXML[i].ChildNodes);
				break;
			default:
				this.initLevel(item, i);
				break;
			}
		}
	}

	// Sizes the level list's content for the levels startVal to endVal, one 680 unit row each.
	public void expandContainer(GameObject holder, GameObject prefab, int startVal, int endVal)
	{
		this.containerRectTransform = holder.GetComponent<RectTransform>();
		this.rowRectTransform = prefab.GetComponent<RectTransform>();
		this.columnCount = 1;
		this.itemCount = endVal - startVal;
		this.containerRectTransform.sizeDelta = new Vector2(this.containerRectTransform.sizeDelta.x, levelRowHeight * (float)this.itemCount);
	}

	// Shows the levels startVal to endVal - 1 on the holder's pooled cards (more are made from
	// the prefab if the pool is short), each at its level's row, and hides the other cards.
	public void handleStyleDiaryPage(GameObject holder, GameObject prefab, int startVal, int endVal)
	{
		Transform content = holder.transform;
		for (int i = 0; i < content.childCount; i++)
		{
			content.GetChild(i).gameObject.SetActive(false);
		}
		for (int i = startVal; i < endVal; i++)
		{
			int slot = i - startVal;
			GameObject card = slot < content.childCount ? content.GetChild(slot).gameObject : Instantiate(prefab, content);
			card.SetActive(true);
			RectTransform rectTransform = card.GetComponent<RectTransform>();
			rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x, -levelRowHeight * (float)i);
			this.initLevel(card, i);
		}
	}

	// A style-diary card (EventButtonUtility) or a style-event card (StyleEventUtility).
	private void initLevel(GameObject card, int index)
	{
		EventButtonUtility diaryButton = card.GetComponent<EventButtonUtility>();
		if (diaryButton != null)
		{
			diaryButton.initObject(index);
			return;
		}
		StyleEventUtility eventButton = card.GetComponent<StyleEventUtility>();
		if (eventButton != null)
		{
			eventButton.initObject(index);
		}
	}
}
