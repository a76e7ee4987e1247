using UnityEngine;

public class LookAtProbe : MonoBehaviour {
	
	private GameObject probe;
	
	// Use this for initialization
	void Start () {
		// The probe is spawned, hence the "(Clone)" name.
		probe = GameObject.Find ("Probe(Clone)");
	}
	
	// Update is called once per frame
	void Update () {
		// Retried each frame until the probe exists.
		if(probe == null)
		{
			probe = GameObject.Find ("Probe(Clone)");
		}
		
		if( probe != null )
		{
			camera.transform.LookAt(probe.transform);
		}
	}
}
