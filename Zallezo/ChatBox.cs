/*
 * Chat bubble that starts at zero scale, pops to full size when shown and shrinks back after the
 * given time; its text is set through Init or chatContent.
 */
using UnityEngine;

public class ChatBox : MonoBehaviour
{

    UILabel _content;
    float _countTime =0;
    // Use this for initialization
    void Awake()
    {
        _content = GetComponentInChildren<UILabel>();
        transform.localScale = new Vector3(0, 0, 0);


    }

    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Show(float time) {
        // Cancelling first lets a repeated Show restart the pop-up and drop the pending shrink.
        LeanTween.cancel(gameObject);
        LeanTween.scale(gameObject, Vector3.one, 0.11f).setEase(LeanTweenType.easeOutBack);
        LeanTween.delayedCall(gameObject, time,()=>{
				LeanTween.scale(gameObject, Vector3.zero, 0.11f );
               });
    }

    public int  chatId { set; get; }

    public void Init(int num ,string content) {
		chatId = num;
        _content.text = content;
    }

	public string chatContent{
		set{
			_content.text = (string)value;
		}
	}
}
