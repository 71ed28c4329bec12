/*
 * Contracts for dialogue trees: a speaking actor's name, portrait, colour, position and transform,
 * and a statement's text, audio clip and meta string.
 */
using UnityEngine;

namespace NodeCanvas.DialogueTrees
{
	public interface IDialogueActor
	{
		string name{get;}
		Texture2D portrait{get;}
		Sprite portraitSprite{get;}
		Color dialogueColor{get;}
		Vector3 dialoguePosition{get;}
		Transform transform{get;}
	}

	public interface IStatement
	{
		string text{get;}
		AudioClip audio{get;}
		string meta{get;}
	}
}
