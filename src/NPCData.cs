/*
 * Serializable record of an NPC's name, email and sprite, plus a NodeCanvas FSM for its trait.
 */
using NodeCanvas.StateMachines;
using System;
using UnityEngine;

[Serializable]
public class NPCData
{
    public string NPCName;
    public string NPCEmail;
    public Sprite NPCSprite;
    public FSM npcTrait;
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
