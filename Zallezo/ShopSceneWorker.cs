/*
 * Shows a price grid and the player's pack count, and sends a pack-buy request to the server.
 * Start fills the counter from the stored user info and builds one toggle row per price label.
 * onClickbuy sends BuyPackService, and OnReceiveResponse writes the returned pack count to both
 * the user info and the label, showing the confirmation when the result is nonzero.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Zallezo.ProtocolService;

namespace Zallezo
{
	public class ShopSceneWorker : SceneWorker
	{

		public GameObject pref;
		List<string> names;
		public UILabel packNumCounter;
		public GameObject Confirmation;

		/// <summary>
		/// The ten price labels are fixed here so Start can build one grid row per entry.
		/// </summary>
		public ShopSceneWorker ()
		{
			var list = new List<string> ();
			list.Add ("$10");
			list.Add ("$100");
			list.Add ("$200");
			list.Add ("$300");	
			list.Add ("$500");
			list.Add ("$1000");
			list.Add ("$2000");	
			list.Add ("$3000");	
			list.Add ("$5000");		
			list.Add ("$10000");
			names = list;
		}
		
		public override void Start () 
		{
			GameObject grid = GameObject.Find ("Grid");
			
			//パック個数取得 (player's number of packs)

			UserInfo userInfo = MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo;
			if (userInfo != null)
			{
				packNumCounter.text = userInfo.packnum.ToString();
			}

			// Every row shares toggle group 1, so only one price can be on at a time; the first
			// row starts active.
			for(int i=0, l =names.Count;i<l;i++){
				var go = Instantiate( pref ) as GameObject;
				go.transform.parent = grid.transform;
				go.transform.localScale = new Vector2 (1,1);
				UILabel label = go.GetComponentInChildren<UILabel>();
				label.text = names[i];
				UIToggle toggle = go.GetComponentInChildren<UIToggle>();
				toggle.group = 1;
				if(i==0){
					toggle.startsActive = true;
				}
			}
			
			// Lays out the grid only after all rows have been parented to it.
			grid.GetComponent<UIGrid>().Reposition();
		}
		
		public override void Update () 
		{
		}
		
		public void onClickGoMenu()
		{
			MonoBehaviourSingleton<SceneManager>.Instance.ChangeScene (ScenePattern.Menu);
		}
		public void onClickLogout()
		{
			MonoBehaviourSingleton<SceneManager>.Instance.ChangeScene (ScenePattern.LoginZalleZo);
		}
		public void onClickGoOpenPack()
		{
			MonoBehaviourSingleton<SceneManager>.Instance.ChangeScene (ScenePattern.OpenPack);
		}
		
		public void onClickbuy()
		{
			// パック購入要求 
			BuyPackService service = new BuyPackService ();
			service.onReceiveResponse += OnReceiveResponse;
			service.onReceiveResponseError += OnReceiveResponseError;

			DateTime dt = DateTime.Now;
			// Payment id is the local time from year down to ten-thousandths of a second, with no
			// separators.
			service.request.payId = dt.ToString ("yyyyMMddHHmmssffff");	
	        service.request.itemId = "cCVm0KPf";
	        service.request.type = 99;
	        service.request.buyuid = MonoBehaviourSingleton<ProtocolManager>.Instance.UserId;
	        ProtocolManager.Request( service );
		}
		
		public void onClickOK()
		{
			Confirmation.SetActive(false);
		}
		
		public void OnReceiveResponse( ProtocolServiceBase service )
		{
			
			if ( service.responseObject is BuyPackService.Response  ){
				var res = (BuyPackService.Response)service.responseObject;
				Debug.Log( "ProtocolService.BuyPackService.Response result=" + res.result );
				 
				// The pack count is stored before the result is checked, so it is written even
				// when result is nonzero.
				MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.packnum = res.packnum;
				packNumCounter.text = res.packnum.ToString();
				
				Debug.Log("packnum=" + MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.packnum);
				
				if (res.result != 0) {
					Confirmation.SetActive(true);
				}
				
			}
		}

		public void OnReceiveResponseError( ProtocolServiceBase service )
		{
			Debug.Log( "OnReceiveResponseError" );
		}
	
	}

}
