/*
 * Holds three store text object references; its Awake is empty.
 */
using UnityEngine;

public class iOSStoreInformationToggle : MonoBehaviour
{
	
	public GameObject noAdsText;
	public GameObject sellingtext;
	public GameObject coinsText;

	void Awake(){
	
	}

}
