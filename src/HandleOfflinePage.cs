/*
 * Exposes a static instance for the offline events page and passes its paging and panel actions on
 * to OfflineEventsListsManager, which does the event loading, owns the oops panel and holds a
 * second previous button kept in step with this one.
 */
using UnityEngine;

public class HandleOfflinePage : MonoBehaviour {
    public static HandleOfflinePage instance;
    public GameObject nextButton, previousButton;

    void Awake()
    {
        instance = this;
    }

	void Start () {
	}
	

    public void showEvents(int direction)
    {
        OfflineEventsListsManager.instance.loadEventDetails(direction);
    }

    /// <summary>
    /// StartVal and EndVal bound the range being shown: next is hidden once EndVal reaches
    /// GameDatas.instance.xmls.Count (with 10 entries, EndVal 10 hides it and 9 shows it), and both
    /// previous buttons follow StartVal.
    /// </summary>
    public void HandleButtonVisibility(int StartVal, int EndVal)
    {
        if (EndVal >= GameDatas.instance.xmls.Count)
            {
                nextButton.SetActive(false);
            }
            else
            {
                nextButton.SetActive(true);
            }

            if (StartVal <= 0)
            {
                OfflineEventsListsManager.instance.prevButton.SetActive(false);
                previousButton.SetActive(false);
            }
            else
            {
                OfflineEventsListsManager.instance.prevButton.SetActive(true);
                previousButton.SetActive(true);
            }

        previousButton.SetActive(false);
    }

    public void displayOopsPanel()
    {
        OfflineEventsListsManager.instance.oopsPanel.SetActive(true);
    }

    public void hideOopsPanel()
    {
        OfflineEventsListsManager.instance.oopsPanel.SetActive(false);
        // Closing the panel also asks the manager to add its offline contest button.
        OfflineEventsListsManager.instance.addButtonToOfflineContest();
    }
}
