/*
 * On start, sets its Image to the Russian logo when the system language is Russian, and otherwise
 * to the English one.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalisedLogo : MonoBehaviour
{
    public Sprite LogoENG;
    public Sprite LogoRU;

    // Use this for initialization
    void Start()
    {
        Image thisImage = GetComponent<Image>();

        if (Application.systemLanguage == SystemLanguage.Russian)
        {
            thisImage.sprite = LogoRU;
        }
        else
        {
            thisImage.sprite = LogoENG;
        }
    }
}
