/*
 * Holds Sfx and Bgm levels, both starting at 1.0, each with an enable flag that starts true. The
 * constructor sets the same values as the field initializers.
 */
using UnityEngine;

[System.Serializable]
public class Setting {

	private float _sfx =1.0f;
	private float _bgm =1.0f;
	private bool _sfxenable = true;

	private bool _bgmenable = true;
	

	
	public Setting()
	{
		Sfx=1.0f;
		Bgm=1.0f;
		Sfxenable = true;
		Bgmenable = true;
	}
	
	public float Sfx
	{
				get { return _sfx;}
				set { _sfx=value;}
		}

	public float Bgm
	{
				get {return _bgm;}
				set { _bgm = value;}
		}
	
	public bool Sfxenable
	{
		get { return _sfxenable; }
		set { _sfxenable = value; }
	}

	public bool Bgmenable
	{
				get { return _bgmenable; }
				set { _bgmenable = value; }
		}
	

		}
