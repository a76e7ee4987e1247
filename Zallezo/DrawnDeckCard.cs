/*
 * A card row in a deck list. It shows mana, count and name, and raises drawnCardEvent as Click or
 * Hold. Pressing starts a one-second hold timer. If the timer fires, a Hold event goes out and
 * clicks are turned off. Releasing cancels the timer and turns clicks back on after 0.1 s, so a
 * click that comes straight after a hold is ignored.
 */
using System;
using UnityEngine;
using System.Collections;

namespace Zallezo
{
	
	public class DrawnDeckCard : MonoBehaviourExtends
	{
	
	public UILabel mana;
	public UILabel num;
	/// <summary>
	/// sendMid and sendNum copy the card's mid and count when the card is set.
	/// </summary>
	public int sendMid;
	public int sendNum;
	public UILabel name;
	[HideInInspector]
	public int dcid;
	public CardInfo cardInfo = new CardInfo();

	public delegate void EventHandler(object sender, DrawnCardEventArgs e);
	public event EventHandler drawnCardEvent;

	private bool clickabled = true;
	
	
	/// <summary>
	/// Overrides the base Awake with an empty body.
	/// </summary>
	public override void Awake()
	{
	}
	
	public void SetCardInfo(CardInfo info)
	{
		cardInfo = info;
		mana.text = info.manaCost.ToString();
		num.text = info.num.ToString();
		sendMid = info.mid;
		sendNum = info.num;
		name.text = info.name;
	}


	public void InitByMid(int mid)
	{
		SetCardInfo(MonoBehaviourSingleton<LocalMasterManager>.Instance.GetCard(mid));
	}
	

	
	protected virtual void OnEvent(DrawnCardEventArgs e)
	{
		if (drawnCardEvent != null)
		{
			drawnCardEvent(this, e);
		}
	}
	
	public void OnClick()
	{
		if (clickabled)
		{
			DrawnCardEventArgs e = new DrawnCardEventArgs(DrawnCardEventType.Click, this);
			OnEvent(e);
		}
	}

	public void OnPress()
	{
		// The coroutines are started by name so StopCoroutine(string) can cancel them; stopping
		// before starting keeps only one timer running.
		StopCoroutine("CPressHold");
		StartCoroutine("CPressHold");
	}

	public void OnRelease()
	{
		StopCoroutine("CPressHold");
		StopCoroutine("CEnableClick");
		StartCoroutine("CEnableClick");
	}
	
	private IEnumerator CPressHold()
	{
		yield return new WaitForSeconds(1f);
		
		// Clicks stay off until CEnableClick runs after the release.
		clickabled = false;
		
		DrawnCardEventArgs e = new DrawnCardEventArgs(DrawnCardEventType.Hold, this);
		OnEvent(e);
	}
	
	private IEnumerator CEnableClick()
	{
		yield return new WaitForSeconds(0.1f);
		clickabled = true;
	}
}
}
