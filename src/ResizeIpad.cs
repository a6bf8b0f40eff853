/*
 * Adjusts a UI element once at startup when DetectDevice does not report a phone-shaped screen. It
 * shrinks the scale, shifts the vertical position, nudges anchor offsets and can rewrite tween
 * endpoints, all from inspector values. A value left at zero leaves its part unchanged.
 */
using UnityEngine;

public class ResizeIpad : MonoBehaviour {

	public float posy=0;
	public float scalex=0;
	public float size = 0.1f;//tablet

	public int leftancor=0;
	public int rightancor=0;
	public int topancor=0;
	public int bottomancor=0;
	
	public bool positionTween=false;
	public float posYTween_FROM;
	public float posYTween_TO;
	
	public float posXTween_FROM;
	public float posXTween_TO;
	
	public bool scaleTween=false;
	public float scaleTween_TO;
	
	// Use this for initialization
	void Start () {

		if(!DetectDevice.IsPhone())
		{
			// The amount is subtracted from each axis, so a scale of 1 with a size of 0.1 becomes
			// 0.9.
			transform.localScale -= new Vector3(size,size,size);
			transform.localPosition += new Vector3(0f,posy,0f);
			if(scalex != 0){
				transform.localScale -= new Vector3(scalex,0,0);
			}

				if(leftancor !=0 ){
					// A UIPanel takes precedence; the widget anchor is adjusted only when the
					// object has no panel.
					if(GetComponent<UIPanel>()){
						GetComponent<UIPanel>().leftAnchor.absolute +=leftancor;
					}
					else if(GetComponent<UIWidget>()){
						GetComponent<UIWidget>().leftAnchor.absolute +=leftancor;
					}
				}
				if(rightancor !=0 ){
				if(GetComponent<UIPanel>()){
					GetComponent<UIPanel>().rightAnchor.absolute +=rightancor;
					}
					else if(GetComponent<UIWidget>()){
						GetComponent<UIWidget>().rightAnchor.absolute +=rightancor;
					}
				}
				if(topancor !=0 ){
					if(GetComponent<UIPanel>()){
						GetComponent<UIPanel>().topAnchor.absolute +=topancor;
					}
					else if(GetComponent<UIWidget>()){
						GetComponent<UIWidget>().topAnchor.absolute +=topancor;
					}
				}
				if(bottomancor !=0 ){
					if(GetComponent<UIPanel>()){
						GetComponent<UIPanel>().bottomAnchor.absolute +=bottomancor;
					}
					else if(GetComponent<UIWidget>()){
						GetComponent<UIWidget>().bottomAnchor.absolute +=bottomancor;
					}
				}

				if(positionTween && gameObject.GetComponent<TweenPosition>() != null){
					// The tween keeps the object's current z, so only x and y are overridden.
					Vector3 from = new Vector3(posXTween_FROM, posYTween_FROM, transform.localPosition.z);
					Vector3 to = new Vector3(posXTween_TO, posYTween_TO, transform.localPosition.z);
					gameObject.GetComponent<TweenPosition>().from = from;
					gameObject.GetComponent<TweenPosition>().to = to;
				}
				if(scaleTween){
					// A TweenScale must be on the same object whenever scaleTween is set.
					Vector3 to = new Vector3(scaleTween_TO, scaleTween_TO, scaleTween_TO);
					gameObject.GetComponent<TweenScale>().to= to;
				}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
