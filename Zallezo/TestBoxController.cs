/*
 * Three GUI buttons set the animator integer "state": Normal sets 0, Battle 1, Shop 2. Each button
 * first reads layer 0's current state and changes the parameter only when the state name matches.
 * So Normal works only from battle or shop, and Battle or Shop only from normal.
 */
using UnityEngine;

public class TestBoxController : MonoBehaviour {
    public Animator animator;
    /// <summary>
    /// Read fresh on each click and not reused between presses.
    /// </summary>
    private AnimatorStateInfo stateInfo;
    private int stateID;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    
    void OnGUI()
    {
        if (GUI.Button(new Rect(10, 10, 50, 30), "Normal"))
        {
            stateInfo = animator.GetCurrentAnimatorStateInfo(0);
            // A press in any other state, including during a transition into battle or shop, is
            // ignored.
            if (stateInfo.IsName(BoxState.battle.ToString()) || stateInfo.IsName(BoxState.shop.ToString()))
            {
                Debug.Log("click");
                animator.SetInteger("state", 0);
            }
        }
        if (GUI.Button(new Rect(70, 10, 50, 30), "Battle"))
        {
            stateInfo = animator.GetCurrentAnimatorStateInfo(0);
            if (stateInfo.IsName(BoxState.normal.ToString()))
            {
                Debug.Log("click2");
                animator.SetInteger("state", 1);
            }
        }
        if (GUI.Button(new Rect(140, 10, 50, 30), "Shop"))
        {
            stateInfo = animator.GetCurrentAnimatorStateInfo(0);
            if (stateInfo.IsName(BoxState.normal.ToString()))
            {
                Debug.Log("click3");
                animator.SetInteger("state", 2);
            }
        }
    }


}
