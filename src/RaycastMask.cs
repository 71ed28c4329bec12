/*
 * Makes a UI Image take hits only where its sprite pixel is not fully transparent. Unity's UI
 * raycaster calls IsRaycastLocationValid for each hit test. The screen point is turned into
 * rect-local coordinates, shifted so that (0,0) is the rect's bottom-left corner, and mapped to a
 * texel of the sprite's texture. The hit counts when that texel's alpha is above zero. Sliced
 * images map their borders one to one and stretch the centre; every other image type is mapped in
 * proportion. If GetPixel throws, for example on an unreadable texture, the component logs an
 * error, removes itself and rejects that hit.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
[RequireComponent(typeof(Image))]
public class RaycastMask : MonoBehaviour, ICanvasRaycastFilter
{

    private Image _image;
    private Sprite _sprite;

	// Use this for initialization
	void Start () {
	     _image = GetComponent<Image>();
	}

    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        _sprite = _image.sprite;
        // Without a sprite the Image draws a plain rect, so every point of it is a hit.
        if (_sprite == null)
            return true;

        RectTransform t = (RectTransform)transform;

        Vector2 localPos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(t, sp, eventCamera, out localPos);

        // localPos is relative to the pivot; adding pivot × size moves the origin to the
        // bottom-left corner, so a 100×50 rect with a centred pivot maps local (0,0) to (50,25).
        Vector2 pivotOffset = new Vector2(localPos.x + t.pivot.x * t.rect.width, localPos.y + t.pivot.y * t.rect.height);

        // textureRect is the sprite's area inside a possibly shared texture, so its x and y are
        // added to reach texture coordinates.
        Rect spriteRect = _sprite.textureRect;

        Rect rect = t.rect;

        int x = 0, y = 0;

        switch (_image.type)
        {
            case Image.Type.Sliced:

                const float k_OnePixel = 1;//conversion from Pixels to UI units (according to https://support.unity3d.com/hc/en-us/articles/206337903?flash_digest=cb0b0c44632f1a64634b00efc3055657fac1745a)

                Vector4 border = _sprite.border;

                // Within border.x of the left edge the sprite is not stretched, so the offset is
                // used as it is.
                if (pivotOffset.x < border.x * k_OnePixel)
                {
                    x = Mathf.FloorToInt(spriteRect.x + pivotOffset.x);
                }
                else if (pivotOffset.x > rect.width - border.z * k_OnePixel)
                {
                    // In the right border, the texel is counted back from the sprite's right edge
                    // by the distance to the rect's right edge.
                    x = Mathf.FloorToInt(spriteRect.x + spriteRect.width - (rect.width - pivotOffset.x));
                }
                else
                {
                    // In the stretched middle the position is scaled to the sprite's middle: with
                    // borders of 10, rect width 120 and sprite width 40, an offset of 65 gives 10
                    // + 55/100 × 20 = 21, plus spriteRect.x.
                    x = Mathf.FloorToInt(spriteRect.x + border.x * k_OnePixel + (pivotOffset.x - border.x * k_OnePixel) / (rect.width - border.x * k_OnePixel - border.z * k_OnePixel) * (spriteRect.width - border.x * k_OnePixel - border.z * k_OnePixel));
                }

                if (pivotOffset.y < border.y * k_OnePixel)
                {
                    y = Mathf.FloorToInt(spriteRect.y + pivotOffset.y);
                }
                else if (pivotOffset.y > rect.height - border.w * k_OnePixel)
                {
                    y = Mathf.FloorToInt(spriteRect.y + spriteRect.height - (rect.height - pivotOffset.y));
                }
                else
                {
                    y = Mathf.FloorToInt(spriteRect.y + border.y * k_OnePixel + (pivotOffset.y - border.y * k_OnePixel) / (rect.height - border.y * k_OnePixel - border.w * k_OnePixel) * (spriteRect.height - border.y * k_OnePixel - border.w * k_OnePixel));
                }

                break;

            default:

				// Proportional mapping: with a 64-pixel-wide sprite in a 128-wide rect, an offset
				// of 32 lands on texel 16, plus spriteRect.x.
				x = Mathf.FloorToInt(spriteRect.x + spriteRect.width * pivotOffset.x / rect.width);
                y = Mathf.FloorToInt(spriteRect.y + spriteRect.height * pivotOffset.y / rect.height);
                break;
        }

        try
        {
            Color color = _sprite.texture.GetPixel(x, y);
            // Any alpha above zero counts, so faint edges still take hits.
            return color.a > 0;
        }
        catch (UnityException e)
        {
            Debug.LogError("Mask texture not readable, set your sprite to Texture Type 'Advanced' and check 'Read/Write Enabled' " + e);
            Destroy(this);
            return false;
        }

    }
}
