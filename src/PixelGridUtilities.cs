using UnityEngine;

/// <summary>
/// Static helpers that snap positions to a grid whose spacing is 1 / pixelsToUnits world units,
/// e.g. 0.01 at the default 100.
/// </summary>
public class PixelGridUtilities
{
	// Tweakable epsilon
	private const float epsilon = 0.00001f;
	/// <summary>
	/// Sentinel returned when no snapped position can be worked out; SetPositionPP compares against
	/// it and then leaves the transform where it is.
	/// </summary>
	public static Vector3 invalidPosition = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
	
	
	// Get the pixel perfect position of a target transform
	/* T - Target transform
	 * pixelsToUnits - Pixel perfect calculations are based on a unit size of 0.01 in the Unity world, typically 100 pixels per unit
	 * relativeToCamera - Generate the pixel perfect position relative to the camera
	 */
	public static Vector3 GetPositionPP(Transform t, Camera relativeToCamera = null, float pixelsToUnits = 100f)
	{
		// The anchor is the bottom-left viewport corner of the given camera, or of Camera.main
		// when none is given.
		return GetPositionPP(t, GetAnchorPositionFromCamera(relativeToCamera), pixelsToUnits);
	}
	
	// Get the pixel perfect position of a target transform
	/* T - Target transform
	 * pixelsToUnits - Pixel perfect calculations are based on a unit size of 0.01 in the Unity world, typically 100 pixels per unit
	 * anchorPosition - Generate the pixel perfect position relative to a position
	 */
	public static Vector3 GetPositionPP(Transform t, Vector3 anchorPosition, float pixelsToUnits = 100f)
	{
		if(t == null)
		{
			Debug.Log ("Transform is null when trying to get pixel perfect position. Returning invalidPosition.");
			return invalidPosition;
		}
		// No anchor could be found (no camera), so there is no snapped position either.
		if(anchorPosition == invalidPosition)
			return invalidPosition;
		
		// If it has a renderer, use the bounds of the renderer
		Renderer renderer = t.GetComponent<Renderer>();
		// The Renderer is checked before the Camera, so an object with both is snapped by its
		// renderer bounds.
		if(renderer != null)
		{
			return GetPositionPP_Renderer(t, renderer, anchorPosition, pixelsToUnits);
		}
		
		
		// If the object has a camera component, use camera calculations
		Camera camera = t.GetComponent<Camera>();
		if(camera != null)
		{
			// This path ignores anchorPosition and snaps the transform's own position to the world
			// grid.
			return GetPositionPP_Camera(t, anchorPosition, pixelsToUnits);
		}
		
		// With neither component there is nothing to measure, so the caller gets the sentinel.
		return invalidPosition;
	}
	
	
	// Sprites, objects with a Renderer component
	// Find the offset we need to move our object to minimize the excess precision that is lost in needed conversions between pixels and world units
	private static Vector3 GetPositionPP_Renderer(Transform t, Renderer renderer, Vector3 anchorPosition, float pixelsToUnits = 100f)
	{
		// Calculate the grid spacing
		float gridSpacing = 1f / pixelsToUnits;
		// Calculate the distance from the anchor position
		Vector3 offset = renderer.bounds.min - anchorPosition;
		// Find the remainder of a (Renderer Minimum / Pixel Grid Size)
        Vector3 remainder = new Vector3((offset.x % gridSpacing), (offset.y % gridSpacing), 0);
		
		// Only x and y are snapped; the remainder's z is 0, so z is kept.
		return GetPositionPP_Offset(t, remainder, gridSpacing);
	}
	
	
	// Cameras
	// Find the offset we need to move our object to minimize the excess precision that is lost in needed conversions between pixels and world units
	private static Vector3 GetPositionPP_Camera(Transform t, Vector3 anchorPosition, float pixelsToUnits = 100f)
	{
		// Calculate the grid spacing
		float gridSpacing = 1f / pixelsToUnits;
		// Find the remainder of a (Target Transform Position / Pixel Grid Size)
		Vector3 remainder;
		// C# % keeps the sign of the dividend, e.g. -0.537 % 0.01 is about -0.007, so remainders
		// can be negative; the offset step handles both signs.
		remainder.x = t.position.x % gridSpacing;
		remainder.y = t.position.y % gridSpacing;
		// Append 0 to Z value
		remainder.z = 0f;
		
		return GetPositionPP_Offset(t, remainder, gridSpacing);
	}
	
	
	// Get the Pixel Perfect Position given an offset amount
	private static Vector3 GetPositionPP_Offset(Transform t, Vector3 offset, float gridSpacing)
	{
		// If the object already sits on the grid on both axes, leave it where it is
		if((gridSpacing - Mathf.Abs(offset.x) < epsilon || Mathf.Abs(offset.x) < epsilon) &&
		   (gridSpacing - Mathf.Abs(offset.y) < epsilon || Mathf.Abs(offset.y) < epsilon))
		{
			// Float % can return a value just under gridSpacing instead of 0, so remainders within
			// epsilon of either end count as on the grid.
			return t.position;
		}
		
		// Depending on which direction we're off in, move the object towards the nearest grid location
		if (Mathf.Abs (offset.x) > gridSpacing * 0.5f)
		{
			// A remainder over half a step is turned into its complement, e.g. 0.007 becomes
			// -0.003 on a 0.01 grid, so the object moves up by 0.003 to the next line rather than
			// down by 0.007.
			offset.x += Mathf.Sign (offset.x) * -1f * gridSpacing;
		}
		
		// Depending on which direction we're off in, move the object towards the nearest grid location
		if (Mathf.Abs (offset.y) > gridSpacing * 0.5f)
		{
			offset.y += Mathf.Sign (offset.y) * -1f * gridSpacing;
		}
		
		// The offset's z is always 0, so depth never changes.
		return t.position - offset;
	}
	
	
	
	
	// Make the position of a target transform pixel perfect
	/* T - Target transform
	 * pixelsToUnits - Pixel perfect calculations are based on a unit size of 0.01 in the Unity world, typically 100 pixels per unit
	 * relativeToCamera - Generate the pixel perfect position relative to the camera
	 */
	public static void MakePositionPP(Transform t, Camera relativeToCamera = null, float pixelsToUnits = 100f)
	{
		// Snaps the transform in place at its current position.
		SetPositionPP(t, t.position, relativeToCamera, pixelsToUnits);
	}
	
