using UnityEngine;

public class laserrayfx : MonoBehaviour {

    public float SizeA, SizeB;

    private float elapsedTime;
    public float frequency = 1.0f; 

    public void Update()
    {
        elapsedTime += Time.deltaTime;
        float w = Mathf.Cos(2f * Mathf.PI * frequency * elapsedTime);
        float scaleY = SizeA + (SizeB - SizeA)*0.5f*(1-w);
        transform.localScale = new Vector3(scaleY, transform.localScale.y, transform.localScale.z);
    }

}
