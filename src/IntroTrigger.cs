using UnityEngine;

// Only marks the intro trigger; PlayerController.OnTriggerStay does the rest.
public class IntroTrigger : MonoBehaviour
{
}
