/*
 * Passes pointer enter, exit and left-button down events on to UnityEvents set in the inspector.
 * It also offers helpers those events can call to change the system cursor and the button's
 * sprite. The buttonstateimage class holds the three sprites that the sprite helper picks from.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class Click : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler
{

    /// <summary>
    /// Holds the default, hover and click sprites that setimage and OnDisable choose from.
    /// </summary>
    public buttonstateimage buttonimage;

    public UnityEvent PointerEnter, PointerExit, PointerDown;

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (PointerEnter != null)
        {
            PointerEnter.Invoke();
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (PointerExit != null)
        {
            PointerExit.Invoke();
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Only a left-button press fires PointerDown; right and middle presses are ignored.
        if (PointerDown != null && eventData.button == PointerEventData.InputButton.Left)
        {
            PointerDown.Invoke();
        }
    }

    public void setcursor(int cur)
    {
        // 0 selects the normal cursor with hotspot (21,10), 1 the hover cursor with hotspot
        // (30,0), and 2 the drag cursor with its hotspot at the top-left corner; any other value
        // leaves the cursor unchanged.
        switch (cur)
        {
            case 0: Cursor.SetCursor(GameProperties.Instance.customization.normalcursor, new Vector2(21, 10), CursorMode.Auto); break;
            case 1: Cursor.SetCursor(GameProperties.Instance.customization.hovercursor, new Vector2(30, 0), CursorMode.Auto); break;
            case 2: Cursor.SetCursor(GameProperties.Instance.customization.dragcursor,Vector2.zero, CursorMode.Auto); break;
        }
    }

    public void setimage(int bs)
    {
        // Does nothing when there is no Image component. If the chosen state's sprite is null, the
        // current sprite stays.
        if (GetComponent<Image>() != null)
        {
            switch (bs)
            {
                // The default case handles 0 and every value other than 1 and 2.
                default: if (buttonimage.defaultsprite != null) GetComponent<Image>().sprite = buttonimage.defaultsprite; break;
                case 1: if (buttonimage.hoversprite != null) GetComponent<Image>().sprite = buttonimage.hoversprite; break;
                case 2: if (buttonimage.clicksprite != null) GetComponent<Image>().sprite = buttonimage.clicksprite; break;
            }
        }
    }

    private void OnDisable()
    {
        // Putting back the default sprite stops a button that was disabled while hovered or
        // pressed from showing that state when it returns.
        if (buttonimage.defaultsprite != null) GetComponent<Image>().sprite = buttonimage.defaultsprite;
    }
}

[System.Serializable]
public class buttonstateimage
{
    public Sprite defaultsprite, hoversprite, clicksprite;
}
