/*
 * One piece of a falling brick. StartShaking jitters its position every frame until Fall turns it
 * into a physics body. Fall pushes it along a direction with a small random spread and destroys it
 * three seconds later. Awake caches the renderer, rigidbody and collider, so the object needs all
 * three.
 */
using UnityEngine;
using System.Collections;
using System;

public class ElementFallingBrickPart : MonoBehaviour
{
    bool isShaking = false;
    Rigidbody rb;
    Collider coll;
    [HideInInspector]
    public MeshRenderer mr;
    float fallingTime = 3.0f;
    float shakingSpeed = 55.0f;

    public void Awake()
    {
        mr = GetComponent<MeshRenderer>();
        rb = GetComponent<Rigidbody>();
        coll = GetComponent<Collider>();
    }

    public void Fall(Vector3 direction)
    {
        // Clearing the flag ends the Shaking loop on its next frame. Layer 0 is Unity's Default
        // layer.
        isShaking = false;
        coll.enabled = true;
        rb.isKinematic = false;
        rb.useGravity = true;
        gameObject.layer = 0;
        // A random push of up to 20 on each axis, then 100 along the fall direction, both in
        // AddForce's default force mode.
        rb.AddForce(new Vector3(UnityEngine.Random.Range(-20f, 20f), UnityEngine.Random.Range(-20f, 20f), UnityEngine.Random.Range(-20f, 20f)));
        rb.AddForce(direction * 100);

        StartCoroutine(DestroyWithDelay());
    }

    IEnumerator DestroyWithDelay()
    {
        yield return new WaitForSeconds(fallingTime);
        Destroy(gameObject);
    }

    public void StartShaking()
    {
        StartCoroutine(Shaking());
    }

    IEnumerator Shaking()
    {
        isShaking = true;

        float xStart = UnityEngine.Random.Range(0f, 1f);
        float yStart = UnityEngine.Random.Range(0f, 1f);
        float zStart = UnityEngine.Random.Range(0f, 1f);

        while (isShaking)
        {
            // Each axis adds sin((time + random phase) * 55) / 150 to the position, at most about
            // 0.0067 units per frame.
            float xDelta = (float)(Math.Sin((Time.time + xStart) * shakingSpeed)) / 150.0f;
            float yDelta = (float)(Math.Sin((Time.time + yStart) * shakingSpeed)) / 150.0f;
            float zDelta = (float)(Math.Sin((Time.time + zStart) * shakingSpeed)) / 150.0f;

            transform.position = new Vector3(transform.position.x + xDelta, transform.position.y + yDelta, transform.position.z + zDelta);
            yield return null;
        }
    }
}
