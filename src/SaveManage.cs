/*
 * Stores the top score between scenes. Callers load the file into the public data field, read
 * data.TopScore, and write a new score when needed. Saving replaces the in-memory record as well
 * as the file.
 */
using System.IO;
using UnityEngine;


/// <summary>
/// Reads and writes the top score as JSON in persistentDataPath; the overloads without a filename use
/// the filename field.
/// </summary>
public class SaveManage : MonoBehaviour
{

    public string filename = "topScore.json";

    public SaveData data;

    void Start()
    {
        
    }


    /// <summary>
    /// Only affects later calls that take no filename.
    /// </summary>
    public void SetFilename(string newFilename)
    {
        filename = newFilename;
    }

    public void SaveGameDataJSON(int newTopScore)
    {
        SaveGameDataJSON(filename, newTopScore);
    }

    public void SaveGameDataJSON(string saveFilename, int newTopScore)
    {
        // Each save builds a fresh record, so any other values in data are not kept.
        data = new SaveData
        {
            TopScore = newTopScore,
        };

        string json = JsonUtility.ToJson(data);

        string filePath = Path.Combine(Application.persistentDataPath, saveFilename);
        // Creates the file, or overwrites it if it already exists.
        File.WriteAllText(filePath, json);
    }

    public void LoadGameDataJSON()
    {
        LoadGameDataJSON(filename);
    }

    public void LoadGameDataJSON(string saveFilename)
    {
        string filePath = Path.Combine(Application.persistentDataPath, saveFilename);

        // If the file is missing, data keeps its previous value and only a warning is logged.
        if (File.Exists(filePath))
        {
            string json = File.ReadAllText(filePath);
            data = JsonUtility.FromJson<SaveData>(json);
        }
        else
        {
            Debug.LogWarning($"Save file not found at: {filePath}");
        }
    }
}
