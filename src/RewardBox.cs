/*
 * Stores a box's coin amount and slot index, and passes both to
 * RewardInterface.instance.RewardBoxOpened when its button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardBox : MonoBehaviour
{


    public Button BoxButton;
    [SerializeField]
    public int coins;

    public int index;

    void Awake()
    {
        BoxButton = GetComponent<Button>();
    }

    void Start()
    {
        BoxButton.onClick.AddListener(() => RewardInterface.instance.RewardBoxOpened(coins,index));
    }
}
