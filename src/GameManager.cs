/*
 * Keeps one scene-surviving manager that holds the player's progress in public fields and mirrors
 * it to a binary file under Application.persistentDataPath. Awake claims the singleton and loads
 * the file, falling back to saved defaults when loading fails. Start then widens the drum flags to
 * 12 entries and saves. Callers change the public fields and call SaveGameData, which copies them
 * into the GameData record before writing.
 */
using System;
using System.IO;
using UnityEngine;

public class GameManager : MonoBehaviour {

    public static GameManager instance;

    private GameData gameData;
    
    [HideInInspector] public int noteScore;
    [HideInInspector] public int highScore;
    [HideInInspector] public int gameCount;
    [HideInInspector] public int selectedIndex;
    [HideInInspector] public bool[] drums;
    /// <summary>
    /// Appended straight to persistentDataPath, so it carries its own leading slash.
    /// </summary>
    private string dataPath = "/GameData.dat";

    [HideInInspector] public bool playSound = true;

    void Awake()
    {
        MakeSingleton();
        InitializeGameData();
    }

    void Start()
    {
        print(Application.persistentDataPath + dataPath);

        // Array.Resize keeps the existing flags and fills new slots with false, so an 8-entry
        // default becomes 12 entries with only drum 0 set.
        if(drums.Length <= 11)
        {
            Array.Resize(ref drums, 12);

            SaveGameData();
        }
    }

    void MakeSingleton()//현재 game manager 본체가 있는지 본체 없으면 instance에 할당 ...
    {
        // A later copy, such as one in a reloaded scene, destroys its own GameObject so instance
        // keeps the first.
        if (instance != null)
        {
            Destroy(this.gameObject);
        }
        else if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
    }


    void InitializeGameData()
    {
        LoadGameData();

        // gameData stays null when the file is missing, unreadable or fails the drum-count check,
        // so each of these resets progress to the defaults below.
        if(gameData == null)
        {
            noteScore = 0;
            highScore = 0;
            selectedIndex = 0;
            gameCount = 0;
            drums = new bool[8];
            drums[0] = true;
            for (int i = 1; i < drums.Length; i++)
                drums[i] = false;

            gameData = new GameData();

            gameData.NoteScore = noteScore;
            gameData.HighScore = highScore;
            gameData.Drums = drums;
            gameData.SelectedIndex = selectedIndex;
            gameData.GameCount = gameCount;

            SaveGameData();
        }
    }


    public void SaveGameData()
    {
        FileStream file = null;
        try
        {
            // File.Create truncates any existing file; if gameData is null, nothing is written and
            // the file is left empty.
            file = File.Create(Application.persistentDataPath + dataPath);
            if (gameData != null)
            {
                gameData.Drums = drums;
                gameData.NoteScore = noteScore;
                gameData.HighScore = highScore;
                gameData.SelectedIndex = selectedIndex;
                gameData.GameCount = gameCount;

                // The write order must match the reads in LoadGameData: four Int32 values, a drum
                // count, then one bool per drum.
                BinaryWriter writer = new BinaryWriter(file);
                writer.Write(gameData.NoteScore);
                writer.Write(gameData.HighScore);
                writer.Write(gameData.GameCount);
                writer.Write(gameData.SelectedIndex);
                bool[] savedDrums = gameData.Drums ?? new bool[0];
                writer.Write(savedDrums.Length);
                for (int i = 0; i < savedDrums.Length; i++)
                    writer.Write(savedDrums[i]);
                writer.Flush();
            }
                
            
        }
        catch (Exception)
        {

            // Errors reach the caller after finally has closed the file.
            throw;
        }
        finally
        {
            if (file != null)
                file.Close();
        }
    }

    public void LoadGameData()
    {
        FileStream file = null;
        try
        {
            file = File.Open(Application.persistentDataPath + dataPath, FileMode.Open);

            BinaryReader reader = new BinaryReader(file);
            GameData loadedData = new GameData();
            loadedData.NoteScore = reader.ReadInt32();
            loadedData.HighScore = reader.ReadInt32();
            loadedData.GameCount = reader.ReadInt32();
            loadedData.SelectedIndex = reader.ReadInt32();
            int drumCount = reader.ReadInt32();
            // A count larger than the file cannot be real, since each flag takes at least one
            // byte. Returning here leaves gameData and the public fields unchanged.
            if (drumCount < 0 || drumCount > file.Length)
                return;
            bool[] loadedDrums = new bool[drumCount];
            for (int i = 0; i < drumCount; i++)
                loadedDrums[i] = reader.ReadBoolean();
            loadedData.Drums = loadedDrums;

            gameData = loadedData;

            if (gameData != null) {
                noteScore = gameData.NoteScore;
                highScore = gameData.HighScore;
                drums = gameData.Drums;
                selectedIndex = gameData.SelectedIndex;
                gameCount = gameData.GameCount;
            }

                
        }
        catch (Exception)
        {

            // Any read error, including a missing file or data that ends early, is swallowed, and
            // the fields keep their previous values.
            return;
        }
        finally
        {
            if (file != null)
                file.Close();
        }

    }


}
