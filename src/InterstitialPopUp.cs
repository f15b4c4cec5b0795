/*
 * Counts ShowInterstitial calls and shows an interstitial ad once the count reaches a threshold
 * chosen on enable, then starts counting again.
 */
using UnityEngine;
using UnityEngine.UI;

public class InterstitialPopUp : MonoBehaviour {

	public bool random;
	public int min;
	public int max;
	public int clickCount;

	private int _currentClickCount;
	private int _clickThreshold;

	void OnEnable()
	{
		// Integer Random.Range excludes its upper bound, so max+1 makes max reachable: min 2 and
		// max 4 give 2, 3 or 4.
		_clickThreshold = random ? Random.Range (min, max+1) : clickCount;
	}

	public void ShowInterstitial()
	{
		_currentClickCount++;

		if (_currentClickCount >= _clickThreshold)
		{
			_currentClickCount = 0;
			AdManager.Instance.ShowInterstitial();
			Debug.Log ("Showing Interstitial");
		}
	}
}
