/*
 * Carries the signal along a two-ended pipe. Given the connection trigger it was reached through,
 * it probes at the other end for the next pipe or a door and passes the signal on. MachineControl,
 * DoorControl and other pipes call PipeCheck and then DoorCheck in that order.
 */
using UnityEngine;

public class PipeControl : MonoBehaviour
{
    public Transform connectionOne;
    public Transform connectionTwo;

    private Vector2 checkPoint;

    public void PipeCheck(GameObject connection)
    {
        // Arrival at "Connection 1" probes from connectionTwo; any other name probes from
        // connectionOne.
        if (connection.name == "Connection 1")
            checkPoint = new Vector2(connectionTwo.position.x, connectionTwo.position.y);
        else
            checkPoint = new Vector2(connectionOne.position.x, connectionOne.position.y);

        // Taking both ends off the Pipe layer during the cast stops it from hitting this pipe's
        // own triggers; they go back to Pipe before the signal moves on.
        connectionOne.gameObject.layer = LayerMask.NameToLayer("Default");
        connectionTwo.gameObject.layer = LayerMask.NameToLayer("Default");

        int layerMask = LayerMask.NameToLayer("Pipe");

        RaycastHit2D hitCheck = Physics2D.BoxCast(checkPoint, new Vector2(0.5f, 0.5f), 0f, Vector2.right, 0f, 1 << layerMask);

        connectionOne.gameObject.layer = LayerMask.NameToLayer("Pipe");
        connectionTwo.gameObject.layer = LayerMask.NameToLayer("Pipe");

        if (hitCheck)
        {
            GameObject connectionTrigger = hitCheck.collider.gameObject;

            PipeControl pipe = connectionTrigger.transform.parent.gameObject.GetComponent<PipeControl>();

            pipe.PipeCheck(connectionTrigger);
            pipe.DoorCheck(connectionTrigger);
        }
    }

    public void DoorCheck(GameObject connection)
    {
        if (connection.name == "Connection 1")
            checkPoint = new Vector2(connectionTwo.position.x, connectionTwo.position.y);
        else
            checkPoint = new Vector2(connectionOne.position.x, connectionOne.position.y);

        // No layer swap is done here, as this cast looks only at the Door layer.
        int layerMask = LayerMask.NameToLayer("Door");

        RaycastHit2D hitCheck = Physics2D.BoxCast(checkPoint, new Vector2(0.5f, 0.5f), 0f, Vector2.right, 0f, 1 << layerMask);

        if (hitCheck)
        {
            GameObject connectionTrigger = hitCheck.collider.gameObject;

            DoorControl door = connectionTrigger.transform.parent.gameObject.GetComponent<DoorControl>();

            door.OpenDoor();
            door.PipeCheck(connectionTrigger);
            door.DoorCheck(connectionTrigger);
        }
    }
}
