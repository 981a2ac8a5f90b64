/*
 * Inspector-serializable data linking a map layer name to a prefab, with optional per-object
 * prefab entries.
 */
using UnityEngine;


[System.Serializable]
public class tmxMapBuildingObject
{
    public string layerName;
    public GameObject prefab;
    [Tooltip("Use if want to load prefabv for all object on layer when you still have per Object data")]
    public bool LoadDefaultObject;
    public tmxMapBuildingPerObject[] perObject;
}
[System.Serializable]
public class tmxMapBuildingPerObject
{
    public string objectName;
    public GameObject prefab;
    /// <summary>
    /// Uses the same type as its parent, so entries can nest inside one another.
    /// </summary>
    public tmxMapBuildingPerObject[] perObjectType;
}
