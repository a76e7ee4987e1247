using UnityEngine;
using System.Collections;
using Zallezo.ProtocolService;

namespace Zallezo
{
	/// <summary>
	/// A window showing one page of a server list, with Next and Previous buttons and a
	/// "page/pages" label. A subclass requests the page in LoadData, stores the reply and the page
	/// numbers the server sent, then starts Init, which rebuilds the rows (InitUI) and the paging
	/// controls.
	/// </summary>
	public class WindowItemListType : WindowItem
	{
		protected UIGrid _grid;
		protected UIButton _nextBtn;
		protected UIButton _previousBtn;
		protected UILabel _pagingLabel;
		protected int _currentPage;
		protected int _maxPage;

		public IEnumerator Init()
		{
			yield return StartCoroutine(InitUI());

			_pagingLabel.text = _currentPage.ToString() + "/" + _maxPage.ToString();
			_nextBtn.isEnabled = _currentPage < _maxPage;
			_previousBtn.isEnabled = _currentPage > 1;
			TransitionIn();
		}

		/// <summary>
		/// Builds the rows of the current page.
		/// </summary>
		public virtual IEnumerator InitUI()
		{
			yield break;
		}

		public virtual void OnReceiveResponse(ProtocolServiceBase service)
		{
		}

		/// <summary>
		/// The error itself is shown by ProtocolManager; the list keeps what it shows.
		/// </summary>
		public virtual void OnReceiveResponseError(ProtocolServiceBase service)
		{
		}

		public virtual void OnPagingNext()
		{
			if (_currentPage < _maxPage)
			{
				_currentPage++;
				LoadData();
			}
		}

		public virtual void OnPagingPrevious()
		{
			if (_currentPage > 1)
			{
				_currentPage--;
				LoadData();
			}
		}

		/// <summary>
		/// Removes every row; they go at the end of the frame.
		/// </summary>
		protected void ClearGrid(UIGrid grid)
		{
			foreach (Transform child in grid.transform)
			{
				Destroy(child.gameObject);
			}
		}
	}
}
