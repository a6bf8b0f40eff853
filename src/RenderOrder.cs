/*
 * Copies renderOrder to this object's Renderer sortingOrder at Start, in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RenderOrder : MonoBehaviour {

    public int renderOrder = 0;

	// Use this for initialization
	void Start () {
	
        this.GetComponent<Renderer>().sortingOrder = renderOrder;
	
	}
}
