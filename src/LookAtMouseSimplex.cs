using UnityEngine;

public class LookAtMouseSimplex : MonoBehaviour
{	
	/// <summary>
	/// Enumaration to  rotations along different axes.
	/// </summary>
	public enum RotationAxes
	{
		/// <summary>
		/// With this you can rotate around both X and Y axis
		/// </summary>
		MouseXAndY = 0,
		/// <summary>
		/// With this you can rotate around only the X axis
		/// </summary>
		MouseX = 1,
		/// <summary>
		/// With this you an rotate around only the Y axis
		/// </summary>
		MouseY = 2
	}
	
	/// <summary>
	/// Which axes we want the rotation choice to be.
	/// </summary>
	public RotationAxes axes = RotationAxes.MouseXAndY;
	
	public float sensitivityX = 10F;
	public float sensitivityY = 10F;
	
	public float minimumX = -20F;
	public float maximumX = 20F;	
	public float minimumY = -12F;
	public float maximumY = 12F;
	/// <summary>
	/// Current X rotation
	/// </summary>
	float rotationX = 0F;
	/// <summary>
	/// Current y rotation
	/// </summary>
	float rotationY = 0F;
	Quaternion originalRotation;
	/// <summary>
	/// The rigid body
	/// </summary>
	Rigidbody rigidbody;

	Vector3 lastPosition;
	Vector2 lastPosition2;

	Vector3 firstpoint;
	Vector3 secondpoint;
	float xAngle = 0.0f;
	float yAngle = 0.0f;
	float xAngTemp = 0.0f;
	float yAngTemp = 0.0f;
	
	void Update()
	{
		if (Input.touchCount > 0)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Began) 
			{
				firstpoint = Input.GetTouch(0).position;
				lastPosition2 = Input.GetTouch(0).position;
				xAngTemp = xAngle;
				yAngTemp = yAngle;
			}
			secondpoint = Input.GetTouch(0).position;
			// A drag across the full screen width maps to 180 degrees, and across the full height
			// to 90.
			xAngle = xAngTemp + (secondpoint.x - firstpoint.x) * 180 / Screen.width;
			yAngle = yAngTemp - (secondpoint.y - firstpoint.y) * 90 / Screen.height;
			
			// The offset is measured from the touch start, so holding a finger still off-centre
			// keeps adding rotation every frame. At the 0.01 sensitivity set in Start, a 100-pixel
			// drag adds 1 degree per frame.
			rotationX += (secondpoint.x - firstpoint.x) * sensitivityX;
			rotationY += (secondpoint.y - firstpoint.y) * sensitivityY;
			
			rotationX = ClampAngle (rotationX, minimumX, maximumX);
			rotationY = ClampAngle (rotationY, minimumY, maximumY);
			
			Quaternion xQuaternion = Quaternion.AngleAxis (rotationX, Vector3.up);
			Quaternion yQuaternion = Quaternion.AngleAxis (rotationY, -Vector3.right);
			
			transform.localRotation = originalRotation * xQuaternion * yQuaternion;
			
		}
	}
	
	void Start()
	{
		
		float forza = 0.01f;
		// Overrides whatever sensitivity was set in the inspector.
		sensitivityX = forza;
		sensitivityY = forza;
		rigidbody = GetComponent<Rigidbody>();
		if (rigidbody)
			rigidbody.freezeRotation = true;
		// Captured before localRotation is overwritten below; Update builds every rotation on top
		// of this value.
		originalRotation = transform.localRotation;
		
		xAngle = 0.0f;
		yAngle = 0.0f;
		transform.localRotation = Quaternion.Euler(yAngle, xAngle, 0.0f);
	}

	/// <summary>
	/// Adds or subtracts only one full turn, and only past ±360, before clamping; 370 becomes 10,
	/// then is clamped to min..max.
	/// </summary>
	public static float ClampAngle (float angle, float min, float max)
	{
		
		if (angle < -360F)
			angle += 360F;
		if (angle > 360F)
			angle -= 360F;
		return Mathf.Clamp (angle, min, max);
	}
}
