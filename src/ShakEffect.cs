using UnityEngine;

public class ShakEffect : MonoBehaviour {

	static ShakEffect I;
	
	GameObject _MainCamera;

	public bool Shake = false;
 	float ShakeTimer = 0;
 	public float ShakeTime = 0.1f;
 	Vector3 OriginalPosition;
	Vector3 OriginalPositionInizio;
	public Vector3 ShakeRange = new Vector3(2, 0f, 2);
	float ShakeSpeed = 100;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Shake)
		{
			if (ShakeTimer > ShakeTime)
			{
				ShakeTimer = 0f;
				Shake = false;
				transform.position = new Vector3(OriginalPosition.x, OriginalPosition.y, OriginalPosition.z);
			}
			else
			{
				ShakeTimer += Time.deltaTime;
				// The Vector2 cast leaves z at 0, so with the default range (2,0,2) only x moves.
				// Starting from 50, the speeds passed alternate 50, -49, 50, -49.
				transform.position = OriginalPosition + Vector3.Scale((Vector3)SmoothRandom.GetVector2(ShakeSpeed--), ShakeRange);
				ShakeSpeed *= -1;
				ShakeRange = new Vector3 (ShakeRange.x * -1, ShakeRange.y *-1, ShakeRange.z *-1);
			}
		}
	}

	public void CameraShake ()
	{
		if (!Shake)
		{
			// Taken only when no shake runs, so a call made mid-shake keeps the rest point.
			OriginalPosition = transform.position;
			ShakeSpeed = 50;
			Shake = true;
		}
	}
}
