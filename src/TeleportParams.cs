/*
 * Holds a ColorType chosen in the inspector: red, yellow or green.
 */
using UnityEngine;

public class TeleportParams : MonoBehaviour
{
    public enum ColorType
    {
        Red,
        Yellow,
        Green
    }

    public ColorType colorType;
}
