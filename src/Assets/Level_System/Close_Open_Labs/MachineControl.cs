/*
 * Starts the signal through the pipe-and-door network from the machine's own position. It probes
 * in the four axis directions and hands each hit to a PipeControl or DoorControl, which carry the
 * chain on and open every door reached. The probe runs once at startup. It runs again each time
 * the rune mode switches from active back to inactive, which reopens the doors DoorControl closes
 * while the runes are active.
 */
using UnityEngine;

public class MachineControl : MonoBehaviour
{
    private RuneController runeCheck;
    /// <summary>
    /// Latch set while the runes are active, so the re-probe runs once each time they switch off
    /// rather than every frame.
    /// </summary>
    private bool checkTime;

    private void Start()
    {
        // The first probe does not read runeCheck, so it can run before the lookup below.
        PipeCheck();
        DoorCheck();

        runeCheck = FindObjectOfType<RuneController>();
    }

    // Update is called once per frame
    void Update()
    {
        // Example: the runes turn on, so the second test sets checkTime. When they later turn off,
        // this branch re-probes once and clears it, and it stays idle until the runes have been on
        // again.
        if (!runeCheck.isActive && checkTime)
        {
            PipeCheck();
            DoorCheck();
            checkTime = false;
        }
        if (runeCheck.isActive && !checkTime) 
            checkTime = true;
    }

    private void PipeCheck()
    {
        Vector2 checkPoint = new Vector2(transform.position.x, transform.position.y);
        // Each line reaches 0.6 units from the centre to the right, up, left and down. Every
        // direction that meets a Pipe-layer collider starts its own chain, so up to four chains
        // run.
        Vector2 raycastEnd = new Vector2(transform.position.x + 0.6f, transform.position.y);
        Vector2 raycastEnd2 = new Vector2(transform.position.x, transform.position.y + 0.6f);
        Vector2 raycastEnd3 = new Vector2(transform.position.x - 0.6f, transform.position.y);
        Vector2 raycastEnd4 = new Vector2(transform.position.x, transform.position.y - 0.6f);
        int layerMask = LayerMask.NameToLayer("Pipe");

        RaycastHit2D right = Physics2D.Linecast(checkPoint, raycastEnd, 1 << layerMask);
        RaycastHit2D up = Physics2D.Linecast(checkPoint, raycastEnd2, 1 << layerMask);
        RaycastHit2D left = Physics2D.Linecast(checkPoint, raycastEnd3, 1 << layerMask);
        RaycastHit2D down = Physics2D.Linecast(checkPoint, raycastEnd4, 1 << layerMask);

        if (right)
        {
            GameObject connectionTrigger = right.collider.gameObject;
            // The hit is a pipe's connection trigger; the pipe carries the signal on from its
            // other end, first through pipes and then into doors.
            PipeControl pipe = connectionTrigger.transform.parent.gameObject.GetComponent<PipeControl>();
            pipe.PipeCheck(connectionTrigger);
            pipe.DoorCheck(connectionTrigger);
        }
        if (up)
        {
            GameObject connectionTrigger = up.collider.gameObject;
            PipeControl pipe = connectionTrigger.transform.parent.gameObject.GetComponent<PipeControl>();
            pipe.PipeCheck(connectionTrigger);
            pipe.DoorCheck(connectionTrigger);
        }
        if (left)
        {
            GameObject connectionTrigger = left.collider.gameObject;
            PipeControl pipe = connectionTrigger.transform.parent.gameObject.GetComponent<PipeControl>();
            pipe.PipeCheck(connectionTrigger);
            pipe.DoorCheck(connectionTrigger);
        }
        if (down)
        {
            GameObject connectionTrigger = down.collider.gameObject;
            PipeControl pipe = connectionTrigger.transform.parent.gameObject.GetComponent<PipeControl>();
            pipe.PipeCheck(connectionTrigger);
            pipe.DoorCheck(connectionTrigger);
        }
    }

    private void DoorCheck()
    {
        Vector2 checkPoint = new Vector2(transform.position.x, transform.position.y);
        // Door probes reach 1 unit instead of 0.6, so a door connection can sit further from the
        // machine than a pipe connection.
        Vector2 raycastEnd = new Vector2(transform.position.x + 1f, transform.position.y);
        Vector2 raycastEnd2 = new Vector2(transform.position.x, transform.position.y + 1f);
        Vector2 raycastEnd3 = new Vector2(transform.position.x - 1f, transform.position.y);
        Vector2 raycastEnd4 = new Vector2(transform.position.x, transform.position.y - 1f);
        int layerMask = LayerMask.NameToLayer("Door");

        RaycastHit2D right = Physics2D.Linecast(checkPoint, raycastEnd, 1 << layerMask);
        RaycastHit2D up = Physics2D.Linecast(checkPoint, raycastEnd2, 1 << layerMask);
        RaycastHit2D left = Physics2D.Linecast(checkPoint, raycastEnd3, 1 << layerMask);
        RaycastHit2D down = Physics2D.Linecast(checkPoint, raycastEnd4, 1 << layerMask);

        if (right)
        {
            GameObject connectionTrigger = right.collider.gameObject;
            DoorControl door = connectionTrigger.transform.parent.gameObject.GetComponent<DoorControl>();
            // The door opens before probing onward from every connection except the one hit here.
            door.OpenDoor();
            door.PipeCheck(connectionTrigger);
            door.DoorCheck(connectionTrigger);
        }
        if (up)
        {
            GameObject connectionTrigger = up.collider.gameObject;
            DoorControl door = connectionTrigger.transform.parent.gameObject.GetComponent<DoorControl>();
            door.OpenDoor();
            door.PipeCheck(connectionTrigger);
            door.DoorCheck(connectionTrigger);
        }
        if (left)
        {
            GameObject connectionTrigger = left.collider.gameObject;
            DoorControl door = connectionTrigger.transform.parent.gameObject.GetComponent<DoorControl>();
            door.OpenDoor();
            door.PipeCheck(connectionTrigger);
            door.DoorCheck(connectionTrigger);
        }
        if (down)
        {
            GameObject connectionTrigger = down.collider.gameObject;
            DoorControl door = connectionTrigger.transform.parent.gameObject.GetComponent<DoorControl>();
            door.OpenDoor();
            door.PipeCheck(connectionTrigger);
            door.DoorCheck(connectionTrigger);
        }
    }
}
