using System.Collections;
using UnityEngine;

/// <summary>
/// The animated visuals for bombs: the glitch effect
/// shows for a moment when a Glitch is used
/// </summary>
public class ScoreIndicator : MonoBehaviour {

	// How long the glitch effect stays on screen
	private const float bombDuration = 0.5f;

	public void Init() {
		gameObject.SetActive (false);
	}

	public void ShowBombIndicator() {
		gameObject.SetActive (true);
		StopCoroutine ("HideBombIndicator");
		StartCoroutine ("HideBombIndicator");
	}

	IEnumerator HideBombIndicator() {
		float duration = 0f;
		while (duration < bombDuration) {
			duration += Time.unscaledDeltaTime;
			yield return null;
		}
		gameObject.SetActive (false);
	}
}
