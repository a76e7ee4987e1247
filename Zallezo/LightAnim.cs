using UnityEngine;

public class LightAnim : MonoBehaviour {
	
	public Light l;
	public float maxIntensity = 2;
	public float duration = 1.5f;
	
	private float timer = 0f;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if( l != null )
		{	
		        
			// Ramps from 0 to 1.4 over 0.2 s, then flickers with a shrinking cap: at 0.75 s with
			// defaults the cap is 1.
			if( timer <= 0.2f )
			{
				l.intensity = Mathf.Lerp(0,1.4f,timer/0.2f);
			}
			else
				l.intensity = Random.Range(0.1f,(1- timer/duration) * maxIntensity);
		}
		
		timer += Time.deltaTime;
	}
}
