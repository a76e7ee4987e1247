/*
 * Holds the typed search word in text and shows the remove button only while that word is
 * non-empty; OnRemoveBtn empties the input field.
 */
using UnityEngine;

namespace Zallezo
{
    public class SearchText : MonoBehaviour
    {
        public GameObject removeBtn;
        public UIInput input;

        /// <summary>
        /// Set only by OnTyping.
        /// </summary>
        public string text { get; private set; }

        void Start()
        {

        }

        void Update()
        {

        }

        public void OnTyping()
        {
            this.text = this.input.value;
            removeBtn.SetActive(!string.IsNullOrEmpty(this.text));
        }

        public void OnRemoveBtn()
        {
            this.input.value = string.Empty;
        }
    }
}
