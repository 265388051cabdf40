/*
 * Swaps the Image of the same object between the vibration on and off sprites. Awake sets the
 * sprite from the saved setting, and MainMenu calls SetButtonImage again after each toggle.
 */
using UnityEngine;
using UnityEngine.UI;

public class VibrationButton : MonoBehaviour
{
    public Sprite VibrationOnSprite;
    public Sprite VibrationOfSprite;

    private Image image;

    void Awake()
    {
        image = GetComponent<Image>();
        SetButtonImage(GameSettings.VibrationOn);
    }

    public void SetButtonImage(bool isVibrationOn)
    {
        if (isVibrationOn)
        {
            image.sprite = VibrationOnSprite;
        }
        else
        {
            image.sprite = VibrationOfSprite;
        }
    }
}
