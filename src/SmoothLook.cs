using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Turns rotationX and rotationY into a local rotation relative to originalRotation. When
/// smoothing, it averages recent samples kept in two lists, then clamps and applies yaw about up
/// and pitch about left.
/// </summary>
public class SmoothLook
{
	
	public float minimumX = -70;
	public float maximumX = 70;
	public float minimumY = -45;
	public float maximumY = 45;
	public float rotationX;
	public float rotationY;
	public float rotAverageX;
	public float rotAverageY;
	
	public float frameCounter = 10;
	
	public Quaternion originalRotation;
	
	public List<float> rotArrayX = new List<float>();
	public List<float> rotArrayY = new List<float>();

	public Quaternion getLocalRotation (bool smooth_enabled)
	{
				
		if (smooth_enabled == false) {
			rotAverageY = rotationY;		
			rotAverageX = rotationX;										
		} else {
			rotAverageY = 0;
			rotAverageX = 0;
                        
			// Each smoothed call adds one sample. The caller must update rotationX and rotationY
			// before every call.
			rotArrayY.Add (rotationY);
			rotArrayX.Add (rotationX);
			
			// When a list reaches frameCounter, its oldest entry is dropped. With 10, the average
			// covers at most the 9 newest samples.
			if (rotArrayY.Count >= frameCounter) {
				rotArrayY.RemoveAt (0);
			}
			if (rotArrayX.Count >= frameCounter) {
				rotArrayX.RemoveAt (0);
			}
			
			for (int i = 0; i < rotArrayY.Count; i++) {
				rotAverageY += rotArrayY [i];
			}
			for (int i = 0; i < rotArrayX.Count; i++) {
				rotAverageX += rotArrayX [i];
			}
			
			rotAverageY /= rotArrayY.Count;
			rotAverageX /= rotArrayX.Count;
			
		}
		
		rotAverageY = ClampAngle (rotAverageY, minimumY, maximumY);
		rotAverageX = ClampAngle (rotAverageX, minimumX, maximumX);
		
		Quaternion yQuaternion = Quaternion.AngleAxis (rotAverageY, Vector3.left);
		Quaternion xQuaternion = Quaternion.AngleAxis (rotAverageX, Vector3.up);
		

		// The X rotation is applied before the Y rotation, both on top of originalRotation.
		return originalRotation * xQuaternion * yQuaternion;
	}
	


	float ClampAngle (float angle, float min, float max)
	{
		angle = CheckAngle (angle);
		return Mathf.Clamp (angle, min, max);
	}
	
	public float CheckAngle (float angle)
	{
		// The C# remainder keeps the sign, so 370 becomes 10 and -370 becomes -10.
		angle %= 360;
		if (angle >= -360 && angle <= 360) {
			if (angle < -360) {
				angle += 360;
			}
			if (angle > 360) {
				angle -= 360;
			}		
		}
		return angle;
	}
}
