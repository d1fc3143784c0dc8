/*
 * Shows this object, then hides it three seconds later; calls made while it is visible return
 * early, so no second timer starts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TogglePreviewLockedPopup : MonoBehaviour
{
    public GameObject PopUp;

    public void TurnOnPopup()
    {
        if (gameObject.activeSelf)
            return;
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
            StartCoroutine(TurnOffPopup());
        }
    }

    IEnumerator TurnOffPopup()
    {
        yield return new WaitForSeconds(3.0f);
        gameObject.SetActive(false);
    }
}
