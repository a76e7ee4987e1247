using System;
using UnityEngine;

namespace Zallezo
{
	/// <summary>
	/// The gem-shaped body of a 3D card: the renderers DrawnCard3D draws the card on and the
	/// frame materials it switches between.
	/// </summary>
	public class GemBody : MonoBehaviour
	{
		[Serializable]
		public class Widgets
		{
			public Renderer rendMana1;
			public Renderer rendMana2;
			public Renderer rendAtk1;
			public Renderer rendAtk2;
			public Renderer rendDef1;
			public Renderer rendDef2;
			public Renderer rendGlass;
			public Renderer rendImage;
			public Renderer rendFrame;
			public Renderer rendRarity;
		}

		public Widgets widgets = new Widgets();

		public Material goldMaterial;
		public Material grayMaterial;

		public void SetCastShadow(bool isCast)
		{
			foreach (Renderer rend in GetComponentsInChildren<Renderer>())
			{
				rend.castShadows = isCast;
			}
		}
	}
}
