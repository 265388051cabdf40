/*
 * Inspector component holding the laser colour, from LaserParams.ColorType, that a button is tied
 * to.
 */
using UnityEngine;

public class LaserButtonParams : MonoBehaviour
{
	//=================================================
	// fields - public
	//=================================================	
    public LaserParams.ColorType colorType;
}
