/*
 * Fills the in-game store with coin packs from a comma-separated order string, one prefab copy per
 * entry, under one of two containers. Only one static instance is kept, and a later copy removes
 * its own component in Awake. displayCoinPack empties both containers before filling them, so
 * calling it again replaces the packs instead of stacking them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class IngameCoinStore : MonoBehaviour {
    public GameObject ingameStorePatch,ingameStoreShoePatch;
    public GameObject IAPText;
    public GameObject coinPackPrefab;
    public static IngameCoinStore instance;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(this);
        }
    }

    void Start () {
		
	}
	
    public void displayCoinPack()
    {
        IAPText.SetActive(true);

        foreach (Transform child in ingameStorePatch.transform)
        {
            Destroy(child.gameObject);
        }

        foreach (Transform child in ingameStoreShoePatch.transform)
        {
            Destroy(child.gameObject);
        }
        
        ingameStoreShoePatch.SetActive(true);
        ingameStorePatch.SetActive(true);

        string theStoreOrder = RALVENIXGameConstants.IngameCoinPackOrder;
        RALVENIXGameConstants.ShowLog("GameDatas.instance.StoreOrder ::::::::" + theStoreOrder);
        // Split always returns at least one element, even for an empty string, so the length check
        // below always passes. Each element becomes a pack's object name.
        string[] packOrderArr = theStoreOrder.Split(',');

        if (packOrderArr.Length > 0)
        {
            for (int i = 0; i < packOrderArr.Length; i++)
            {
                GameObject ingameCoinPack;
                // Only in the Ingame scene do shoe and prop categories send packs to the shoe
                // container. Other categories, and every other scene, use the main one.
                if (SceneManager.GetActiveScene().name == "Ingame")
                {
                    if (GameDatas.instance.sideCanvasSelected.getCategory().ToString() == "Shoes" || GameDatas.instance.sideCanvasSelected.getCategory().ToString() == "Prop")
                    {
                        ingameCoinPack = Instantiate(coinPackPrefab, ingameStoreShoePatch.transform);
                    }
                    else
                    {
                        ingameCoinPack = Instantiate(coinPackPrefab, ingameStorePatch.transform);
                    }
                }else
                {
                    ingameCoinPack = Instantiate(coinPackPrefab, ingameStorePatch.transform);
                }

                ingameCoinPack.name = packOrderArr[i];
                CoinPackHandler cph = ingameCoinPack.GetComponent<CoinPackHandler>();
                // IDs are one-based, so the third entry gets 3, and they are set before
                // initCoinPack runs.
                cph.instanceID = i + 1;
                cph.initCoinPack();
            }
        }
    }
}
