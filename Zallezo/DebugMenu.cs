/*
 * Draws an IMGUI debug overlay at this object's screen position. A Debug button toggles a panel
 * showing user id, last sent and received packet names, processing time, draw calls and FPS; while
 * the panel is on, Update counts draw calls and FPS every frame. Socket callbacks fill the
 * DebugParams shown in the panel. The panel can also show each parsed response as XML in an alert
 * window, and create or destroy a console object.
 */
using UnityEngine;
using System;

namespace Zallezo
{
	/** デバッグメニュー */
	public class DebugMenu : MonoBehaviour
	{
		#region PUBLIC
		// 位置調整
		public Vector3 						panelOffset;
		// ダミーデータ用コンソールオブジェクト
		public GameObject 					console;
		// シーンのプレハブ
		public SceneWorker 					scene;
		// パネルUI表示
		public UIElements					ui;
		// パネルサイズ
		public Vector2 						panelSize = new Vector2(220, 100);
		// DEBUG [SERIALIZEオブジェクト]
		DebugParams							prms = new DebugParams();	
		// デバッグ有効
		bool 								debugEnabled;
		// レスポンス表示
		bool 								showResponseWindow;

		// drawcalls
		public DrawCalls 					dc;
		// drawcalls
		[HideInInspector]
		public int 							drawcalls;

		// fpscounter
		public FPSCounter 					counter;
		#endregion

		#region CACHE
		// Consoleオブジェクト
		GameObject 							consoleInstance;
		// touchpanel位置
		[HideInInspector]
		public Vector3 						viewPos;
		// viewパネル位置
		[HideInInspector]
		public Vector3 						viewPanelPos;
		#endregion

		#region LIFECYCLE
		void Start()
		{
			// Hooks the socket callbacks even though the panel starts hidden, so send and receive
			// names are tracked from the first packet; pressing Debug calls initMenu again, which
			// replaces them rather than adding a second set.
			initMenu();

			if (MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo != null)
				prms.uid	= MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.userId.ToString();

			MonoBehaviourSingleton<UIManager>.Instance.InitUIView( ui );
		}

		void Update()
		{
			if ( debugEnabled )
			{
				// dcup
				if ( dc != null ) drawcalls	= dc.GetDrawCalls();

				if ( counter == null ) counter = new FPSCounter();
				counter.Update();
			}
		}

		void OnGUI()
		{
			// Uses the NGUI camera for layer 0 first, then the main camera, then the current one;
			// with none found, positions from the previous call are kept.
			Camera camera = NGUITools.FindCameraForLayer( 0 );
			
			if ( camera == null )
			    camera = Camera.main != null ? Camera.main : Camera.current;
			if ( camera != null )
			{
				// WorldToScreenPoint puts the origin at the bottom-left, so the GUI areas use
				// Screen.height minus y to match IMGUI's top-left origin.
				viewPos 		= camera.WorldToScreenPoint( transform.position );
				viewPanelPos 	= camera.WorldToScreenPoint( transform.position + panelOffset );
			}

			// DEBUGボタン
			GUILayout.BeginArea( new Rect( viewPos.x , Screen.height - viewPos.y, 100, 60 ) );
			if ( GUILayout.Button( "Debug" ) )
			{
				// Turning the panel off unhooks the socket callbacks, so packet names stop
				// updating until the panel is turned on again.
				debugEnabled		= !debugEnabled;
				if ( debugEnabled ) initMenu();
				else 				closeMenu();
			}
			GUILayout.EndArea();

			// PANELメニュー
			if ( debugEnabled )
			{
				GUILayout.BeginArea( new Rect( viewPanelPos.x , Screen.height - viewPanelPos.y, panelSize.x, panelSize.y ) );
				
				GUILayout.Box( "uid: " + prms.uid + " opuid: " + prms.opuid );
				GUILayout.Box( "snd: " + prms.sendPrt + " : " + prms.processTime );
				GUILayout.Box( "rcv: " + prms.rcvPrt );
				GUILayout.Box( "DC: " + drawcalls );

				// FPS
				if ( counter != null )
				{
					GUI.color	= counter.color;
					GUILayout.Box( "FPS: " + counter.text );
					GUI.color	= Color.white;
				}

				// HORIZONTAL
				GUILayout.BeginHorizontal();

				// レスポンスウィンドウ表示
				if ( GUILayout.Button( showResponseWindow ? "Hide Res" : "Show Res", GUILayout.Width( 100 ) ) )
				{
					showResponseWindow	= !showResponseWindow;
					// Hiding closes every window the window manager has open, not only response
					// windows.
					if ( !showResponseWindow ) MonoBehaviourSingleton<UIWindowManager>.Instance.closeAllWindows();
				}

				// ダミーデータ用consoleオブジェクト
				if ( GUILayout.Button( "console", GUILayout.Width( 100 ) ) )
				{
					// コンソール生成
					if ( consoleInstance == null )
					{
						// After Destroy, the reference compares equal to null, so the next press
						// creates a new console.
						consoleInstance		= (GameObject)Instantiate( console );
					}
					// コンソール破棄
					else
					{
						Destroy( consoleInstance );
					}
				}
				GUILayout.EndHorizontal();
				
				GUILayout.EndArea();
			}
		}
		#endregion

