/*
 * Key counter component that lives on a HUD text object. getGameKeys adds the component and
 * initializes it with the total. Each change rewrites the text as collected/total, for example
 * 2/5.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameKeys : MonoBehaviour
{
    private int _keysCount;

    private int keys;
    private Text keysText;

    public static GameKeys getGameKeys(int keysCount, GameObject gameKeysGO)
    {
        GameKeys gameKey = gameKeysGO.AddComponent<GameKeys>();
        gameKey.initialize(keysCount);
        return gameKey;
    }

    public void initialize(int keysCount)
    {
        _keysCount = keysCount;
        keysText = this.gameObject.GetComponent<Text>();
        keysText.text = getKeysText();
    }

    public void resetKeys()
    {
        keys = 0;
        keysText.text = getKeysText();
    }

    public void addKey()
    {
        // Collecting past the total is ignored but the text is still refreshed, so with a total of
        // 3 a fourth addKey leaves it at 3/3.
        if (keys < _keysCount)
        {
            keys++;
        }
        keysText.text = getKeysText();
    }

    public int getKeys()
    {
        return keys;
    }

    private string getKeysText()
    {
        return keys + "/" + _keysCount;
    }
}
