/*
 * Shows the localised tutorial text for the first seven levels of world 1 and blocks touch control
 * until hideTutorial runs. In any other scene it hides itself at once and gives control back.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour
{
    public Text tutotrialText;
    void Awake()
    {
        // Control is blocked before the scene check, so the default case must restore it through
        // hideTutorial.
        GameTouchController.controllable = false;
        // Matches the exact active scene name; a scene named differently falls through to the
        // default and hides the tutorial.
        switch (SceneManager.GetActiveScene().name)
        {
            case "world1_level1":
                tutotrialText.text = Localisation.GetString("Tutorial1");
                break;
            case "world1_level2":
                tutotrialText.text = Localisation.GetString("Tutorial2");
                break;
            case "world1_level3":
                tutotrialText.text = Localisation.GetString("Tutorial3");
                break;
            case "world1_level4":
                tutotrialText.text = Localisation.GetString("Tutorial4");
                break;
            case "world1_level5":
                tutotrialText.text = Localisation.GetString("Tutorial5");
                break;
            case "world1_level6":
                tutotrialText.text = Localisation.GetString("Tutorial6");
                break;
            case "world1_level7":
                tutotrialText.text = Localisation.GetString("Tutorial7");
                break;
            default:
                hideTutorial();
                break;
        }

    }

    public void hideTutorial()
    {
        GameTouchController.controllable = true;
        gameObject.SetActive(false);
    }
}
