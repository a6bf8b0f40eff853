/*
 * Adds a render-queue modifier at startup and hands it the target widget and render order set in
 * the inspector.
 */
using UnityEngine;

public class ParticleSortLayerScript : MonoBehaviour {

	public RenderQueueModifierAnimation.RenderType rendertype;
	public UIWidget widgetRender;
	void Start () {
		RenderQueueModifierAnimation com = gameObject.AddComponent<RenderQueueModifierAnimation>();
		com.m_target = widgetRender;
		com.m_type = rendertype;
	}
}
