/*
 * Holds a float that is clamped into a min and max range whenever Value is assigned.
 */
using UnityEngine;

[System.Serializable]
public class FloatWithMax {

	float _value;
	float _min;
	float _max = float.MaxValue;

    public FloatWithMax(){

    }

    public FloatWithMax(float _value = 0, float _min = 0, float _max = float.MaxValue)
    {
        // Bounds are set before Value so that Value clamps against them; changing Min or Max later
        // does not re-clamp the stored value.
        Min = _min;
        Max = _max;
        Value = _value;
    }

	public float Min { 
		get { return _min; }
		set { _min = value; }  
	}

	public float Max { 
		get { return _max; }
		set { _max = value; }  
	}

	public float Value { 
		get { return _value; }
		set { _value = Mathf.Clamp(value, _min, _max); }  
	}


}
