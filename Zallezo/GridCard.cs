using System.Collections.Generic;
using UnityEngine;

namespace Zallezo
{
	/// <summary>
	/// A row of CommonCards, cellWidth apart, that the select panel drags sideways. With
	/// revealFlg set the cards stay hidden after Init until SetVisibleAllCard shows them.
	/// </summary>
	public class GridCard : MonoBehaviour
	{
		public delegate void Callback(Transform t);

		public float cellWidth = 0.1f;

		public bool revealFlg;

		// The slot each card lies on: its Animator and CommonCardReveal play the card's reveal.
		public GameObject cardSlotPrefab;

		[HideInInspector]
		public List<CommonCard> commonCardList = new List<CommonCard>();

		/// <summary>
		/// Builds one card per info, in order, and hands each to the callback once it is set up.
		/// </summary>
		public void Init(List<CardInfo> cardList, Callback callback)
		{
			EmptyGrid();
			for (int i = 0; i < cardList.Count; i++)
			{
				var go = (GameObject)Instantiate(cardSlotPrefab);
				go.name = "Card" + i;
				go.layer = gameObject.layer;
				go.transform.parent = transform;
				go.transform.localPosition = new Vector3(i * cellWidth, 0f, 0f);
				go.transform.localRotation = Quaternion.identity;
				go.transform.localScale = Vector3.one;
				var card = go.AddComponent<CommonCard>();
				card.Init(cardList[i]);
				commonCardList.Add(card);
				go.SetActive(!revealFlg);
				if (callback != null)
				{
					callback(go.transform);
				}
			}
		}

		public void EmptyGrid()
		{
			foreach (var card in commonCardList)
			{
				if (card != null)
				{
					Destroy(card.gameObject);
				}
			}
			commonCardList.Clear();
		}

		public void SetVisibleAllCard(bool visible)
		{
			foreach (var card in commonCardList)
			{
				card.gameObject.SetActive(visible);
			}
		}

		/// <summary>
		/// After a drag the row slides back so that neither end is pulled past its first or last
		/// card.
		/// </summary>
		public void OnDragRelease()
		{
			float minX = -System.Math.Max(0, commonCardList.Count - 1) * cellWidth;
			Vector3 pos = transform.localPosition;
			float x = pos.x > 0f ? 0f : (pos.x < minX ? minX : pos.x);
			if (x != pos.x)
			{
				LeanTween.moveLocal(gameObject, new Vector3(x, pos.y, pos.z), 0.3f);
			}
		}
	}
}
