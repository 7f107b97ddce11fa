/*
 * Serializable record holding the single top score saved as JSON.
 */
using UnityEngine;
[System.Serializable]
public class SaveData
{
    public int TopScore;
}