	// Make the position of a target transform pixel perfect
	/* T - Target transform
	 * pixelsToUnits - Pixel perfect calculations are based on a unit size of 0.01 in the Unity world, typically 100 pixels per unit
	 * anchorPosition - Generate the pixel perfect position relative to a position
	 */
	public static void MakePositionPP(Transform t, Vector3 anchorPosition, float pixelsToUnits = 100f)
	{
		SetPositionPP(t, t.position, anchorPosition, pixelsToUnits);
	}
	
	
	// Set the position of a target transform to a new position using pixel perfect positioning
	/* T - Target transform
	 * position - The position to be made pixel perfect
	 * pixelsToUnits - Pixel perfect calculations are based on a unit size of 0.01 in the Unity world, typically 100 pixels per unit
	 * relativeToCamera - Generate the pixel perfect position relative to a camera
	 */
	public static void SetPositionPP(Transform t, Vector3 position, Camera relativeToCamera = null, float pixelsToUnits = 100f)
	{
		SetPositionPP(t, position, GetAnchorPositionFromCamera(relativeToCamera), pixelsToUnits);
	}
	
	// Set the position of a target transform to a new position using pixel perfect positioning
	/* T - Target transform
	 * position - The position to be made pixel perfect
	 * pixelsToUnits - Pixel perfect calculations are based on a unit size of 0.01 in the Unity world, typically 100 pixels per unit
	 * anchorPosition - Generate the pixel perfect position relative to a position
	 */
	public static void SetPositionPP(Transform t, Vector3 position, Vector3 anchorPosition, float pixelsToUnits = 100f)
	{
		if(t == null)
		{
			Debug.Log ("Transform is null when trying to set pixel perfect position");
			return;
		}
		
		// Set the target position of the transform
		t.position = position;
		
		// Now find the pixel perfect position at that location
		Vector3 pixelPerfectPosition = GetPositionPP(t, anchorPosition, pixelsToUnits);
		// If it isn't the invalid position, assign it to the target transform position
		if(pixelPerfectPosition != invalidPosition)
		{
			// The target position is written first because the snap reads the transform's bounds
			// or position at that spot; without a snap the object stays at the unsnapped target.
			t.position = pixelPerfectPosition;
		}
	}

    /// <summary>
    /// Snaps t and every descendant that has a Renderer, each on its own; inactive ones only when
    /// includeInactive is set.
    /// </summary>
    public static void FixChildrenPositionPP(Transform t, Camera relativeToCamera = null, bool includeInactive = false, float pixelsToUnits = 100f)
    {
        if (t == null)
        {
            Debug.Log("Transform is null when trying to set children's pixel perfect position");
            return;
        }

        foreach(Renderer r in t.GetComponentsInChildren<Renderer>(includeInactive))
        {
            MakePositionPP(r.transform, relativeToCamera, pixelsToUnits);
        }
    }
	
	private static Vector3 GetAnchorPositionFromCamera(Camera camera)
	{
		if(camera == null)
		{
			camera = Camera.main;
			
			if(camera == null)
			{
				Debug.LogError("No camera parameter given and main camera could not be found. Can't get pixel-perfect position. Returning invalidPosition.");
				return invalidPosition;
			}
		}
		
		// Viewport (0,0) is the camera's bottom-left corner, so the grid lines up with the screen
		// edge rather than the world origin.
		return camera.ViewportToWorldPoint(Vector3.zero);
	}
}
