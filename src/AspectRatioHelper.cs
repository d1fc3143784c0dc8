/*
 * Moves the attached UI element to one of two anchored positions set in the inspector. Start picks
 * the position once, from the screen's height-to-width ratio.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AspectRatioHelper : MonoBehaviour {
	public Vector2 targetPositionForLowerAspect;
	public Vector2 targetPositionForHigherAspect;
	public float aspect;
	GameObject UIObject;
	// Use this for initialization
	void Awake () {
		UIObject = this.gameObject;
		aspect = AspecRatio ();
		RALVENIXGameConstants.ShowLog ("Aspect: " + aspect);

	}
	
	void Start () {
		// The ratio is height over width, so a 1080x1920 portrait screen gives about 1.78 and
		// takes the higher-aspect position, while 1536x2048 gives 1.33 and takes the lower one.
		if (AspecRatio () < 1.7f) {
			UIObject.GetComponent<RectTransform> ().anchoredPosition = targetPositionForLowerAspect;
		} else {
			UIObject.GetComponent<RectTransform> ().anchoredPosition = targetPositionForHigherAspect;
		}
	}
	float AspecRatio()
	{
		float ratio = (float)Screen.height / (float)Screen.width;
		return ratio;
	}

}
