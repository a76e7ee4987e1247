/*
 * Spins the object about Y at m_Speed degrees per second.
 */
using UnityEngine;

public class AutoRotate : MonoBehaviour
{
	public float m_Speed = 25;
	
	void Update () 
	{
		transform.eulerAngles = transform.eulerAngles + new Vector3( 0, Time.deltaTime * m_Speed, 0 );
	}
}
