using UnityEngine;

public class TutorialIconAnim : MonoBehaviour {

	public GameObject Icon;

	public int widthShake = 5;



	// Update is called once per frame
	void Update () {
		// The same sine drives x and y, so the scale swings between 0.9 and 1.1, about 0.8 cycles
		// a second. widthShake is never read.
		Icon.transform.localScale = new Vector3(Mathf.Sin(Time.time * 5.0f) / 10.0f + 1f, Mathf.Sin(Time.time * 5.0f) / 10.0f + 1f, 1f);
	}
}
