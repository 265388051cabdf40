/*
 * Makes the beam's width pulse: scaleX goes smoothly from SizeA at time 0 to SizeB after half a
 * period and back, e.g. with frequency 1 it reaches SizeB at 0.5 s.
 */
using UnityEngine;

public class laserrayfx : MonoBehaviour {

    public float SizeA, SizeB;

    private float elapsedTime;
    public float frequency = 1.0f; 

    public void Update()
    {
        elapsedTime += Time.deltaTime;
        float wave = Mathf.Cos(2f * Mathf.PI * frequency * elapsedTime);
        float scaleX = SizeA + (SizeB - SizeA)*0.5f*(1-wave);
        transform.localScale = new Vector3(scaleX, transform.localScale.y, transform.localScale.z);
    }

}
