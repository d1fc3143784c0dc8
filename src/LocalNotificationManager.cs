/*
 * Schedules two Android local notifications, one and two days after launch, with title and body
 * text chosen by the game's current language, and logs each one through GAHelper. Start first
 * cancels the notifications with IDs 1 and 2, so each launch replaces the pending pair instead of
 * adding to it.
 */
using UnityEngine;

public class LocalNotificationManager : MonoBehaviour {
	/// <summary>
	/// Set by ScheduleNotification and kept static, so other code can read the last chosen texts
	/// after Start has run.
	/// </summary>
	public static string PNSHead1;
	public static string PNSHead2;
	public static string PNSLine1;
	public static string PNSLine2;


public static string PNSLine3=string.Empty;
	// Use this for initialization
	void Start ()
	{
		Prime31.EtceteraAndroid.cancelNotification (1);
		Prime31.EtceteraAndroid.cancelNotification (2);
		ScheduleNotification ();
	}

	void ScheduleNotification()
	{
		// Language codes map to text as 0 English, 1 French, 2 Italian, 3 Spanish, 4 Portuguese, 5
		// German and 6 Indonesian; any other value gets the English set.
		if (RALVENIXGameConstants.currentLanguage == 1) {
			PNSHead1 = "Va être la styliste !";
			PNSLine1 = "Hey ! Les clients t'ont demandée !";
			PNSHead2 = "Les gagnants sont annoncés !";
			PNSLine2 = "Les gagnants sont déclarés. Es-tu l'élue ?";
		}else if(RALVENIXGameConstants.currentLanguage == 0){
			PNSHead1 = "Go be the Stylist!";
			PNSLine1 = "Hey! Clients have been asking for you!";
			PNSHead2 = "Winners announced!";
			PNSLine2 = "The winners are declared. Are you the one?";
		}else if(RALVENIXGameConstants.currentLanguage == 5){
			PNSHead1 = "Sei der Stylist!";
			PNSLine1 = "Hallo! Kunden haben nach dir gefragt!";
			PNSHead2 = "Die Gewinner wurde bekannt gegeben!";
			PNSLine2 = "Die Gewinner werden bekannt gegeben! Bist du dabei?";
		}else if(RALVENIXGameConstants.currentLanguage == 2){
			PNSHead1 = "Diventa una Stilista!";
			PNSLine1 = "Ehi! Alcuni clienti stanno chiedendo di te!";
			PNSHead2 = "Vincitori annunciati!";
			PNSLine2 = "I vincitori sono stati annunciati. Sei una di loro?";
		}else if(RALVENIXGameConstants.currentLanguage == 3){
			PNSHead1 = "¡Ve a ser diseñadora!";
			PNSLine1 = "¡Ey! ¡Los clientes han estado preguntando por ti!";
			PNSHead2 = "¡Ganadores anunciados!";
			PNSLine2 = "Se han declarado los ganadores. ¿Eres uno de ellos?";
		}else if(RALVENIXGameConstants.currentLanguage == 4){
			PNSHead1 = "Seja estilista!";
			PNSLine1 = "Ei! Os clientes estão perguntando por você!";
			PNSHead2 = "Vencedores anunciados!";
			PNSLine2 = "Os vencedores foram anunciados! Será que você está entre eles?";
		}else if(RALVENIXGameConstants.currentLanguage == 6){
			PNSHead1 = "Jadilah Sang Stylist!";
			PNSLine1 = "Hei! Klien-klien menanyakanmu!";
			PNSHead2 = "Para pemenang diumumkan!";
			PNSLine2 = "Pemenangnya sudah diumumkan. Apakah itu kamu?";
		}else{
			PNSHead1 = "Go be the Stylist!";
			PNSLine1 = "Hey! Clients have been asking for you!";
			PNSHead2 = "Winners announced!";
			PNSLine2 = "The winners are declared. Are you the one?";
		}
		// Delays are in seconds, 86400 for one day and 172800 for two, and the last argument is
		// the ID that Start cancels on the next launch.
		Prime31.EtceteraAndroid.scheduleNotification( 86400L, "Fashion Stylist", PNSHead1, PNSLine1, "dataForGA1", "small_icon", "large_icon", 1 );
		GAHelper.LogEvent ("Local PNS - Sent", "PNS Line", PNSLine1, 1);
		Prime31.EtceteraAndroid.scheduleNotification( 172800L, "Fashion Stylist", PNSHead2, PNSLine2, "dataForGA2", "small_icon", "large_icon", 2 );
		GAHelper.LogEvent ("Local PNS - Sent", "PNS Line", PNSLine2, 1);
	}
}
