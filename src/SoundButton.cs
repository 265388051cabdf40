/*
 * Shows the on or off sprite for sound on the Image of the same object. Awake matches it to the
 * saved setting, and MainMenu calls SetButtonImage after each toggle.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundButton : MonoBehaviour
{
    public Sprite SoundOnSprite;
    public Sprite SoundOfSprite;

    private Image image;

    void Awake()
    {
        image = GetComponent<Image>();
        SetButtonImage(GameSettings.SoundOn);
    }

    public void SetButtonImage(bool isSoundOn)
    {
        if (isSoundOn)
        {
            image.sprite = SoundOnSprite;
        }
        else
        {
            image.sprite = SoundOfSprite;
        }
    }
}
