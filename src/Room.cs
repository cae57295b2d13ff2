/*
 * Registers each room by name on Awake, hides all but the start room, which becomes current, and
 * finds rooms by name or child doors by name, returning null when none match.
 */
using System.Collections.Generic;
using UnityEngine;

public class Room : MonoBehaviour
{
    public bool startRoom;
    public float speedMul = 1;

    public static Room current;

    Door[] doors;

    static Dictionary<string, Room> rooms = new Dictionary<string, Room>();

    void Awake()
    {
        doors = GetComponentsInChildren<Door>();
        // A later room with the same name replaces the earlier entry.
        if (rooms.ContainsKey(name))
        {
            rooms[name] = this;
        }
        else
        {
            rooms.Add(name, this);
        }
        if (!startRoom)
            gameObject.SetActive(false);
        else
            current = this;
    }

    public static Room GetRoom(string name)
    {
        foreach (var key in rooms.Keys)
        {
            if (key == name)
            {
                return rooms[key];
            }
        }
        return null;
    }

    public Door GetDoor(string name)
    {
        foreach (var door in doors)
        {
            if (door.name == name)
            {
                return door;
            }
        }
        return null;
    }
}
