/*
 * Runs a panel-based main menu. Play opens the worlds panel, a world opens the level chooser, and
 * a level starts an asynchronous scene load that drives a progress bar. Escape closes whichever
 * panel is open, in a fixed priority order, or else asks to exit. After each panel change, a
 * button is selected through the EventSystem so arrow keys have a target. Flags in GameSettings
 * carry state across scene loads: cameFromLevel with lastPlayedWorld reopens the level chooser,
 * and showWorldsPanel reopens the worlds panel.
 */
using System.Collections;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class MainMenu : MonoBehaviour {

    public GameObject PanelWorlds;
    public ChooseLevel PanelChooseLevel;
    public GameObject PanelOptions;
    public GameObject PanelLoading;
    public GameObject PanelExit;
    public GameObject PanelRateUs;
    public Image LoadingProgress;
    public GameObject SpaceBackground;

    [Header("Buttons")]
    public GameObject playButton;
    public GameObject settingButton;

    public SoundButton SoundButton;
    public VibrationButton VibrationButton;

    private bool interstitialShown = false;

    private string RateLink = "market://details?id=com.example.app";

    void Start() {
        checkRateMessage();
    }

    /// <summary>
    /// Sets 3 open worlds and 30 open levels, and records three stars for each of the 3 × 30 world
    /// and level pairs.
    /// </summary>
    private void UnlockAllLevels(){
        GameSettings.OpenWorlds = 3;
        GameSettings.OpenLevels = 30;

        for (int i = 1; i <= 3; i++) {
            for (int y = 1; y <= 30; y++){
                GameSettings.SetStarsForLevel(i, y, 3);
            }
        }
    }

    /// <summary>
    /// Sets the selected game object.
    /// </summary>
    /// <param name="obj">Object.</param>
    public static void SetSelectedGameObject(GameObject obj){
        EventSystem eventSystem = EventSystem.current;
        eventSystem.SetSelectedGameObject(obj, new BaseEventData(eventSystem));
    }

    void Update() {
        // The first arrow, space or return press switches keyboard mode on; nothing in this class
        // switches it back off.
        if (!GameTouchController.keyboardEnabled) {
            if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.RightArrow) ||
                Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.Return)) {
                GameTouchController.keyboardEnabled = true;
            }
        }

        // Panels are checked in this order, so with several open, only the first match is closed.
        // When none is open, the exit confirmation is shown and its button at child path 0 then 2
        // gets focus.
        if (Input.GetKeyDown ("escape")) {
			SoundController.instance.PlayButtonClick();

            if (PanelChooseLevel.gameObject.activeSelf){
                OnChooseLevelBackButton();
            } else if (PanelWorlds.activeSelf){
                OnWorldsBackButton();
            } else if (PanelOptions.activeSelf){
                OnCloseOptionsButton();
            } else if (PanelRateUs.activeSelf) {
                PanelRateUs.SetActive(false);
            } else if (PanelExit.activeSelf){
                OnExiteNoButton();
            } else {
                PanelExit.SetActive(true);
                SetSelectedGameObject(PanelExit.transform.GetChild(0).GetChild(2).gameObject);
            }
		}

    }


    /// <summary>
    /// Unity calls this after a scene loads. Returning from a level reopens that world's level
    /// chooser. Otherwise, a pending showWorldsPanel request opens the worlds panel and clears the
    /// flag, so the request applies only once.
    /// </summary>
    void OnLevelWasLoaded () {
        if (GameSettings.cameFromLevel) {
            OpenLevelsPanel();
        } else if (GameSettings.showWorldsPanel) {
            PanelWorlds.SetActive(true);
            SpaceBackground.SetActive(true);
            GameSettings.showWorldsPanel = false;
        }
    }

    /// <summary>
    /// Shows the rate prompt at most once overall. The prompt is skipped for good once the game is
    /// rated or the prompt was shown. It appears only when the stored launch count is exactly 3, 10
    /// or 20; this method reads that count but never changes it.
    /// </summary>
    private void checkRateMessage() {
        if (PlayerPrefs.GetInt("GameRated", 0) == 1 || PlayerPrefs.GetInt("RateShown", 0) == 1) {
            return;
        }

        int gamesPlayed = PlayerPrefs.GetInt("LaunchCount");
        if ((gamesPlayed == 3) || (gamesPlayed == 10) || (gamesPlayed == 20)) {
            PlayerPrefs.SetInt("RateShown", 1);
            PanelRateUs.SetActive(true);
        }
    }

    public void OnPlayButton() {
        playButton.SetActive(false);
        settingButton.SetActive(false);
        SetSelectedGameObject(null);
        PanelWorlds.SetActive(true);
        SpaceBackground.SetActive(true);
        SetSelectedGameObject(PanelWorlds.transform.GetChild(1).GetChild(0).gameObject);
    }

    public void OnOptionsButton() {
        // Child order under the options panel's first child is relied on here: index 1 is the
        // sound button, 2 the vibration button and 3 the close button.
        Button btn = PanelOptions.transform.GetChild(0).GetChild(1).gameObject.GetComponent<Button>();
        GameObject vibroButton = PanelOptions.transform.GetChild(0).GetChild(2).gameObject;
        Button closeButton = PanelOptions.transform.GetChild(0).GetChild(3).gameObject.GetComponent<Button>();

        if (GameTouchController.keyboardEnabled) {
            vibroButton.SetActive(false);
            btn.transform.localPosition = new Vector3(0, -40, 0);
            // Navigation is a struct, so each copy is edited and then assigned back. In keyboard
            // mode this links sound right to close, and close down or left back to sound, around
            // the hidden vibration button.
            Navigation nav = btn.navigation;
            nav.selectOnRight = closeButton;
            btn.navigation = nav;
            nav = closeButton.navigation;
            nav.selectOnDown = btn;
            nav.selectOnLeft = btn;
            closeButton.navigation = nav;
        }

        PanelOptions.SetActive(true);
        SetSelectedGameObject(btn.gameObject);
    }

    public void OnCloseOptionsButton() {
        PanelOptions.SetActive(false);
        playButton.SetActive(true);
        settingButton.SetActive(true);
        SetSelectedGameObject(playButton.gameObject);
    }

    public void OnSoundButton() {
        GameSettings.SoundOn = !GameSettings.SoundOn;

        SoundButton.SetButtonImage(GameSettings.SoundOn);
    }

    public void OnVibroButton() {
        GameSettings.VibrationOn = !GameSettings.VibrationOn;

        VibrationButton.SetButtonImage(GameSettings.VibrationOn);

        if (GameSettings.VibrationOn) {
            // Vibrating only when the setting turns on gives immediate feedback that it is active.
            Handheld.Vibrate();
        }
    }

    public void OnWorldButton (int world) {
        PanelWorlds.SetActive(false);
        PanelChooseLevel.OpenChooseLevelPanel(world);

        Debug.Log("Select world: " + world);
    }

    public void OnLevelButton (int world, int level) {
        PanelLoading.SetActive(true);
        PanelChooseLevel.gameObject.SetActive(false);
		
        // Builds the scene name from the numbers; world 2 level 5 gives "world2_level5".
        string lvlName = "world" + world.ToString() + "_level" + level.ToString();
        StartCoroutine(LoadLevel(lvlName));
    }

    public void OnWorldsBackButton() {
        PanelWorlds.SetActive(false);
        SpaceBackground.SetActive(false);
        playButton.SetActive(true);
        settingButton.SetActive(true);
        SetSelectedGameObject(playButton);
    }

    public void OnChooseLevelBackButton() {
        PanelWorlds.SetActive(true);
        PanelChooseLevel.gameObject.SetActive(false);
        SetSelectedGameObject(PanelWorlds.transform.GetChild(1).GetChild(0).gameObject);
    }

    private IEnumerator LoadLevel (string name) {
        AsyncOperation ao = SceneManager.LoadSceneAsync(name);

        while (!ao.isDone) {
            // Unity reports load progress up to 0.9 until activation, so dividing by 0.9 scales
            // the bar to full width: progress 0.45 gives an x scale of 0.5.
            LoadingProgress.transform.localScale = new Vector3(ao.progress / 0.9f, 1, 1);
            yield return null;
        }
    }

    private void OpenLevelsPanel () {
        SpaceBackground.SetActive(true);
        playButton.SetActive(false);
        settingButton.SetActive(false);

        PanelChooseLevel.OpenChooseLevelPanel(GameSettings.lastPlayedWorld);

        // Clearing the flag keeps a later scene load from reopening the level chooser again.
        GameSettings.cameFromLevel = false;
    }

    public void OnRateYes () {
        PanelRateUs.SetActive(false);
        PlayerPrefs.SetInt("GameRated", 1);
        Application.OpenURL(RateLink);
    }

    public void OnRateNo () {
        PanelRateUs.SetActive(false);
    }

    public void OnExitYesButton () {
        print ("exit");
        Application.Quit();
    }

    public void OnExiteNoButton () {
        PanelExit.SetActive(false);
        SetSelectedGameObject(playButton.gameObject);
    }
}
