/*
 * Opens a door when a signal reaches it through pipes or other doors, passes the signal on from
 * its four connection points, and shuts the door again while the rune mode is active. OpenDoor
 * removes the blocking wall collider and plays the open clip. PipeCheck and DoorCheck probe every
 * connection except the one the signal came in through. A Pipe-layer hit goes to that pipe's
 * PipeControl, and a Door-layer hit goes to the next DoorControl, which opens and repeats the
 * probe. The shared checkPoint field carries each probe position into PipeBoxcast or DoorBoxcast,
 * so it must be set right before each call.
 */
using UnityEngine;

public class DoorControl : MonoBehaviour
{
    public GameObject wallCollider;

    public Animator animControl;
    /// <summary>
    /// Looked up once in Awake; Update reads its isActive flag every frame.
    /// </summary>
    private RuneController runeCheck;
    public string openAnim;
    public string closeAnim;

    public Transform connectionOne;
    public Transform connectionTwo;
    public Transform connectionThree;
    public Transform connectionFour;

    Vector2 checkPoint;

    private void Awake()
    {
        wallCollider.SetActive(true);
        // Normalized time 1 jumps straight to the end of the close clip, so the door shows fully
        // closed at load without playing the motion; the wall collider starts on to match.
        animControl.Play(closeAnim, 0, 1.0f);

        runeCheck = FindObjectOfType<RuneController>();
    }

    // Update is called once per frame
    void Update()
    {
        if (runeCheck.isActive)
        {
            // Only a door whose open clip is current gets closed, so closed doors are not replayed
            // every frame while the runes stay active.
            if (animControl.GetCurrentAnimatorStateInfo(0).IsName(openAnim))
            {
                CloseDoor();
            }
        }
    }

    public void OpenDoor()
    {
        wallCollider.SetActive(false);
        animControl.Play(openAnim);
    }

    /// <summary>
    /// Turning the wall collider back on makes the closed door block movement again.
    /// </summary>
    private void CloseDoor()
    {
        wallCollider.SetActive(true);
        animControl.Play(closeAnim);
    }

    public void PipeCheck(GameObject connectionTrigger)
    {
        // Taking this door's connections off the Door layer during the probe stops the pipe found
        // below from running its DoorCheck back into this door; the layers are put back at the
        // end.
        connectionOne.gameObject.layer = LayerMask.NameToLayer("Default");
        connectionTwo.gameObject.layer = LayerMask.NameToLayer("Default");
        connectionThree.gameObject.layer = LayerMask.NameToLayer("Default");
        connectionFour.gameObject.layer = LayerMask.NameToLayer("Default");

        // The incoming connection is matched by name, so the connection objects must be named
        // "Connection 1" to "Connection 4" exactly; any other trigger name probes all four.
        if(connectionTrigger.name != "Connection 1")
        {
            checkPoint = new Vector2(connectionOne.position.x, connectionOne.position.y);

            PipeBoxcast();
        }
        if (connectionTrigger.name != "Connection 2")
        {
            checkPoint = new Vector2(connectionTwo.position.x, connectionTwo.position.y);

            PipeBoxcast();
        }
        if (connectionTrigger.name != "Connection 3")
        {
            checkPoint = new Vector2(connectionThree.position.x, connectionThree.position.y);

            PipeBoxcast();
        }
        if (connectionTrigger.name != "Connection 4")
        {
            checkPoint = new Vector2(connectionFour.position.x, connectionFour.position.y);

            PipeBoxcast();
        }

        connectionOne.gameObject.layer = LayerMask.NameToLayer("Door");
        connectionTwo.gameObject.layer = LayerMask.NameToLayer("Door");
        connectionThree.gameObject.layer = LayerMask.NameToLayer("Door");
        connectionFour.gameObject.layer = LayerMask.NameToLayer("Door");
    }

    private void PipeBoxcast()
    {
        // NameToLayer gives a layer index, and 1 << index turns it into the bitmask BoxCast
        // expects.
        int layerMask = LayerMask.NameToLayer("Pipe");

        // A zero-length cast of a 0.5 by 0.5 box acts as an overlap test at checkPoint; the
        // direction has no effect.
        RaycastHit2D hitCheck = Physics2D.BoxCast(checkPoint, new Vector2(0.5f, 0.5f), 0f, Vector2.right, 0f, 1 << layerMask);

        if (hitCheck)
        {
            GameObject connectionTrigger = hitCheck.collider.gameObject;

            // The hit collider is a connection trigger whose parent object must carry PipeControl.
            PipeControl pipe = connectionTrigger.transform.parent.gameObject.GetComponent<PipeControl>();

            pipe.PipeCheck(connectionTrigger);
            pipe.DoorCheck(connectionTrigger);
        }
    }

    public void DoorCheck(GameObject connectionTrigger)
    {
        // Same layer swap as PipeCheck: with this door's connections on Default, the Door-layer
        // probe cannot hit the door itself.
        connectionOne.gameObject.layer = LayerMask.NameToLayer("Default");
        connectionTwo.gameObject.layer = LayerMask.NameToLayer("Default");
        connectionThree.gameObject.layer = LayerMask.NameToLayer("Default");
        connectionFour.gameObject.layer = LayerMask.NameToLayer("Default");

        if (connectionTrigger.name != "Connection 1")
        {
            checkPoint = new Vector2(connectionOne.position.x, connectionOne.position.y);

            DoorBoxcast();
        }
        if (connectionTrigger.name != "Connection 2")
        {
            checkPoint = new Vector2(connectionTwo.position.x, connectionTwo.position.y);

            DoorBoxcast();
        }
        if (connectionTrigger.name != "Connection 3")
        {
            checkPoint = new Vector2(connectionThree.position.x, connectionThree.position.y);

            DoorBoxcast();
        }
        if (connectionTrigger.name != "Connection 4")
        {
            checkPoint = new Vector2(connectionFour.position.x, connectionFour.position.y);

            DoorBoxcast();
        }

        connectionOne.gameObject.layer = LayerMask.NameToLayer("Door");
        connectionTwo.gameObject.layer = LayerMask.NameToLayer("Door");
        connectionThree.gameObject.layer = LayerMask.NameToLayer("Door");
        connectionFour.gameObject.layer = LayerMask.NameToLayer("Door");
    }

    private void DoorBoxcast()
    {
        int layerMask = LayerMask.NameToLayer("Door");

        RaycastHit2D hitCheck = Physics2D.BoxCast(checkPoint, new Vector2(0.5f, 0.5f), 0f, Vector2.right, 0f, 1 << layerMask);

        if (hitCheck)
        {
            GameObject connectionTrigger = hitCheck.collider.gameObject;

            DoorControl door = connectionTrigger.transform.parent.gameObject.GetComponent<DoorControl>();

            door.OpenDoor();
            // The next door opens first, then probes onward from every connection except the one
            // that touched this door.
            door.PipeCheck(connectionTrigger);
            door.DoorCheck(connectionTrigger);
        }

    }
}
