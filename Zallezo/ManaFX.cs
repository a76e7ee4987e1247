/*
 * Fades a mana orb in or out: the matching particle system plays at once, and the mesh is switched
 * a second later.
 */
using UnityEngine;
using System.Collections;

namespace Zallezo
{
	public class ManaFX : MonoBehaviour
	{

		public ParticleSystem appearance;
		public ParticleSystem disappearance;
		public MeshRenderer renderer;

		/// <summary>
		/// Starts true, so the first Appearance call does nothing.
		/// </summary>
		private bool isAppear = true;
		
		public void Appearance()
		{
			if(isAppear)
			{
				return;
			}
			isAppear = true;
			// Coroutines started by name can only be stopped by that same name, so these strings
			// must match the method names.
			StopCoroutine("disappearanceSleep");
			StartCoroutine("appearancesleep");
		}
		
		public void Disappearance()
		{

			if(!isAppear)
			{
				return;
			}
			isAppear = false;
			StopCoroutine("appearancesleep");
			StartCoroutine("disappearanceSleep");
		}
		
		IEnumerator appearancesleep() 
		{
			appearance.Play();
			yield return new WaitForSeconds(1);
			renderer.enabled = true;
		}
		
		IEnumerator disappearanceSleep() 
		{
			disappearance.Play();
			yield return new WaitForSeconds(1);
			renderer.enabled = false;
		}
	}
}
