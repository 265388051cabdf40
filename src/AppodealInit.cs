using UnityEngine;

public class AppodealInit : MonoBehaviour {
	private string appKey = "YOUR_APPODEAL_APP_KEY";
	// Use this for initialization
	void Start () {
	}
}
