/*
 * Stores one hire advertisement option: name, description, price, employee amount, ratio, notable
 * stats and a sprite, each exposed through a plain property. The private fields carry
 * SerializeField so Unity serializes them and shows them in the inspector. _excludeindemo is
 * public and has no property.
 */
using UnityEngine;

[System.Serializable]
public class HireAds {
	
	[SerializeField]
	private string _name;
		
	/// <summary>
	/// TextArea makes the inspector edit the description in a multi-line box.
	/// </summary>
	[SerializeField] [TextArea]
	private string _desc;
		
	[SerializeField]
	private int _price;
		
	[SerializeField]
	private int _employeeAmmount = 0;

	[SerializeField]
	private int _ratio = 0;
	[SerializeField]
	private string[] _notableStats;

	[SerializeField]
	private Sprite _sprite;

	public bool _excludeindemo = false;

	public HireAds ()
	{
	}

	public string Name
	{
				get { return _name; }
				set { _name = value; }
		}

	public Sprite Sprite {
		get {
			return _sprite;
		}
		set {
			_sprite = value;
		}
	}

	public string Desc
	{
				get {return _desc;}
				set {_desc=value;}
		}

	public int Price
	{
				get {return _price;}
				set {_price=value;}
		}

	public int EmployeeAmmount
	{
				get {return _employeeAmmount;}
				set {_employeeAmmount=value;}
		}

	public int Ratio {
		get {
			return _ratio;
		}
		
		set {
			_ratio = value;
		}
	}
	
	public string[] NotableStats {
		get {
			return _notableStats;
		}
		
		set {
			_notableStats = value;
		}
	}

}
