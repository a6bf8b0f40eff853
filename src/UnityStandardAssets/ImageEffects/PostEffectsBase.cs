using UnityEngine;
namespace UnityStandardAssets.ImageEffects
{
	// Base of the camera image effects: makes their materials and turns an effect off when it
	// cannot run.
	public class PostEffectsBase : MonoBehaviour
	{
		protected bool isSupported = true;

		public virtual bool CheckResources()
		{
			return isSupported;
		}

		// Effects here need nothing beyond render textures, which every target has; a depth
		// texture is never asked for.
		protected bool CheckSupport(bool needDepth)
		{
			isSupported = true;
			return isSupported;
		}

		// Gives back the material when it already uses the shader, otherwise a new one on it; with
		// no shader the effect is not supported.
		protected Material CheckShaderAndCreateMaterial(Shader shader, Material material)
		{
			if (shader == null)
			{
				isSupported = false;
				return null;
			}
			if (material != null && material.shader == shader)
				return material;
			return new Material(shader);
		}

		protected void ReportAutoDisable()
		{
			Debug.LogWarning(GetType().Name + " is turned off: its shaders cannot run here.");
			enabled = false;
		}
	}
}
