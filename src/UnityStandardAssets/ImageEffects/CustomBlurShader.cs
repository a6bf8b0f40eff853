/*
 * Camera post effect that blurs the rendered frame at reduced resolution and then blends it with
 * the full-resolution frame. OnRenderImage first calls CheckResources to build both materials, and
 * if the effect is unsupported it copies the image through unchanged. Otherwise it downsamples
 * into a temporary buffer and runs blur passes 0 and 1 back and forth between two buffers. It then
 * blends the result with the source; OnDisable destroys the materials.
 */
using UnityEngine;
namespace UnityStandardAssets.ImageEffects
{
	// Blurs the image.
	[ExecuteInEditMode]
	[RequireComponent(typeof(Camera))]
	public class CustomBlurShader : PostEffectsBase
	{	
		public Shader blurShader	= null;
		public Shader blendShader	= null;

		private Material blurMaterial	= null;
		private Material blendMaterial	= null;
		
		[Range(0, 2)]
		public int		downsample = 1;
		[Range(0, 10)]
		public float	blurSize = 3.0f;
		[Range(1, 4)] 
		public int 		blurIterations = 2;


		public override bool CheckResources()
		{
			CheckSupport(false);			
			blurMaterial = CheckShaderAndCreateMaterial(blurShader, blurMaterial);
			blendMaterial = CheckShaderAndCreateMaterial(blendShader, blendMaterial);

			if(!isSupported)
				ReportAutoDisable();
			return isSupported;	
		}


		public void OnDisable ()
		{
			if (blurMaterial)
				DestroyImmediate (blurMaterial);
			if(blendMaterial)
				DestroyImmediate(blendMaterial);
		}

		public void OnRenderImage (RenderTexture source, RenderTexture destination)
		{
			if(CheckResources() == false)
			{
				Graphics.Blit(source, destination);
				return;
			}
			// Each downsample step halves the size: a 1920×1080 source gives 960×540 with
			// downsample 1, and 480×270 with downsample 2.
			int width = source.width >> downsample;
			int height = source.height >> downsample;


			RenderTexture buffer	= RenderTexture.GetTemporary(width, height, 0, source.format);
			RenderTexture buffer2	= RenderTexture.GetTemporary(width, height, 0, source.format);
			buffer.filterMode	= FilterMode.Bilinear;
			buffer2.filterMode	= FilterMode.Bilinear;
	
			// Divides blurSize by 2^downsample, so blurSize 3 with downsample 1 sets _Parameter to
			// 1.5.
			blurMaterial.SetFloat("_Parameter", blurSize * 1.0f / (1.0f*(1<<downsample)));
			
			source.filterMode = FilterMode.Bilinear;
			Graphics.Blit (source, buffer);

			for(int i=0; i<blurIterations; i++)
			{
				Graphics.Blit(buffer, buffer2, blurMaterial, 0);
				Graphics.Blit(buffer2, buffer, blurMaterial,  1);
			}
			
			blendMaterial.SetTexture("_LowRes",	buffer);
			blendMaterial.SetTexture("_HiRes",	source);
			Graphics.Blit(buffer, destination, blendMaterial);
			
			RenderTexture.ReleaseTemporary(buffer); 
			RenderTexture.ReleaseTemporary(buffer2);
		}
	}
}
