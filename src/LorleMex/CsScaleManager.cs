using UnityEngine;

namespace LorleMex
{
	/// <summary>
	/// How the screen's shape differs from the 4:3 shape the scenes were laid out for.
	/// </summary>
	public class CsScaleManager
	{
		private const float ReferenceAspect = 4f / 3f;

		/// <summary>
		/// The screen's width/height over 4/3: 1 on a 4:3 screen, more on wider screens (4/3 on
		/// 16:9).
		/// </summary>
		public static float GetAspectFactor()
		{
			return ((float)Screen.width / Screen.height) / ReferenceAspect;
		}
	}
}
