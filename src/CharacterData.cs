/*
 * Serializable record that pairs a character's sprite name and images with a gender.
 */
using UnityEngine;

[System.Serializable]
public class CharacterData {

	public string spritename;
	public Sprite spriteimage, spriteavatar;
    public Gender gender;

    void Start () {
		
	}
	
	void Update () {
		
	}
}
