using UnityEngine;
/// <summary>
/// Parcticle modifier for changing the rendering priority. Fixes
/// particle overlapping with some ugly black edges.
/// </summary>
public class RenderQueueModifierAnimation : MonoBehaviour
{
	/// <summary>
	/// Render order types.
	/// </summary>
	public enum RenderType
	{
		FRONT,
		BACK,
	}

	public UIWidget m_target;
	public RenderType m_type;

	private UnityEngine.MeshRenderer meshrenderer;

	private Renderer[] _renderers;
	private int _lastQueue;

	void Start()
	{
		// Get all renderers including its children.
		_renderers = GetComponentsInChildren<Renderer>();
		// Expects a MeshRenderer on this same object.
		meshrenderer = GetComponent<MeshRenderer>();
	}

	void FixedUpdate()
	{
		// Does nothing until the widget has a draw call to follow.
		if (m_target == null || m_target.drawCall == null)
			return;

		// Change the render queue relative to target's.
		int queue = m_target.drawCall.renderQueue;
		// For example, a draw call queue of 3000 gives 3001 for FRONT and 2999 for BACK.
		queue += (m_type == RenderType.FRONT) ? 1 : -1;

		// Materials change only when the queue changes; reading r.material gives each renderer its
		// own material instance.
		if (_lastQueue != queue) {
			_lastQueue = queue;
			foreach (Renderer r in _renderers) {
				r.material.renderQueue = _lastQueue;
			}
			meshrenderer.material.renderQueue = _lastQueue;
				
		}
	}
}
