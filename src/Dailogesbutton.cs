/*
 * A sprite that acts as a button. A press inside its on-screen rectangle swaps to texture2, any
 * release restores texture1, and a release inside raises Touch_down_click.
 */
using UnityEngine;

public class Dailogesbutton : MonoBehaviour {
	
	private SpriteRenderer render;
	public bool isShow=true;
	public Sprite texture1;
	public Sprite texture2;
	
	
	void Start () {
		render = (SpriteRenderer)renderer;
	}
	
	public event System.Action Touch_down_click;
	// Update is called once per frame
	void Update () {
		
		
		// The mouse y is flipped to match the top-left origin of the Rect built by createRect,
		// which centers on the car's screen point and uses the current sprite's size.
		Vector2  mousePosition =new Vector2( Input.mousePosition.x,Screen.height-Input.mousePosition.y); 
		if (Input.GetMouseButtonDown (0)) {			
			Rect rect = createRect();
			if(rect.Contains (mousePosition)){
				render.sprite = texture2;
				
			} 
		} else if(Input.GetMouseButtonUp (0)) {
			render.sprite = texture1;
			if(createRect().Contains (mousePosition)){
				if(Touch_down_click!=null){
					Touch_down_click();
				}
			}
		}
		
	}
	
	
	
	private Rect createRect() {		
		Vector3 vector=Camera.main.WorldToScreenPoint(this.transform.position);
		return new Rect(vector.x-Utils.getX (render.sprite.rect.width)/2, Screen.height-Camera.main.WorldToScreenPoint(this.transform.position).y-Utils.getY(render.sprite.rect.height)/2 , Utils.getX(render.sprite.rect.width), Utils.getY(render.sprite.rect.height));
	}
}
