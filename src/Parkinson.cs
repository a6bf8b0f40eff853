/*
 * Drifts this object's rotation in small random steps, like an unsteady hold. Start records the
 * starting pose and calls changePoint, which picks a target rotation, sets the move duration and
 * schedules startMove after a random wait. Update then eases the rotation toward the target; on
 * arrival it calls changePoint again, so the cycle repeats for as long as the object lives.
 * Movement pauses while the game is not in play state or while GameManager.isPlayng is true.
 */
using UnityEngine;

public  class Parkinson : MonoBehaviour {
	public float ampMin;
	public float ampMax = 1;
	public float movementSpeed;

	protected float currentMoveTime;
	public float movementTime = 1;

	public float whaitTimeMin = 1;
	public float whaitTimeMax = 1;

	public Vector3 startPos;
	public Vector3 startRot;
	public Vector3 currenRotation;
	public Vector3 nextRotation;
	
	public bool isMoving;

	private float _timeStartedLerping;

	public LookAtMouse lockatmouse;

	private float angle;
	// Use this for initialization
	void Start () {
		lockatmouse = transform.parent.GetComponent<LookAtMouse>();
		startPos = transform.position;
		startRot = transform.localEulerAngles;
		angle= Random.Range(0, 360);
		changePoint();
	}
	
	// Update is called once per frame
	void Update () {

		if (GameManager.gamestate != GameState.play) {
			return;
				}
		if(GameManager.isPlayng){
			return;
		}
		if (isMoving) {
			float timeSinceStarted = Time.time - _timeStartedLerping;
			float percentageComplete = timeSinceStarted / currentMoveTime;

			
			// Hermite smoothing eases the move in and out. The world angles are then held within
			// ±12 degrees in x and ±20 degrees in y, and z is forced to 0.
			float smoothedValue =Mathfx.Hermite(0,1,percentageComplete);

			
			float newRotx = Mathf.LerpAngle(currenRotation.x, nextRotation.x, smoothedValue);
			float newRoty = Mathf.LerpAngle(currenRotation.y, nextRotation.y, smoothedValue);

			transform.localEulerAngles = new Vector3(newRotx, newRoty,0);
			
			if(ClampAngle180(transform.eulerAngles.x)>12){
				transform.eulerAngles =new Vector3(12,transform.eulerAngles.y,transform.eulerAngles.z);
			}
			
			if(ClampAngle180(transform.eulerAngles.x)<-12){
				transform.eulerAngles =new Vector3(-12,transform.eulerAngles.y,transform.eulerAngles.z);
			}
			
			if(ClampAngle180(transform.eulerAngles.y)>20){
				transform.eulerAngles =new Vector3(transform.eulerAngles.x,20,transform.eulerAngles.z);
			}
			
			if(ClampAngle180(transform.eulerAngles.y)<-20){
				transform.eulerAngles =new Vector3(transform.eulerAngles.x,-20,transform.eulerAngles.z);
			}
			transform.eulerAngles =new Vector3(transform.eulerAngles.x,transform.eulerAngles.y,0);
	
			
			
			// Arrival starts the next wait-and-move cycle; isMoving stays false until the
			// scheduled startMove runs.
			if (percentageComplete >= 1.0f) {
				percentageComplete=0;
				isMoving =false;
				changePoint();
			}
			
		}

	}
	 
	public void changePoint(){
		currenRotation =transform.localEulerAngles;

		// Equal bounds are pushed apart by permanently changing the ampMax field itself.
		if(ampMax==ampMin){
			ampMax+=0.01f;
		}
		
		float amp=ampMax-ampMin+0.01f;
		float ran=Random.Range(ampMin,ampMin+(amp*2));

		if(ran>ampMax){
			ran=amp-ran;
		}
		
		float ran2=Random.Range(ampMin,ampMin+(amp*2));
		if(ran2>ampMax){
			ran2=amp-ran2;
		}
		
		float angle = Random.value*360;
		// Samples a point in the ring between ampMin and ampMax, spread evenly over its area. With
		// ampMin 0 and ampMax 1, the radius is the square root of Random.value.
		float radius = Mathf.Sqrt( Random.value * (Mathf.Pow(ampMax,2) - Mathf.Pow(ampMin,2)) + Mathf.Pow(ampMin,2) );

		ran= radius * Mathf.Cos(angle);
		ran2 =radius* Mathf.Sin(angle);
		
	
		
		// ClampAngle wraps negative values into 0..360; -0.5 becomes 359.5, so small offsets on
		// either side of zero become valid euler angles.
		float nextX = ClampAngle (ran, 0, 360);
		float nextY= ClampAngle (ran2, 0, 360);



		nextRotation= new Vector3 (nextX, nextY, 0);

		// A nonzero movementTime fixes the duration of every move. Otherwise the duration is the
		// signed-angle distance divided by movementSpeed: 10 degrees at 20 per second takes 0.5 s.
		if (movementTime != 0) {
			currentMoveTime=movementTime;		
		}else{
								float currx=ClampAngle180(currenRotation.x );
								float curry=ClampAngle180(currenRotation.y );
								float currz=ClampAngle180(currenRotation.z );
								Vector3 move1=new Vector3(ClampAngle180(currenRotation.x ),ClampAngle180(currenRotation.y ),ClampAngle180(currenRotation.z ));
								Vector3 move2=new Vector3(ClampAngle180(nextRotation.x ),ClampAngle180(nextRotation.y ),ClampAngle180(nextRotation.z ));
								float distance=Vector3.Distance(move1,move2);
								currentMoveTime=distance/movementSpeed;
			
				
			}
		float startTimer= Random.Range(whaitTimeMin,whaitTimeMax);
		Invoke("startMove",startTimer);


			
	}
	
	public void startMove(){
		_timeStartedLerping = Time.time;
		isMoving =true;
	}
	

	
	public static float ClampAngle(float angle, float min, float max)
	{
		if (angle < 0f) angle = 360 + angle;
		if (angle > 360f) angle = angle - 360f;
		return Mathf.Clamp(angle, min, max);
	}
	
	/// <summary>
	/// Maps 0..360 to signed degrees: 350 becomes -10, 30 stays 30 and 180 stays 180.
	/// </summary>
	private float ClampAngle180(float angle)  
	{
		if (angle < 180f)
		{
			angle = Mathf.Clamp(angle, 0, 180);
		}
		if (angle > 180f)
		{
			angle = Mathf.Clamp(angle - 360, -180f, 0);
		}
		
		return angle;
	}

}
