/*
 * Drives the shop character's animator and relays its animation-end events to whatever subscribes
 * to the three actions. Start fires autoAnimType as a trigger unless it is None, and each idle end
 * picks the next idle type by weighted random choice over idleListWaits.
 */
using UnityEngine;

namespace Zallezo
{
	public class TmanController : MecanimController
	{
		public System.Action endAct_ReceiveStart;
		public System.Action endAct_ReceiveEnd;
		public System.Action endAct_GiveThrow;

		public string autoAnimType = ShopAnimTriggerType.None;
		public int[] idleListWaits = new int[4];

		protected override void Awake()
		{
			base.Awake();
			visible = true;
		}

		public void Start()
		{
			if (autoAnimType != ShopAnimTriggerType.None)
			{
				SetTrigger( autoAnimType );
			}
		}


		public void OnAnimEnd_TmanIdleCommon()
		{
			//--- idle確率,
			int n=0;
			foreach (var wait in idleListWaits)
			{
				n += wait;
			}
			int u=0;
			int x=0;
			// Weighted pick: with waits {1,3,0,2}, n is 6, and t = 2.5 passes 1 and falls under 4,
			// so IdleType becomes 1. If every weight is zero, t is 0, no bucket matches and
			// IdleType is left unchanged.
			float t = UnityEngine.Random.Range(0f, (float)n);
			foreach (var wait in idleListWaits)
			{
				u += wait;
				if (t<u)
				{
					anim.SetInteger("IdleType",x);
					break;
				}
				else
				{
					x++;
				}
			}
		}
		public void OnAnimEnd_TmanReceiveStart()
		{
			if(endAct_ReceiveStart!=null)
			{
				endAct_ReceiveStart();
			}
		}

		public void OnAnimEnd_TmanReceiveEnd()
		{
			if(endAct_ReceiveEnd!=null)
			{
				endAct_ReceiveEnd();
			}
		}
		
		public void OnAnimEnd_TmanGiveThrow()
		{
			Debug.Log("OnAnimEnd_Throw");
			if(endAct_GiveThrow!=null)
			{
				endAct_GiveThrow();
			}
		}

	}

}
