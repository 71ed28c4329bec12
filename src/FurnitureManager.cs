/*
 * Shows or hides scene objects to match the company's furniture. Two inspector-filled arrays map a
 * furniture type to scene transforms. Conditional entries are switched on or off depending on
 * whether the company owns that type. Normal entries pass the bought furniture's art to a
 * FurnitureAnimation on a child named Smoke. Employee desks are handled per child: the child named
 * MejaEmployee1 gets the texture name and the other children get the second sprite.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class FurnitureManager : MonoBehaviour {

    public furnitureposition[] furnitureposition;
    public conditionalfurntiure[] conditionalfurnitureposition;

	void Start () {
	}

    /// <summary>
    /// Both branches set every transform of an entry, so the transforms end up active only when the
    /// company owns that type; calling this again after a purchase or sale brings the scene back in
    /// line.
    /// </summary>
    public void checkallcondition()
    {
        foreach (conditionalfurntiure obj in conditionalfurnitureposition)
        {
            if (GameManager.GameInstance.CompanyProperties.containfurniture(obj.type))
            {
                foreach (Transform _obj in obj.pos)
                {
                    _obj.gameObject.SetActive(true);
                }

            }
            else
            {
                foreach (Transform _obj in obj.pos)
                {
                    _obj.gameObject.SetActive(false);
                }
            }
        }
    }

    public void addfurniture(Furniture furniture)
    {
        // Several entries may share a type and every match is updated; when nothing matches, the
        // method only logs the type.
        List<furnitureposition> li = furnitureposition.Where(x => x.type == furniture.FunitureType).ToList();
        if (li.Count > 0)
        {
            foreach (furnitureposition obj in li)
            {
                foreach (Transform _obj in obj.pos)
                {

                    if (furniture.FunitureType != furnituretype.MejaEmployee)
                    {
                        // Objects that carry a ReSkinAnimation are given the texture name instead
                        // of the sprite itself.
                        if (_obj.GetComponent<ReSkinAnimation>() == null)
                        {
                            _obj.FindChild("Smoke").GetComponent<FurnitureAnimation>().set(furniture._spriteimage);
                        }
                        else
                        {
                            _obj.FindChild("Smoke").GetComponent<FurnitureAnimation>().set(furniture._spriteimage.texture.name);
                        }

                        _obj.gameObject.SetActive(true);
                    }
                    else
                    {
                        // Desk slots are not activated here; only the Smoke animations of their
                        // children are updated.
                        for (int i = 0; i < _obj.childCount; i++)
                        {
                            if (_obj.GetChild(i).name.Equals("MejaEmployee1"))
                            {
                                _obj.GetChild(i).FindChild("Smoke").GetComponent<FurnitureAnimation>().set(furniture._spriteimage.texture.name);
                            }
                            else
                            {
                                _obj.GetChild(i).FindChild("Smoke").GetComponent<FurnitureAnimation>().set(furniture._spriteimage2);
                            }
                        }
                    }
                }
            }
        }
        else
        {
            Debug.Log("Can't Find Furniture : " + furniture.FunitureType);
        }
    }

    public void removefurniture(Furniture furniture)
    {

        List<furnitureposition> li = furnitureposition.Where(x => x.type == furniture.FunitureType).ToList();
        if (li.Count > 0)
        {
            foreach (furnitureposition obj in li)
            {
                foreach (Transform _obj in obj.pos)
                {
                    // Clears the sprite on each matched transform itself, not on its Smoke child,
                    // and leaves the object active.
                    _obj.GetComponent<SpriteRenderer>().sprite = null;
                }
            }
        }
        else
        {
            Debug.Log("Can't Find Furniture");
        }
    }

    void Update()
    {

    }
}

[System.Serializable]
public class furnitureposition
{
    public furnituretype type;
    public Transform[] pos;
}

[System.Serializable]
public class conditionalfurntiure
{
    public furnituretype type;
    public Transform[] pos;
}
