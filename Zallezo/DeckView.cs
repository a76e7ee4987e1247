/*
 * Turns on the UI view and the scene worker objects, straight away from Start or whenever
 * OnViewComplete is called; Awake caches the Animator.
 */
using UnityEngine;

namespace Zallezo
{
	public class DeckView : MonoBehaviour
	{
	private Animator _viewAnim;
	public GameObject uiView;
	public GameObject DeckSceneWorker;
	
	void Awake()
	{
		_viewAnim = GetComponent<Animator>();
	}
	
	void Start(){
		OnViewComplete();
	}	
	
	//-----------------Animation Callbacks------------------------

	public void OnViewComplete()
	{
		uiView.gameObject.SetActive(true);
		DeckSceneWorker.SetActive(true);
	}
	}
}
