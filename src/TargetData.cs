/// <summary>
/// Placement of one target in a level: base data or its id, start and destination position, motion
/// timing and scale, with timings and scale defaulting to 1.
/// </summary>
public class TargetData
{	
	public TargetBaseData    baseData;
	public string baseDataId = string.Empty;
	public int				number;
	public int				type;
	public float			x;
	public float			y;
	public float			z;
	public float			tox;
	public float			toy;
	public float			toz;
	public float			speed = 1;
	public float			waitTime = 1;
	public float			timeUp = 1;
	public float			timeDown = 1;
	public float			scaleX = 1;
	public float			scaleY = 1;
	public float			scaleZ = 1;
}
