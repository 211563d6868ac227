/*
 * Drives a ring that sits over a 2x2 section of blocks. While the game runs at normal time scale,
 * the ring glides toward target and fades its rune sprite. It also checks whether four blocks fill
 * the section with no player inside. When that check locks the ring and the rune is fully opaque,
 * a left click parents the four blocks to the ring and starts a two-step turn ending a quarter
 * turn clockwise, after which the blocks are released in their new places and the ring resets.
 * Update holds all the logic over the public isActive, isTurning and target fields, and HideRunes
 * fades the rune out once isActive is false.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RuneController : MonoBehaviour
{
    public bool isActive;
    bool isLocked;
    public bool isTurning;
    private int turnState = 1;

    public SpriteRenderer runeSprite;
    float opacity;

    public Vector3 target;
    private GameObject block1;
    private GameObject block2;
    private GameObject block3;
    private GameObject block4;

    public AudioSource soundPlay;
    public AudioClip turnSound1;
    public AudioClip turnSound2;
    public AudioClip turnSound3;
    public AudioClip turnSound4;
    public AudioClip turnSound5;
    private List<AudioClip> turnSounds = new List<AudioClip>();
    bool isPlaying = false;

    void Start()
    {
        // Both the starting position and the first movement target are this fixed point, so the
        // ring does not glide on its first frame.
        target = new Vector3(0, 0, -5f);
        transform.position = target;

        // A stored 0 under "Sounds" disables the source, silencing every turn clip; a missing key
        // also reads as 0.
        if (PlayerPrefs.GetInt("Sounds") == 0)
        {
            soundPlay.enabled = false;
        }

        // The order here matches the indices 0 to 4 drawn in PlayTurnSound.
        turnSounds.Add(turnSound1);
        turnSounds.Add(turnSound2);
        turnSounds.Add(turnSound3);
        turnSounds.Add(turnSound4);
        turnSounds.Add(turnSound5);
    }

    private void Update()
    {
        // The exact comparison with 1 freezes all ring behaviour, including an unfinished turn,
        // whenever time is scaled, for example to 0.
        if (Time.timeScale == 1)
        {
            if (!isActive)
            {
                HideRunes();
            }

            // Rotation of the ring
            if (!isTurning)
            {
                if (!isLocked)
                {
                    // The idle spin is 20 degrees per second, and a locked ring spins at 80, four
                    // times faster.
                    runeSprite.transform.Rotate(0, 0, 20 * Time.deltaTime, Space.Self);
                }
                else
                {
                    runeSprite.transform.Rotate(0, 0, 80 * Time.deltaTime, Space.Self);
                }
            }

            // Moving to target
            if (!isTurning)
            {
                // MoveTowards at 10 units per second never overshoots and lands exactly on target,
                // which the equality checks below rely on.
                transform.position = Vector3.MoveTowards(transform.position, target, 10 * Time.deltaTime);
            }


            // Spin inner sections
            if (isActive && !isTurning)
            {
                // Check if piece is in the right location
                if (transform.position == target && !isTurning)
                {
                    // Each linecast starts and ends at the same point, so it acts as a point test
                    // at one cell centre half a unit from target; with target (3, 2) they probe
                    // (3.5, 2.5), (2.5, 2.5), (3.5, 1.5) and (2.5, 1.5).
                    Vector2 targetCoords = new Vector2(target.x, target.y);
                    // NameToLayer returns a layer index, so 1 << index turns it into the
                    // single-layer mask the casts take.
                    LayerMask blockMask = LayerMask.NameToLayer("Blocks");
                    // Have one ray cast each of the 4 positions in the section
                    RaycastHit2D hit1 = Physics2D.Linecast(targetCoords + new Vector2(.5f, .5f), targetCoords + new Vector2(.5f, .5f), 1 << blockMask);
                    RaycastHit2D hit2 = Physics2D.Linecast(targetCoords + new Vector2(-.5f, .5f), targetCoords + new Vector2(-.5f, .5f), 1 << blockMask);
                    RaycastHit2D hit3 = Physics2D.Linecast(targetCoords + new Vector2(.5f, -.5f), targetCoords + new Vector2(.5f, -.5f), 1 << blockMask);
                    RaycastHit2D hit4 = Physics2D.Linecast(targetCoords + new Vector2(-.5f, -.5f), targetCoords + new Vector2(-.5f, -.5f), 1 << blockMask);
                    LayerMask playerMask = LayerMask.NameToLayer("Player");
                    // A 2x2 box cast over zero distance covers the whole section, so any player
                    // collider inside it prevents locking.
                    RaycastHit2D hit5 = Physics2D.BoxCast(target, new Vector2(2, 2), 0f, new Vector2(0, 0), 0f, 1 << playerMask);
                    // If there are blocks in all 4 positions, lock the ring
                    if (hit1 && hit2 && hit3 && hit4 && !hit5)
                    {
                        isLocked = true;
                    }
                    else
                    {
                        isLocked = false;
                    }

                }

                // Being away from target drops the lock, whatever the last checks found.
                if (transform.position != target)
                {
                    isLocked = false;
                }

                if(!isLocked)
                {
                    // Unlocked, the rune fades toward 0.4 alpha at 2 per second; from 1 that takes
                    // 0.3 seconds.
                    if (opacity != 0.4f)
                    {
                        opacity = Mathf.MoveTowards(opacity, 0.4f, 2 * Time.deltaTime);
                    }

                    runeSprite.color = new Color(1, 1, 1, opacity);
                }
                else
                {
                    if (opacity != 1)
                    {
                        // Locked, it rises to full alpha; MoveTowards reaches exactly 1, which the
                        // click check below requires.
                        opacity = Mathf.MoveTowards(opacity, 1, 2 * Time.deltaTime);
                    }
                    else
                    {
                        opacity = 1;
                    }

                    runeSprite.color = new Color(1, 1, 1, opacity);

                    // "Spin" the piece
                    if (Input.GetMouseButtonDown(0) && opacity == 1)
                    {
                        // The four point tests run again to fetch the blocks' colliders; the lock
                        // set this frame already required all four to hit.
                        Vector2 tgt = new Vector2(target.x, target.y);
                        LayerMask blockMask = LayerMask.NameToLayer("Blocks");
                        // Have one ray cast each of the 4 positions in the section
                        RaycastHit2D hit1 = Physics2D.Linecast(tgt + new Vector2(.5f, .5f), tgt + new Vector2(.5f, .5f), 1 << blockMask);
                        RaycastHit2D hit2 = Physics2D.Linecast(tgt + new Vector2(-.5f, .5f), tgt + new Vector2(-.5f, .5f), 1 << blockMask);
                        RaycastHit2D hit3 = Physics2D.Linecast(tgt + new Vector2(.5f, -.5f), tgt + new Vector2(.5f, -.5f), 1 << blockMask);
                        RaycastHit2D hit4 = Physics2D.Linecast(tgt + new Vector2(-.5f, -.5f), tgt + new Vector2(-.5f, -.5f), 1 << blockMask);
                        // Establish that the ring's blocks are parented to the ring itself
                        block1 = hit1.collider.gameObject;
                        // Parenting makes each block rotate with the ring; the +1 on z lasts for
                        // the turn, and the same amount is subtracted when the turn ends.
                        block1.transform.parent = transform;
                        block1.transform.position += new Vector3(0, 0, 1);
                        block2 = hit2.collider.gameObject;
                        block2.transform.parent = transform;
                        block2.transform.position += new Vector3(0, 0, 1);
                        block3 = hit3.collider.gameObject;
                        block3.transform.parent = transform;
                        block3.transform.position += new Vector3(0, 0, 1);
                        block4 = hit4.collider.gameObject;
                        block4.transform.parent = transform;
                        block4.transform.position += new Vector3(0, 0, 1);

                        // Start spinning
                        isTurning = true;
                    }
                }
                

            }

            // While turning, movement, idle spin and lock checks are skipped, since each of them
            // requires !isTurning.
            if (isTurning)
            {
                // Turn counter-clockwise slightly
                if (turnState == 1)
                {
                    // Slerp by 20 times deltaTime eases toward 10 degrees counter-clockwise;
                    // Unity's Quaternion equality is approximate, so the check below ends the step
                    // once close and snaps to the exact angle.
                    transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 0, 10), 20 * Time.deltaTime);
                    // Called on every frame of this step, but isPlaying lets only the first call
                    // play a clip.
                    PlayTurnSound();

                    if (transform.rotation == Quaternion.Euler(0, 0, 10))
                    {
                        transform.rotation = Quaternion.Euler(0, 0, 10);
                        turnState = 2;
                    }

                }
                // Turn back clockwise
                if (turnState == 2)
                {
                    // The second step eases at half the rate to -90 degrees, a net quarter turn
                    // clockwise from 0.
                    transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 0, -90), 10 * Time.deltaTime);

                    if (transform.rotation == Quaternion.Euler(0, 0, -90))
                    {
                        transform.rotation = Quaternion.Euler(0, 0, -90);

                        // Unparent the blocks from the ring, and move them down
                        block1.transform.position += new Vector3(0, 0, -1);
                        block2.transform.position += new Vector3(0, 0, -1);
                        block3.transform.position += new Vector3(0, 0, -1);
                        block4.transform.position += new Vector3(0, 0, -1);
                        // DetachChildren releases every child, leaving the blocks at their rotated
                        // places; the rune sprite is then reparented to this ring.
                        transform.DetachChildren();
                        // Move the rune back up to the ring
                        runeSprite.transform.parent = transform;
                        // Clear the blocks address from the ring
                        block1 = null;
                        block2 = null;
                        block3 = null;
                        block4 = null;
                        // Rotating the ring +90 returns it to 0 for the next turn; the reparented
                        // sprite swings with it, so the -90 on the sprite keeps its on-screen
                        // angle.
                        transform.Rotate(0, 0, 90);
                        runeSprite.transform.Rotate(0, 0, -90);

                        // Reset the state machine
                        turnState = 1;
                        // Clearing isPlaying lets the next turn play a fresh clip.
                        isPlaying = false;
                        isTurning = false;
                    }
                }

            }
        }
    }

    public void PlayTurnSound()
    {
        // Integer Range excludes the upper bound, so rand is 0 to 4, one index per clip; it is
        // drawn even when nothing plays.
        int rand = Random.Range(0, 5);
        if(!isPlaying)
        {
            soundPlay.PlayOneShot(turnSounds[rand], 0.5f);
            isPlaying = true;
        }
    }

    /// <summary>
    /// Fades the rune toward transparent at 2 per second, paused while a turn runs; from 1 it
    /// reaches 0 in 0.5 seconds, and only at exactly 0 is isActive cleared.
    /// </summary>
    public void HideRunes()
    {
        if (opacity != 0)
        {
            if (!isTurning)
            {
                opacity = Mathf.MoveTowards(opacity, 0, 2 * Time.deltaTime);
            }
        }
        else
        {
            isActive = false;
        }

        runeSprite.color = new Color(1, 1, 1, opacity);
    }
}
