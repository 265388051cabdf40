using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ComponentsTests : PanelTest
{
	/// <summary>
	/// Returning a bare int would hand back a copy, so the count lives in a one-element array that
	/// the listener shares with the caller; each Invoke of onClick adds one to element 0.
	/// </summary>
	private static int[] Count(Button button)
	{
		int[] clicks = { 0 };
		button.onClick.AddListener(() => clicks[0]++);
		return clicks;
	}

	/// <summary>
	/// Runs once for each InlineData row. key is the localisation key the scene's tutorial should
	/// show, or null where no tutorial should appear.
	/// </summary>
	[Theory]
	[InlineData("world1_level7", "Tutorial7")]
	[InlineData("world1_level8", null)]
	public void TutorialShowsTheTextOfTheFirstSevenLevelsWithControlOffUntilHidden(string scene, string key)
	{
		GameObject tutorial = null;
		// The scene builder instantiates the tutorial prefab and captures it in the local, so the
		// asserts can reach it once the scene has loaded.
		Host.AddScene(scene, () => tutorial = (GameObject)Object.Instantiate(Resources.Load("Prefabs/Canvas/Tutorial")));
		Host.LoadFirstScene(scene);
		// With "Tutorial7" the panel is active and control is off; with null both are the other
		// way round.
		Assert.Equal(key != null, tutorial.activeSelf);
		Assert.Equal(key == null, GameTouchController.controllable);
		if (key != null)
		{
			Text text = tutorial.transform.Find("Text").GetComponent<Text>();
			// The raw key must not be left in place; the text must be its localised string.
			Assert.NotEqual(key, text.text);
			Assert.Equal(Localisation.GetString(key), text.text);
			// Clicking ButtonOk by its path under the tutorial's name must both hide the panel and
			// give control back.
			Type("click " + tutorial.name + "/ButtonOk");
			Assert.True(GameTouchController.controllable);
			Assert.False(tutorial.activeSelf);
		}
	}

	[Fact]
	public void RotatorsTurnTheirObjectsEachStep()
	{
		KeyCoinRotation coin = new GameObject("Coin").AddComponent<KeyCoinRotation>();
		coin.YRotation = 2f;
		SimpleRotate simple = new GameObject("Simple").AddComponent<SimpleRotate>();
		simple.XRotationSpeed = 0.5f;
		RotateSpace space = new GameObject("Space").AddComponent<RotateSpace>();
		Type("wait 0.5");
		// The expected angles are 30 times each set speed over the half second: 2 gives 60 and 0.5
		// gives 15. The last argument is the number of decimal places compared.
		Assert.Equal(60f, coin.transform.eulerAngles.y, 2);
		Assert.Equal(15f, simple.transform.eulerAngles.x, 2);
		Assert.Equal(0.5f, space.transform.eulerAngles.z, 2);
	}

	[Fact]
	public void LaserRayWidthSwingsBetweenItsSizes()
	{
		laserrayfx ray = new GameObject("Ray").AddComponent<laserrayfx>();
		ray.SizeA = 0.8f;
		ray.SizeB = 1.2f;
		Type("wait 0.5");
		// Half a second swings the width from SizeA to SizeB and the next half second swings it
		// back; y and z stay at 1.
		Assert.Equal(new Vector3(1.2f, 1f, 1f), ray.transform.localScale);
		Type("wait 0.5");
		Assert.Equal(new Vector3(0.8f, 1f, 1f), ray.transform.localScale);
	}

	[Fact]
	public void ExitAnimationTurnsItsPartsInScaledTime()
	{
		GameObject exit = (GameObject)Object.Instantiate(Resources.Load("Prefabs/Elements/Exit"));
		Type("wait 0.1");
		// 0.1 s turns Roll1 to 18 degrees, and Roll2 and Ground to 348 and 342, that is -12 and
		// -18 degrees.
		Assert.Equal(18f, exit.transform.Find("Roll1").localEulerAngles.y, 3);
		Assert.Equal(348f, exit.transform.Find("Roll2").localEulerAngles.y, 3);
		Assert.Equal(342f, exit.transform.Find("Ground").localEulerAngles.z, 3);
		// With timeScale at 0 a further step must leave Roll1 at 18, which shows the turning
		// follows scaled time.
		Time.timeScale = 0f;
		Host.Step();
		Assert.Equal(18f, exit.transform.Find("Roll1").localEulerAngles.y, 3);
	}

	[Fact]
	public void AnEmitterBurstsOnceAndLivesTwoSeconds()
	{
		GameObject fx = new GameObject("Fx");
		ParticleEmitter emitter = fx.AddComponent<ParticleEmitter>();
		fx.AddComponent<EmitOn>();
		fx.AddComponent<EmitLife>();
		Type("wait 1.9");
		Assert.False(emitter.emit);
		Assert.Equal(1, emitter.emitCount);
		// Unity's Object converts to false once destroyed, so the object must still be alive at
		// 1.9 s and gone by 2.1 s.
		Assert.True(fx);
		Type("wait 0.2");
		Assert.False(fx);
	}

	[Fact]
	public void LaserPartsTakeTheTextureOfTheirColourOnTheirOwnMaterial()
	{
		GameObject laser = (GameObject)Object.Instantiate(Resources.Load("Prefabs/Elements/Laser"));
		Material shared = laser.transform.Find("BG1").GetComponent<Renderer>().sharedMaterial;
		Texture before = shared.mainTexture;
		laser.GetComponentInChildren<LaserColor>().SetColor(LaserParams.ColorType.Yellow);
		laser.GetComponentInChildren<LaserCellColor>().SetColor(LaserParams.ColorType.Green);
		Assert.Equal("laser_Yellow", laser.transform.Find("Model/Laser1").GetComponent<Renderer>().material.mainTexture.name);
		Assert.Equal("laser_Green", laser.transform.Find("BG1").GetComponent<Renderer>().material.mainTexture.name);
		// SetColor gives each renderer its own material, so the shared material keeps the texture
		// it had before.
		Assert.Same(before, shared.mainTexture);
	}

	[Fact]
	public void ATeleportTakesTheLooksOfItsColour()
	{
		Host.LoadSceneObjects(Path.Combine(DataFolder("components"), "Teleport.json"));
		TeleportColor teleport = Object.FindObjectOfType<TeleportColor>();
		Assert.Equal("teleport_Yellow", teleport.Circle3.material.mainTexture.name);
		Assert.Equal("teleport_Yellow", teleport.Center.sprite.name);
		Gradient gradient = teleport.Particles.main.startColor.gradient;
		Assert.Equal(Color.yellow, gradient.colorKeys[0].color);
		// The particle gradient starts at full alpha and ends at zero.
		Assert.Equal(new[] { 1f, 0f }, System.Array.ConvertAll(gradient.alphaKeys, key => key.alpha));
	}

	[Fact]
	public void APopupActivatesAndSlidesDownItsElementsThenSelectsItsButton()
	{
		new GameObject("EventSystem").AddComponent<EventSystem>();
		GameObject shadow = new GameObject("Shadow");
		shadow.SetActive(false);
		Button ok = new GameObject("Ok").AddComponent<Button>();
		ok.interactable = false;
		ok.gameObject.AddComponent<EventsForButtons>();
		// Nothing is selected yet, because the button is not interactable when EventsForButtons is
		// added.
		Assert.Null(EventSystem.current.currentSelectedGameObject);
		PopupAppearance popup = new GameObject("Popup").AddComponent<PopupAppearance>();
		popup.MovingElements.Add(ok.gameObject);
		popup.ElementsToActivate.Add(shadow);
		// A single step activates the shadow, makes the button interactable and selects it; after
		// a second the button has slid down to -660.
		Host.Step();
		Assert.True(shadow.activeSelf);
		Assert.True(ok.interactable);
		Assert.Equal(ok.gameObject, EventSystem.current.currentSelectedGameObject);
		Type("wait 1");
		Assert.Equal(-660f, ok.transform.localPosition.y);
	}

	[Fact]
	public void EventsForButtonsSelectsItsInteractableButtonWhenEnabled()
	{
		new GameObject("EventSystem").AddComponent<EventSystem>();
		Button button = new GameObject("Button").AddComponent<Button>();
		button.gameObject.AddComponent<EventsForButtons>();
		Assert.Equal(button.gameObject, EventSystem.current.currentSelectedGameObject);
		// The selection is cleared first. Re-enabling the button while it is not interactable must
		// then select nothing.
		MainMenu.SetSelectedGameObject(null);
		button.gameObject.SetActive(false);
		button.interactable = false;
		button.gameObject.SetActive(true);
		Assert.Null(EventSystem.current.currentSelectedGameObject);
	}

	[Fact]
	public void AnAnimatedButtonFiresAfterItsAnimationStartsAndDropsClicksWhilePlaying()
	{
		GameObject go = new GameObject("Pause");
		go.AddComponent<Button>();
		Animation animation = go.AddComponent<Animation>();
		animation.clip = new AnimationClip { name = "Press", length = 0.5f };
		OnButtonClickAnimation animated = go.AddComponent<OnButtonClickAnimation>();
		int[] fired = { 0 };
		animated.OnClickEvent.AddListener(() => fired[0]++);
		// The first click at 0.1 s starts the 0.5 s clip. The click at 0.2 s lands while the clip
		// plays and must not fire, and by 0.3 s the listener has run once.
		Type("wait 0.1", "click Pause");
		Assert.True(animation.isPlaying);
		Type("wait 0.1", "click Pause");
		Assert.Equal(0, fired[0]);
		Type("wait 0.1");
		Assert.Equal(1, fired[0]);
		// After the clip has ended, one more click makes the count 2, not 3, so the click made
		// during play was dropped rather than queued.
		Type("wait 0.5", "click Pause", "wait 0.3");
		Assert.Equal(2, fired[0]);
	}

	[Fact]
	public void AButtonWithClickSoundPlaysTheClick()
	{
		// Loading the first scene provides SoundController.instance, whose AudioSource records
		// each clip it plays.
		Host.LoadFirstScene(0);
		new GameObject("Button").AddComponent<Button>().gameObject.AddComponent<OnButtonClikcSound>();
		System.Collections.Generic.List<AudioClip> played = SoundController.instance.GetComponent<AudioSource>().played;
		Type("wait 0.1", "click Button");
		Assert.Equal("ButtonClick", played[played.Count - 1].name);
	}

	[Fact]
	public void ReturnPressesOnlyTheSelectedInteractableButton()
	{
		new GameObject("EventSystem").AddComponent<EventSystem>();
		Button first = new GameObject("First").AddComponent<Button>();
		Button second = new GameObject("Second").AddComponent<Button>();
		int[] firstClicks = Count(first);
		int[] secondClicks = Count(second);
		first.gameObject.AddComponent<remoteEnter>();
		second.gameObject.AddComponent<remoteEnter>();
		first.Select();
		// Holding return down for half a second clicks nothing; the click happens on release, and
		// only for the selected button.
		Type("down return", "wait 0.5");
		Assert.Equal(0, firstClicks[0]);
		Type("up return", "wait 0.1");
		Assert.Equal(new[] { 1, 0 }, new[] { firstClicks[0], secondClicks[0] });
		first.interactable = false;
		// The first button is still selected but no longer interactable, so this press must leave
		// both counts unchanged.
		Type("key return");
		second.Select();
		Type("key return");
		Assert.Equal(new[] { 1, 1 }, new[] { firstClicks[0], secondClicks[0] });
	}
}
