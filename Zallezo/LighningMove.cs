/*
 * Moves a target object each frame: the arrow keys translate it in its local X/Y plane, while
 * holding the left mouse button snaps it to the physics hit point under the cursor; a half-size
 * texture is drawn at the top left.
 */
using UnityEngine;

public class LighningMove : MonoBehaviour {
	public GameObject movableObject;
	public float speed = 10f;
	
	public Texture tex;
	
	void OnGUI()
	{
		if (tex != null)
		{
			GUI.DrawTexture( new Rect (50, 50, tex.width/2, tex.height / 2), tex);
		}
	}
	
	
	// Update is called once per frame
	void Update () {
		
		Vector3 moveDir = Vector3.zero;
		
		if( Input.GetKey(KeyCode.LeftArrow) ) 
			moveDir += new Vector3(-1,0,0);
		
		if( Input.GetKey(KeyCode.RightArrow) ) 
			moveDir += new Vector3(1,0,0);
		
		if( Input.GetKey(KeyCode.UpArrow) ) 
			moveDir += new Vector3(0,1,0);
		
		if( Input.GetKey(KeyCode.DownArrow) ) 
			moveDir += new Vector3(0,-1,0);
		
		// Normalizing keeps diagonal movement at the same speed as a single arrow key.
		moveDir = moveDir.normalized;
		
		
		if(Input.GetMouseButton(0))
		{
			Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit h = new RaycastHit();
			
			if( Physics.Raycast(r,out h,500) )
			{
				movableObject.transform.position = h.point;
			}
		}
		else if( movableObject != null )
		{
			movableObject.transform.Translate(moveDir * speed * Time.deltaTime);
		}
	}
}
