using System;
using UnityEngine;

/// <summary>
/// Swaps each child's current sprite for the same-named one in another sheet, after the Animator
/// has set frames this frame.
/// </summary>
public class ReSkinAnimation : MonoBehaviour
{
    public string spriteSheetName;   // Name of sprite-sheet housing the sprite
    public string path;

    void LateUpdate()
    {
        // Loads all sprites of the sprite-sheet
        Sprite[] spriteSheet = Resources.LoadAll<Sprite>(path+spriteSheetName);

        // Loads in all of the child SpriteRenderers attached to the object
        SpriteRenderer[] spriteList = GetComponentsInChildren<SpriteRenderer>();

        // Cycles through the spriteList and assigns the active sprite for each child.
        foreach (SpriteRenderer sr in spriteList)
        {
            // Skips children without a sprite, swaps the others for the sprite of the same name
            if (sr.sprite != null)
            {
                string spriteName = sr.sprite.name;
                Sprite set = Array.Find(spriteSheet, item => item.name == spriteName);

                // Sprites with no match in the sheet keep their current frame.
                if (set)
                {
                    sr.sprite = set;
                }
            }
        }
    }
}
