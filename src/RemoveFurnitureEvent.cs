/*
 * Deletes one randomly chosen piece of furniture among those acquired recently, and does nothing
 * when none qualify.
 */
using NodeCanvas.Framework;
using System.Collections.Generic;
using UnityEngine;

public class RemoveFurnitureEvent : ActionTask {
    List<Furniture> fpool = new List<Furniture>();
    protected override void OnExecute() {
        fpool = new List<Furniture>();
        foreach(furnituredatehelper f in GameManager.GameInstance.CompanyProperties.FurnitureList) {
           // The broken event's FurnitureMinimumMonth counts 30-day months: a value of 2 keeps
           // furniture younger than 60 days, which is then looked up in DataStore by its
           // furnitureindex.
           if((GameManager.Instance.Date - f.datejoined).TotalDays < GameManager.Instance.geteventparam(eventname.broken, unlocktrigger.FurnitureMinimumMonth) * 30) {
                fpool.Add(DataStore.Instance.FurnitureList[f.furnitureindex]);
            }
        }
        if(fpool.Count > 0) {
            GameManager.Instance.DeleteFurniture(fpool[Random.Range(0, fpool.Count)]);
        }  
        base.OnExecute();
        EndAction(true);
    }
}
