/*
 * On Awake, locks or unlocks a world button by comparing total earned stars with the target for
 * its world. A locked button shows the closed sprite, is not interactable, shows the unlock hint
 * and hides its star display. Unlocking swaps these display elements back.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldButton : MonoBehaviour { 

    public Sprite OpenSprite;
    public Sprite CloseSprite;
    public GameObject Unlock;
    public GameObject WorldStars;
    public int WorldNumber;

    private Image image;

	// Use this for initialization
	void Awake () {
        image = GetComponent<Image>();
        setupWorldButton();
	}

    void setupWorldButton() {
        int allStars = GameSettings.GetTotalStars();

        // Only worlds 2 and 3 are checked; for world 1 or any other number, the button stays as it
        // was built.
        if (WorldNumber == 2) {
            if (allStars >= GameSettings.secondWorldStarsTarget) {
                unlockWorld();  
            } else {
                lockWorld();
            }
        } else if(WorldNumber == 3) { 
            if (allStars >= GameSettings.thirdWorldStarsTarget) {
                unlockWorld();
            } else {
                lockWorld();
            }
        }
    }

    void lockWorld() {
        image.sprite = CloseSprite;
        GetComponent<Button>().interactable = false;
        Unlock.SetActive(true);
        WorldStars.SetActive(false);
    }

    void unlockWorld() {
        image.sprite = OpenSprite;
        Unlock.SetActive(false);
        WorldStars.SetActive(true);
    }
}
