/*
 * Takes a user increment out of the game total when constructed and pays it back in halving steps:
 * 5 comes back as 3, then 1, then 1, after which isdone is true.
 */
using UnityEngine;

[System.Serializable]
public class UserIncrementProggress{
    float totaluserincrement;
    public UserIncrementProggress(float increment)
    {
        totaluserincrement = increment;
        GameManager.GameInstance.Userincrement -= increment;
    }

    void Start()
    {

    }

    public void incrementproggress()
    {
        float temp = Mathf.Max(Mathf.CeilToInt(totaluserincrement / 2), 1);
        temp = Mathf.Min(temp, totaluserincrement);
        totaluserincrement -= temp;
        GameManager.GameInstance.Userincrement += temp;
    }

    public bool isdone()
    {
        return totaluserincrement == 0;
    }

    void Update()
    {

    }
}