		#region OTHERS
		void initMenu()
		{
			// Unhooking first keeps repeated calls from stacking duplicate handlers; removing a
			// handler that is not attached does nothing.
			closeMenu();
			MonoBehaviourSingleton<SocketManager>.Instance.onSendHandler		+= onSend;
			MonoBehaviourSingleton<SocketManager>.Instance.onParseFinishHandler	+= onParseFinish;
			MonoBehaviourSingleton<SocketManager>.Instance.onTimeoutHandler		+= onTimeOut;
			
			// dcup
			if ( dc == null ) dc	= new DrawCalls();
			// Init snapshots the scene's objects at this moment, so objects created later are not
			// counted until the menu is initialised again.
			dc.Init();
		}
		
		void closeMenu()
		{
			MonoBehaviourSingleton<SocketManager>.Instance.onSendHandler		-= onSend;
			MonoBehaviourSingleton<SocketManager>.Instance.onParseFinishHandler	-= onParseFinish;
			MonoBehaviourSingleton<SocketManager>.Instance.onTimeoutHandler		-= onTimeOut;
		}

		#region CALLBACK
		void onSend( int id )
		{
			// The time resets to "0" on each send and is replaced when parsing finishes or a
			// timeout occurs.
			prms.processTime	= "0";
			prms.sendPrt		= Enum.GetName( typeof( PRTID ), id );
		}
		
		/// <summary>
		/// Records the received packet name and, when the panel asks, shows the payload as XML. A
		/// positive socket processTime is divided by 1000 and suffixed with "sec.", so 1500 becomes
		/// "1.5sec.".
		/// </summary>
		void onParseFinish( System.Object data )
		{
			// 受信データ列挙
			if ( data is CommonSocketData )
			{
				prms.rcvPrt			= Enum.GetName( typeof( PRTID ), ((CommonSocketData)data).id );
				
				// Labelにレスポンスxmlを登録
				if ( showResponseWindow )
				{
					CommonAlert w	= (MonoBehaviourSingleton<UIWindowManager>.Instance.showWindow( 0, UIWindowManager.OpenMode.SOLO_NEW )).GetComponent< CommonAlert >();
					w.setText( XMLUtil.ObjectToXml( ((CommonSocketData)data).data ) );
				}
			}
			// 処理時間表示
			if ( MonoBehaviourSingleton<SocketManager>.Instance.processTime > 0 )
				prms.processTime		= (MonoBehaviourSingleton<SocketManager>.Instance.processTime * 1.0f / 1000 ) + "sec.";
		}
		
		void onTimeOut()
		{
			prms.processTime			= "Timeout";
		}
		#endregion
		#endregion

		/// <summary>
		/// Holds the strings displayed in the panel; every field starts empty except processTime,
		/// which starts at "0".
		/// </summary>
		[Serializable]
		private class DebugParams
		{
			public string uid			= string.Empty;
			public string opuid			= string.Empty;
			public string sendPrt		= string.Empty;
			public string rcvPrt		= string.Empty;
			public string processTime	= "0";
		}
	}
}
