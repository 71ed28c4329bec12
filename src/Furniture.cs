/*
 * Serializable furniture record: name, price, type, description, comfort, level, unlock value,
 * four stat ints, two sprites and a demo flag.
 */
using UnityEngine;

[System.Serializable]
public class Furniture {
	public string _furnitureName ="Null";
	public float _furniturePrice;
	public furnituretype _furnitureType;
	[TextArea]
	public string _desc;
	public int _comfort;
	public int _level;
	public int _unlock;
	public int tech;
	public int usability;
	public int aesthetic;
	public int marketing;
	public Sprite _spriteimage;
	public Sprite _spriteimage2;
	public bool _excludeindemo;

	/// <summary>
	/// Properties exist only for name, description, price, type and comfort, each passing straight
	/// to its field; all other fields are used directly.
	/// </summary>
	public string FurnitureName{
		get {
			return _furnitureName;
		}
		set {
			_furnitureName = value;
		}
	}
	public string Description{
		get {
			return _desc;
		}
		set {
			_desc = value;
		}
	}
	public float FurniturePrice{
		get {
			return _furniturePrice;
		}
		set {
			_furniturePrice = value;
		}
	}
	public furnituretype FunitureType{
		get {
			return _furnitureType;
		}
		set {
			_furnitureType = value;
		}
	}
	public int Comfort{
		get {
			return _comfort;
		}
		set {
			_comfort = value;
		}
	}
}
