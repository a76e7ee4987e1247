using UnityEngine;

namespace Zallezo
{
	/// <summary>
	/// One skill toggle in the champion dialog; it carries the skill card it stands for.
	/// </summary>
	public class SkillToggle : MonoBehaviour
	{
		public CardInfo skillcard;
	}
}
