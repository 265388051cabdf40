using UnityEngine;

/// <summary>
/// One of the parts the ball breaks into; its renderer stays off until BallPartsHolder breaks the
/// ball. Fall shows it and lets it fly loose with the gravity the holder set, then removes it.
/// </summary>
public class ElementBallPart : MonoBehaviour
{
	private float fallingTime = 3.0f;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void Fall()
	{
		GetComponent<MeshRenderer>().enabled = true;
		transform.SetParent(null);
		Rigidbody rb = GetComponent<Rigidbody>();
		if (rb != null)
		{
			rb.isKinematic = false;
			rb.useGravity = true;
			rb.AddForce(new Vector3(Random.Range(-20f, 20f), Random.Range(-20f, 20f), Random.Range(-20f, 20f)));
		}
		Destroy(gameObject, fallingTime);
	}
}
