using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each button holds one world/level pair. It picks Locked, Current or Open from GameSettings
/// progress, then sets its sprite, interactivity, keyboard navigation and star icons. A click finds
/// the scene's MainMenu and passes the pair on. SetupLevelButton must be called before a click
/// means anything.
/// </summary>
public class LevelButton : MonoBehaviour
{
	public Sprite CurrentSprite;
	public Sprite OpenSprite;
	public Sprite LockedSprite;

	public GameObject FirstStar;
	public GameObject SecondStar;
	public GameObject ThirdStar;

	private Image image;
	public Button button;

	private int level;
	private int world;

	private void Awake()
	{
		// Awake wires the click listener and the Image component; SetupLevelButton relies on both
		// being set.
		button = GetComponent<Button>();
		button.onClick.AddListener(onButtonClick);
		image = GetComponent<Image>();
	}

	private void onButtonClick()
	{
		MainMenu menu = FindObjectOfType<MainMenu>();
		if (menu != null)
		{
			menu.OnLevelButton(world, level);
		}
	}

	public void SetupLevelButton(int world, int level)
	{
		this.world = world;
		this.level = level;
		// All stars are hidden first, so a button set up again for another world keeps none of its
		// old stars.
		this.FirstStar.SetActive(false);
		this.SecondStar.SetActive(false);
		this.ThirdStar.SetActive(false);
		LevelButtonState state = GetLevelButtonState();
		if(state == LevelButtonState.Locked)
		{
			button.interactable = false;
			image.sprite = LockedSprite;
			Navigation navigation = new Navigation();
			// Navigation None keeps keyboard or gamepad focus from landing on a locked level.
			navigation.mode = Navigation.Mode.None;
			button.navigation = navigation;
		}
		else if(state == LevelButtonState.Current)
		{
			button.interactable = true;
			image.sprite = CurrentSprite;
			Navigation navigation = new Navigation();
			navigation.mode = Navigation.Mode.Automatic;
			button.navigation = navigation;
		}
		else if(state == LevelButtonState.Open)
		{
			int starsCount = GameSettings.GetStarsForLevel(this.world, this.level);
			button.interactable = true;
			image.sprite = OpenSprite;
			Navigation navigation = new Navigation();
			navigation.mode = Navigation.Mode.Automatic;
			button.navigation = navigation;
			FirstStar.SetActive(true);
			// An Open level always shows the first star, shows the second at 2 or more, and shows
			// the third only at exactly 3.
			if(starsCount >= 2)
			{
				SecondStar.SetActive(true);
			}
			if(starsCount == 3)
			{
				ThirdStar.SetActive(true);
			}
		}
	}

	private LevelButtonState GetLevelButtonState()
	{
		// Example with OpenWorlds 2 and OpenLevels 5: every level of world 1 is Open. In world 2,
		// level 4 is Open, level 5 Current and level 6 Locked, and world 3 is Locked.
		if(world < GameSettings.OpenWorlds)
		{
			return LevelButtonState.Open;
		}
		else if(world > GameSettings.OpenWorlds)
		{
			return LevelButtonState.Locked;
		}
		else if(world == GameSettings.OpenWorlds)
		{
			if(level < GameSettings.OpenLevels)
			{
				return LevelButtonState.Open;
			}
			else if(level == GameSettings.OpenLevels)
			{
				return LevelButtonState.Current;
			}
		}
		return LevelButtonState.Locked;
	}
}
