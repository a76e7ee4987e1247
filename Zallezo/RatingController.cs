/*
 * Writes the rating from ApplicationModel's userInfo into a label when UpdateRating is called.
 */
using UnityEngine;

namespace Zallezo {
	public class RatingController : MonoBehaviour
	{
		public UILabel ratingNum;
		
		public void UpdateRating ()
		{
			ratingNum.text = MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.rating.ToString();
		}
	}
}
