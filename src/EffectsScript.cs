/*
 * Shows the confetti and next button, then marks the next button as enabled on the shared
 * CompareScreen and calls its timer check.
 */
using UnityEngine;

public class EffectsScript : MonoBehaviour
{
    public GameObject confettiAnim;
    public GameObject nextButton;
    public void turnOnConfettiAnim()
    {
        confettiAnim.SetActive(true);
        nextButton.SetActive(true);
        CompareScreen.instance.NextButtonEnabled = true;
        CompareScreen.instance.CheckForTimer();
    }
}
