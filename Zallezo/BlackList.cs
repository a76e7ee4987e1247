/*
 * Requests one page of the block list and, on a successful reply, stores its entries and page
 * numbers in the FriendList fields and restarts the inherited Init coroutine. Blocked users
 * therefore get the same rows, paging and click handling as friends.
 */
using UnityEngine;
using Zallezo.ProtocolService;
using Zallezo.data;


namespace Zallezo
{
		public class BlackList : FriendList
		{

				public override void LoadData ()
				{
						BlackListService blackListService = new BlackListService ();
						blackListService.onReceiveResponse += this.OnReceiveResponse;
						blackListService.onReceiveResponseError += OnReceiveResponseError;
						// Page 0 is sent as page 1.
						blackListService.request.pagenum = _currentPage == 0 ? 1 : _currentPage;
						ProtocolManager.Request (blackListService);
				}

				public override void OnReceiveResponse (ProtocolServiceBase service)
				{
						Debug.Log (service.responseObject);
						if (service.responseObject is BlackListService.Response) {
								BlackListService.Response res = (BlackListService.Response)service.responseObject;
								if (res.status == 0) {
										this._listInfo = res.blackListInfoList;

										this._currentPage = res.pagenum;
										this._maxPage = res.pagemax;
										this.StartCoroutine (Init ());

								}
						}


				}
		}
}
