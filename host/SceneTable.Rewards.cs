// Free gift scenes: the Rewards screen (five gift boxes) opened from the end screen's RewardButton, and the DailyReward window.
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneTable
{
	static void RegisterRewards()
	{
		EngineHost.RegisterScene("Rewards", Rewards);
		EngineHost.RegisterScene("DailyReward", () => Add<NiobiumStudios.DailyRewardsInterface>("DailyRewards").canvas = Add<Canvas>("Canvas"));
	}

	private static void Rewards()
	{
		RewardInterface gift = Add<RewardInterface>("RewardInterface");
		Transform t = gift.transform;
		gift.BoxOpen = Sprites(5);
		gift.TimeRemainingPanel = Panel("TimeRemainingPanel", t);
		gift.TimerText = Add<Text>("TimerText", gift.TimeRemainingPanel.transform);
		gift.BoxesPanel = Panel("BoxesPanel", t);
		gift.deactiveBoxPanel = Panel("deactiveBoxPanel", t);
		gift.RewardScreenPanel = Panel("RewardScreenPanel", t);
		gift.CoinsWonPanel = Panel("CoinsWonPanel", t);
		gift.CoinsWon = Add<Text>("CoinsWon", gift.CoinsWonPanel.transform);
		gift.TotalCoinsDisplay = Add<Text>("TotalCoinsDisplay", gift.CoinsWonPanel.transform);
		gift.CoinsWonCaptionText = Add<Text>("CoinsWonCaptionText", gift.CoinsWonPanel.transform);
		gift.Rboxes = new RewardBox[5];
		// Each box's art, by the name that RewardInterface.ChangeSprite reads to pick its opened art.
		string[] art = { "Gift_BlueShine", "Gift_RedShine", "Gift_YellowShine", "Gift_PinkShine", "Gift_GreenShine" };
		for (int i = 0; i < 5; i++)
		{
			gift.Rboxes[i] = Add<Button>("Box" + i, gift.BoxesPanel.transform).gameObject.AddComponent<RewardBox>();
			gift.Rboxes[i].gameObject.AddComponent<Image>().sprite = Resources.Load<Sprite>(art[i]);
		}
	}
}
