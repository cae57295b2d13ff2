/*
 * Freezes the player when a rake is touched, plays an optional clip and swings the rake up, then
 * shrinks the player's collider and ends the game a second later.
 */
using System.Collections;
using UnityEngine;

public class Rake : MonoBehaviour
{
    bool triggered;

    Quaternion startRotation;

    public AudioClip clip;

    void Start()
    {
        startRotation = transform.localRotation;
    }

    public void Trigger()
    {
        // Makes repeated calls from OnTriggerStay do nothing.
        if (triggered) return;
        triggered = true;
        PlayerController.Self.enabled = false;
        PlayerController.Self.GetComponent<Rigidbody>().velocity = Vector3.zero;
        if (clip != null)
            AudioSource.PlayClipAtPoint(clip, transform.position);
        StartCoroutine(Rotate());
    }

    IEnumerator Rotate()
    {
        float t = 0;
        while (t < 1)
        {
            // At rate 4 the swing takes about a quarter second; t to the fourth power starts
            // slowly and snaps to 90 degrees.
            t += Time.deltaTime * 4;
            if (t > 1) t = 1;
            transform.localRotation = startRotation * Quaternion.Euler(Mathf.Pow(t, 4) * 90, 0, 0);
            yield return new WaitForEndOfFrame();
        }
        PlayerController.Self.GetComponent<CapsuleCollider>().height = .2f;
        PlayerController.Self.GetComponent<CapsuleCollider>().radius = .2f;
        PlayerController.Self.GetComponent<CapsuleCollider>().center = Vector3.up * .1f;

        yield return new WaitForSeconds(1);

        PlayerController.Self.GameOver("rake");
    }
}
