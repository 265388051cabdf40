/*
 * An empty MonoBehaviour with no fields or methods, usable only as a component attached to a
 * GameObject.
 */
using UnityEngine;

public class Buttons : MonoBehaviour {
}
