/*
 * Shows the hover cursor on mouse enter when onHover is set, and always restores the normal cursor
 * on exit.
 */
using UnityEngine;

public class changecursor : MonoBehaviour {

	public bool onHover =  true;
	
	void OnMouseEnter()
	{
		Debug.Log("zzztt");
		if(onHover){
			Cursor.SetCursor(GameProperties.Instance.customization.hovercursor, new Vector2(30,0), CursorMode.Auto);
		}
	}

	void OnMouseExit()
	{
		Cursor.SetCursor(GameProperties.Instance.customization.normalcursor, new Vector2(21,10), CursorMode.Auto);
	}
}
