/*
 * Runs a 20 second turn timer drawn as two shrinking foreground bars: the left bar empties over
 * the first 10 seconds, then the right bar over the last 10. StartCount resets the time and fills
 * both bars, Update counts down while isCounting is set, and StopCount hides the gauges.
 */
using UnityEngine;

namespace Zallezo
{
	public class TurnEndTimer : MonoBehaviourExtends
	{
		public GameObject gaugeLeft;
		public GameObject gaugeRight;


		public GameObject gaugeFGLeft;
		public GameObject gaugeFGRight;
		
		static readonly float defaultTime = 20f;



		float timerValue;
		
		public void Start(){
			if(gaugeLeft != null) gaugeLeft.SetActive(false);
			if(gaugeRight != null) gaugeRight.SetActive(false);
		}
		
		bool isCounting;
		float defaultScale = 0.04f;
		
		
		public void Update(){
			if (isCounting) {
				timerValue -= Time.deltaTime;
				// Clamping at 0 keeps the scales from going negative; counting continues at 0
				// until StopCount.
				timerValue = timerValue < 0 ? 0: timerValue;
				
				
				float t = timerValue/defaultTime;
				
				if(t>=0.5f){
					//残り２０秒から１０秒のゲージ
					Vector3 scale = gaugeFGLeft.transform.localScale;
					// At 15 seconds left, t is 0.75 and the left bar's x is 0.04 × 0.25 × 2 =
					// 0.02, half full.
					gaugeFGLeft.transform.localScale = new Vector3 (  defaultScale * (t - 0.5f) * 2, scale.y, scale.z);
				    
				}else{
					//残り１０秒から０秒のゲージ
					Vector3 scale = gaugeFGLeft.transform.localScale;
					// At 5 seconds left, t is 0.25, so the right bar's x is 0.04 × 0.25 × 2 =
					// 0.02.
					gaugeFGRight.transform.localScale = new Vector3 (  defaultScale * t * 2,  scale.y, scale.z);
				}
			}
			
		}
		static readonly Color yourColor = new Color ( 1f,0f,0f, 1f);
		static readonly Color opponentColor = new Color (0.5f,0.5f,0.5f, 1f);
		
		public void StartCount(bool isYours=true){
			timerValue = defaultTime;
			gaugeLeft.SetActive (true);
			gaugeRight.SetActive (true);
			// Adding the difference sets x to defaultScale and keeps y and z.
			gaugeFGLeft.transform.localScale += new Vector3(defaultScale-gaugeFGLeft.transform.localScale.x,0,0);
			gaugeFGRight.transform.localScale += new Vector3(defaultScale-gaugeFGRight.transform.localScale.x,0,0);

			isCounting = true;
		}
		
		public void StopCount(){
			isCounting = false;
			gaugeLeft.SetActive (false);
			gaugeRight.SetActive (false);
		}
	}
}
