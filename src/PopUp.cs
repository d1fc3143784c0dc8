/*
 * Runs one additively loaded "PopUp" scene that hosts many dialogs. On Start it reads the panel
 * name in GameMethods.activePanel, switches on the matching panel, and fills its texts from the
 * static coin balance, the unlock costs and the G2WGameConstants.currentLanguage index. Buttons on
 * those panels call the public handlers here. The handlers spend or grant coins in the shared
 * G2WGameConstants counters, log analytics events, refresh whichever coin label the current screen
 * exposes, and close the popup with GameMethods.unloadAdditive("PopUp"). When coins are short,
 * they reopen it under the "notEnoughCoin" name. Feedback is posted as a form from a coroutine,
 * and asset downloads are started and stopped through AssetDownloadHelper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Prime31;
using SimpleJSON;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Its fields are assigned in the Unity inspector. Each call to activatePanel switches on at most
/// one named dialog, and the handlers below react to the buttons on that dialog.
/// </summary>
public class PopUp : MonoBehaviour
{
	/// <summary>
	/// Root object of the download-timeout dialog. Like the other panel roots below, it is switched
	/// on by activatePanel when GameMethods.activePanel carries its key name.
	/// </summary>
	public GameObject downloadTimeout;

	public GameObject assignmentPending;

	public GameObject needNetwork;

	/// <summary>
	/// OK button of the winners dialog. Case 22 of activatePanel shows either this button or
	/// unlockWinnerButton, never both, depending on whether winners are bought with coins or come
	/// with Style Events.
	/// </summary>
	public GameObject unlockWinnerOkButton;

	public GameObject unlockWinnerButton;

	/// <summary>
	/// Shown for the key "NotEnoughSpace". It is hidden again by notEnoughSpaceOkCLick, which does
	/// not unload the popup scene.
	/// </summary>
	public GameObject NotEnoughSpace;

	/// <summary>
	/// One of three alert panels keyed "HijabAlertHair", "HijabAlertAccessory" and
	/// "HijabAlertJewellery". The last key maps to the HijabAlertJewel field.
	/// </summary>
	public GameObject HijabAlertHair;

	public GameObject HijabAlertAccessory;

	public GameObject HijabAlertJewel;

	/// <summary>
	/// Part of the download progress UI. downloadAssets hides it at the start of a download.
	/// </summary>
	public GameObject fillingArea;

	/// <summary>
	/// Cancel-confirmation panel. stopDownload swaps it in for newContentAlert, and
	/// onDownloadNoClick swaps them back.
	/// </summary>
	public GameObject cancelDownload;

	public GameObject showCaseBrand;

	public GameObject firebasePromotion;

	/// <summary>
	/// Panel shown for "newContentAlert". Opening it also starts the asset download at once.
	/// </summary>
	public GameObject newContentAlert;

	/// <summary>
	/// Root of the Play Now button in the shared unlock dialog. Cases 19 and 20 show it when the
	/// mode is already unlocked and hide it when the mode still has to be bought.
	/// </summary>
	public GameObject playnowButton;

	/// <summary>
	/// Root of the Unlock button. It is the counterpart of playnowButton: it is visible only in the
	/// locked branches of cases 19 and 20.
	/// </summary>
	public GameObject unlockButton;

	public GameObject okayButton;

	/// <summary>
	/// Coin display inside the unlock dialog. It is hidden when the requested mode is already
	/// unlocked, because no price applies then.
	/// </summary>
	public GameObject coinPanel;

	/// <summary>
	/// Sign-in dialog. Case 12 shows it with the Android wording and hides the iOS wording.
	/// </summary>
	public GameObject signInPanel;

	/// <summary>
	/// Grace-play dialog. Case 13 also stores GRACEPLAY_SHOWN = 1 in PlayerPrefs when it opens it.
	/// </summary>
	public GameObject gracePlayPanel;

	public GameObject voteAlertPanel;

	public GameObject voteBackAlertPanel;

	public GameObject VotingTutorialPanel;

	public GameObject NoContestPanel;

	public GameObject NoImageToVotePanel;

	public GameObject NoImageToWinPanel;

	/// <summary>
	/// Shared dialog for unlocking either mode. Case 19 (key "unlockStyleDiary") and case 20 (key
	/// "unlockStyleEvent") both use it and differ only in which labels and button listeners they
	/// set.
	/// </summary>
	public GameObject unlockStyleEvent;

	public GameObject unlockVote;

	public GameObject unlockWinner;

	/// <summary>
	/// Coin-shortage dialog. The unlock handlers reach it by reloading the popup under the
	/// "notEnoughCoin" name.
	/// </summary>
	public GameObject notEnoughCoin;

	/// <summary>
	/// Feedback dialog. While it is active, Update checks the input every frame and handles the
	/// Escape key.
	/// </summary>
	public GameObject feedBack;

	public GameObject levelBonus;

	/// <summary>
	/// The winners list container. addWinnerTab passes resultHolder and resultPrefab to
	/// ScrollerClass to build one row per entry in GameDatas.instance.resultXML.
	/// </summary>
	public GameObject winnerList;

	public GameObject resultHolder;

	public GameObject resultPrefab;

	/// <summary>
	/// "Unlocked" labels for the two modes. Cases 19 and 20 turn on the one for their own mode and
	/// turn off the other, so the shared dialog names the right mode.
	/// </summary>
	public Text styleDiaryunlocked;

	public Text ios_signin_text;

	public Text android_signin_text;

	/// <summary>
	/// Feedback button and popup texts. changeFeedbackText fills them from JSON strings keyed by
	/// language code.
	/// </summary>
	public Text feedbackButtonText;

	public Text feedbackPoupText;

	public Text firebaseText;

	public Text styleEventunlocked;

	public Text styleEventCoin;

	/// <summary>
	/// Two alternative explanation lines in the coin-shortage dialog. Case 23 shows
	/// styleEventText2, with an "OR play N levels" hint, when a level-based unlock count is set;
	/// otherwise it shows styleEventText1.
	/// </summary>
	public Text styleEventText1;

	public Text styleEventText2;

	/// <summary>
	/// Price message in the shared unlock dialog. It is blanked first and then written by
	/// manageTextStyleDiary or manageTextStyleEvent, so a message left from the other mode never
	/// shows.
	/// </summary>
	public Text styleEventUnlockCoin;

	/// <summary>
	/// Coin labels of the vote-unlock dialog. voteCoin is cleared and voteUnlockCoin carries the
	/// whole localized message with balance and price.
	/// </summary>
	public Text voteCoin;

	public Text voteUnlockCoin;

	/// <summary>
	/// Coin labels of the winners-unlock dialog. Case 22 blanks WinnerCoin and writes either a
	/// price message or a Style Events hint into winnerUnlockCoin.
	/// </summary>
	public Text WinnerCoin;

	public Text winnerUnlockCoin;

	/// <summary>
	/// Congratulation text of the level-bonus dialog. Case 25 fills it with one of several randomly
	/// chosen wordings, each quoting G2WGameConstants.LevelBonus.
	/// </summary>
	public Text BonusCoinText;

	/// <summary>
	/// Coin balance label. Start sets it once from G2WGameConstants.coinBalance and does not update
	/// it afterwards.
	/// </summary>
	public Text totalCoin;

	/// <summary>
	/// Message of the coin-shortage dialog. It quotes the current balance and
	/// MainMenuScript.coinAmount as the needed price.
	/// </summary>
	public Text notEnoughCoinText;

	/// <summary>
	/// Free-text feedback field. Update reads it each frame to decide whether submitButton is
	/// enabled, and sendfeedback posts its text.
	/// </summary>
	public InputField feedbackText;

	public InputField emailText;

	/// <summary>
	/// Static flag shared across scripts. In the code here, Close clears it.
	/// </summary>
	public static bool isFeedbackOpen;

	/// <summary>
	/// Submit button of the feedback form. Update enables it only while feedbackText holds at least
	/// one character other than a space.
	/// </summary>
	public Button submitButton;

	/// <summary>
	/// Working value for Update. It is reset to false at the start of every frame's check and
	/// becomes true on the first non-space character.
	/// </summary>
	private bool hasOneKey;

	/// <summary>
	/// Dropdowns of the feedback form. Case 24 rebuilds their option lists, and GetGender and
	/// GetAge turn the selected index into a code, so the option order and those methods must stay
	/// in step.
	/// </summary>
	public Dropdown gender;

	public Dropdown age;

	/// <summary>
	/// Endpoint that sendfeedback posts the feedback form to.
	/// </summary>
	private string uploadurl = "http://feedback-server.example/feedback/submit";

	/// <summary>
	/// Set in Awake to the popup currently loaded, so other scripts can reach its panels and
	/// handlers.
	/// </summary>
	public static PopUp instance;

	/// <summary>
	/// Download progress bar and status text. downloadAssets shows the bar and clears the text
	/// before asking AssetDownloadHelper to download.
	/// </summary>
	public Slider progressBar;

	public Text loadingText;

	/// <summary>
	/// Download and cancel buttons. While a download runs, the download button is disabled and
	/// hidden and the cancel button is shown.
	/// </summary>
	public Button downloadButton;

	public Button cancelbutton;

	public Button okButton;

	/// <summary>
	/// Buttons of the shared unlock dialog. Their click listeners are replaced on every open, so
	/// each press runs exactly one handler for the mode being shown.
	/// </summary>
	public Button unlockNowButton;

	public Button PlayNowButton;

	/// <summary>
	/// Alternative buttons in the coin-shortage dialog. Case 23 shows the one for the other mode,
	/// based on MainMenuScript.styleEventClicked.
	/// </summary>
	public GameObject styleDiaryBtn;

	public GameObject styleEventBtn;

	/// <summary>
	/// Runs before Start, so instance already points at this popup by the time activatePanel runs
	/// and any handler is called.
	/// </summary>
	private void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Prepares shared state and then opens the requested panel. The EventCount default must be set
	/// before activatePanel, because several handlers parse it later.
	/// </summary>
	private void Start()
	{
		// While online, an empty EventCount becomes "0". This lets the
		// int.Parse(GameDatas.instance.EventCount) calls in the unlock handlers read a number,
		// since int.Parse throws a FormatException on an empty string.
		if (GameDatas.instance.onlineContest && GameDatas.instance.EventCount == string.Empty)
		{
			GameDatas.instance.EventCount = "0";
		}
		activatePanel();
		// Shows the balance as it stands when the popup opens. Later spending in this class
		// updates other screens' labels instead of this one.
		totalCoin.text = G2WGameConstants.coinBalance.ToString();
	}

	/// <summary>
	/// Hides only this panel and leaves the PopUp scene loaded.
	/// </summary>
	public void notEnoughSpaceOkCLick()
	{
		NotEnoughSpace.SetActive(false);
	}

	/// <summary>
	/// Opens the dialog named by GameMethods.activePanel. The name is looked up in a table of 27
	/// keys that maps it to a case number, and the case switches on its panel and fills its texts.
	/// A null name, or any name not in the table, leaves every panel as it was.
	/// </summary>
	public void activatePanel()
	{
		// The panel name is static state written elsewhere before the popup scene is loaded.
		string text = GameMethods.activePanel;
		if (text != null)
		{
			// The table is rebuilt on each call. Key spellings such as "fireabasePromotion",
			// "SignInPanel" and "winnersList" must match the callers' strings exactly, because the
			// lookup is case-sensitive and has no fallback.
			Dictionary<string, int> obj = new Dictionary<string, int>(27)
			{
				{ "downloadTimeout", 0 },
				{ "assignmentPending", 1 },
				{ "needNetwork", 2 },
				{ "VotingTutorialPanel", 3 },
				{ "NotEnoughSpace", 4 },
				{ "HijabAlertAccessory", 5 },
				{ "HijabAlertJewellery", 6 },
				{ "HijabAlertHair", 7 },
				{ "cancelDownload", 8 },
				{ "showCaseBrand", 9 },
				{ "fireabasePromotion", 10 },
				{ "newContentAlert", 11 },
				{ "SignInPanel", 12 },
				{ "gracePlayPanel", 13 },
				{ "voteAlertPanel", 14 },
				{ "voteBackAlertPanel", 15 },
				{ "NoContestPanel", 16 },
				{ "NoImageToVotePanel", 17 },
				{ "NoImageToWinPanel", 18 },
				{ "unlockStyleDiary", 19 },
				{ "unlockStyleEvent", 20 },
				{ "unlockVote", 21 },
				{ "unlockWinner", 22 },
				{ "notEnoughCoin", 23 },
				{ "feedBack", 24 },
				{ "levelBonus", 25 },
				{ "winnersList", 26 }
			};
			// TryGetValue keeps unknown names from throwing: they simply skip the switch.
			if (obj.TryGetValue(text, out var value))
			{
				switch (value)
				{
				case 0:
					downloadTimeout.SetActive(value: true);
					break;
				case 1:
					assignmentPending.SetActive(value: true);
					break;
				case 2:
					needNetwork.SetActive(value: true);
					break;
				case 3:
					VotingTutorialPanel.SetActive(value: true);
					break;
				case 4:
					NotEnoughSpace.SetActive(value: true);
					break;
				case 5:
					HijabAlertAccessory.SetActive(value: true);
					break;
				case 6:
					HijabAlertJewel.SetActive(value: true);
					break;
				case 7:
					HijabAlertHair.SetActive(value: true);
					break;
				case 8:
					cancelDownload.SetActive(value: true);
					break;
				case 9:
					showCaseBrand.SetActive(value: true);
					break;
				case 10:
					firebasePromotion.SetActive(value: true);
					break;
				case 11:
					// Case 11 logs how the alert was reached: from the gameplay screen when an
					// InGameScript exists, otherwise as an automatic popup.
					GAHelper.LogFireBaseEvent("asset_bundle", "asset_bundle", "shown", true);
					if (InGameScript.instance != null)
					{
						GAHelper.LogEvent("Asset Bundle", "Shown", "Gameplay Screen");
					}
					else
					{
						GAHelper.LogEvent("Asset Bundle", "Shown", "Auto");
					}
					// Sets the progress-state buttons before the panel appears. Cancel is visible
					// and download is hidden, because the download starts right away.
					cancelbutton.gameObject.SetActive(value: true);
					okayButton.gameObject.SetActive(value: false);
					progressBar.gameObject.SetActive(value: true);
					downloadButton.gameObject.SetActive(value: false);
					newContentAlert.SetActive(value: true);
					// Starts the download as soon as the alert opens, without waiting for a press.
					// With no network, downloadAssets changes no UI and the alert stays up.
					downloadAssets();
					break;
				case 12:
					// Shows the Android sign-in wording and hides the iOS wording.
					signInPanel.SetActive(value: true);
					android_signin_text.gameObject.SetActive(value: true);
					ios_signin_text.gameObject.SetActive(value: false);
					break;
				case 13:
					GAHelper.LogFireBaseEvent("graceplay_popup", "popup_shown", "1");
					// Records in PlayerPrefs that the grace-play popup has been seen. The value is
					// written before the panel is shown.
					PlayerPrefs.SetInt("GRACEPLAY_SHOWN", 1);
					gracePlayPanel.SetActive(value: true);
					break;
				case 14:
					voteAlertPanel.SetActive(value: true);
					break;
				case 15:
					voteBackAlertPanel.SetActive(value: true);
					break;
				case 16:
					NoContestPanel.SetActive(value: true);
					break;
				case 17:
					GAHelper.LogEvent("VFD - No Image Available", "Tap");
					NoImageToVotePanel.SetActive(value: true);
					break;
				case 18:
					GAHelper.LogEvent("SW - No Image Available", "Tap");
					NoImageToWinPanel.SetActive(value: true);
					break;
				case 19:
					// Case 19 reuses the shared unlockStyleEvent dialog for the Style Diary.
					// G2WGameConstants.singlePlayer_Unlocked == 1 means the mode is already
					// bought, so the dialog offers Play Now.
					unlockStyleEvent.SetActive(value: true);
					if (G2WGameConstants.singlePlayer_Unlocked == 1)
					{
						coinPanel.SetActive(value: false);
						okayButton.SetActive(value: true);
						playnowButton.SetActive(value: true);
						unlockButton.SetActive(value: false);
						styleEventUnlockCoin.gameObject.SetActive(value: false);
						styleDiaryunlocked.gameObject.SetActive(value: true);
						styleEventunlocked.gameObject.SetActive(value: false);
						// Removing the old listeners first stops repeated openings from stacking
						// handlers. Without it, one press could run onClickPlayNowSTYLEDIARY
						// several times.
						PlayNowButton.onClick.RemoveAllListeners();
						PlayNowButton.onClick.AddListener(delegate
						{
							onClickPlayNowSTYLEDIARY();
						});
					}
					else
					{
						// Locked branch: Play Now and OK are hidden and Unlock is shown. The price
						// text is cleared before manageTextStyleDiary writes the localized
						// message.
						playnowButton.SetActive(value: false);
						okayButton.SetActive(value: false);
						unlockButton.SetActive(value: true);
						styleEventUnlockCoin.text = string.Empty;
						styleEventunlocked.gameObject.SetActive(value: false);
						manageTextStyleDiary();
						// The unlock button is rewired to the Style Diary purchase, replacing any
						// Style Event listener left from an earlier opening.
						unlockNowButton.onClick.RemoveAllListeners();
						unlockNowButton.onClick.AddListener(delegate
						{
							onClickUnlockStyleDiary();
						});
					}
					break;
				case 20:
					// Case 20 is the Style Event mirror of case 19, keyed on
					// G2WGameConstants.multiPlayer_Unlocked. Its Play Now button goes to
					// onclickPlayNow.
					unlockStyleEvent.SetActive(value: true);
					// OK is hidden first and shown again only in the unlocked branch, so a locked
					// dialog never shows it.
					okayButton.SetActive(value: false);
					if (G2WGameConstants.multiPlayer_Unlocked == 1)
					{
						coinPanel.SetActive(value: false);
						okayButton.SetActive(value: true);
						playnowButton.SetActive(value: true);
						unlockButton.SetActive(value: false);
						styleEventUnlockCoin.gameObject.SetActive(value: false);
						styleDiaryunlocked.gameObject.SetActive(value: false);
						styleEventunlocked.gameObject.SetActive(value: true);
						PlayNowButton.onClick.RemoveAllListeners();
						PlayNowButton.onClick.AddListener(delegate
						{
							onclickPlayNow();
						});
					}
					else
					{
						playnowButton.SetActive(value: false);
						okayButton.SetActive(value: false);
						unlockButton.SetActive(value: true);
						styleEventUnlockCoin.text = string.Empty;
						styleEventunlocked.gameObject.SetActive(value: false);
						manageTextStyleEvent();
						unlockNowButton.onClick.RemoveAllListeners();
						unlockNowButton.onClick.AddListener(delegate
						{
							onClickUnlockStyleEvent();
						});
					}
					break;
				case 21:
					// Case 21 shows the vote-unlock dialog. Its message quotes the current balance
					// and G2WGameConstants.votingUnlock.
					unlockVote.SetActive(value: true);
					voteCoin.text = string.Empty;
					// Picks the message by language index. Only indexes 0 to 6 have their own text
					// here; any other index, including ones translated elsewhere in this class,
					// gets the English default.
					if (G2WGameConstants.currentLanguage == 1)
					{
						voteUnlockCoin.text = "Tu as " + G2WGameConstants.coinBalance + " Pièces.\nVous avez besoin de " + G2WGameConstants.votingUnlock + " pièces pour commencer à voter pour les tenues ! Voulez-vous le débloquer maintenant ?";
					}
					else if (G2WGameConstants.currentLanguage == 0)
					{
						voteUnlockCoin.text = "You've " + G2WGameConstants.coinBalance + " coins.\nYou need " + G2WGameConstants.votingUnlock + " coins to start voting for outfits! Would you like to unlock it now?";
					}
					else if (G2WGameConstants.currentLanguage == 5)
					{
						voteUnlockCoin.text = "Du hast " + G2WGameConstants.coinBalance + " Münzen.\nDu brauchst " + G2WGameConstants.votingUnlock + " Münzen, um für Outfiles abzustimmen! Möchtest du jetzt freischalten?";
					}
					else if (G2WGameConstants.currentLanguage == 2)
					{
						voteUnlockCoin.text = "Hai " + G2WGameConstants.coinBalance + " Monete.\nHai bisogno di " + G2WGameConstants.votingUnlock + " monete per votare gli outfit! Vuoi sbloccare l'opzione ora?";
					}
					else if (G2WGameConstants.currentLanguage == 3)
					{
						voteUnlockCoin.text = "Tienes " + G2WGameConstants.coinBalance + " Monedas.\n¡Necesitas " + G2WGameConstants.votingUnlock + " monedas para empezar a votar modelos! ¿Te gustaría desbloquearlo ahora?";
					}
					else if (G2WGameConstants.currentLanguage == 4)
					{
						voteUnlockCoin.text = "Você " + G2WGameConstants.coinBalance + " Moedas.\nVocê precisa de " + G2WGameConstants.votingUnlock + " Moedas para começar a votar em roupas! Gostaria de fazer isso agora?";
					}
					else if (G2WGameConstants.currentLanguage == 6)
					{
						voteUnlockCoin.text = "Kamu punya " + G2WGameConstants.coinBalance + " Koin.\nKamu butuh " + G2WGameConstants.votingUnlock + " koin untuk memulai voting memilih outfit! Kamu ingin membukanya sekarang?";
					}
					else
					{
						voteUnlockCoin.text = "You've " + G2WGameConstants.coinBalance + " coins.\nYou need " + G2WGameConstants.votingUnlock + " coins to start voting for outfits! Would you like to unlock it now?";
					}
					break;
				case 22:
					// Case 22 has two modes. With WinnerUnlockViaMultiplayer == 0, winners are
					// bought with coins and the dialog shows a price and the unlock button. With
					// any other value, it explains that winners come with Style Events and shows
					// only OK.
					unlockWinner.SetActive(value: true);
					WinnerCoin.text = string.Empty;
					// This value also matters in onClickUnlockStyleEvent. There, a value of 1 sets
					// winnerUnlocked as part of buying Style Events.
					if (G2WGameConstants.WinnerUnlockViaMultiplayer == 0)
					{
						unlockWinnerButton.SetActive(value: true);
						unlockWinnerOkButton.SetActive(value: false);
						if (G2WGameConstants.currentLanguage == 1)
						{
							winnerUnlockCoin.text = "Tu as " + G2WGameConstants.coinBalance + " Pièces.\nVous avez besoin de " + G2WGameConstants.winnerUnlock + " pièces pour voir les gagnants ! Voulez-vous le débloquer maintenant ?";
						}
						else if (G2WGameConstants.currentLanguage == 0)
						{
							winnerUnlockCoin.text = "You've " + G2WGameConstants.coinBalance + " coins.\nYou need " + G2WGameConstants.winnerUnlock + " coins to see winners! Would you like to unlock it now?";
						}
						else if (G2WGameConstants.currentLanguage == 5)
						{
							winnerUnlockCoin.text = "Du hast " + G2WGameConstants.coinBalance + " Münzen.\nDu brauchst " + G2WGameConstants.winnerUnlock + " Münzen, um den Sieger zu sehen! Möchtest du jetzt freischalten?";
						}
						else if (G2WGameConstants.currentLanguage == 2)
						{
							winnerUnlockCoin.text = "Hai " + G2WGameConstants.coinBalance + " Monete.\nHai bisogno di " + G2WGameConstants.winnerUnlock + " monete per vedere i vincitori! Vuoi sbloccare l'opzione ora?";
						}
						else if (G2WGameConstants.currentLanguage == 3)
						{
							winnerUnlockCoin.text = "Tienes " + G2WGameConstants.coinBalance + " Monedas.\n¡Necesitas " + G2WGameConstants.winnerUnlock + " monedas para ver a los ganadores! ¿Te gustaría desbloquearlo ahora?";
						}
						else if (G2WGameConstants.currentLanguage == 4)
						{
							winnerUnlockCoin.text = "Você " + G2WGameConstants.coinBalance + " Moedas.\nVocê precisa de " + G2WGameConstants.winnerUnlock + " moedas para ver os vencedores! Gostaria de fazer isso agora?";
						}
						else if (G2WGameConstants.currentLanguage == 6)
						{
							winnerUnlockCoin.text = "Kamu punya " + G2WGameConstants.coinBalance + " Koin.\nKamu butuh " + G2WGameConstants.winnerUnlock + " koin untuk melihat daftar ";
						}
						else
						{
							winnerUnlockCoin.text = "You've " + G2WGameConstants.coinBalance + " coins.\nYou need " + G2WGameConstants.winnerUnlock + " coins to see winners! Would you like to unlock it now?";
						}
					}
					else
					{
						// The Style Events hint uses the same language chain, with English for any
						// unlisted index.
						if (G2WGameConstants.currentLanguage == 1)
						{
							winnerUnlockCoin.text = "Les gagnants débloquent avec des événements de style!";
						}
						else if (G2WGameConstants.currentLanguage == 0)
						{
							winnerUnlockCoin.text = "Winners unlock with Style Events!";
						}
						else if (G2WGameConstants.currentLanguage == 5)
						{
							winnerUnlockCoin.text = "Gewinner werden mit Style Events freigeschaltet!";
						}
						else if (G2WGameConstants.currentLanguage == 2)
						{
							winnerUnlockCoin.text = "I vincitori si sbloccano con Style Events!";
						}
						else if (G2WGameConstants.currentLanguage == 3)
						{
							winnerUnlockCoin.text = "¡Los ganadores se desbloquean con Style Events!";
						}
						else if (G2WGameConstants.currentLanguage == 4)
						{
							winnerUnlockCoin.text = "Os vencedores são desbloqueados com eventos de estilo!";
						}
						else if (G2WGameConstants.currentLanguage == 6)
						{
							winnerUnlockCoin.text = "Pemenang buka kunci dengan Peristiwa Gaya!";
						}
						else
						{
							winnerUnlockCoin.text = "Winners unlock with Style Events!";
						}
						unlockWinnerOkButton.SetActive(value: true);
						unlockWinnerButton.SetActive(value: false);
					}
					break;
				case 23:
					// Case 23 explains that coins are short. It offers a button for the other
					// mode: when the Style Event was tapped, the Style Diary button appears, and
					// the reverse.
					notEnoughCoin.SetActive(value: true);
					if (MainMenuScript.styleEventClicked)
					{
						styleDiaryBtn.SetActive(value: true);
						styleEventBtn.SetActive(value: false);
					}
					else
					{
						styleDiaryBtn.SetActive(value: false);
						styleEventBtn.SetActive(value: true);
					}
					// Shows the "OR play N levels" line when a level-based unlock count is set.
					// For example, with styleEventClicked true and multiplayerUnlockViaLevel 5,
					// styleEventText2 reads "OR Play 5 levels from Style Diary to unlock this
					// mode." With a count of 0, the Style Diary check below is tried next.
					if (MainMenuScript.styleEventClicked && G2WGameConstants.multiplayerUnlockViaLevel != 0)
					{
						styleEventText1.gameObject.SetActive(value: false);
						styleEventText2.gameObject.SetActive(value: true);
						if (G2WGameConstants.currentLanguage == 1)
						{
							styleEventText2.text = "OU\nJoues " + G2WGameConstants.multiplayerUnlockViaLevel + "niveaux du Style Diary ( Journal de Style) afin de déverrouiller ce mode.";
						}
						else if (G2WGameConstants.currentLanguage == 0)
						{
							styleEventText2.text = "OR\nPlay " + G2WGameConstants.multiplayerUnlockViaLevel + " levels from Style Diary to unlock this mode.";
						}
						else if (G2WGameConstants.currentLanguage == 5)
						{
							styleEventText2.text = "ODER\nspiele " + G2WGameConstants.multiplayerUnlockViaLevel + " Level aus dem Style-Tagebuch, um diesen Modus.";
						}
						else if (G2WGameConstants.currentLanguage == 2)
						{
							styleEventText2.text = "OPPURE\nGioca i livelli " + G2WGameConstants.multiplayerUnlockViaLevel + " dagli Eventi di Stile per sbloccare questa modalità.";
						}
						else if (G2WGameConstants.currentLanguage == 3)
						{
							styleEventText2.text = "O\njuega " + G2WGameConstants.multiplayerUnlockViaLevel + " niveles de Estilo Diario para desbloquear este modo.";
						}
						else if (G2WGameConstants.currentLanguage == 4)
						{
							styleEventText2.text = "OU\njogue " + G2WGameConstants.multiplayerUnlockViaLevel + " níveis do modo normal para desbloquear esse modo.";
						}
						else if (G2WGameConstants.currentLanguage == 6)
						{
							styleEventText2.text = "ATAU\n Mainkan " + G2WGameConstants.multiplayerUnlockViaLevel + " Style Diary untuk mendapatkan koin.";
						}
						else if (G2WGameConstants.currentLanguage == 7)
						{
							styleEventText2.text = "ИЛИ\n Пройдите " + G2WGameConstants.multiplayerUnlockViaLevel + " уровней в Дневнике стилиста, чтобы разблокировать этот режим.";
						}
						else if (G2WGameConstants.currentLanguage == 8)
						{
							styleEventText2.text = "VEYA\n Stil Güncesi'nden " + G2WGameConstants.multiplayerUnlockViaLevel + " seviye oynayarak bu modu aç.";
						}
						else if (G2WGameConstants.currentLanguage == 9)
						{
							styleEventText2.text = "または\n 遊びます " + G2WGameConstants.multiplayerUnlockViaLevel + " このモードのロックを解除するスタイル日記からレベル。";
						}
						else if (G2WGameConstants.currentLanguage == 10)
						{
							styleEventText2.text = "要么\n 玩 " + G2WGameConstants.multiplayerUnlockViaLevel + " 从样式日记中解锁此模式。";
						}
						else
						{
							styleEventText2.text = "OR\nPlay " + G2WGameConstants.multiplayerUnlockViaLevel + " levels from Style Diary to unlock this mode.";
						}
					}
					else if (MainMenuScript.styleDiaryClicked && G2WGameConstants.SinglePlayeUnlockViaLevel != 0)
					{
						// Same hint for the Style Diary, using SinglePlayeUnlockViaLevel. It
						// applies only when MainMenuScript.styleDiaryClicked is set and the count
						// is non-zero.
						styleEventText1.gameObject.SetActive(value: false);
						styleEventText2.gameObject.SetActive(value: true);
						if (G2WGameConstants.currentLanguage == 1)
						{
							styleEventText2.text = "OU\nJoues " + G2WGameConstants.SinglePlayeUnlockViaLevel + "niveaux du Style Event ( Journal de Style) afin de déverrouiller ce mode.";
						}
						else if (G2WGameConstants.currentLanguage == 0)
						{
							styleEventText2.text = "OR\nPlay " + G2WGameConstants.SinglePlayeUnlockViaLevel + " levels from Style Event to unlock this mode.";
						}
						else if (G2WGameConstants.currentLanguage == 5)
						{
							styleEventText2.text = "ODER\nspiele " + G2WGameConstants.SinglePlayeUnlockViaLevel + " Level aus dem Style-Tagebuch, um diesen Modus.";
						}
						else if (G2WGameConstants.currentLanguage == 2)
						{
							styleEventText2.text = "OPPURE\nGioca i livelli " + G2WGameConstants.SinglePlayeUnlockViaLevel + " dagli Eventi di Stile per sbloccare questa modalità.";
						}
						else if (G2WGameConstants.currentLanguage == 3)
						{
							styleEventText2.text = "O\njuega " + G2WGameConstants.SinglePlayeUnlockViaLevel + " niveles de Estilo Diario para desbloquear este modo.";
						}
						else if (G2WGameConstants.currentLanguage == 4)
						{
							styleEventText2.text = "OU\njogue " + G2WGameConstants.SinglePlayeUnlockViaLevel + " níveis do modo normal para desbloquear esse modo.";
						}
						else if (G2WGameConstants.currentLanguage == 6)
						{
							styleEventText2.text = "ATAU\n Mainkan " + G2WGameConstants.SinglePlayeUnlockViaLevel + " Style Event untuk mendapatkan koin.";
						}
						else if (G2WGameConstants.currentLanguage == 7)
						{
							styleEventText2.text = "ИЛИ\n Пройдите " + G2WGameConstants.SinglePlayeUnlockViaLevel + " уровней в Дневнике стилиста, чтобы разблокировать этот режим.";
						}
						else if (G2WGameConstants.currentLanguage == 8)
						{
							styleEventText2.text = "VEYA\n Stil Güncesi'nden " + G2WGameConstants.SinglePlayeUnlockViaLevel + " seviye oynayarak bu modu aç.";
						}
						else if (G2WGameConstants.currentLanguage == 9)
						{
							styleEventText2.text = "または\n 遊びます " + G2WGameConstants.SinglePlayeUnlockViaLevel + " このモードのロックを解除するスタイルイベントからのレベル。";
						}
						else if (G2WGameConstants.currentLanguage == 10)
						{
							styleEventText2.text = "要么\n 玩 " + G2WGameConstants.SinglePlayeUnlockViaLevel + " 从Style Event中解锁此模式。";
						}
						else
						{
							styleEventText2.text = "OR\nPlay " + G2WGameConstants.SinglePlayeUnlockViaLevel + " levels from Style Event to unlock this mode.";
						}
					}
					else
					{
						// Neither level-based route applies, so the plain explanation line is
						// shown instead of the hint.
						styleEventText1.gameObject.SetActive(value: true);
						styleEventText2.gameObject.SetActive(value: false);
					}
					// The shortage message quotes MainMenuScript.coinAmount, the price set by the
					// screen that opened the popup, not a constant from this class.
					if (G2WGameConstants.currentLanguage == 1)
					{
						notEnoughCoinText.text = "Tu as " + G2WGameConstants.coinBalance + " Pièces.\nVous avez besoin de " + MainMenuScript.coinAmount + " pièces de monnaie pour débloquer ce mode.\n\nOn dirait que tu n'en as pas assez !";
					}
					else if (G2WGameConstants.currentLanguage == 0)
					{
						notEnoughCoinText.text = "You've " + G2WGameConstants.coinBalance + " coins.\nYou need " + MainMenuScript.coinAmount + " coins to unlock this mode.\n\nLooks like you don't have enough!";
					}
					else if (G2WGameConstants.currentLanguage == 5)
					{
						notEnoughCoinText.text = "Du hast " + G2WGameConstants.coinBalance + " Münzen.\nDu brauchst " + MainMenuScript.coinAmount + " Münzen, um diesen Modus zu entsperren.\n\nSieht aus, als hättest du nicht genug!";
					}
					else if (G2WGameConstants.currentLanguage == 2)
					{
						notEnoughCoinText.text = "Hai " + G2WGameConstants.coinBalance + " Monete.\nHai bisogno di " + MainMenuScript.coinAmount + " monete per sbloccare questa modalità.\n\nSembra che tu non ne abbia abbastanza!";
					}
					else if (G2WGameConstants.currentLanguage == 3)
					{
						notEnoughCoinText.text = "Tienes " + G2WGameConstants.coinBalance + " Monedas.\nYou need " + MainMenuScript.coinAmount + " monedas para desbloquear este módulo.\n\n¡Parece que no tienes suficientes!";
					}
					else if (G2WGameConstants.currentLanguage == 4)
					{
						notEnoughCoinText.text = "Você " + G2WGameConstants.coinBalance + " Moedas.\nVocê precisa de " + MainMenuScript.coinAmount + " moedas para desbloquear este modo.\n\nParece que você não tem o bastante!";
					}
					else if (G2WGameConstants.currentLanguage == 6)
					{
						notEnoughCoinText.text = "Kamu punya " + G2WGameConstants.coinBalance + " Koin.\nKamu butuh " + MainMenuScript.coinAmount + " koin untuk membuka mode ini.\n\n Sepertinya koin kamu masih kurang!";
					}
					else if (G2WGameConstants.currentLanguage == 7)
					{
						notEnoughCoinText.text = "У вас " + G2WGameConstants.coinBalance + " монет.\nВам нужно иметь " + MainMenuScript.coinAmount + " cмонет. Кажется у вас недостаточно!\n\nLooks like you don't have enough!";
					}
					else if (G2WGameConstants.currentLanguage == 8)
					{
						notEnoughCoinText.text = "" + G2WGameConstants.coinBalance + " Altının Var.\nYou need " + MainMenuScript.coinAmount + "  altın lazım. Yeteri kadar altının yok!";
					}
					else if (G2WGameConstants.currentLanguage == 9)
					{
						notEnoughCoinText.text = "あなたは " + G2WGameConstants.coinBalance + " コイン\nあなたが必要 " + MainMenuScript.coinAmount + " このモードのロックを解除するにはコインを使用してください。";
					}
					else if (G2WGameConstants.currentLanguage == 10)
					{
						notEnoughCoinText.text = "你已經 " + G2WGameConstants.coinBalance + " 硬幣。\n你需要 " + MainMenuScript.coinAmount + " 硬币解锁这种模式。看起来你没有足够的钱！";
					}
					else
					{
						notEnoughCoinText.text = "You've " + G2WGameConstants.coinBalance + " coins.\nYou need " + MainMenuScript.coinAmount + " coins to unlock this mode.\n\nLooks like you don't have enough!";
					}
					break;
				case 24:
				{
					// Case 24 opens the feedback form and rebuilds both dropdowns from scratch.
					// Clearing them first keeps options from piling up if the panel is opened
					// again.
					feedBack.SetActive(value: true);
					gender.ClearOptions();
					List<Dropdown.OptionData> list3 = new List<Dropdown.OptionData>();
					Dropdown.OptionData optionData2 = new Dropdown.OptionData();
					optionData2.text = "Boy";
					Dropdown.OptionData optionData3 = new Dropdown.OptionData();
					optionData3.text = "Girl";
					Dropdown.OptionData optionData4 = new Dropdown.OptionData();
					optionData4.text = "<CHOOSE>";
					gender.transform.GetChild(0).GetComponent<Text>().text = "I am a";
					// Gender order is placeholder, Girl, Boy, which gives indexes 0, 1 and 2.
					// GetGender maps 1 to "F", 2 to "M" and anything else to "X", so reordering
					// this list changes what is sent.
					list3.Add(optionData4);
					list3.Add(optionData3);
					list3.Add(optionData2);
					// Index 0 is selected before the options are added, so the form opens on the
					// placeholder.
					gender.value = 0;
					gender.AddOptions(list3);
					gender.RefreshShownValue();
					age.ClearOptions();
					List<Dropdown.OptionData> list4 = new List<Dropdown.OptionData>();
					Dropdown.OptionData optionData5 = new Dropdown.OptionData();
					optionData5.text = "Below 13";
					Dropdown.OptionData optionData6 = new Dropdown.OptionData();
					optionData6.text = "13-16";
					Dropdown.OptionData optionData7 = new Dropdown.OptionData();
					optionData7.text = "17-20";
					Dropdown.OptionData optionData8 = new Dropdown.OptionData();
					optionData8.text = "21 & Above";
					Dropdown.OptionData optionData9 = new Dropdown.OptionData();
					optionData9.text = "<CHOOSE>";
					// Loads the localized feedback texts from their JSON sources before the
					// dropdown labels are localized below.
					changeFeedbackText();
					age.transform.GetChild(0).GetComponent<Text>().text = "My age group";
					// The option objects were already created with English text and are relabeled
					// here by language. Gender options are added to their dropdown before this
					// step, and age options after it.
					if (G2WGameConstants.currentLanguage == 1)
					{
						optionData2.text = "Garçon";
						optionData3.text = "Fille";
						Dropdown.OptionData optionData10 = optionData9;
						// The chained assignment gives both placeholders, optionData4 for gender
						// and optionData9 for age, the same localized text.
						string text2 = (optionData4.text = "<CHOISIR>");
						optionData10.text = text2;
						optionData5.text = "au-dessous 13";
						optionData8.text = "21 par-dessus";
					}
					else if (G2WGameConstants.currentLanguage == 0)
					{
						optionData2.text = "Boy";
						optionData3.text = "Girl";
						Dropdown.OptionData optionData11 = optionData9;
						string text2 = (optionData4.text = "<CHOOSE>");
						optionData11.text = text2;
						optionData5.text = "Below 13";
						optionData8.text = "21 & Above";
					}
					else if (G2WGameConstants.currentLanguage == 5)
					{
						optionData2.text = "Junge";
						optionData3.text = "Mädchen";
						Dropdown.OptionData optionData12 = optionData9;
						string text2 = (optionData4.text = "<WÄHLEN>");
						optionData12.text = text2;
						optionData5.text = "Unten 13";
						optionData8.text = "21 & Über";
					}
					else if (G2WGameConstants.currentLanguage == 2)
					{
						optionData2.text = "Ragazzo";
						optionData3.text = "Ragazza";
						Dropdown.OptionData optionData13 = optionData9;
						string text2 = (optionData4.text = "<SCEGLI>");
						optionData13.text = text2;
						optionData5.text = "Sotto 13";
						optionData8.text = "21 & Sopra";
					}
					else if (G2WGameConstants.currentLanguage == 3)
					{
						optionData2.text = "Chico";
						optionData3.text = "Chica";
						Dropdown.OptionData optionData14 = optionData9;
						string text2 = (optionData4.text = "<ELEGIR>");
						optionData14.text = text2;
						optionData5.text = "Abajo 13";
						optionData8.text = "21 & Encima	";
					}
					else if (G2WGameConstants.currentLanguage == 4)
					{
						optionData2.text = "Garoto";
						optionData3.text = "Menina";
						Dropdown.OptionData optionData15 = optionData9;
						string text2 = (optionData4.text = "<ESCOLHER>");
						optionData15.text = text2;
						optionData5.text = "Abaixo 13";
						optionData8.text = "21 & Acima";
					}
					else if (G2WGameConstants.currentLanguage == 6)
					{
						optionData2.text = "Pria";
						optionData3.text = "Wanita";
						Dropdown.OptionData optionData16 = optionData9;
						string text2 = (optionData4.text = "<PILIH>");
						optionData16.text = text2;
						optionData5.text = "Abaixo 13";
						optionData8.text = "21 & Acima";
					}
					else if (G2WGameConstants.currentLanguage == 7)
					{
						optionData2.text = "Парень";
						optionData3.text = "Девушка";
						Dropdown.OptionData optionData17 = optionData9;
						string text2 = (optionData4.text = "<ВЫБРАТЬ>");
						optionData17.text = text2;
						optionData5.text = "ниже 13";
						optionData8.text = "21 & Выше";
					}
					else if (G2WGameConstants.currentLanguage == 8)
					{
						optionData2.text = "Erkek";
						optionData3.text = "Kız";
						Dropdown.OptionData optionData18 = optionData9;
						string text2 = (optionData4.text = "<SEÇ>");
						optionData18.text = text2;
						optionData5.text = "altında 13";
						optionData8.text = "21 & yukarıdaki";
					}
					else if (G2WGameConstants.currentLanguage == 9)
					{
						optionData2.text = "男の子";
						optionData3.text = "女の子";
						Dropdown.OptionData optionData19 = optionData9;
						string text2 = (optionData4.text = "<選択>");
						optionData19.text = text2;
						optionData5.text = "13歳未満";
						optionData8.text = "21以上";
					}
					else if (G2WGameConstants.currentLanguage == 10)
					{
						optionData2.text = "男孩";
						optionData3.text = "女孩";
						Dropdown.OptionData optionData20 = optionData9;
						string text2 = (optionData4.text = "<选择>");
						optionData20.text = text2;
						optionData5.text = "13岁以下";
						optionData8.text = "21岁及以上";
					}
					else
					{
						optionData2.text = "Boy";
						optionData3.text = "Girl";
						Dropdown.OptionData optionData21 = optionData9;
						string text2 = (optionData4.text = "<CHOOSE>");
						optionData21.text = text2;
						optionData5.text = "Below 13";
						optionData8.text = "21 & Above";
					}
					// Age order is placeholder, Below 13, 13-16, 17-20, 21 & Above, matching
					// GetAge's indexes 1 to 4 ("Below13" up to "Above21"). Index 0 reports "NONE".
					list4.Add(optionData9);
					list4.Add(optionData5);
					list4.Add(optionData6);
					list4.Add(optionData7);
					list4.Add(optionData8);
					// As with gender, index 0 is selected before the options are added, so the
					// dropdown shows the placeholder after RefreshShownValue.
					age.value = 0;
					age.AddOptions(list4);
					age.RefreshShownValue();
					break;
				}
				case 25:
				{
					// Case 25 shows the level bonus. It logs the levels played and the bonus
					// amount, then picks a random congratulation wording, each naming the same
					// G2WGameConstants.LevelBonus.
					levelBonus.SetActive(value: true);
					// A new System.Random is created here. Its number only chooses the wording and
					// has no effect on the coins granted, which getBonus adds later.
					int num = new System.Random().Next(1, 4);
					GAHelper.LogFireBaseEvent("claim_bonus", "level", G2WGameConstants.LevelsPlayed);
					GAHelper.LogFireBaseEvent("claim_bonus", "coin_value", G2WGameConstants.LevelBonus, true);
					switch (num)
					{
					case 1:
						if (G2WGameConstants.currentLanguage == 1)
						{
							BonusCoinText.text = "Toutes nos félicitations!\n Vous avez reçu " + G2WGameConstants.LevelBonus + " pièces pour un travail bien fait!";
						}
						else if (G2WGameConstants.currentLanguage == 0)
						{
							BonusCoinText.text = "Congratulations!\n You've been awarded " + G2WGameConstants.LevelBonus + " coins for a job well done!";
						}
						else if (G2WGameConstants.currentLanguage == 5)
						{
							BonusCoinText.text = "Herzlichen Glückwunsch!\n Du bekommst  " + G2WGameConstants.LevelBonus + " Münzen für einen Job, sehr gut!";
						}
						else if (G2WGameConstants.currentLanguage == 2)
						{
							BonusCoinText.text = "Congratulazioni!\n Hai ottenuto " + G2WGameConstants.LevelBonus + " monete per un lavoro ben fatto!";
						}
						else if (G2WGameConstants.currentLanguage == 3)
						{
							BonusCoinText.text = "¡Felicidades!\n ¡Has sido recompensado con " + G2WGameConstants.LevelBonus + " monedas por un trabajo bien hecho!";
						}
						else if (G2WGameConstants.currentLanguage == 4)
						{
							BonusCoinText.text = "Parabéns!\n Você recebeu " + G2WGameConstants.LevelBonus + " Moedas por um trabalho bem feito!";
						}
						else if (G2WGameConstants.currentLanguage == 6)
						{
							BonusCoinText.text = "Selamat!\n Kamu telah meraih " + G2WGameConstants.LevelBonus + " koin atas keberhasilanmu!";
						}
						else
						{
							BonusCoinText.text = "Congratulations!\n You've been awarded " + G2WGameConstants.LevelBonus + " coins for a job well done!";
						}
						break;
					case 2:
						if (G2WGameConstants.currentLanguage == 1)
						{
							BonusCoinText.text = "Superbe!\n Vous venez de gagner " + G2WGameConstants.LevelBonus + " pièces pour un style incroyable!";
						}
						else if (G2WGameConstants.currentLanguage == 0)
						{
							BonusCoinText.text = "Superb!\n You just earned " + G2WGameConstants.LevelBonus + " coins for amazing styling!";
						}
						else if (G2WGameConstants.currentLanguage == 5)
						{
							BonusCoinText.text = "Klasse!\n Du hast gerade " + G2WGameConstants.LevelBonus + " Münzen für ein unglaubliches Styling verdient!";
						}
						else if (G2WGameConstants.currentLanguage == 2)
						{
							BonusCoinText.text = "Superbo!\n Hai appena guadagnato " + G2WGameConstants.LevelBonus + " monete per uno stile meraviglioso!";
						}
						else if (G2WGameConstants.currentLanguage == 3)
						{
							BonusCoinText.text = "¡Impresionante!\n ¡Acabas de ganar " + G2WGameConstants.LevelBonus + " monedas por tu genial estilo!";
						}
						else if (G2WGameConstants.currentLanguage == 4)
						{
							BonusCoinText.text = "Soberbo!\n Você acabou de ganhar " + G2WGameConstants.LevelBonus + " Moedas por um modelito maravilhoso!";
						}
						else if (G2WGameConstants.currentLanguage == 6)
						{
							BonusCoinText.text = "Keren!\n Kamu telah mendapatkan " + G2WGameConstants.LevelBonus + " koin untuk styling yang sensasional!";
						}
						else
						{
							BonusCoinText.text = "Superb!\n You just earned " + G2WGameConstants.LevelBonus + " coins for amazing styling!";
						}
						break;
					case 3:
						if (G2WGameConstants.currentLanguage == 1)
						{
							BonusCoinText.text = "Génial!\n C'était un super style ! Voici " + G2WGameConstants.LevelBonus + " pièces pour vous!";
						}
						else if (G2WGameConstants.currentLanguage == 0)
						{
							BonusCoinText.text = "Wow!\n That was great styling! Here's " + G2WGameConstants.LevelBonus + " coins for you!";
						}
						else if (G2WGameConstants.currentLanguage == 5)
						{
							BonusCoinText.text = "WOW!\n Was für ein unglaubliches Styling! Hier sind " + G2WGameConstants.LevelBonus + " Münzen für dich!";
						}
						else if (G2WGameConstants.currentLanguage == 2)
						{
							BonusCoinText.text = "Wow!\n Questo sì che era un gran look! Ecco " + G2WGameConstants.LevelBonus + " monete per te!";
						}
						else if (G2WGameConstants.currentLanguage == 3)
						{
							BonusCoinText.text = "¡Guau!\n ¡Eso ha sido un diseño muy bueno! ¡Ten estas " + G2WGameConstants.LevelBonus + " monedas, para ti!";
						}
						else if (G2WGameConstants.currentLanguage == 4)
						{
							BonusCoinText.text = "Uau!\n Isso foi excelente! Aqui estão " + G2WGameConstants.LevelBonus + " moedas para você!";
						}
						else if (G2WGameConstants.currentLanguage == 6)
						{
							BonusCoinText.text = "Wah!\n Wah, bagus stylingnya! Ini " + G2WGameConstants.LevelBonus + " koin untukmu!";
						}
						else
						{
							BonusCoinText.text = "Wow!\n That was great styling! Here's " + G2WGameConstants.LevelBonus + " coins for you!";
						}
						break;
					case 4:
						if (G2WGameConstants.currentLanguage == 1)
						{
							BonusCoinText.text = "Bon travail!\n Voici " + G2WGameConstants.LevelBonus + " pièces pour un style génial!";
						}
						else if (G2WGameConstants.currentLanguage == 0)
						{
							BonusCoinText.text = "Good Job!\n Here's " + G2WGameConstants.LevelBonus + " coins for some great styling!";
						}
						else if (G2WGameConstants.currentLanguage == 5)
						{
							BonusCoinText.text = "Gute Arbeit!\n Hier sind " + G2WGameConstants.LevelBonus + " Münzen für ein großartiges Styling!";
						}
						else if (G2WGameConstants.currentLanguage == 2)
						{
							BonusCoinText.text = "Ottimo lavoro!\n Ecco " + G2WGameConstants.LevelBonus + " monete per uno stile grandioso!";
						}
						else if (G2WGameConstants.currentLanguage == 3)
						{
							BonusCoinText.text = "¡Buen trabajo!\n ¡Ten estas " + G2WGameConstants.LevelBonus + " monedas para que hagas diseños geniales!";
						}
						else if (G2WGameConstants.currentLanguage == 4)
						{
							BonusCoinText.text = "Bom trabalho!\n Aqui estão " + G2WGameConstants.LevelBonus + " Moedas pelo seu trabalho excelente!";
						}
						else if (G2WGameConstants.currentLanguage == 6)
						{
							BonusCoinText.text = "Kerja bagus!\n Ini " + G2WGameConstants.LevelBonus + " koin kamu dapat atas stylingnya yang begitu hebat!";
						}
						else
						{
							BonusCoinText.text = "Good Job!\n Here's " + G2WGameConstants.LevelBonus + " coins for some great styling!";
						}
						break;
					}
					break;
				}
				case 26:
					// Fills the list before showing it, so the panel never appears empty for a
					// frame while rows are built.
					addWinnerTab();
					winnerList.SetActive(value: true);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Parses the feedback button and popup texts from JSON strings in G2WGameConstants, stores the
	/// parsed nodes on GameDatas, and picks the entry for the current language. For example, index
	/// 5 reads the "de" key. Indexes without their own branch use "en".
	/// </summary>
	public void changeFeedbackText()
	{
		// The JSON is parsed again on every call, so changes to the source strings appear the next
		// time the form opens.
		GameDatas.instance.feedbackButton = JSON.Parse(G2WGameConstants.feedbackButtonText);
		GameDatas.instance.feedbackPopup = JSON.Parse(G2WGameConstants.feedbackPopupText);
		if (G2WGameConstants.currentLanguage == 1)
		{
			feedbackButtonText.text = (string)GameDatas.instance.feedbackButton["fr"];
			feedbackPoupText.text = (string)GameDatas.instance.feedbackPopup["fr"];
		}
		else if (G2WGameConstants.currentLanguage == 0)
		{
			feedbackButtonText.text = (string)GameDatas.instance.feedbackButton["en"];
			feedbackPoupText.text = (string)GameDatas.instance.feedbackPopup["en"];
		}
		else if (G2WGameConstants.currentLanguage == 5)
		{
			feedbackButtonText.text = (string)GameDatas.instance.feedbackButton["de"];
			feedbackPoupText.text = (string)GameDatas.instance.feedbackPopup["de"];
		}
		else if (G2WGameConstants.currentLanguage == 2)
		{
			feedbackButtonText.text = (string)GameDatas.instance.feedbackButton["it"];
			feedbackPoupText.text = (string)GameDatas.instance.feedbackPopup["it"];
		}
		else if (G2WGameConstants.currentLanguage == 3)
		{
			feedbackButtonText.text = (string)GameDatas.instance.feedbackButton["es"];
			feedbackPoupText.text = (string)GameDatas.instance.feedbackPopup["es"];
		}
		else if (G2WGameConstants.currentLanguage == 4)
		{
			feedbackButtonText.text = (string)GameDatas.instance.feedbackButton["pt"];
			feedbackPoupText.text = (string)GameDatas.instance.feedbackPopup["pt"];
		}
		else if (G2WGameConstants.currentLanguage == 6)
		{
			feedbackButtonText.text = (string)GameDatas.instance.feedbackButton["id"];
			feedbackPoupText.text = (string)GameDatas.instance.feedbackPopup["id"];
		}
		else if (G2WGameConstants.currentLanguage == 7)
		{
			feedbackButtonText.text = (string)GameDatas.instance.feedbackButton["ru"];
			feedbackPoupText.text = (string)GameDatas.instance.feedbackPopup["ru"];
		}
		else if (G2WGameConstants.currentLanguage == 8)
		{
			feedbackButtonText.text = (string)GameDatas.instance.feedbackButton["tr"];
			feedbackPoupText.text = (string)GameDatas.instance.feedbackPopup["tr"];
		}
		else
		{
			feedbackButtonText.text = (string)GameDatas.instance.feedbackButton["en"];
			feedbackPoupText.text = (string)GameDatas.instance.feedbackPopup["en"];
		}
	}

	/// <summary>
	/// Opens the brand showcase link in the external browser. It does nothing when
	/// EventButtonUtility.NetworkAvailable() reports no network.
	/// </summary>
	public void openBrandForm()
	{
		if (EventButtonUtility.NetworkAvailable())
		{
			// The popup is unloaded before the browser opens, so the dialog is gone when the
			// player returns to the app.
			GameMethods.unloadAdditive("PopUp");
			Application.OpenURL(G2WGameConstants.ShowCaseBrandURL);
		}
	}

	/// <summary>
	/// Writes the Style Diary price message, with the current balance and
	/// MainMenuScript.coinAmount, in the current language. Indexes 0 to 8 have branches here;
	/// others use English.
	/// </summary>
	public void manageTextStyleDiary()
	{
		if (G2WGameConstants.currentLanguage == 1)
		{
			styleEventUnlockCoin.text = "Tu as " + G2WGameConstants.coinBalance + " Pièces.\nVous avez besoin de " + MainMenuScript.coinAmount + " pièces pour débloquer des Style Journal ! Voulez-vous le débloquer maintenant ?	";
		}
		else if (G2WGameConstants.currentLanguage == 0)
		{
			styleEventUnlockCoin.text = "You've " + G2WGameConstants.coinBalance + " coins.\nYou need " + MainMenuScript.coinAmount + " coins to unlock Style Diary! Would you like to unlock it now?";
		}
		else if (G2WGameConstants.currentLanguage == 5)
		{
			styleEventUnlockCoin.text = "Du hast " + G2WGameConstants.coinBalance + " Münzen.\nDu brauchst " + MainMenuScript.coinAmount + " Münzen, um Style-Diary freizuschalten! Möchtest du jetzt freischalten?";
		}
		else if (G2WGameConstants.currentLanguage == 2)
		{
			styleEventUnlockCoin.text = "Hai " + G2WGameConstants.coinBalance + " Monete.\nHai bisogno di " + MainMenuScript.coinAmount + " monete per sbloccare gli Style Diary! Vuoi sbloccare l'opzione ora?";
		}
		else if (G2WGameConstants.currentLanguage == 3)
		{
			styleEventUnlockCoin.text = "Tienes " + G2WGameConstants.coinBalance + " Monedas.\n¡Necesitas " + MainMenuScript.coinAmount + " monedas para desbloquear Diário do estilo! ¿Te gustaría desbloquearlo ahora?";
		}
		else if (G2WGameConstants.currentLanguage == 4)
		{
			styleEventUnlockCoin.text = "Você " + G2WGameConstants.coinBalance + " Moedas.\nVocê precisa de " + MainMenuScript.coinAmount + " moedas para desbloquear eventos de estilo! Gostaria de fazer isso agora?";
		}
		else if (G2WGameConstants.currentLanguage == 6)
		{
			styleEventUnlockCoin.text = "Kamu punya " + G2WGameConstants.coinBalance + " Koin.\nKamu butuh " + MainMenuScript.coinAmount + " koin untuk membuka Style Diary! Kamu ingin membukanya sekarang?";
		}
		else if (G2WGameConstants.currentLanguage == 7)
		{
			styleEventUnlockCoin.text = "У вас " + G2WGameConstants.coinBalance + " монет.\nВам нужно " + MainMenuScript.coinAmount + " монет, чтобы разблокировать Стильные Мероприятия! Хотите разблокировать сейчас?";
		}
		else if (G2WGameConstants.currentLanguage == 8)
		{
			styleEventUnlockCoin.text = "" + G2WGameConstants.coinBalance + " Altının Var.\nBu eşyayı almak için " + MainMenuScript.coinAmount + " altın lazım! Şimdi açmak ister misin?";
		}
		else
		{
			styleEventUnlockCoin.text = "You've " + G2WGameConstants.coinBalance + " coins.\nYou need " + MainMenuScript.coinAmount + " coins to unlock Style Diary! Would you like to unlock it now?";
		}
	}

	/// <summary>
	/// Style Event version of manageTextStyleDiary. It has branches for indexes 0 to 10, with
	/// English for the rest.
	/// </summary>
	public void manageTextStyleEvent()
	{
		if (G2WGameConstants.currentLanguage == 1)
		{
			styleEventUnlockCoin.text = "Tu as " + G2WGameConstants.coinBalance + " Pièces.\nVous avez besoin de " + MainMenuScript.coinAmount + " pièces pour débloquer des événements de style ! Voulez-vous le débloquer maintenant ?	";
		}
		else if (G2WGameConstants.currentLanguage == 0)
		{
			styleEventUnlockCoin.text = "You've " + G2WGameConstants.coinBalance + " coins.\nYou need " + MainMenuScript.coinAmount + " coins to unlock Style Events! Would you like to unlock it now?";
		}
		else if (G2WGameConstants.currentLanguage == 5)
		{
			styleEventUnlockCoin.text = "Du hast " + G2WGameConstants.coinBalance + " Münzen.\nDu brauchst " + MainMenuScript.coinAmount + " Münzen, um Style-Events freizuschalten! Möchtest du jetzt freischalten?";
		}
		else if (G2WGameConstants.currentLanguage == 2)
		{
			styleEventUnlockCoin.text = "Hai " + G2WGameConstants.coinBalance + " Monete.\nHai bisogno di " + MainMenuScript.coinAmount + " monete per sbloccare gli Eventi di Stile! Vuoi sbloccare l'opzione ora?";
		}
		else if (G2WGameConstants.currentLanguage == 3)
		{
			styleEventUnlockCoin.text = "Tienes " + G2WGameConstants.coinBalance + " Monedas.\n¡Necesitas " + MainMenuScript.coinAmount + " monedas para desbloquear Eventos de Estilo! ¿Te gustaría desbloquearlo ahora?";
		}
		else if (G2WGameConstants.currentLanguage == 4)
		{
			styleEventUnlockCoin.text = "Você " + G2WGameConstants.coinBalance + " Moedas.\nVocê precisa de " + MainMenuScript.coinAmount + " moedas para desbloquear eventos de estilo! Gostaria de fazer isso agora?";
		}
		else if (G2WGameConstants.currentLanguage == 6)
		{
			styleEventUnlockCoin.text = "Kamu punya " + G2WGameConstants.coinBalance + " Koin.\nKamu butuh " + MainMenuScript.coinAmount + " koin untuk membuka Style Event! Kamu ingin membukanya sekarang?";
		}
		else if (G2WGameConstants.currentLanguage == 7)
		{
			styleEventUnlockCoin.text = "У вас " + G2WGameConstants.coinBalance + " монет.\nВам нужно " + MainMenuScript.coinAmount + " монет, чтобы разблокировать Стильные Мероприятия! Хотите разблокировать сейчас?";
		}
		else if (G2WGameConstants.currentLanguage == 8)
		{
			styleEventUnlockCoin.text = "" + G2WGameConstants.coinBalance + " Altının Var.\nBu eşyayı almak için " + MainMenuScript.coinAmount + " altın lazım! Şimdi açmak ister misin?";
		}
		else if (G2WGameConstants.currentLanguage == 9)
		{
			styleEventUnlockCoin.text = "あなたは " + G2WGameConstants.coinBalance + " コイン \nあなたが必要 " + MainMenuScript.coinAmount + " スタイルイベントのロックを解除するためのコイン！今すぐアンロックしますか？";
		}
		else if (G2WGameConstants.currentLanguage == 10)
		{
			styleEventUnlockCoin.text = "你已经 " + G2WGameConstants.coinBalance + " 硬币。\n你需要 " + MainMenuScript.coinAmount + " 硬币解锁风格活动！你想现在解锁吗？";
		}
		else
		{
			styleEventUnlockCoin.text = "You've " + G2WGameConstants.coinBalance + " coins.\nYou need " + MainMenuScript.coinAmount + " coins to unlock Style Events! Would you like to unlock it now?";
		}
	}

	/// <summary>
	/// Writes a log line and closes the popup. No other state is changed.
	/// </summary>
	public void closeMultiPlayerUnlockedPopup()
	{
		G2WGameConstants.ShowLog("CLICKED");
		GameMethods.unloadAdditive("PopUp");
	}

	/// <summary>
	/// Builds one result row per entry in GameDatas.instance.resultXML under resultHolder, by
	/// cloning resultPrefab through ScrollerClass. The "winnerList" tag tells ScrollerClass which
	/// layout to use.
	/// </summary>
	public void addWinnerTab()
	{
		ScrollerClass.instance.alignButtons(resultHolder, resultPrefab, GameDatas.instance.resultXML.Count, "winnerList");
	}

	/// <summary>
	/// Pays out MainMenuScript.instance.totalReward and closes the popup. For example, a balance of
	/// 120 with a reward of 30 ends at 150. coinsEarnedOverall and EarnedCoin grow by the same 30.
	/// </summary>
	public void getReward()
	{
		G2WGameConstants.coinBalance += MainMenuScript.instance.totalReward;
		G2WGameConstants.coinsEarnedOverall += MainMenuScript.instance.totalReward;
		G2WGameConstants.EarnedCoin += MainMenuScript.instance.totalReward;
		GAHelper.LogFireBaseEvent("total_coins_earned", "event_result", MainMenuScript.instance.totalReward);
		GAHelper.UserProperty("total_coins_earned", MainMenuScript.instance.totalReward);
		GAHelper.UserProperty("total_coins_balance", G2WGameConstants.coinBalance);
		// Refreshes one coin label. If the active scene is named "Ingame", the gameplay label is
		// used. Otherwise the first existing screen among the score screen and the profile page is
		// used, and the main menu label is the fallback.
		if (SceneManager.GetActiveScene().name == "Ingame")
		{
			InGameScript.instance.totalCoinText.text = G2WGameConstants.coinBalance.ToString();
		}
		else if (ScoreHandlerScript.instance != null)
		{
			ScoreHandlerScript.instance.totalCoin.text = G2WGameConstants.coinBalance.ToString();
		}
		else if (ProfilePage.instance != null)
		{
			ProfilePage.instance.coinBalance.text = G2WGameConstants.coinBalance.ToString();
		}
		else
		{
			MainMenuScript.instance.totalCoinsEvents.text = G2WGameConstants.coinBalance.ToString();
		}
		// Unloading comes last, so the label update and analytics calls above still run inside the
		// popup.
		GameMethods.unloadAdditive("PopUp");
	}

	/// <summary>
	/// Closes the grace-play popup. The GRACEPLAY_SHOWN flag was already stored when the panel
	/// opened.
	/// </summary>
	public void onGracePlayPanelClick()
	{
		GameMethods.unloadAdditive("PopUp");
	}

	/// <summary>
	/// Credits the level bonus and then raises it for next time. For example, with a balance of
	/// 200, LevelBonus 50 and BonusIncrement 10, the balance becomes 250 and LevelBonus becomes 60.
	/// </summary>
	public void getBonus()
	{
		G2WGameConstants.coinBalance += G2WGameConstants.LevelBonus;
		G2WGameConstants.coinsEarnedOverall += G2WGameConstants.LevelBonus;
		G2WGameConstants.EarnedCoin += G2WGameConstants.LevelBonus;
		G2WGameConstants.LevelBonus += G2WGameConstants.BonusIncrement;
		// These calls run after the increment, so they receive the raised LevelBonus (60 in the
		// example above).
		GAHelper.LogFireBaseEvent("total_coins_earned", "bonus", G2WGameConstants.LevelBonus);
		GAHelper.UserProperty("total_coins_earned", G2WGameConstants.LevelBonus);
		GAHelper.UserProperty("total_coins_balance", G2WGameConstants.coinBalance);
		// This handler refreshes only the score screen's coin label, unlike the fallback chain
		// used in getReward.
		ScoreHandlerScript.instance.totalCoin.text = G2WGameConstants.coinBalance.ToString();
		GameMethods.unloadAdditive("PopUp");
	}

	/// <summary>
	/// Closes the bonus dialog without crediting anything. The coins are added only by getBonus.
	/// </summary>
	public void closeBonus()
	{
		GameMethods.unloadAdditive("PopUp");
	}

	/// <summary>
	/// "Later" on the feedback form is handled like the device back button, after logging the tap.
	/// </summary>
	public void feedbackLaterClick()
	{
		GAHelper.LogEvent("Feedback - Later", "Tap");
		BackButtonScript.instance.backButtonPressed();
	}

	/// <summary>
	/// Submits only when Unity reports some network reachability. Otherwise it shows a toast
	/// through Prime31's EtceteraAndroid and keeps the form as typed.
	/// </summary>
	public void feedbacSubmitClick()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			sendfeedback(feedbackText.text, G2WGameConstants._gameId);
			// sendfeedback has already copied the gender code into the form, so resetting the
			// dropdown here does not change what is posted.
			gender.value = 0;
		}
		else
		{
			EtceteraAndroid.showToast("No Internet Connection", displayAsLongToast: false);
		}
	}

	/// <summary>
	/// Turns the gender dropdown index into the code that is sent. The mapping relies on the option
	/// order built in case 24 of activatePanel.
	/// </summary>
	private string GetGender()
	{
		if (gender.value == 1)
		{
			return "F";
		}
		if (gender.value == 2)
		{
			return "M";
		}
		return "X";
	}

	/// <summary>
	/// Turns the age dropdown index into the code that is sent. Indexes 1 to 4 follow the order
	/// built in case 24; the placeholder and any other index give "NONE".
	/// </summary>
	private string GetAge()
	{
		if (age.value == 1)
		{
			return "Below13";
		}
		if (age.value == 2)
		{
			return "13-16";
		}
		if (age.value == 3)
		{
			return "17-20";
		}
		if (age.value == 4)
		{
			return "Above21";
		}
		return "NONE";
	}

	/// <summary>
	/// Logs the chosen age and gender, builds a form with the game id, feedback text, gender, age
	/// group, app version and device model, and starts the upload. The result is handled in
	/// startupdating.
	/// </summary>
	public void sendfeedback(string feedback, string gameid)
	{
		GAHelper.LogEvent("Feedback - Submit", "Age", GetAge());
		GAHelper.LogEvent("Feedback - Submit", "Gender", GetGender());
		WWWForm wWWForm = new WWWForm();
		wWWForm.AddField("game_id", gameid);
		wWWForm.AddField("feedback", feedback);
		wWWForm.AddField("gender", GetGender());
		wWWForm.AddField("age_group", GetAge());
		wWWForm.AddField("v", Application.version);
		wWWForm.AddField("device", SystemInfo.deviceModel);
		// Passing a WWWForm makes the legacy WWW class send a POST request. The request starts at
		// construction, and the coroutine only waits for it.
		WWW www = new WWW(uploadurl, wWWForm);
		StartCoroutine(startupdating(www));
	}

	/// <summary>
	/// Waits for the WWW request to finish. Only on success (error == null) is a toast shown and
	/// the popup closed. On failure the popup stays open and keeps the text.
	/// </summary>
	private IEnumerator startupdating(WWW www)
	{
		// Yielding the WWW object suspends the coroutine until the request finishes, whether it
		// succeeded or failed.
		yield return www;
		if (www.error == null)
		{
			EtceteraAndroid.showToast("Your Feedback was submitted.", displayAsLongToast: false);
			// Close does more than hide the form. It also logs the asset bundle "later" events,
			// clears isLoading, stops AssetDownloadHelper's calls and unloads the popup.
			Close();
		}
		else
		{
			EtceteraAndroid.showToast("Your Feedback could not be sent. Please try again.", displayAsLongToast: false);
			yield break;
		}
		// Runs only after a successful send, because the failure branch ends the coroutine with
		// yield break. It empties the input and logs the gender again.
		feedbackText.text = string.Empty;
		GAHelper.LogEvent("Feedback - Submit", "Gender", GetGender());
	}

	/// <summary>
	/// "No" on the cancel confirmation returns to the download alert. The download was never
	/// stopped, so progress continues.
	/// </summary>
	public void onDownloadNoClick()
	{
		GAHelper.LogFireBaseEvent("asset_bundle", "cancel", "no");
		cancelDownload.SetActive(value: false);
		newContentAlert.SetActive(value: true);
	}

	/// <summary>
	/// "Yes" confirms cancelling. The popup is unloaded, isLoading is cleared, and
	/// AssetDownloadHelper is told to stop all its calls.
	/// </summary>
	public void onDownloadYesClick()
	{
		GAHelper.LogFireBaseEvent("asset_bundle", "cancel", "yes");
		GameMethods.unloadAdditive("PopUp");
		G2WGameConstants.isLoading = false;
		AssetDownloadHelper.instance.stopallcalls();
	}

	/// <summary>
	/// Shared closing path for the download alert's "Later" and the feedback form. Whichever panel
	/// is open, it logs asset bundle "later" events, clears both loading flags, stops downloads and
	/// unloads the popup.
	/// </summary>
	public void Close()
	{
		if (InGameScript.instance != null)
		{
			GAHelper.LogEvent("Asset Bundle", "Later", "Gameplay Screen");
			GAHelper.LogFireBaseEvent("asset_bundle", "source", "gameplay_screen");
		}
		else
		{
			GAHelper.LogEvent("Asset Bundle", "Later", "Auto");
			GAHelper.LogFireBaseEvent("asset_bundle", "source", "auto_popup");
		}
		GAHelper.LogFireBaseEvent("asset_bundle", "asset_bundle", "later", true);
		// Clearing these static flags here lets the next screen see that no feedback or loading is
		// in progress.
		isFeedbackOpen = false;
		G2WGameConstants.isLoading = false;
		AssetDownloadHelper.instance.stopallcalls();
		GameMethods.unloadAdditive("PopUp");
	}

	/// <summary>
	/// Logs an "Update Now" event with its source and, when a network is available, switches the
	/// dialog into progress mode and starts AssetDownloadHelper.DownloadAllAssets. With no network,
	/// only the logging and the NetworkAvailable check run.
	/// </summary>
	public void downloadAssets()
	{
		if (InGameScript.instance != null)
		{
			GAHelper.LogEvent("Asset Bundle", "Update Now", "Gameplay Screen");
			GAHelper.LogFireBaseEvent("asset_bundle", "source", "gameplay_screen");
		}
		else
		{
			GAHelper.LogEvent("Asset Bundle", "Update Now", "Auto");
			GAHelper.LogFireBaseEvent("asset_bundle", "source", "auto_popup");
		}
		GAHelper.LogFireBaseEvent("asset_bundle", "asset_bundle", "update_now", true);
		if (EventButtonUtility.NetworkAvailable())
		{
			// The download button is disabled and hidden before the download starts, so a second
			// press cannot start it twice.
			downloadButton.interactable = false;
			cancelbutton.gameObject.SetActive(value: true);
			downloadButton.gameObject.SetActive(value: false);
			progressBar.gameObject.SetActive(value: true);
			fillingArea.SetActive(value: false);
			loadingText.text = string.Empty;
			AssetDownloadHelper.instance.DownloadAllAssets();
		}
	}

	/// <summary>
	/// Pressing cancel during a download only asks for confirmation: it swaps the alert for
	/// cancelDownload. The actual stop happens in onDownloadYesClick.
	/// </summary>
	public void stopDownload()
	{
		GAHelper.LogFireBaseEvent("asset_bundle", "action", "cancel", true);
		newContentAlert.SetActive(value: false);
		cancelDownload.SetActive(value: true);
	}

	/// <summary>
	/// Buys the Style Diary for G2WGameConstants.SinglePlayeUnlock coins. With enough coins, it
	/// logs the purchase, deducts the price, marks the mode unlocked and closes the popup. With too
	/// few, it reopens the popup as the coin-shortage dialog. Either way, it then refreshes a coin
	/// label and opens the Style Diary through MainMenuScript.
	/// </summary>
	public void onClickUnlockStyleDiary()
	{
		// The check uses >=, so an exact balance is enough. For example, 300 coins buy a 300-coin
		// unlock and leave 0.
		if (G2WGameConstants.coinBalance >= G2WGameConstants.SinglePlayeUnlock)
		{
			GAHelper.LogFireBaseEvent("unlock_chapter", "chapter_name", "style_diary");
			// The last-played fields describe the mode the player was in. With GamePlayCount > 0
			// the level logged is 0. Otherwise it is EventCount + 1 when online, or contestId + 1
			// offline; an EventCount of "4" logs 5.
			if (GameDatas.instance.onlineContest)
			{
				GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_chapter", "style_events");
				if (G2WGameConstants.GamePlayCount > 0)
				{
					GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_level", 0);
				}
				else
				{
					GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_level", int.Parse(GameDatas.instance.EventCount) + 1);
				}
			}
			else
			{
				GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_chapter", "style_diary");
				if (G2WGameConstants.GamePlayCount > 0)
				{
					GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_level", 0);
				}
				else
				{
					GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_level", GameDatas.instance.contestId + 1);
				}
			}
			// Tags the coins as bought when BoughtCoin is at least 80% of the price. For a
			// 300-coin price the threshold is 240: BoughtCoin 250 logs "bought", and 200 logs
			// "earned".
			if (G2WGameConstants.BoughtCoin >= G2WGameConstants.SinglePlayeUnlock * 0.8f)
			{
				GAHelper.LogFireBaseEvent("unlock_chapter", "coin_source", "bought");
			}
			else
			{
				GAHelper.LogFireBaseEvent("unlock_chapter", "coin_source", "earned");
			}
			// The balance is deducted before the balance event is logged, so the event reports the
			// remaining coins.
			G2WGameConstants.coinBalance -= G2WGameConstants.SinglePlayeUnlock;
			GAHelper.LogFireBaseEvent("unlock_chapter", "coin_balance", G2WGameConstants.coinBalance, true);
			GAHelper.UserProperty("total_coins_balance", G2WGameConstants.coinBalance);
			GAHelper.LogEvent("Unlock - SD", "Last Played level ", G2WGameConstants.lastPlayedLevel);
			GAHelper.LogEvent("Unlock - SD", "GamePlay ", G2WGameConstants.GamePlayCount.ToString());
			GAHelper.LogEvent("Unlock - SD", "Unlock Through", "Coins");
			G2WGameConstants.totalCoinSpent += G2WGameConstants.SinglePlayeUnlock;
			GAHelper.UserProperty("total_coins_spent", G2WGameConstants.totalCoinSpent);
			GAHelper.spendVirtualCurrency(G2WGameConstants.SinglePlayeUnlock, "unlock_style_diary");
			// This flag is what case 19 of activatePanel reads to show Play Now instead of Unlock
			// next time.
			G2WGameConstants.singlePlayer_Unlocked = 1;
			// After a purchase the popup is closed first. The main menu panel is then hidden and
			// checkForUnlock lets the menu update its locked states.
			GameMethods.unloadAdditive("PopUp");
			if (MainMenuScript.instance != null)
			{
				MainMenuScript.instance.mainMenuPanel.SetActive(value: false);
				MainMenuScript.instance.checkForUnlock();
			}
		}
		else
		{
			// With too few coins, the same popup scene is unloaded and loaded again under
			// "notEnoughCoin", the key that activatePanel maps to the shortage dialog.
			GameMethods.unloadAdditive("PopUp");
			GameMethods.loadAdditive("PopUp", "notEnoughCoin");
		}
		// Refreshes one label: the gameplay screen's if it exists, then the score screen's, then
		// the profile page's, then the main menu's. This runs on both the success and the shortage
		// paths.
		if (InGameScript.instance != null)
		{
			InGameScript.instance.totalCoinText.text = G2WGameConstants.coinBalance.ToString();
		}
		else if (ScoreHandlerScript.instance != null)
		{
			ScoreHandlerScript.instance.totalCoin.text = G2WGameConstants.coinBalance.ToString();
		}
		else if (ProfilePage.instance != null)
		{
			ProfilePage.instance.coinBalance.text = G2WGameConstants.coinBalance.ToString();
		}
		else if (MainMenuScript.instance != null)
		{
			MainMenuScript.instance.totalCoinsEvents.text = G2WGameConstants.coinBalance.ToString();
		}
		// Runs after both outcomes, so the Style Diary screen is opened even when the shortage
		// dialog was loaded.
		MainMenuScript.instance.onClickStyleDiary();
	}

	/// <summary>
	/// Style Event counterpart of onClickUnlockStyleDiary. It uses multiplayerUnlock as the price
	/// and multiPlayer_Unlocked as the flag, and ends by calling onClickOnlineEvents.
	/// </summary>
	public void onClickUnlockStyleEvent()
	{
		if (G2WGameConstants.coinBalance >= G2WGameConstants.multiplayerUnlock)
		{
			GAHelper.LogFireBaseEvent("unlock_chapter", "chapter_name", "style_events");
			if (GameDatas.instance.onlineContest)
			{
				GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_chapter", "style_events");
				if (G2WGameConstants.GamePlayCount > 0)
				{
					GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_level", 0);
				}
				else
				{
					GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_level", int.Parse(GameDatas.instance.EventCount) + 1);
				}
			}
			else
			{
				GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_chapter", "style_diary");
				if (G2WGameConstants.GamePlayCount > 0)
				{
					GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_level", 0);
				}
				else
				{
					GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_level", GameDatas.instance.contestId + 1);
				}
			}
			if (G2WGameConstants.BoughtCoin >= G2WGameConstants.multiplayerUnlock * 0.8f)
			{
				GAHelper.LogFireBaseEvent("unlock_chapter", "coin_source", "bought");
			}
			else
			{
				GAHelper.LogFireBaseEvent("unlock_chapter", "coin_source", "earned");
			}
			G2WGameConstants.coinBalance -= G2WGameConstants.multiplayerUnlock;
			GAHelper.LogFireBaseEvent("unlock_chapter", "coin_balance", G2WGameConstants.coinBalance, true);
			GAHelper.UserProperty("total_coins_balance", G2WGameConstants.coinBalance);
			GAHelper.LogEvent("Unlock - SE", "Last Played level ", G2WGameConstants.lastPlayedLevel);
			GAHelper.LogEvent("Unlock - SE", "GamePlay ", G2WGameConstants.GamePlayCount.ToString());
			GAHelper.LogEvent("Unlock - SE", "Unlock Through", "Coins");
			G2WGameConstants.totalCoinSpent += G2WGameConstants.multiplayerUnlock;
			GAHelper.UserProperty("total_coins_spent", G2WGameConstants.totalCoinSpent);
			GAHelper.spendVirtualCurrency(G2WGameConstants.multiplayerUnlock, "unlock_style_events");
			G2WGameConstants.multiPlayer_Unlocked = 1;
			// When WinnerUnlockViaMultiplayer is 1, buying Style Events also unlocks the winners
			// screen. This is the case in which activatePanel's case 22 shows the "unlock with
			// Style Events" hint.
			if (G2WGameConstants.WinnerUnlockViaMultiplayer == 1)
			{
				G2WGameConstants.winnerUnlocked = true;
			}
			GameMethods.unloadAdditive("PopUp");
			if (MainMenuScript.instance != null)
			{
				MainMenuScript.instance.mainMenuPanel.SetActive(value: false);
				MainMenuScript.instance.checkForUnlock();
			}
		}
		else
		{
			GameMethods.unloadAdditive("PopUp");
			GameMethods.loadAdditive("PopUp", "notEnoughCoin");
		}
		if (InGameScript.instance != null)
		{
			InGameScript.instance.totalCoinText.text = G2WGameConstants.coinBalance.ToString();
		}
		else if (ScoreHandlerScript.instance != null)
		{
			ScoreHandlerScript.instance.totalCoin.text = G2WGameConstants.coinBalance.ToString();
		}
		else if (ProfilePage.instance != null)
		{
			ProfilePage.instance.coinBalance.text = G2WGameConstants.coinBalance.ToString();
		}
		else if (MainMenuScript.instance != null)
		{
			MainMenuScript.instance.totalCoinsEvents.text = G2WGameConstants.coinBalance.ToString();
		}
		// Like the Style Diary handler, it opens the online events screen after either outcome.
		MainMenuScript.instance.onClickOnlineEvents();
	}

	public void HIDELOADING()
	{
		GameMethods.unloadAdditive("Loading");
		GameMethods.unloadAdditive("PopUp");
	}

	/// <summary>
	/// Starts a Style Event from the shared unlock dialog. It sets online mode and marks the
	/// navigation as coming from gameplay, then lets BackButtonScript show the Style Events screen.
	/// </summary>
	public void onclickPlayNow()
	{
		// Every flag below is cleared to false before the one navigation flag is set again.
		// Without this, flags left over from an earlier choice could steer the menu to the wrong
		// screen.
		MainMenuScript.doOpenWinner = false;
		MainMenuScript.doOpenVoting = false;
		MainMenuScript.doOpenStyleEvent = false;
		MainMenuScript.doOpenStyleDiary = false;
		G2WGameConstants.clickedOnStyleEvent = false;
		G2WGameConstants.clickedOnStyleDiary = false;
		G2WGameConstants.clickedOnVoteOtherEvent = false;
		G2WGameConstants.clickedOnWinners = false;
		MainMenuScript.fromIngame = true;
		GameDatas.instance.onlineContest = true;
		G2WGameConstants.clickedOnStyleEvent = true;
		BackButtonScript.instance.showStyleEvents();
	}

	/// <summary>
	/// Starts the Style Diary from the unlock dialog by going through a full scene change. It
	/// clears the navigation flags, sets the Style Diary flags, unloads the score scene and the
	/// popup, and loads MainMenu.
	/// </summary>
	public void onClickPlayNowSTYLEDIARY()
	{
		GameDatas.instance.onlineContest = false;
		MainMenuScript.doOpenWinner = false;
		MainMenuScript.doOpenVoting = false;
		MainMenuScript.doOpenStyleEvent = false;
		MainMenuScript.doOpenStyleDiary = false;
		G2WGameConstants.clickedOnStyleEvent = false;
		G2WGameConstants.clickedOnStyleDiary = false;
		G2WGameConstants.clickedOnVoteOtherEvent = false;
		G2WGameConstants.clickedOnWinners = false;
		G2WGameConstants.clickedOnStyleDiary = true;
		MainMenuScript.doOpenStyleDiary = true;
		// The score scene and the popup are unloaded before the scene change, so neither stays
		// loaded on top of the menu.
		SceneManager.UnloadScene("ScoreScene");
		GameMethods.unloadAdditive("PopUp");
		MainMenuScript.doOpenStyleEvent = false;
		// Stores 0 under FirstStyleDiary in PlayerPrefs before the menu loads, where the flag can
		// be read.
		PlayerPrefs.SetInt("FirstStyleDiary", 0);
		// The doOpenStyleDiary and clickedOnStyleDiary flags set above carry the choice into the
		// new scene, since this method does not open the Style Diary itself.
		GameMethods.changeScene("MainMenu", "Intro", "Scene");
	}

	/// <summary>
	/// Opens the Style Diary from the coin-shortage dialog without changing scenes. It resets the
	/// navigation flags in the same pattern as onclickPlayNow, unloads the popup and calls
	/// MainMenuScript directly.
	/// </summary>
	public void onClickSTYLEDIARY()
	{
		GAHelper.LogEvent("Select Level", "Tap");
		GameDatas.instance.onlineContest = false;
		MainMenuScript.doOpenWinner = false;
		MainMenuScript.doOpenVoting = false;
		MainMenuScript.doOpenStyleEvent = false;
		MainMenuScript.doOpenStyleDiary = false;
		G2WGameConstants.clickedOnStyleEvent = false;
		G2WGameConstants.clickedOnStyleDiary = false;
		G2WGameConstants.clickedOnVoteOtherEvent = false;
		G2WGameConstants.clickedOnWinners = false;
		G2WGameConstants.clickedOnStyleDiary = true;
		GameMethods.unloadAdditive("PopUp");
		MainMenuScript.doOpenStyleDiary = true;
		MainMenuScript.instance.onClickStyleDiary();
	}

	/// <summary>
	/// Opens the online Style Events from the coin-shortage dialog. It follows the same
	/// reset-and-set pattern, sets doOpenStyleEvent, and calls onClickOnlineEvents on the main
	/// menu.
	/// </summary>
	public void onClickSTYLEEVENT()
	{
		GAHelper.LogEvent("Select Level", "Tap");
		GameDatas.instance.onlineContest = true;
		MainMenuScript.doOpenWinner = false;
		MainMenuScript.doOpenVoting = false;
		MainMenuScript.doOpenStyleEvent = false;
		MainMenuScript.doOpenStyleDiary = false;
		G2WGameConstants.clickedOnStyleEvent = false;
		G2WGameConstants.clickedOnStyleDiary = false;
		G2WGameConstants.clickedOnVoteOtherEvent = false;
		G2WGameConstants.clickedOnWinners = false;
		G2WGameConstants.clickedOnStyleDiary = true;
		GameMethods.unloadAdditive("PopUp");
		MainMenuScript.doOpenStyleEvent = true;
		MainMenuScript.instance.onClickOnlineEvents();
	}

	/// <summary>
	/// Buys voting for G2WGameConstants.votingUnlock coins. It uses the same check, logging,
	/// deduction and shortage path as the mode unlocks, and sets votingUnlocked on success.
	/// </summary>
	public void onClickUnlockVote()
	{
		if (G2WGameConstants.coinBalance >= G2WGameConstants.votingUnlock)
		{
			GAHelper.LogEvent("Unlock - VFD", "Last Played level ", G2WGameConstants.lastPlayedLevel);
			GAHelper.LogEvent("Unlock - VFD", "GamePlay ", G2WGameConstants.GamePlayCount.ToString());
			GAHelper.LogFireBaseEvent("unlock_chapter", "chapter_name", "vote");
			if (GameDatas.instance.onlineContest)
			{
				GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_chapter", "style_events");
				if (G2WGameConstants.GamePlayCount > 0)
				{
					GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_level", 0);
				}
				else
				{
					GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_level", int.Parse(GameDatas.instance.EventCount) + 1);
				}
			}
			else
			{
				GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_chapter", "style_diary");
				if (G2WGameConstants.GamePlayCount > 0)
				{
					GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_level", 0);
				}
				else
				{
					GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_level", GameDatas.instance.contestId + 1);
				}
			}
			if (G2WGameConstants.BoughtCoin >= G2WGameConstants.votingUnlock * 0.8f)
			{
				GAHelper.LogFireBaseEvent("unlock_chapter", "coin_source", "bought");
			}
			else
			{
				GAHelper.LogFireBaseEvent("unlock_chapter", "coin_source", "earned");
			}
			G2WGameConstants.coinBalance -= G2WGameConstants.votingUnlock;
			GAHelper.LogFireBaseEvent("unlock_chapter", "coin_balance", G2WGameConstants.coinBalance, true);
			GAHelper.spendVirtualCurrency(G2WGameConstants.votingUnlock, "unlock_vote");
			G2WGameConstants.totalCoinSpent += G2WGameConstants.votingUnlock;
			GAHelper.UserProperty("total_coins_spent", G2WGameConstants.totalCoinSpent);
			GAHelper.UserProperty("total_coins_balance", G2WGameConstants.coinBalance);
			G2WGameConstants.votingUnlocked = true;
			GameMethods.unloadAdditive("PopUp");
			if (MainMenuScript.instance != null)
			{
				MainMenuScript.instance.checkForUnlock();
				MainMenuScript.instance.mainMenuPanel.SetActive(value: false);
			}
		}
		else
		{
			GameMethods.unloadAdditive("PopUp");
			GameMethods.loadAdditive("PopUp", "notEnoughCoin");
		}
		if (InGameScript.instance != null)
		{
			InGameScript.instance.totalCoinText.text = G2WGameConstants.coinBalance.ToString();
		}
		else if (ScoreHandlerScript.instance != null)
		{
			ScoreHandlerScript.instance.totalCoin.text = G2WGameConstants.coinBalance.ToString();
		}
		else if (ProfilePage.instance != null)
		{
			ProfilePage.instance.coinBalance.text = G2WGameConstants.coinBalance.ToString();
		}
		else
		{
			MainMenuScript.instance.totalCoinsEvents.text = G2WGameConstants.coinBalance.ToString();
		}
		// When a main menu script exists, the vote screen opens in place and the method returns.
		// Otherwise clickedOnVoteOtherEvent is set and the MainMenu scene is loaded.
		if (MainMenuScript.instance != null)
		{
			MainMenuScript.instance.onClickVote();
			return;
		}
		G2WGameConstants.clickedOnVoteOtherEvent = true;
		GameMethods.changeScene("MainMenu", "Intro", "Scene");
	}

	/// <summary>
	/// Buys the winners screen for G2WGameConstants.winnerUnlock coins. It sets winnerUnlocked on
	/// success and then opens the winners screen through MainMenuScript.
	/// </summary>
	public void onClickUnlockWinner()
	{
		if (G2WGameConstants.coinBalance >= G2WGameConstants.winnerUnlock)
		{
			GAHelper.LogFireBaseEvent("unlock_chapter", "chapter_name", "winner");
			GAHelper.LogEvent("Unlock - SW", "Last Played level ", G2WGameConstants.lastPlayedLevel);
			GAHelper.LogEvent("Unlock - SW", "GamePlay ", G2WGameConstants.GamePlayCount.ToString());
			if (GameDatas.instance.onlineContest)
			{
				GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_chapter", "style_events");
				if (G2WGameConstants.GamePlayCount > 0)
				{
					GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_level", 0);
				}
				else
				{
					GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_level", int.Parse(GameDatas.instance.EventCount) + 1);
				}
			}
			else
			{
				GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_chapter", "style_diary");
				if (G2WGameConstants.GamePlayCount > 0)
				{
					GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_level", 0);
				}
				else
				{
					GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_level", GameDatas.instance.contestId + 1);
				}
			}
			if (G2WGameConstants.BoughtCoin >= G2WGameConstants.winnerUnlock * 0.8f)
			{
				GAHelper.LogFireBaseEvent("unlock_chapter", "coin_source", "bought");
			}
			else
			{
				GAHelper.LogFireBaseEvent("unlock_chapter", "coin_source", "earned");
			}
			G2WGameConstants.coinBalance -= G2WGameConstants.winnerUnlock;
			GAHelper.LogFireBaseEvent("unlock_chapter", "coin_balance", G2WGameConstants.coinBalance, true);
			GAHelper.spendVirtualCurrency(G2WGameConstants.winnerUnlock, "unlock_winners");
			G2WGameConstants.totalCoinSpent += G2WGameConstants.winnerUnlock;
			GAHelper.UserProperty("total_coins_spent", G2WGameConstants.totalCoinSpent);
			GAHelper.UserProperty("total_coins_balance", G2WGameConstants.coinBalance);
			G2WGameConstants.winnerUnlocked = true;
			GameMethods.unloadAdditive("PopUp");
			// On this success path, checkForUnlock and mainMenuPanel are called on
			// MainMenuScript.instance directly, with no instance check first.
			MainMenuScript.instance.checkForUnlock();
			MainMenuScript.instance.mainMenuPanel.SetActive(value: false);
		}
		else
		{
			GameMethods.unloadAdditive("PopUp");
			GameMethods.loadAdditive("PopUp", "notEnoughCoin");
		}
		if (InGameScript.instance != null)
		{
			InGameScript.instance.totalCoinText.text = G2WGameConstants.coinBalance.ToString();
		}
		else if (ScoreHandlerScript.instance != null)
		{
			ScoreHandlerScript.instance.totalCoin.text = G2WGameConstants.coinBalance.ToString();
		}
		else if (ProfilePage.instance != null)
		{
			ProfilePage.instance.coinBalance.text = G2WGameConstants.coinBalance.ToString();
		}
		else
		{
			MainMenuScript.instance.totalCoinsEvents.text = G2WGameConstants.coinBalance.ToString();
		}
		// Called after either outcome, as in the other unlock handlers.
		MainMenuScript.instance.onClickWin();
	}

	/// <summary>
	/// Tags the store visit with its source, "locked_popup_se" after a Style Event tap and
	/// "locked_popup_vt" otherwise, then swaps the popup for the Store scene. The tag is written
	/// before the Store loads.
	/// </summary>
	public void openStore()
	{
		if (MainMenuScript.styleEventClicked)
		{
			G2WGameConstants.storeAccessed = "locked_popup_se";
		}
		else
		{
			G2WGameConstants.storeAccessed = "locked_popup_vt";
		}
		GameMethods.unloadAdditive("PopUp");
		GameMethods.loadAdditive("Store", string.Empty);
	}

	/// <summary>
	/// The "no contest" dialog's OK button acts like the device back button.
	/// </summary>
	public void NoContestPanelOkClick()
	{
		BackButtonScript.instance.backButtonPressed();
	}

	public void onContinueClick()
	{
		BackButtonScript.instance.backButtonPressed();
	}

	/// <summary>
	/// Leaves the current screen for the vote screen of another event. The popup is closed first.
	/// With a network, the MainMenu scene loads with clickedOnVoteOtherEvent set.
	/// </summary>
	public void onLeaveClick()
	{
		GameMethods.unloadAdditive("PopUp");
		// This first check passes showPrompt: false. Without a network, the else branch calls
		// NetworkAvailable again with the default argument.
		if (EventButtonUtility.NetworkAvailable(showPrompt: false))
		{
			G2WGameConstants.clickedOnVoteOtherEvent = true;
			GameMethods.changeScene("MainMenu", "Intro", "Scene");
		}
		else
		{
			EventButtonUtility.NetworkAvailable();
		}
	}

	/// <summary>
	/// Signs in with Google Plus when a network is available. During gameplay it first marks the
	/// upload as in progress and starts InGameScript's upload coroutine.
	/// </summary>
	public void signIn()
	{
		if (EventButtonUtility.NetworkAvailable())
		{
			// Any exception from the upload start or the unload is swallowed, so the sign-in call
			// below still runs.
			try
			{
				if (InGameScript.instance != null)
				{
					InGameScript.instance.IsSubmitting = true;
					StartCoroutine(InGameScript.instance.uploadPicOnServer());
				}
				GameMethods.unloadAdditive("PopUp");
			}
			catch
			{
			}
			// The popup is unloaded a second time after SignIn. This covers the case where the try
			// block threw before its own unload ran.
			GooglePlus.SignIn();
			GameMethods.unloadAdditive("PopUp");
		}
	}

	public void goBack()
	{
		BackButtonScript.instance.backButtonPressed();
	}

	/// <summary>
	/// Runs every frame but does work only while the feedback panel is active. It enables or
	/// disables submit based on the typed text and lets Escape close the form.
	/// </summary>
	private void Update()
	{
		if (feedBack.activeSelf)
		{
			// The flag is recomputed from scratch each frame, so deleting the last non-space
			// character disables the button again.
			hasOneKey = false;
			char[] array = feedbackText.text.ToCharArray();
			if (feedbackText.text != null)
			{
				// Any character other than a space counts. For example, "   " keeps submit
				// disabled, while "  hi" enables it.
				for (int i = 0; i < array.Length; i++)
				{
					char c = array[i];
					if (c != ' ')
					{
						hasOneKey = true;
					}
				}
			}
			if (hasOneKey)
			{
				submitButton.interactable = true;
			}
			else
			{
				submitButton.interactable = false;
			}
			// Escape goes through Close, so besides closing the form it clears the loading flags
			// and stops any asset download calls.
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				Close();
			}
		}
	}

	/// <summary>
	/// Closes the popup and, if the score screen is loaded, runs its back action to return to the
	/// main menu.
	/// </summary>
	public void ShowMainmenu()
	{
		GameMethods.unloadAdditive("PopUp");
		if (ScoreHandlerScript.instance != null)
		{
			ScoreHandlerScript.instance.onBackPressed();
		}
	}

	/// <summary>
	/// Makes the main menu panel visible again, since the unlock handlers hide it, and then closes
	/// the popup the same way as the feedback close button.
	/// </summary>
	public void closeUnlockPopup()
	{
		if (MainMenuScript.instance != null)
		{
			MainMenuScript.instance.mainMenuPanel.SetActive(value: true);
		}
		feedbackCloseClick();
	}

	/// <summary>
	/// Clears G2WGameConstants.isLoading before unloading, so no loading state remains after the
	/// popup is gone.
	/// </summary>
	public void feedbackCloseClick()
	{
		G2WGameConstants.isLoading = false;
		GameMethods.unloadAdditive("PopUp");
	}

	/// <summary>
	/// "Continue" without signing in. During gameplay it still starts the upload coroutine, then
	/// closes the popup, and any exception from those steps is swallowed.
	/// </summary>
	public void onSignInContinueClick()
	{
		try
		{
			if (InGameScript.instance != null)
			{
				InGameScript.instance.IsSubmitting = true;
				StartCoroutine(InGameScript.instance.uploadPicOnServer());
			}
			GameMethods.unloadAdditive("PopUp");
		}
		catch
		{
		}
	}
}
