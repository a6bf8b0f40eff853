using UnityEngine;

public class ParticleSortLayerScript : MonoBehaviour {

	public RenderQueueModifier.RenderType rendertype;
	public UIWidget widgetRender;
	void Start () {
		// The modifier is added at runtime and given the inspector-set widget and order.
		RenderQueueModifier com = gameObject.AddComponent<RenderQueueModifier>();
		com.m_target = widgetRender;
		com.m_type = rendertype;
	}
}
