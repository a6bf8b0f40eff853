/*
 * Applies renderOrder to the particle renderer's sorting order at start, in the editor as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ParticleRenderOrder : MonoBehaviour
{
	public int renderOrder;
	
	void Start ()
	{
		GetComponent<ParticleSystem> ().GetComponent<Renderer> ().sortingOrder = renderOrder;
	}
}
