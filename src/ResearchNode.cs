/*
 * Card for a Research item: it shows the item's name and opens its details through UIResearch2
 * when clicked. The trigger callbacks track the overlapped collider in collide, and resetposition
 * returns the card to the position it had when Start ran.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResearchNode : MonoBehaviour
{
    private bool Drag;

    private Vector3 positionbefore;
    private Vector3 mousepositionbefore;
    public Transform collide;

    public Research research;
    public UIResearch2 _uiresearch;
    // Use this for initialization
    void Start()
    {
        positionbefore = this.transform.position;
        setContent();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void click()
    {
        if (!Drag)
        {
            _uiresearch.showdetail(research);
        }
    }

    public void resetposition()
    {
        transform.position = positionbefore;
    }

    public void setContent()
    {
        // Needs a child named ResearchName with a Text; research must be assigned before Start,
        // since Start calls this method.
        transform.FindChild("ResearchName").GetComponent<Text>().text = research.Name;
    }

    public void setresearch(Research newresearch)
    {
        research = newresearch;
        setContent();
    }

    void OnTriggerStay2D(Collider2D other)
    {
        collide = other.transform;
    }

    void OnTriggerExit2D(Collider2D other)
    {
        collide = null;
    }
}
