/*
 * Instantiates one MessageBase row per message under a grid object and stacks the rows vertically
 * using a running count.
 */
using UnityEngine;
using Zallezo.data;

namespace Zallezo
{
	public class MessageManager : MonoBehaviour {
		
		public GameObject messagePrefab;
		public GameObject grid;
		private int MessageCount;
		
		private void Start () {
		
		}
		
		public void Create(MessageInfo[] data)
		{
			if(data.Length <= 0)
				return;
			
			foreach(MessageInfo msg in data)
			{
				CreateMessage(msg);
			}
			
		}
		
		public void CreateMessage(MessageInfo data)
		{
			GameObject messageGameObject = messagePrefab;
			GameObject tableCloneGameObject = NGUITools.AddChild(grid,messageGameObject);			
			
			float posY=220.0f;
			// posY is 220 minus 220 for each earlier row: the first row sits at 220, the second at
			// 0 and the third at -220. MessageCount carries over between Create calls, so later
			// batches continue below the earlier ones.
			posY += posY*(-MessageCount);
			MessageCount++;
			
			tableCloneGameObject.transform.localPosition = new Vector3(0,posY,0);
			
			MessageBase setter = tableCloneGameObject.GetComponent<MessageBase>();
			setter.Init(data);
		}
	}
}
