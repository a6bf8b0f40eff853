using UnityEngine;

/// <summary>
/// Shows the muzzle sprite at a random roll for animTime seconds each shot.
/// </summary>
public class MyMuzzleEffect : MonoBehaviour
{
    public GameObject spriteGO;
    public SpriteRenderer sprite;
    string spriteName = string.Empty;
    float animTime = 0.1f;
	void Start ()
	{
			
		
		spriteGO.SetActive(false);
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
    void OnEnable()
    {

    }

    public void setMuzle(string sprite,Vector2 positionXY,float time)
    {
		spriteName = sprite;
		animTime = time;
        spriteGO.transform.localPosition = new Vector3(positionXY.x, positionXY.y,0);
    }


	public void playEffect(){
        spriteGO.SetActive(true);
        spriteGO.transform.localEulerAngles = new Vector3(0, 0, Random.value * 360);
        // A new shot within animTime drops the earlier pending endEffect, so the newer flash lasts animTime.
        CancelInvoke("endEffect");
        Invoke("endEffect", animTime);
    }

	public void endEffect() {
	
		spriteGO.SetActive(false);
	}


}
