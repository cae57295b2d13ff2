/*
 * Drives a first-person player. Each frame it snaps axis input into a movement direction, turns
 * the body, bobs the camera and the held tool, and cycles tools. Trigger contacts carry the player
 * through unlocked doors into another Room, set off rakes, or start the intro. Self keeps a single
 * instance, and GameOver stores its reason statically before loading the GameOver scene. Start
 * must run before tools change, since it fetches the material SetTool writes to.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour
{
    public float bounceSpeed = 2;
    public float bounceMagnitude = .5f;

    public new Camera camera;
    public GameObject toolQuad;

    public Text textLabel;
    public string[] genericMessages;

    public bool moving;

    List<Tool> tools = new List<Tool>();

    float bounce;
    float _bounceSpeed;

    int toolI;
    Material toolMaterial;

    float lastTextMessage = -1;

    public AudioClip doorClip;

    public static PlayerController Self;
    public static string gameOverType;

    void Awake()
    {
        // A second instance destroys its own object, so Self keeps the first.
        if (Self != null && Self != this)
        {
            DestroyImmediate(this.gameObject);
            return;
        }

        Self = this;

        // The tool quad stays hidden until the intro trigger reveals it.
        toolQuad.SetActive(false);
    }

    public string GetTool()
    {
        return tools[toolI].name;
    }

    // Start is called before the first frame update
    void Start()
    {
        textLabel.text = "";
        toolMaterial = toolQuad.GetComponent<Renderer>().material;

        AddTool("crowbar");
        SetTool(tools[0].name);
    }

    public void GameOver(string type)
    {
        gameOverType = type;
        SceneManager.LoadScene("GameOver");
    }

    public void ShowTextMessage(string message)
    {
        if (message == "$random")
        {
            // The integer Random.Range excludes its upper bound, so every index of genericMessages
            // can be picked.
            message = genericMessages[Random.Range(0, genericMessages.Length)];
        }
        textLabel.text = message;
        // Update uses this time to blank the label three seconds later.
        lastTextMessage = Time.time;
    }

    // tool selection check
    public void SetTool(string name)
    {
        // The current tool is stopped first; if no tool matches, toolI is unchanged and nothing
        // restarts.
        tools[toolI].Stop();
        for (int i = 0; i < tools.Count; i++)
        {
            if (tools[i].name == name)
            {
                toolI = i;
                tools[toolI].Start();
                toolMaterial.mainTexture = tools[i].GetTexture();
            }
        }
    }

    public void RemoveTool(string name)
    {
        for (int i = 0; i < tools.Count; i++)
        {
            if (tools[i].name == name)
            {
                // Switches to the first tool before removing the entry.
                SetTool(tools[0].name);
                tools.RemoveAt(i);
                return;
            }
        }
    }

    public void AddTool(string tool)
    {
        // Unknown names return without adding; a known name is added and selected at once.
        if (tool == "crowbar")
        {
            tools.Add(new CrowbarTool());
        }
        else if (tool == "aspirapolvere")
        {
            tools.Add(new AspirapolvereTool());
        }
        else if (tool == "bistecca")
        {
            tools.Add(new BisteccaTool());
        }
        else if (tool == "key")
        {
            tools.Add(new KeyTool());
        }
        else if (tool == "carKey")
        {
            tools.Add(new CarKeyTool());
        }
        else
        {
            return;
        }
        SetTool(tools[tools.Count - 1].name);
    }

    // Update is called once per frame
    void Update()
    {
        var rb = GetComponent<Rigidbody>();
        {
            var dir = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
            float deadzone = .2f;
            // Each axis snaps to -1, 0 or 1 past a 0.2 dead zone, e.g. 0.5 gives 1 and 0.1 gives
            // 0, so a diagonal has magnitude about 1.41.
            if (dir.x > deadzone)
                dir.x = 1;
            else if (dir.x < -deadzone)
                dir.x = -1;
            else
                dir.x = 0;
            if (dir.z > deadzone)
                dir.z = 1;
            else if (dir.z < -deadzone)
                dir.z = -1;
            else
                dir.z = 0;

            dir = transform.TransformDirection(dir);

            // Speed is 1.5 times the current room's multiplier.
            rb.velocity = dir * 1.5f * Room.current.speedMul;
            moving = dir.magnitude != 0;
        }

        // Horizontal2 turns the body by up to 2 degrees per frame.
        rb.MoveRotation(Quaternion.Euler(0, Input.GetAxis("Horizontal2") * 2, 0) * rb.rotation);

        // camera bounce and tool stuff
        if (!moving)
        {
            bounce = Mathf.SmoothDamp(bounce, 0, ref _bounceSpeed, 1 / bounceSpeed);
        }
        else
        {
            // The target ramps from 0 to 2 and wraps, e.g. bounceSpeed 2 at time 0.75 gives 1.5.
            float target = (Time.time * bounceSpeed % 2);
            bounce = Mathf.SmoothDamp(bounce, target, ref _bounceSpeed, (1 / bounceSpeed) / 2);
        }

        camera.transform.localPosition = Vector3.up * bounce * bounceMagnitude;
        // The tool moves against the camera: with magnitude 0.5, bounce 0 puts it at 0.35 and
        // bounce 1 at 0.1.
        toolQuad.transform.localPosition = Vector3.up * (.1f + ((1 - bounce) * bounceMagnitude) / 2);

        if (Input.GetButtonDown("NextTool"))
        {
            // Modulo wraps from the last tool back to the first.
            SetTool(tools[(toolI + 1) % tools.Count].name);
        }

        if (Input.GetButtonDown("PrevTool"))
        {
            int i = toolI - 1;
            if (i < 0) i = tools.Count - 1;
            SetTool(tools[i].name);
        }

        if (toolQuad.activeSelf)
        {
            tools[toolI].Update(toolQuad);
        }

        // A value of -1 means no message is showing.
        if (lastTextMessage >= 0 && Time.time - lastTextMessage > 3)
        {
            lastTextMessage = -1;
            textLabel.text = "";
        }
    }

    void OnTriggerStay(Collider other)
    {
        var door = other.GetComponent<Door>();
        if (door != null)
        {
            if (door.locked) return;

            // Passes only when the player faces into the door, within 40 degrees of its reversed
            // forward.
            if (Vector3.Angle(transform.forward, -door.transform.forward) > 40) return;

            // destination holds the room name, a comma, then the door name inside that room.
            string room = door.destination.Split(',')[0];
            string door2 = door.destination.Split(',')[1];

            Room.current.gameObject.SetActive(false);
            Room.current = Room.GetRoom(room);
            Room.current.gameObject.SetActive(true);
            Door newDoor = Room.current.GetDoor(door2);
            // Lands one unit in front of the target door and 1.6 up, facing its forward, which
            // fails that door's angle check and avoids bouncing back.
            transform.position = newDoor.transform.position + newDoor.transform.forward * 1 + Vector3.up * 1.6f;
            transform.rotation = newDoor.transform.rotation;

            AudioSource.PlayClipAtPoint(doorClip, transform.position);
        }

        var r = other.GetComponent<Rake>();
        if (r != null)
        {
            r.Trigger();
        }

        IntroTrigger t = other.GetComponent<IntroTrigger>();
        if (t != null)
        {
            // Destroying the trigger object makes the intro run only once.
            Destroy(other.gameObject);
            toolQuad.SetActive(true);
            ShowTextMessage("Finally home");
            GetComponent<AudioSource>().Play();
        }
    }
}
