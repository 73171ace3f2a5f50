/*
 * Holds one bubble's id, prefab name and position, rotation and scale.
 */
using UnityEngine;

public class BubbleConfigStruct
{
    public int id;
    public string prefabName;
    public Vector3 pos;
    public Vector3 rotate;
    public Vector3 scale;
}
