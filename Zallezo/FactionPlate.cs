/*
 * A faction choice plate. Its light is hidden on Awake, SwitchLight shows or hides it (off by
 * default), and a click passes the plate to onClickPlate when it is set.
 */
using UnityEngine;
using System;

namespace Zallezo
{
	public class FactionPlate : MonoBehaviour
	{
	public System.Action<FactionPlate> onClickPlate;
	public FactionType type;
	public Light light;
	
		void Awake()
		{
			light.gameObject.SetActive(false) ;
		}

		public void SwitchLight(bool enabled = false)
		{
			light.gameObject.SetActive( enabled ) ;
	}
	
	public void OnClickPlate()
	{
		if (onClickPlate != null)
		{
			onClickPlate(this);
		}
	}
}
}
