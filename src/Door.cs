using UnityEngine;

public class Door : MonoBehaviour
{
    public bool locked;
    // "room,door": the room to go to and the door there that the player comes out of.
    public string destination;
}
