/*
 * On Awake, fills the worlds panel texts with each world's earned stars, the total across the
 * three worlds and the star targets for worlds 2 and 3. The fixed denominator 90 matches 30 levels
 * times up to three stars each. Awake runs once per object, so the texts are not refreshed later.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelWorlds : MonoBehaviour {

	public Text FirstWorldStars;
	public Text SecondWorldStars;
	public Text ThirdWorldStars;
	public Text AllStars;
	public Text SecondWorldStarsTarget;
	public Text ThirdWorldStarsTarget;

	// Use this for initialization

	void Awake() {
		setStarsText ();
	}

	void setStarsText() {
		int firstWorldStars = GameSettings.GetStarsForWorld(1);
		FirstWorldStars.text = firstWorldStars + "/90";

		int secondWorldStars = GameSettings.GetStarsForWorld(2);
		SecondWorldStars.text = secondWorldStars + "/90";

		int thirdWorldStars = GameSettings.GetStarsForWorld(3);
		ThirdWorldStars.text = thirdWorldStars + "/90";

		int allStars = firstWorldStars + secondWorldStars + thirdWorldStars;
		AllStars.text = allStars.ToString();

		SecondWorldStarsTarget.text = GameSettings.secondWorldStarsTarget.ToString ();
		ThirdWorldStarsTarget.text = GameSettings.thirdWorldStarsTarget.ToString ();
	}
}
