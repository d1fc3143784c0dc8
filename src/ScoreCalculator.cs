/*
 * Turns the outfit chosen in InGameScript into a score capped at 100. Each calculate method loads
 * per-category base scores and walks InGameScript.instance.ItemCategory by position. It maps each
 * worn item to a tier from GameDatas JSON and adds a share of that category's base score. Special
 * events read both scores and tiers from specialEventData. Online and offline modes read scores
 * through getScoreFromXml, apply a per-level multiplier, and pass the item key from
 * checkAppliedItemName to the tier lookup through applied_Item.
 */
using MyGame;
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class ScoreCalculator : MonoBehaviour
{
	public static ScoreCalculator instance;

	public List<int> myScores;

	public float scoreMultiplier = 1f;

	public List<MyGame.Category> myCats;

	public string applied_Item = string.Empty;

	private void Awake()
	{
		ScoreCalculator.instance = this;
	}

	private void Start()
	{
	}

	public float calculateSpecialScore(bool IsBotScore)
	{
		float num = 0f;
		float num2 = 0f;
		List<int> list = new List<int>();
		// Scores are one pipe-separated string with one entry per category in ItemCategory order;
		// entries that fail to parse are printed and dropped, which shifts every later entry down
		// one position.
		if (GameDatas.instance.specialEventData[GameDatas.instance.contestId.ToString()]["Score"] != null)
		{
			string text = (string)GameDatas.instance.specialEventData[GameDatas.instance.contestId.ToString()]["Score"];
			string[] array = text.Split(new char[]
			{
				'|'
			});
			for (int i = 0; i < array.Length; i++)
			{
				try
				{
					list.Add(int.Parse(array[i]));
				}
				catch (Exception ex)
				{
					print(ex.Message + " : " + array[i]);
				}
			}
		}
		this.myScores = list;
		for (int j = 0; j < InGameScript.instance.ItemCategory.Count; j++)
		{
			int num3;
			if (IsBotScore)
			{
				num3 = InGameScript.instance.botEvent.getDressIndex(InGameScript.instance.ItemCategory[j]);
			}
			else
			{
				num3 = InGameScript.instance.myEvent.getDressIndex(InGameScript.instance.ItemCategory[j]);
			}
			// myScores must hold at least as many entries as ItemCategory, or this index throws.
			int myScore = this.myScores[j];
			string text2 = InGameScript.instance.ItemCategory[j].ToString().ToLower();
			if (!num3.Equals(-1))
			{
				// Hair items add to num, which the return value does not include; every other
				// category scores through the tier lists.
				if (InGameScript.instance.ItemCategory[j].ToString().Equals("Hair"))
				{
					num += (float)myScore;
				}
				else
				{
					string dressId = num3.ToString();
					// Tier 10 adds the full base score once for each matching id in its
					// comma-separated list, and tiers 9 down to 1 are still checked afterwards.
					string text3 = (string)GameDatas.instance.specialEventData[GameDatas.instance.contestId.ToString()]["Scoring"][text2]["10"];
					string[] array2 = text3.Split(new char[]
					{
						','
					});
					for (int k = 0; k < array2.Length; k++)
					{
						if (array2[k] == dressId)
						{
							num2 += (float)myScore;
						}
					}
					bool matched = false;
					// The first lower tier holding the dress id adds tier times 10 percent with
					// integer division: base 25 at tier 7 gives 25*7*10/100 = 17.
					for (int tier = 9; tier >= 1 && !matched; tier--)
					{
						text3 = (string)GameDatas.instance.specialEventData[GameDatas.instance.contestId.ToString()]["Scoring"][text2][tier.ToString()];
						array2 = text3.Split(new char[]
						{
							','
						});
						for (int l = 0; l < array2.Length; l++)
						{
							if (array2[l] == dressId)
							{
								num2 += (float)(myScore * tier * 10 / 100);
								matched = true;
								break;
							}
						}
					}
					// The 10 percent fallback applies only when no tier from 9 to 1 matched and
					// the running total over all categories so far is still zero or less; for
					// example, base 25 adds 2.
					if (!matched && num2 <= 0f)
					{
						num2 += (float)(myScore * 10 / 100);
					}
				}
			}
		}
		// The total is capped at 100, and no level multiplier is applied here.
		float num21 = num2 * 1f;
		if (num21 >= 100f)
		{
			num21 = 100f;
		}
		return num21;
	}

	public float calculateOnlineScore(bool IsBotScore)
	{
		// num is the next level number (EventCount plus one), which keys both the multiplier and
		// the bot controller.
		int num = int.Parse(GameDatas.instance.EventCount) + 1;
		// A multiplier of 0 is replaced with 1 below.
		this.scoreMultiplier = GameDatas.instance.multiplayerScoreMultiplier[num.ToString()]["score_multiplier_per_level"].AsFloat;
		float num2 = 0f;
		this.myScores = this.getScoreFromXml();
		for (int i = 0; i < InGameScript.instance.ItemCategory.Count; i++)
		{
			int num3;
			if (IsBotScore)
			{
				num3 = InGameScript.instance.botEvent.getDressIndex(InGameScript.instance.ItemCategory[i]);
			}
			else
			{
				num3 = InGameScript.instance.myEvent.getDressIndex(InGameScript.instance.ItemCategory[i]);
			}
			// An unworn category clears applied_Item, so it can only match an empty entry in a
			// tier list.
			if (num3 == -1)
			{
				this.applied_Item = string.Empty;
			}
			else
			{
				this.checkAppliedItemName(InGameScript.instance.ItemCategory[i], num3);
			}
			RALVENIXGameConstants.ShowLog("applied_Item:" + this.applied_Item);
			int myScore = this.myScores[i];
			bool matched = false;
			// Tiers run from 10 down, and the first list containing applied_Item adds base*tier/10
			// in integer math: base 25 at tier 7 adds 17, and tier 10 adds the full 25.
			for (int j = 10; j >= 1 && !matched; j--)
			{
				string @string = (string)GameDatas.instance.onlineScoreJson[(GameDatas.instance.SinglePlayerEventID + 1).ToString()][j.ToString()];
				string[] array = @string.Split(new string[]
				{
					","
				}, StringSplitOptions.None);
				for (int k = 0; k < array.Length; k++)
				{
					if (array[k] == this.applied_Item)
					{
						num2 += (float)(myScore * j / 10);
						matched = true;
						break;
					}
				}
			}
			// This is the same fallback as the special score: 10 percent of the base, added only
			// while the running total is still zero or less.
			if (!matched && num2 <= 0f)
			{
				num2 += (float)(myScore * 10 / 100);
			}
		}
		if (this.scoreMultiplier == 0f)
		{
			this.scoreMultiplier = 1f;
		}
		// Example: a raw total of 70 with multiplier 1.5 gives 105, which is capped to 100.
		float num4 = num2 * this.scoreMultiplier;
		if (num4 >= 100f)
		{
			num4 = 100f;
		}
		if (IsBotScore)
		{
			float @float = GameDatas.instance.bot_score_controller[num.ToString()]["bot_score_controller"].AsFloat;
			RALVENIXGameConstants.ShowLog(string.Concat(new object[]
			{
				"scoreController::::",
				@float,
				":::",
				GameDatas.instance.SinglePlayerEventID + 1,
				":::GameDatas.instance.EventCount::::",
				GameDatas.instance.EventCount,
				"currentLevelNo:",
				num
			}));
			// Controllers outside the open range 0 to 1 are treated as 1, so bots are only ever
			// scaled down: 80 with 0.75 returns 60.
			if (@float <= 0f || @float >= 1f)
			{
				@float = 1f;
			}
			return num4 * @float;
		}
		return num4;
	}

	public void checkAppliedItemName(MyGame.Category category, int index)
	{
		// Categories not listed here leave applied_Item as it was, so the previous item key stays
		// in use.
		switch (category)
		{
		case MyGame.Category.Accessory:
			this.applied_Item = "accessory_" + index;
			break;
		case MyGame.Category.Bag:
			this.applied_Item = "bag_" + index;
			break;
		case MyGame.Category.Beach:
			this.applied_Item = "swim_" + index;
			break;
		case MyGame.Category.Dress:
			this.applied_Item = "dress_" + index;
			break;
		case MyGame.Category.Hair:
			this.applied_Item = "hair_" + index;
			break;
		case MyGame.Category.Pant:
			this.applied_Item = "bottom_" + index;
			break;
		case MyGame.Category.Shoes:
			this.applied_Item = "shoes_" + index;
			break;
		case MyGame.Category.Top:
			this.applied_Item = "top_" + index;
			break;
		case MyGame.Category.Prop:
			this.applied_Item = "prop_" + index;
			break;
		}
	}

	public float calculateofflineScore()
	{
		// The multiplier is keyed by contestId+1, while the tier lists below are keyed by
		// SinglePlayerEventID+1.
		this.scoreMultiplier = GameDatas.instance.scoreMultiplier[(GameDatas.instance.contestId + 1).ToString()]["score_multiplier_per_level"].AsFloat;
		float num = 0f;
		this.myScores = this.getScoreFromXml();
		for (int i = 0; i < InGameScript.instance.ItemCategory.Count; i++)
		{
			// Unlike the online path, an index of -1 is not handled separately and becomes a key
			// such as dress_-1.
			int dressIndex = InGameScript.instance.myEvent.getDressIndex(InGameScript.instance.ItemCategory[i]);
			this.checkAppliedItemName(InGameScript.instance.ItemCategory[i], dressIndex);
			int myScore = this.myScores[i];
			bool matched = false;
			for (int j = 10; j >= 1 && !matched; j--)
			{
				string @string = (string)GameDatas.instance.offlineScoreJson[(GameDatas.instance.SinglePlayerEventID + 1).ToString()][j.ToString()];
				string[] array = @string.Split(new string[]
				{
					","
				}, StringSplitOptions.None);
				for (int k = 0; k < array.Length; k++)
				{
					if (array[k] == this.applied_Item)
					{
						num += (float)(myScore * j / 10);
						matched = true;
						break;
					}
				}
			}
			if (!matched && num <= 0f)
			{
				num += (float)(myScore * 10 / 100);
			}
		}
		if (this.scoreMultiplier == 0f)
		{
			this.scoreMultiplier = 1f;
		}
		float num2 = num * this.scoreMultiplier;
		RALVENIXGameConstants.ShowLog("scoreMultiplier:::::" + this.scoreMultiplier + ":::" + num2);
		if (num2 >= 100f)
		{
			num2 = 100f;
		}
		return num2;
	}

	private List<int> getScoreFromXml()
	{
		List<int> list = new List<int>();
		XmlNodeList xmls = GameDatas.instance.xmls;
		xmls = GameDatas.instance.xmls;
		// Each node's first child holds the event ID and its tenth child holds the pipe-separated
		// scores. Every node whose ID equals SinglePlayerEventID appends its scores. A non-numeric
		// ID throws from int.Parse, because it is not caught here.
		for (int i = 0; i < xmls.Count; i++)
		{
			string text = xmls[i].ChildNodes.Item(0).InnerText.Trim();
			if (GameDatas.instance.SinglePlayerEventID == int.Parse(text))
			{
				string text2 = xmls[i].ChildNodes.Item(9).InnerText.Trim();
				string[] array = text2.Split(new char[]
				{
					'|'
				});
				for (int j = 0; j < array.Length; j++)
				{
					try
					{
						list.Add(int.Parse(array[j]));
					}
					catch (Exception ex)
					{
						print(ex.Message + " : " + array[j]);
					}
				}
			}
		}
		// When no node matches, the list is empty, so the callers' indexing throws as soon as any
		// category is present.
		return list;
	}
}
