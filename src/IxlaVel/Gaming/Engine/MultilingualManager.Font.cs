/*
 * The font half of MultilingualManager: the language's font and font material.
 */
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	public partial class MultilingualManager
	{
		/// <summary>
		/// Loads Fonts/&lt;language&gt; as a font and as a material; what is missing is a blank one, so
		/// the material is never null.
		/// </summary>
		public static void GetRegionalFont(out Font font, out Material fontMaterial, string language)
		{
			font = Resources.Load("Fonts/" + language, typeof(Font)) as Font;
			if (font == null)
			{
				font = new Font();
			}
			fontMaterial = Resources.Load("Fonts/" + language, typeof(Material)) as Material;
			if (fontMaterial == null)
			{
				fontMaterial = new Material();
			}
		}
	}
}
