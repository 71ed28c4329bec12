using UnityEngine;

/// <summary>
/// The cursor textures set in the inspector (GameProperties.customization).
/// </summary>
[System.Serializable]
public class customcursor
{
    public Texture2D normalcursor;
    public Texture2D hovercursor;
    public Texture2D dragcursor;
}
