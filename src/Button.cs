/*
 * Turns a sprite into a tappable button: pressing the mouse inside its screen rectangle shows the
 * pressed sprite, and releasing shows the normal sprite again and runs the subscribed handlers if
 * the release is also inside. Input is ignored while MainMenuSceneScript.disableButtons is set.
 */
using System;
using UnityEngine;

public class Button : MonoBehaviour
{
	/// <summary>
	/// Normal sprite, restored on every mouse release wherever it happens.
	/// </summary>
	public Sprite texture1;
	/// <summary>
	/// Pressed sprite, shown only when the press lands inside the button's rectangle.
	/// </summary>
	public Sprite texture2;
	
	
	
	private SpriteRenderer render;
	
	private iTween.EaseType easeType;

    private Action clicked;

    /// <summary>
    /// Subscribers are stored in clicked and run on a click released over the button.
    /// </summary>
    public event Action TouchDown_Click_Event
    {
        add
        {
            clicked += value;
        }
        remove
        {
            clicked -= value;
        }
    }
	
	void Start()
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		
		render = this.gameObject.GetComponent<SpriteRenderer>();
		
		if(render!=null)
		{
		}
	}
	
	void Update()
	{
		 if (!MainMenuSceneScript.disableButtons) 
		 {
			Vector2 inputpos;
			// Flips y to a top-left origin so it matches the rectangle that createRect builds.
			inputpos = new Vector2(Input.mousePosition.x, Screen.height-Input.mousePosition.y);
			if(Input.GetMouseButtonDown(0))
			{
				Rect buttonrect = createRect();
				
				if(buttonrect.Contains(inputpos))
				{
					
					render.sprite= texture2;
					
				}
			}
			
			else if(Input.GetMouseButtonUp(0))
			{
				render.sprite = texture1;
				
				if(createRect().Contains(inputpos) && clicked!=null)
				{
					clicked();
				}
				
			}
		}
		 
	}
	
	/// <summary>
	/// Centers a rectangle on the object's screen position, sized from the current sprite's pixel
	/// size through Utils.getX and Utils.getY, with y measured from the top.
	/// </summary>
	private Rect createRect()
	{
		
		Vector3 temp  = Camera.main.WorldToScreenPoint(transform.position);
		
		return new Rect(temp.x-Utils.getX(render.sprite.rect.width)/2,Screen.height-Camera.main.WorldToScreenPoint(transform.position).y -Utils.getY(render.sprite.rect.height)/2,
		                 Utils.getX(render.sprite.rect.width), Utils.getY(render.sprite.rect.height));
		                
	}
	
	

}
