/*
 * The saves folder, Saves under the persistent data path, fixed when the class first loads.
 */
using UnityEngine;

public static class SaveLoadSystem
{
    public static string s_saveDir = Application.persistentDataPath + "/Saves";
}
