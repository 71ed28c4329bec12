/*
 * Keeps the game's save slots and settings in static fields and writes them with BinaryFormatter
 * under Application.persistentDataPath. The slot list goes to one file and the settings to
 * another. SaveGame2 and LoadGame handle a separate single-game file. getcurrentgame pads the slot
 * list with default games when it is too short. AutoSave shifts the first slots down so that slot
 * 0 keeps the live game.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public static class SaveLoad {
	public static List<Game> savedGames = new List<Game>();
    /// <summary>
    /// Index into savedGames for the game being played; getcurrentgame grows the list until this
    /// index exists.
    /// </summary>
    public static int currentgame = 0;
    public static Setting gameSetting = new Setting();

    public static Game getcurrentgame
    {
        get
        {
            // Pads with default games until the index exists: with an empty list and currentgame
            // 2, three games are added.
            while (savedGames.Count <= currentgame)
            {
                savedGames.Add(new Game("DefaultPlayerName", "DefaultCompany",string.Empty, 0));
               
            }
            return savedGames[currentgame];
        }
        set
        {
            // The setter does not pad, so the slot must already exist.
            savedGames[currentgame] = value;
        }
    }



    public static void SaveGame2(Game sa)
    {
        // The fsmtest current state name is stored on the game before it is written.
        sa.Eventdata = GameManager.Instance.fsmtest.currentStateName;
        Debug.Log(sa.Eventdata);
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath +  "/savedGames2.gd");
        bf.Serialize(file, sa);
        file.Close();
    }

    /// <summary>
    /// Writes the given Game to the same savedGames2.gd file as SaveGame2; gameSetting is not
    /// written here.
    /// </summary>
    public static void SaveSetting(Game sa)
    {
        sa.Eventdata = GameManager.Instance.fsmtest.currentStateName;
        Debug.Log(sa.Eventdata);
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + "/savedGames2.gd");
        bf.Serialize(file, sa);
        file.Close();
    }

    /// <summary>
    /// Replaces every slot with three default games and overwrites the slot file; the settings file
    /// is left untouched.
    /// </summary>
    public static void resetsavegame()
    {
        List<Game> tem = new List<Game>();
        tem.Add(new Game("DefaultPlayerName", "DefaultCompany", string.Empty, 0));
        tem.Add(new Game("DefaultPlayerName", "DefaultCompany", string.Empty, 0));
        tem.Add(new Game("DefaultPlayerName", "DefaultCompany", string.Empty, 0));
        savedGames = tem;
        
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + "/savedGames143.gd");
        bf.Serialize(file, savedGames);
        file.Close();
    }

    public static void Save(string eventname = ""){

        // An empty eventname records the state machine's current state; any other value is stored
        // as given.
        if (eventname == string.Empty)
        {
            getcurrentgame.Eventdata = GameManager.Instance.fsmtest.currentStateName;
        }else
        {
            getcurrentgame.Eventdata = eventname;
        }

        getcurrentgame.Gameovercount = GameManager.GameInstance.Gameovercount;

        // Slots and settings are written to two separate files, and File.Create recreates each one
        // from scratch.
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + "/savedGames143.gd");
        bf.Serialize(file, savedGames);
        file.Close();

        bf = new BinaryFormatter();
        file = File.Create(Application.persistentDataPath + "/savedSetting.gd");
        bf.Serialize(file, gameSetting);
        file.Close();
    }

    public static void AutoSave()
    {

        getcurrentgame.Eventdata = GameManager.Instance.fsmtest.currentStateName;
        getcurrentgame.Gameovercount = GameManager.GameInstance.Gameovercount;

        //Swap Auto save
        Debug.Log("before swap");
        printdate();
        // Copies slot 1 into slot 2 before copying slot 0 into slot 1, so the oldest copy is
        // dropped and no slot is overwritten before it is read; this needs at least three slots.
        savedGames[2] = new Game(savedGames[1]);
        savedGames[1] = new Game(savedGames[0]);
        Debug.Log("After Swap");
        printdate();
        

        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + "/savedGames143.gd");
        bf.Serialize(file, savedGames);
        file.Close();
    }

    static void printdate()
    {
        foreach (Game game in savedGames)
        {
            Debug.Log(game.Date);
        }
    }

	public static void Load() {
        if (File.Exists(Application.persistentDataPath + "/savedGames143.gd"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = File.Open(Application.persistentDataPath + "/savedGames143.gd", FileMode.Open);
            try
            {
                savedGames = (List<Game>)bf.Deserialize(file);
            }
            catch (System.Exception e)
            {
                // A file that cannot be read as a slot list is replaced in memory by three default
                // games; the file on disk stays as it is until the next save.
                Debug.LogWarning("Save Data Error, Creating New Save Data " + e);
                List<Game> tem = new List<Game>();
                tem.Add(new Game("DefaultPlayerName", "DefaultCompany", string.Empty, 0));
                tem.Add(new Game("DefaultPlayerName", "DefaultCompany", string.Empty, 0));
                tem.Add(new Game("DefaultPlayerName", "DefaultCompany", string.Empty, 0));
                savedGames = tem;
            }
            file.Close();
        }
        else
        {
            // With no slot file, the in-memory list is kept as it is.
            Debug.Log("File Not Found");
        }

        if (File.Exists(Application.persistentDataPath + "/savedSetting.gd"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = File.Open(Application.persistentDataPath + "/savedSetting.gd", FileMode.Open);
            try
            {
                gameSetting = (Setting)bf.Deserialize(file);
            }
            catch (System.Exception e)
            {
                Debug.LogWarning("Setting Error, Creating New Setting " + e);
                // A broken settings file likewise falls back to a new Setting.
                gameSetting = new Setting();
            }
            file.Close();
        }
        else
        {
            Debug.Log("File Not Found");
        }
	}


    public static Game LoadGame()
    {
        // Returns a default game when savedGames2.gd is missing or cannot be read.
        Game temp = new Game("DefaultPlayerName", "DefaultCompany",string.Empty, 0);
        if (File.Exists(Application.persistentDataPath + "/savedGames2.gd"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = File.Open(Application.persistentDataPath + "/savedGames2.gd", FileMode.Open);
            try
            {
                temp = (Game)bf.Deserialize(file);
            }
            catch (System.Exception e)
            {
                Debug.LogWarning("Save Data Error, Creating New Save Data " + e);
                temp = new Game("DefaultPlayerName", "DefaultCompany",string.Empty, 0);
            }
            file.Close();
        }
        return temp;
    }
}
