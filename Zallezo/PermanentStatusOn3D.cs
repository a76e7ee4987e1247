/*
 * Keeps an NGUI status label over a 3D target. Each LateUpdate it projects the target position
 * plus statusLocalPos through the camera that renders the target's layer. It hides its widgets
 * when that point leaves the viewport, and otherwise moves to the matching point of the UI camera.
 * It destroys itself once target is gone, and drops to alpha 0 while BlackWallEvent reports the
 * wall enabled.
 */
using UnityEngine;


namespace Zallezo{
	public class PermanentStatusOn3D : MonoBehaviourExtends {

		public UILabel paramLabel;
		public UILabel statusLabel;
	
		
		[HideInInspector]
		public Transform target;

		private Transform mTrans;
		private Camera mGameCam;
		private Camera mUICam;
		private Vector3 mPos;
		private bool mVisible = true;
		
		public void Start ()
		{
			// target must be set before Start, or the label removes itself.
			if(target == null){
				Destroy(gameObject);
				return;
			}
			mTrans = transform;
			mGameCam = NGUITools.FindCameraForLayer(target.gameObject.layer);
			mUICam   = NGUITools.FindCameraForLayer(gameObject.layer);
		}
		
		
		public void LateUpdate (){
			UpdatePosition();
		}
		
		private void UpdatePosition (){
			if(target == null) {
				Destroy(gameObject);
				return;
			}
			
			mPos = mGameCam.WorldToViewportPoint(target.position+ _statusLocalPos);
			// z > 0 means the point is in front of the camera, and x and y must lie strictly
			// inside 0..1.
			bool isActive = (mPos.z > 0 && mPos.x > 0 && mPos.x < 1 && mPos.y > 0 && mPos.y < 1);
			
			// Widgets are toggled only when visibility changes, not every frame.
			if (mVisible != isActive){
				mVisible = isActive;
				
				UIWidget[] widgets =  gameObject.GetComponentsInChildren<UIWidget>();
				foreach(UIWidget uiWidget in widgets) uiWidget.enabled = mVisible;
			}
			if(mVisible){
				mPos = mUICam.ViewportToWorldPoint(mPos);
				
				// z is zeroed to keep the label on the UI plane.
				mPos.z = 0;
				mTrans.position = mPos;
			}
		}
		
		
		public void SetParam(PermanentInfo pinfo,int powerBase = 0,bool isCreature = true){
			
			string atk = ChangeParamColor(powerBase,pinfo.power);
			string hp  = ChangeParamColor(pinfo.healthMax,pinfo.health);
			string at  = string.Empty;
		}
		
		private string ChangeParamColor(int baseNum,int num){
			string chappedNum  = num.ToString();
			// Uses NGUI colour markup: red below the base, green above it, plain when equal. For
			// example, base 3 and num 1 give [ff0000]1[-].
			if(num < baseNum){
				chappedNum = "[ff0000]" + chappedNum + "[-]";
			}else if(num > baseNum){
				chappedNum =  "[00ff00]" + chappedNum + "[-]";
			}
			return chappedNum;
		}
		
		#region スクリプトから数値を上書きして3次元空間上のUIをなめらかに追従させる処理
		
		private Vector3 _statusLocalPos = new Vector3(0,0,0);
		
		public Vector3 statusLocalPos{
			get{
				return _statusLocalPos;
			}set{
				_statusLocalPos = value;
			}
		}
		
		
		#endregion
		#region フィールド追従時の移動のイベントリスナー
		
		public void OnWallEnable(){
			if(gameObject != null){
				GetComponent<UIWidget>().alpha = 0;
			}
		}
		public void OnWallDisable(){
			if(gameObject != null){
				GetComponent<UIWidget>().alpha = 1;
			}
		}
		//イベントリスナーのオンオフ
		private void OnEnable(){
			// Subscribed in OnEnable and removed in OnDisable, so a disabled or destroyed label
			// stops receiving wall events.
			BlackWallEvent.onEnableWall  += OnWallEnable;
			BlackWallEvent.onDisableWall += OnWallDisable;
		}
		private void OnDisable(){
			BlackWallEvent.onEnableWall  -= OnWallEnable;
			BlackWallEvent.onDisableWall -= OnWallDisable;
		}
		
		#endregion
	}
}
