/*
 * Shows an optional on-screen frame-rate readout. show creates a text object and attaches this
 * component only when the ShowFPS setting is on. Update samples the rate each unpaused frame.
 * Every 0.5 s it writes that interval's average rate, the lowest single-frame rate seen so far,
 * and the running mean of all interval averages.
 */
using UnityEngine;

public class FramesPerSecond : MonoBehaviour
{
	public float avgfps;
	public int avgCounter;

	public float minfps = 100;
	float updateInterval = 0.5F;
	TextMesh fpsTextMesh;

	float accum = 0;
	// FPS accumulated over the interval
	int frames = 0;
	// Frames drawn over the interval
	float timeleft; // Left time for current interval

	public static void show ()
	{
		if (LocalUserSettings.getSettings ().isShowFPSOn ()) {
			Vector2 screenInWorld = DeviceResolution.getScreenInWorldPixels ();
			// For a 1600-wide screen, x is -(800 - 50)/100 = -7.5, which places the text near the
			// left edge.
			Vector3 position = new Vector3 (-(screenInWorld.x / 2f - 50)/100, 80f, 1.5f);

			GameObject fpsText = TextBase.createText ("FPSText","FPS:\r\nMin:\r\nAvg:", 48, position, TextAlignment.Left, TextAnchor.MiddleLeft);
			fpsText.AddComponent<FramesPerSecond> ();

		}
	}

	void Start ()
	{
		timeleft = updateInterval;
		fpsTextMesh = transform.gameObject.GetComponent (typeof(TextMesh)) as TextMesh;
	}  
	
	void Update ()
	{
		if (!TimeController.getPause ()) {

			timeleft -= Time.deltaTime;
			// Time.deltaTime is scaled by timeScale, so multiplying back gives about one over real
			// frame time. A 0.02 s frame gives 50 at any scale.
			float fps = Time.timeScale / Time.deltaTime;
			accum += fps;
			++frames;
		
			if (minfps > fps) {
				minfps = fps;
			}


			// Interval ended - update GUI text and start new interval
			if (timeleft <= 0.0) {
				// Example: 30 frames reporting 60 each gives 1800 / 30 = 60.
				float intervalFps = accum / frames;
				fpsTextMesh.text = getText (intervalFps);
				timeleft = updateInterval;
				accum = 0;
				frames = 0;
			}
		}
	}

	private string getText (float fps)
	{
		// Every finished interval adds one sample here, so Avg is the mean of the interval
		// averages since the component started.
		avgCounter++;
		avgfps += fps;

		return string.Format ("FPS: {0:F2}", fps) + "\r\n" +
			string.Format ("Min: {0:F2}", minfps) + "\r\n" +
			string.Format ("Avg: {0:F2}", (avgfps / (avgCounter)));
	}

}
