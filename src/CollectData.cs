/*
 * Pairs an id and a state with a collectCell; InitData sets all three at once.
 */
using UnityEngine;
using Config;

public class CollectData
{
    public collectCell cell;
    public int id;
    public int state = 1;
    
    public void InitData(int _id, collectCell _cell, int _state)
    {
        cell = _cell;
        state = _state;
        id = _id;
    }
}
