/*
 * Lets the player narrow the deck editor's card list by Mana, CardType, Atk and Def values and by
 * a typed word. Each tab builds a grid of toggles, one per enum name. Each toggle change edits
 * _searchCondition, a map from the enum's full type name to the values still selected, where a
 * missing key stands for every value selected. Awake copies the deck editor's current conditions
 * in, and OnClickSearch writes them back with a flag saying whether anything is filtered, while
 * OnClickClose leaves without writing. A category's tab label turns white while that category is
 * narrowed and returns to its default color when the category is full again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zallezo
{

	public class DeckSearchSubScene:SubScene
	{

		/// <summary>
		/// Cloned once per value into grid by CreateGrid; it needs a UIToggle and a child UILabel.
		/// </summary>
		public GameObject togglePrefab;
		public SearchText searchText;
		/// <summary>
		/// Tab labels indexed 0 Mana, 1 CardType, 2 Atk, 3 Def by the two color methods; element 0
		/// also supplies defaultColor in Awake.
		/// </summary>
		public List<UILabel> SaerchBtnslabel;

		public UIGrid grid;
		public UIToggle checkAllToggle;
		/// <summary>
		/// Its listed components follow the check-all state through ChengeToggle calls from
		/// CreateGrid and Toggle calls from UpdateToDictionary.
		/// </summary>
		public UIToggleSearch AllToggle;
        public UIInput SearchWord;
        public UIScrollBar scrollbar;

        /// <summary>
        /// Number of values the open tab offers; UpdateToDictionary compares a category's list size
        /// against it to detect that every value is selected again.
        /// </summary>
        private int ListCount = 0;

		private DeckEditor deckEditor = null;
		private List<string> searchlists = null;
		/// <summary>
		/// Toggles of the open tab in grid order; cleared and refilled each time a tab opens, so
		/// indexes match the grid children.
		/// </summary>
		private List<UIToggle> searchToggleList = null;
		/// <summary>
		/// Working copy of the conditions: keys are typeof(T).ToString() per category plus
		/// "SearchText" for the word, and values are boxed enum values or the word.
		/// </summary>
		private Dictionary<string,List<object>> _searchCondition = null;

		/// <summary>
		/// Label color captured before any highlighting, used to undo ChengeBtnColor.
		/// </summary>
		private Color defaultColor;

		void Awake ()
		{
            scrollbar.value = 0;
            ListCount = 0;

			defaultColor = SaerchBtnslabel [0].color;

			searchlists = new List<string> ();
			_searchCondition = new Dictionary<string, List<object>> ();
			// The deck editor holds the conditions that OnClickSearch finally updates.
			deckEditor = MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.deckEditor;
			searchToggleList = new List<UIToggle> ();

			if (deckEditor.searchCondition != null && deckEditor.searchCondition.Count != 0) {

				foreach (var item in deckEditor.searchCondition) {
					// Each list is copied, so toggling here leaves the editor's lists unchanged
					// until OnClickSearch hands the working copy back.
					List<object> c = new List<object>(item.Value);
					_searchCondition.Add (item.Key, c);
				}

				// A category whose stored list size differs from its full set is shown as
				// narrowed; for example, a Mana list holding 5 values against a larger name count
				// turns the Mana label white.
				int count = Enum.GetNames (typeof(Mana)).Length;
				List<object> manalist = new List<object>();
				if (_searchCondition.TryGetValue (typeof(Mana).ToString (), out manalist)) {
					if(manalist.Count != count)
						ChengeBtnColor(typeof(Mana).ToString());
				}

				// CardType's full set leaves out None and Weapon, the two values its tab never
				// offers, hence the minus 2.
				count = Enum.GetNames (typeof(CardType)).Length - 2;
				if (_searchCondition.TryGetValue (typeof(CardType).ToString (), out manalist)) {
					if(manalist.Count != count)
						ChengeBtnColor(typeof(CardType).ToString());
				}

				count = Enum.GetNames (typeof(Atk)).Length;
				if (_searchCondition.TryGetValue (typeof(Atk).ToString (), out manalist)) {
					if(manalist.Count != count)
						ChengeBtnColor(typeof(Atk).ToString());
				}

				count = Enum.GetNames (typeof(Def)).Length;
				if (_searchCondition.TryGetValue (typeof(Def).ToString (), out manalist)) {
					if(manalist.Count != count)
						ChengeBtnColor(typeof(Def).ToString());
				}

				// Reached only when conditions exist; otherwise the empty list created above
				// stays.
				searchToggleList=deckEditor.toggleLists;

				// Restores the previously searched word into the input field.
				if (deckEditor.currentsearch!=null && deckEditor.currentsearch != string.Empty) {
					this.SearchWord.value=deckEditor.currentsearch;
				}
			}
		}

		public override void Start ()
		{
			base.Start ();

			// Allows the check-all toggle to be turned off.
			this.checkAllToggle.optionCanBeNone = true;
		}

		/// <summary>
		/// closeボタンを押した時に発生します.
		/// </summary>
		public void OnClickClose ()
		{
			// Returns to the card collection when that was the previous sub-scene, otherwise to
			// deck editing, without applying any conditions.
			if (MonoBehaviourSingleton<SubSceneManager>.Instance.previousSSType == SSType.CardCollection)
				MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene (SSType.CardCollection, 0.5f, false);
			else
                MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene (SSType.DeckEdit, 0.5f, false);
		}

		/// <summary>
		/// Tabの動作-----Mana
		/// </summary>
		public void OnTabMana ()
		{
			// Tab toggles fire on both check and uncheck; only the tab being selected rebuilds the
			// grid.
			if (!UIToggle.current.isChecked)
				return;

            scrollbar.value = 0;
            ListCount = 0;
			List<string> manalist = new List<string> ();
			// Collects Mana names in declaration order and stops at Mana9, so Mana9 and every
			// value declared after it get no toggle.
			foreach (Mana item in Enum.GetValues(typeof(Mana))) {
				if (item.ToString () != Mana.Mana9.ToString ())
					manalist.Add (item.ToString ());
				else
					break;
			}

			searchlists=manalist;
            ListCount = manalist.Count;
			// Old toggle references are dropped before CreateGrid adds new ones, keeping list
			// indexes aligned with the grid.
			searchToggleList.Clear ();
			StartCoroutine ( CreateGrid<Mana> (manalist, OnToggleMana));

		}

		/// <summary>
		/// Tabの動作-----CardType
		/// </summary>
		public void OnTabCardType ()
		{
			if (!UIToggle.current.isChecked)
				return;

            scrollbar.value = 0;
            ListCount = 0;

			List<string> type = new List<string> ();
			// None and Weapon are left out, matching the minus 2 used wherever CardType counts are
			// compared.
			foreach (CardType item in Enum.GetValues(typeof(CardType))) {
				if (item.ToString () != CardType.None.ToString () &&
					item.ToString () != CardType.Weapon.ToString () )
					type.Add (item.ToString ());
			}

            ListCount = type.Count;
			searchToggleList.Clear ();
			StartCoroutine ( CreateGrid<CardType> (type, OnToggleCardType) );

		}

		/// <summary>
		/// Tabの動作-----Race
		/// </summary>
		public void OnTabRace ()
		{
		}

		/// <summary>
		/// Tabの動作-----StatusLife
		/// </summary>
		public void OnTabStatusLife ()
		{
		}

		/// <summary>
		/// Tabの動作-----Atk
		/// </summary>
		public void OnTabAtk ()
		{
			if (!UIToggle.current.isChecked)
				return;

            scrollbar.value = 0;
            ListCount = 0;
			List<string> manalist = new List<string> ();
			
			// Every declared Atk value gets a toggle.
			foreach (Atk item in Enum.GetValues(typeof(Atk)))
				manalist.Add (item.ToString ());

			searchlists=manalist;
            ListCount = manalist.Count;
			searchToggleList.Clear ();
			StartCoroutine ( CreateGrid<Atk> (manalist, OnToggleAtk));
		}

		/// <summary>
		/// Tabの動作-----Def
		/// </summary>
		public void OnTabDef ()
		{
			if (!UIToggle.current.isChecked)
				return;

            scrollbar.value = 0;
            ListCount = 0;
			List<string> manalist = new List<string> ();
			foreach (Def item in Enum.GetValues(typeof(Def)))
				manalist.Add (item.ToString ());

			searchlists=manalist;
            ListCount = manalist.Count;
			searchToggleList.Clear ();
			StartCoroutine ( CreateGrid<Def>(manalist,OnToggleDef));
		}

        /// <summary>
        /// トグル処理・マナ
        /// </summary>
        public void OnToggleMana ()
		{
			// CreateGrid named the toggle's GameObject after the enum value, so parsing that name
			// gives back the value it represents.
			Mana name = GameUtil.Str2enum<Mana> (UIToggle.current.gameObject.name);
			this.UpdateToDictionary<Mana> (name, UIToggle.current.isChecked);
		}

        /// <summary>
        /// トグル処理・カードタイプ
        /// </summary>
        public void OnToggleCardType ()
		{
			CardType name = GameUtil.Str2enum<CardType> (UIToggle.current.gameObject.name);
			this.UpdateToDictionary<CardType> (name, UIToggle.current.isChecked);
		}

        /// <summary>
        /// トグル処理・ステータス.命
        /// </summary>
        public void OnToggleStatusLife ()
		{
		}

        /// <summary>
        /// トグル処理・攻撃
        /// </summary>
        public void OnToggleAtk ()
		{
			Atk name = GameUtil.Str2enum<Atk> (UIToggle.current.gameObject.name);
			this.UpdateToDictionary<Atk> (name, UIToggle.current.isChecked);
		}

        /// <summary>
        /// トグル処理・防御
        /// </summary>
        public void OnToggleDef ()
		{
			Def name = GameUtil.Str2enum<Def> (UIToggle.current.gameObject.name);
			this.UpdateToDictionary<Def> (name, UIToggle.current.isChecked);
		}

        public void OnResetWord ()
        {
            // Drops the stored word from both the working conditions and the editor.
            if (deckEditor.currentsearch != string.Empty && deckEditor.currentsearch != null)
            {
                List<object> value = new List<object>(); ;

                    value.Add(deckEditor.currentsearch);
                    this._searchCondition.Remove("SearchText");

                    deckEditor.currentsearch = string.Empty;
            }
        }

        /// <summary>
        /// 選択したトグルを可読する(検索実行ボタン)
        /// </summary>
        public void OnClickSearch ()
		{
            // A non-empty word is stored under "SearchText", replacing any earlier entry, but only
            // when no key equals the word itself.
            if (searchText.text != null && searchText.text != string.Empty)
            {

                List<object> value = new List<object>(); ;

                value.Add(searchText.text);

                if (!_searchCondition.ContainsKey(searchText.text))
                {
                    this._searchCondition.Remove("SearchText");
                    this._searchCondition.Add("SearchText", value);

                    deckEditor.currentsearch = searchText.text;
                }
            } else if( searchText.text == string.Empty)
            {
                // An emptied input removes the word condition.
                this._searchCondition.Remove("SearchText");
                deckEditor.currentsearch = string.Empty;
            }

			int count = 0;
			List<object> valusMana = null;
			List<object> valusCardType = null;
			List<object> valus = null;

            // sumCount totals the selected values and comparsion totals the full-set sizes over
            // categories that have keys; equal totals mean nothing is narrowed. Mana adds a net 8
            // to comparsion (its name count, minus that count less 8) and its list size minus one
            // to sumCount, so a 9-value Mana list balances. With no category keys both stay 0 and
            // Searchflg is false.
            int sumCount = 0;
			int comparsion = 0;
			if (_searchCondition.TryGetValue (typeof(Mana).ToString (), out valusMana)) {
                comparsion += Enum.GetNames(typeof(Mana)).Length;
				comparsion -= Enum.GetNames (typeof(Mana)).Length - 8;
                sumCount += valusMana.Count -1;
			}

			if (_searchCondition.TryGetValue (typeof(CardType).ToString (), out valusCardType)) {
                sumCount += valusCardType.Count;
				comparsion += Enum.GetNames (typeof(CardType)).Length - 2;
			}

			if (_searchCondition.TryGetValue (typeof(Atk).ToString (), out valus)) {
                sumCount += valus.Count ;
				comparsion += Enum.GetNames (typeof(Atk)).Length;
			}

            if (_searchCondition.TryGetValue (typeof(Def).ToString (), out valus)) {
                sumCount += valus.Count;
				comparsion += Enum.GetNames (typeof(Def)).Length;
			}

            if (sumCount == comparsion)
            {
                deckEditor.Searchflg = false;

            } else {
                deckEditor.Searchflg = true;
			}

			// Hands the working conditions to the editor, then returns to the previous scene.
			if (deckEditor != null) 
				deckEditor.SetSearchCondition (this._searchCondition);

			MonoBehaviourSingleton<SubSceneManager>.Instance.BackToPreviousScene ();
		}

		/// <summary>
		/// リセットボタン
		/// </summary>
		public void OnClickReset ()
		{
			// Re-checks every toggle in the open tab and restores all four tab label colors.
			for (int i = 0; i < searchToggleList.Count; i++) {
				searchToggleList [i].isChecked = true;
			}

			for (int i = 0; i < SaerchBtnslabel.Count; i++) {
				SaerchBtnslabel [i].color = defaultColor;
			}

            int cnt = 0;
			// Only the first 9 declared Mana values are restored, and only into categories that
			// already have a key.
			foreach (Mana item in Enum.GetValues(typeof(Mana))) {
				var n = item;
                if (cnt < 9)
                {
                    List<object> value = null;
                    if (_searchCondition.TryGetValue(typeof(Mana).ToString(), out value))
                    {
                        var result = value.Find(x => ((Mana)x).ToString() == n.ToString());
                        if (result == null)
                            value.Add(n);
                    }
                    cnt++;
                }
			}

            // Refills each category that already has a key with every value it lacks, skipping
            // None and Weapon for CardType; categories without a key already mean all values.
            foreach (CardType item in Enum.GetValues(typeof(CardType))) {
				var n = item;
				List<object> value = null;
				if (_searchCondition.TryGetValue (typeof(CardType).ToString (), out value)) {
					var result = value.Find (x => ((CardType)x).ToString () == n.ToString ());
					if (result == null && n.ToString () != CardType.None.ToString () && n.ToString () != CardType.Weapon.ToString ())
						value.Add (n);
				}
			}

			foreach (Atk item in Enum.GetValues(typeof(Atk))) {
				var n = item;

				List<object> value = null;
				if (_searchCondition.TryGetValue (typeof(Atk).ToString (), out value)) {
					var result = value.Find (x => ((Atk)x).ToString () == n.ToString ());
					if (result == null)
						value.Add (n);
				}
			}

			foreach (Def item in Enum.GetValues(typeof(Def))) {
				var n = item;

				List<object> value = null;

				if (_searchCondition.TryGetValue (typeof(Def).ToString (), out value)) {
					var result = value.Find (x => ((Def)x).ToString () == n.ToString ());
					if (result == null)
						value.Add (n);
				}
			}

			// Turns check-all on and empties the word input field.
			checkAllToggle.isChecked = true;
            searchText.OnRemoveBtn();
        }

		/// <summary>
		/// 辞書に値が存在しているか…
		/// </summary>
		public void UpdateToDictionary<T> (T t, bool isChecked)
		{
			// The category key is the generic type's full name, the same string the color methods
			// and the count checks use.
			string keytype = typeof(T).ToString ();

			// The first change in a category starts its list from every toggle in the open tab,
			// matching the all-checked state a missing key stands for.
			if (!_searchCondition.ContainsKey (keytype)) {
				List<object> all = new List<object> ();
				for (int i = 0; i < searchToggleList.Count; i++)
					all.Add (GameUtil.Str2enum<T> (searchToggleList [i].gameObject.name));
				_searchCondition.Add (keytype, all);
			}

			List<object> values = null; 

			if (!_searchCondition.TryGetValue (keytype, out values))
				return;

			// Matched by name, because the list holds boxed enum values.
			object result = values.Find (x => ((T)x).ToString () == t.ToString () );

			// Re-checking adds the value once; when the list again reaches ListCount and every
			// toggle in the tab is checked, the category returns to all: check-all on, default
			// label color, AllToggle switched. For example, with ListCount 11 and 10 values
			// stored, checking the eleventh makes 11, and the label returns to defaultColor.
			if (isChecked && result == null) {
				values.Add (t);

				if (ListCount == values.Count) {
					UIToggle.current.isChecked = true;
					int count = 0;
					for (int i = 0; i < searchToggleList.Count; i++) {
						if (searchToggleList [i].isChecked)
							count++;

					}

					if (count == searchToggleList.Count) {
						checkAllToggle.isChecked = true;
						ChangeButtonDefaultColor (keytype);
						if (AllToggle != null)
							AllToggle.Toggle ();
					}


				}
			} else if (!isChecked && result != null) {
				// Unchecking a stored value marks the category narrowed, clears check-all and
				// removes the value; checking a present value or unchecking an absent one changes
				// nothing.
				UIToggle.current.isChecked = false;
				ChengeBtnColor (keytype);
				if (checkAllToggle) {
					if (AllToggle != null)
						AllToggle.Toggle ();
					checkAllToggle.isChecked = false;

				}
				values.Remove (result);
			}
		}

		/// <summary>
		/// 検索条件になるリストをUI化する
		/// </summary>
		public IEnumerator CreateGrid<T> (List<string> listToggle, EventDelegate.Callback onEvent)
		{
			// Check-all starts off while the grid is rebuilt.
			checkAllToggle.isChecked = false;
			AllToggle.ChengeToggle (checkAllToggle.isChecked);

			// Waits for ResetGrid so the old children are gone before new ones are added.
			yield return StartCoroutine (ResetGrid ());

            int tNum = 10;
			int Count = listToggle.Count - 1;
			int flgcount = 0;
			var type = typeof(T).ToString ();
            for (int i = 0; i < listToggle.Count; i++)
			{
				GameObject go = NGUITools.AddChild (grid.gameObject, togglePrefab);
				this.searchToggleList.Add (go.GetComponent <UIToggle> ());
				searchToggleList [i].isChecked = true;
				searchToggleList [i].onChange.Add (new EventDelegate (onEvent));
				// The GameObject name holds the enum name that the OnToggle handlers and
				// SearchNameCheck read back, while the label shows getLabelName's display text.
				searchToggleList [i].name = listToggle [i];
                // Each toggle gets its own group number, counting up from 10, so no two toggles
                // share a group.
                searchToggleList[i].group = tNum++;
				searchToggleList [i].GetComponentInChildren<UILabel> ().text = getLabelName(listToggle [i]);

				searchToggleList [i].optionCanBeNone = true;

				// With a stored list, each toggle's state follows membership in that list; without
				// one, every toggle stays checked.
				if (_searchCondition.ContainsKey (type)) {
					List<object> search = _searchCondition [type];
					SearchNameCheck (searchToggleList [i], search);

					if (searchToggleList [i].isChecked)
						flgcount++;
				}
			}

			int tgcount = 0;
			for (int i = 0; i < searchToggleList.Count; i++) {
				if (searchToggleList [i].isChecked)
					tgcount++;
			}

			// The label color and check-all state show whether every toggle ended up checked; both
			// branches need AllToggle to be set.
			if (tgcount != searchToggleList.Count && AllToggle != null) {
				ChengeBtnColor (type);
				checkAllToggle.isChecked = false;
				AllToggle.ChengeToggle (checkAllToggle.isChecked);
			} else if (tgcount == searchToggleList.Count && AllToggle != null) {
				ChangeButtonDefaultColor (type);
				checkAllToggle.isChecked = true;
				AllToggle.ChengeToggle (checkAllToggle.isChecked);
			}

			// 再配置
			grid.Reposition ();
		}

		public void SearchNameCheck (UIToggle checkobj, List<object> search)
		{
			// Leaves the toggle checked only when some stored value's name equals the toggle's
			// GameObject name.
			bool flg = false;
			for (int i = 0; i < search.Count; i++) {
				if (search [i].ToString () == checkobj.gameObject.name)
					flg = true;
			}

			checkobj.isChecked = flg;
		}

		public void ChengeBtnColor (string type)
		{
			// Whitens one category's tab label; any other key, such as "SearchText", changes
			// nothing.
			if (type == typeof(Mana).ToString ())
				SaerchBtnslabel [0].color = Color.white;
			else if (type == typeof(CardType).ToString ()) {
				SaerchBtnslabel [1].color = Color.white;
			}
			else if (type == typeof(Atk).ToString ())
				SaerchBtnslabel [2].color = Color.white;
			else if (type == typeof(Def).ToString ())
				SaerchBtnslabel [3].color = Color.white;
		}

		public void ChangeButtonDefaultColor (string type)
		{
			// Undoes ChengeBtnColor for one category.
			if (type == typeof(Mana).ToString ())
				SaerchBtnslabel [0].color = defaultColor;
			else if (type == typeof(CardType).ToString ()) {
				SaerchBtnslabel [1].color = defaultColor;
			}
			else if (type == typeof(Atk).ToString ())
				SaerchBtnslabel [2].color = defaultColor;
			else if (type == typeof(Def).ToString ())
				SaerchBtnslabel [3].color = defaultColor;
		}

		public IEnumerator ResetGrid ()
		{
			// Removes the old toggles and asks the grid to reposition, then yields one frame
			// before CreateGrid continues.
			GameUtil.RemoveAllChild (grid.transform);
			// 再配置を強制的に実行
			grid.repositionNow = true;
			yield return null;
		}

		public void OnCheckAll ()
		{
			// Reads the state while UIToggle.current still refers to the check-all toggle.
			bool check = UIToggle.current.isChecked;
			StartCoroutine (SetToggleAll (check));
		}

		private IEnumerator SetToggleAll (bool isCheck)
		{
			// Applies the state at the end of the frame to every toggle child of the grid.
			yield return new WaitForEndOfFrame ();

			for (int i = 0; i < grid.transform.childCount; i++) {
				UIToggle toggle = grid.transform.GetChild (i).GetComponent<UIToggle> ();
				toggle.isChecked = isCheck;

			}
		}
		/// <summary>
		/// Turns enum names into the text shown on toggle labels, such as "Mana (3)" or "Atk (5)",
		/// and renames some CardType values; any other name is shown unchanged.
		/// </summary>
		private string getLabelName(string name){
			if (name == "Mana0") {
				return "Mana (0)";
			}

			if (name == "Mana1") {
				return "Mana (1)";
			}

			if (name == "Mana2") {
				return "Mana (2)";
			}

			if (name == "Mana3") {
				return "Mana (3)";
			}

			if (name == "Mana4") {
				return "Mana (4)";
			}

			if (name == "Mana5") {
				return "Mana (5)";
			}

			if (name == "Mana6") {
				return "Mana (6)";
			}

			if (name == "Mana7") {
				return "Mana (7)";
			}

			if (name == "Mana8") {
				return "Mana (8)";
			}

			if (name == "Mana9") {
				return "Mana (9)";
			}

			if (name == "Mana10") {
				return "Mana (10)";
			}

			if (name == "Order") {
				return "Lawful";
			}

			if (name == "War") {
				return "Chaotic";
			}

			if (name == "Wisdom") {
				return "Sapient";
			}

			if (name == "Wild") {
				return "Feral";
			}

			if (name == "Enchant") {
				return "Enchantment";
			}

			if (name == "Champion") {
				return "Aspiroi";
			}

			// Atk
			if (name == "Atk0") {
				return "Atk (0)";
			}

			if (name == "Atk1") {
				return "Atk (1)";
			}

			if (name == "Atk2") {
				return "Atk (2)";
			}

			if (name == "Atk3") {
				return "Atk (3)";
			}

			if (name == "Atk4") {
				return "Atk (4)";
			}

			if (name == "Atk5") {
				return "Atk (5)";
			}

			if (name == "Atk6") {
				return "Atk (6)";
			}

			if (name == "Atk7") {
				return "Atk (7)";
			}

			if (name == "Atk8") {
				return "Atk (8)";
			}

			if (name == "Atk9") {
				return "Atk (9)";
			}

			if (name == "Atk10") {
				return "Atk (10)";
			}


			// Def
			if (name == "Def1") {
				return "Def (1)";
			}

			if (name == "Def2") {
				return "Def (2)";
			}

			if (name == "Def3") {
				return "Def (3)";
			}

			if (name == "Def4") {
				return "Def (4)";
			}

			if (name == "Def5") {
				return "Def (5)";
			}

			if (name == "Def6") {
				return "Def (6)";
			}

			if (name == "Def7") {
				return "Def (7)";
			}

			if (name == "Def8") {
				return "Def (8)";
			}

			if (name == "Def9") {
				return "Def (9)";
			}

			if (name == "Def10") {
				return "Def (10)";
			}


			return name;
		}
	}
}
