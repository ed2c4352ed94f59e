/*
 * Scrolls this object's material texture at a set speed after dividing its tiling by an aspect
 * factor, and wraps the offset so it stays below the larger tiling component.
 */
using UnityEngine;

namespace LorleMex
{
	public class CsLiquidTexture : MonoBehaviour 
	{
		Material material;
		float offsetRange;
		[SerializeField]
		Vector2 speed = Vector2.zero;

		Vector2 offset = Vector2.zero;

		// Use this for initialization
		void Awake ()
		{
			material = renderer.material;

			float aspectFactor = CsScaleManager.GetAspectFactor();
			material.mainTextureScale /= aspectFactor;

			offsetRange = GetOffsetRange(material);
		}

		float GetOffsetRange(Material material)
		{
			Vector2 scale = material.mainTextureScale;
			
			return Mathf.Max(scale.x, scale.y);
		}
		
		// Update is called once per frame
		void LateUpdate () 
		{
			offset = LimitOffset(offset);	
			material.mainTextureOffset = offset;
		}

		Vector2 LimitOffset(Vector2 offset)
		{
			offset += speed * Time.smoothDeltaTime;

			// The remainder keeps the sign of the offset, so with a range of 2 an offset of 2.5
			// becomes 0.5 and -2.5 becomes -0.5.
			float offsetX = offset.x % offsetRange;
			float offsetY = offset.y % offsetRange;

			return new Vector2(offsetX, offsetY);
		}
	}

}
