/*
 * Shows and hides a button's tooltip on hover and swaps the mouse cursor. show and hide set the
 * hovered flag, which parent buttons read through childhovered, so a hovered nested button
 * suppresses its parent's tooltip.
 */
using UnityEngine;

public class HUDButtonTooltip : MonoBehaviour
{

  public Transform tooltip;
  public Transform child;
  public bool hovered;
  // Use this for initialization
  void Start()
  {


  }

  public void show()
  {
    hovered = true;
    // Needs a direct child named Disabled. When that child is active, the tooltip's second variant
    // is shown instead of the first.
    if (transform.FindChild("Disabled").gameObject.activeSelf)
    {
      tooltip.GetChild(0).GetChild(0).gameObject.SetActive(false);
      tooltip.GetChild(0).GetChild(1).gameObject.SetActive(true);
    }
    else
    {
      tooltip.GetChild(0).GetChild(0).gameObject.SetActive(true);
      tooltip.GetChild(0).GetChild(1).gameObject.SetActive(false);
    }
    Cursor.SetCursor(GameProperties.Instance.customization.hovercursor, new Vector2(30, 0), CursorMode.Auto);
    tooltip.gameObject.SetActive(true);
    // Hidden again when a nested button is hovered, so only the innermost tooltip stays visible.
    if (child != null && childhovered())
    {
      tooltip.gameObject.SetActive(false);
    }

  }


  public bool childhovered()
  {

    // Returns components on child itself too, and by default only those on active objects.
    foreach (HUDButtonTooltip hub in child.GetComponentsInChildren<HUDButtonTooltip>())
    {
      if (hub.hovered)
      {
        return true;
      }
    }
    return false;
  }
  public void hide()
  {
    tooltip.gameObject.SetActive(false);
    hovered = false;
    Cursor.SetCursor(GameProperties.Instance.customization.normalcursor, new Vector2(21, 10), CursorMode.Auto);
  }

  // Update is called once per frame
  void Update()
  {

  }
}
