using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Player movement on a 32-pixel-per-unit grid. Physics works on the raw position, and LateUpdate
/// gives the transform a snapped copy.
/// </summary>
public class PlayerControls : MonoBehaviour
{
    //Animator checks
    private bool isIdle = true;

    //Position variables
    private bool isFinished;

    Vector3 rawPosition;
    float rawX;
    float rawY;
    float rawZ;

    //Y movement variables
    float maxGravity = 60f;
    float currentGravity;

    //X movement variables
    private bool isMoving;
    float isFacing = 1f;
    float moveSpeed = 4f;

    //Rune check variables
    public Transform leftRune;
    public Transform rightRune;

    private bool runeCheck;

    float jumpSpeed = 6f;
    /// <summary>
    /// jumpMin is tiny, so releasing the key ends the jump on the next frame. Holding it extends
    /// the jump up to jumpMax seconds.
    /// </summary>
    float jumpMin = 0.0001f;
    float jumpMax = 0.3f;
    private bool isJumping;
    private bool jumpPress;
    private float jumpTimer;

    //Rune collar check variables
    public RuneController runes;
    public CollarRuneFade collarRunes;

    private bool runeError;
    public RuneErrorFade errorRunes;

    //Hover animation and movement variables
    public Animator animControl;
    private bool collarOff;
    private bool hoverStop = true;
    private bool isHover;
    float startHeight;
    float targetHeight;

    //FinishCheck
    public GameObject finishMenu;
    private bool menuCreated;

    void Start()
    {
        rawPosition = transform.position;
        rawX = rawPosition.x;
        rawY = rawPosition.y;
        rawZ = rawPosition.z;
        startHeight = transform.position.y;
    }

    // Update is called once per frame
    void Update()
    {
        if (!isFinished && Time.timeScale == 1f) //Checks that the player has not finished the level and that the menu with runes is not open (time stopping effect that happens when runes first appear and stopping the effect)
        {
            ErrorCheck();
            if (isIdle) //Checks that the player is not jumping or falling (re-checks in case something goes wrong)
            {
                RunesOnOff();
            }
            if (hoverStop) //Checks that the player is not hovering upwards
            {
                PlayerMove();
                PlayerJump();

                if (!Input.GetKey(KeyCode.RightArrow) && !Input.GetKey(KeyCode.LeftArrow))
                {
                    isMoving = false;
                }

                if (!isJumping)
                {
                    Gravity();
                }
            }
            FinishCheck();
        }
        //Sets position data to variables
        rawX = rawPosition.x;
        // These copies carry moves written only to rawPosition, such as the hover in RunesOnOff,
        // into the values LateUpdate snaps.
        rawY = rawPosition.y;
        rawZ = rawPosition.z;

        if (isFinished)
        {
            FinishLevel();
        }
    }

    private void LateUpdate()
    {
        //Finds the distance to move based on a 32x32 cell size, moves player based on pixel movements instead of Unity units
        float finalX = Mathf.Round(rawX * 32) / 32;
        // Example: rawY 1.51 gives 48.32, which rounds to 48, so the sprite sits at 1.5.
        float finalY = Mathf.Round(rawY * 32) / 32;

        transform.position = new Vector3(finalX, finalY, rawZ);
    }

    private void PlayerMove() //Player Moving
    {
        if (Input.GetKey(KeyCode.RightArrow))
        {
            if(Input.GetKeyDown(KeyCode.RightArrow) || isFacing == -1f)
            {
                transform.localScale = new Vector3(1f, transform.localScale.y, transform.localScale.z);
                collarRunes.transform.localScale = new Vector3(1f, transform.localScale.y, transform.localScale.z);

                isFacing = 1f;
            }

            int layerMask = LayerMask.NameToLayer("Walls");

            // The box starts 0.0125 ahead in the move direction and sweeps one frame of movement.
            RaycastHit2D hitCheck = Physics2D.BoxCast(new Vector2(rawX + 0.0125f, rawY), new Vector2(0.35f, 0.65f), 0f, Vector2.right, moveSpeed * Time.deltaTime, 1 << layerMask);

            if (hitCheck) //Checks for walls, if yes then the player is blocked from moving
            {
                // Stops 0.21875 (7/32, seven pixels) short of the wall contact point.
                rawX = hitCheck.point.x - 0.21875f;
                rawPosition = new Vector3(rawX, rawY, rawZ);

                isMoving = false;
            }
            else //If no wall, player move right
            {
                rawX += moveSpeed * Time.deltaTime;
                rawPosition = new Vector3(rawX, rawY, rawZ);

                if (animControl.GetCurrentAnimatorStateInfo(0).IsName("Idle") && !runeCheck) //Animation set to walking, only applies when idle and when the player isn't receiving visual input from the runes
                {
                    animControl.Play("Walk");
                    isMoving = true;
                }
            }

            if (rawX > rightRune.position.x) //Moves the player until they are a certain distance from the rune, to create the player behind the rune visual
            {
                rawX = rightRune.position.x;
                rawPosition = new Vector3(rawX, rawY, rawZ);

                // runeCheck also blocks the Walk animation while the player is held at the rune
                // edge.
                runeCheck = true;
                isMoving = false;
            }
            else
            {
                runeCheck = false;
            }
        }
        else if (Input.GetKey(KeyCode.LeftArrow))
        {
            if (Input.GetKeyDown(KeyCode.LeftArrow) || isFacing == 1f)
            {
                transform.localScale = new Vector3(-1f, transform.localScale.y, transform.localScale.z);
                collarRunes.transform.localScale = new Vector3(-1f, transform.localScale.y, transform.localScale.z);

                isFacing = -1f;
            }

            int layerMask = LayerMask.NameToLayer("Walls");

            RaycastHit2D hitCheck = Physics2D.BoxCast(new Vector2(rawX - 0.0125f, rawY), new Vector2(0.35f, 0.65f), 0f, Vector2.left, moveSpeed * Time.deltaTime, 1 << layerMask);

            if (hitCheck) //Checks for walls, if yes then the player is blocked from moving
            {
                rawX = hitCheck.point.x + 0.21875f;
                rawPosition = new Vector3(rawX, rawY, rawZ);

                isMoving = false;
            }
            else //If no wall, player move left
            {
                rawX -= moveSpeed * Time.deltaTime;
                rawPosition = new Vector3(rawX, rawY, rawZ);

                if (animControl.GetCurrentAnimatorStateInfo(0).IsName("Idle") && !runeCheck)
                {
                    animControl.Play("Walk");
                    isMoving = true;
                }
            }

            if (rawX < leftRune.position.x)
            {
                rawX = leftRune.position.x;
                rawPosition = new Vector3(rawX, rawY, rawZ);

                runeCheck = true;
                isMoving = false;
            }
            else
            {
                runeCheck = false;
            }
        }
    }

    private void PlayerJump() //Player jumping
    {
        int layerMask = LayerMask.NameToLayer("Walls");

        RaycastHit2D hitCheck = Physics2D.BoxCast(new Vector2(rawX, rawY - 0.125f), new Vector2(0.375f, 0.5f), 0f, Vector2.down, 0.03125f, 1 << layerMask); //Downwards check for walls to make sure the player is grounded before jumping

        if (hitCheck)
        {
            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                isJumping = true;

                jumpPress = true;
                // Speed is reset for each jump because the deceleration below drains it to 0.
                jumpSpeed = 6f;

                isIdle = false;
            }
        }

        if (isJumping)
        {
            if (jumpPress && Input.GetKeyUp(KeyCode.UpArrow)) //Checks for up arrow input (holding up makes the jump last longer)
            {
                jumpPress = false;
            }

            jumpTimer += 1f * Time.deltaTime;

            // With jumpMax 0.3, full speed lasts 0.1 s. Speed then falls by 6 / 0.2 = 30 per
            // second and reaches 0 at 0.3 s, just as the jump times out.
            if (jumpTimer > jumpMax/3)
            {
                if (jumpSpeed > 0) //Modifies speed so that jump is slower the more time passes
                {
                    jumpSpeed -= (6f / ((jumpMax / 3) * 2)) * Time.deltaTime;
                }
                else
                {
                    jumpSpeed = 0;
                }
            }

            if (!jumpPress && jumpTimer > jumpMin) //Stops the jump if the player has let go of the button and min time has passed
            {
                jumpTimer = 0f;
                isJumping = false;
            }

            if (jumpTimer > jumpMax) //Stops the jump if max time has passed
            {
                jumpTimer = 0f;
                isJumping = false;
            }

            int layerMask2 = LayerMask.NameToLayer("Walls");

            RaycastHit2D hitCheck2 = Physics2D.BoxCast(new Vector2(rawX, rawY + 0.125f), new Vector2(0.375f, 0.5f), 0f, Vector2.up, jumpSpeed * Time.deltaTime, 1 << layerMask2); //Checks for upwards walls, cancels jump if the player has hit a wall

            if (hitCheck2) //Cancels the jump
            {
                // Places the player 0.375 (12/32) below the ceiling contact.
                rawY = hitCheck2.point.y - 0.375f;
                rawPosition = new Vector3(rawX, rawY, rawZ);

                jumpTimer = 0f;
                isJumping = false;
            }
            else //If no walls, player jumps upwards
            {
                rawY += jumpSpeed * Time.deltaTime;
                rawPosition = new Vector3(rawX, rawY, rawZ);

                animControl.Play("Jump");
            }
        }
    }

    /// <summary>
    /// Called only when not jumping, and from FinishLevel during the finish sequence.
    /// </summary>
    private void Gravity() //Player gravity
    {
        int layerMask = LayerMask.NameToLayer("Walls");

        RaycastHit2D hitCheck = Physics2D.BoxCast(new Vector2(rawX, rawY - 0.125f), new Vector2(0.375f, 0.5f), 0f, Vector2.down, currentGravity * Time.deltaTime, 1 << layerMask); //Checks for walls under the player

        if (hitCheck) //If floor, moves the player up to a certain distance and ends the fall from gravity
        {
            currentGravity = 0f;

            // Puts the player 0.375 (12/32) above the floor contact. currentGravity is already 0
            // here, so the subtraction below leaves this height.
            rawY = hitCheck.point.y + 0.375f;

            if (!Input.GetKey(KeyCode.UpArrow) && !Input.GetKey(KeyCode.LeftArrow) && !Input.GetKey(KeyCode.RightArrow))
            {
                isIdle = true;
            }
            else
            {
                isIdle = false;
            }

            // Once finished, landing always counts as idle, so FinishLevel can start the finish
            // animation.
            if (isFinished) 
            {
                isIdle = true;
            }

            if (!isMoving)
            {
                animControl.Play("Idle");
            }
            else
            {
                animControl.Play("Walk");
            }
        }
        else //If no floor, player is falling due to gravity
        {
            if (currentGravity < maxGravity)
            {
                // Fall speed grows by 12 per second and reaches the 60 cap after 5 s of falling.
                currentGravity += 12f * Time.deltaTime;
            }
            else
            {
                currentGravity = maxGravity;
            }

            isIdle = false;
            animControl.Play("Fall");
        }

        rawY -= currentGravity * Time.deltaTime;
        rawPosition = new Vector3(rawX, rawY, rawZ);
    }

    private void RunesOnOff() //Rune check
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Hover starts only when the runes are off and not turning, the player is not already
            // hovering, and not in a rune error area.
            if (!runes.isActive && !runes.isTurning && hoverStop && !runeError)
            {
                runes.isActive = true;

                if(!Cursor.visible)
                {
                    Cursor.visible = true;
                }

                collarRunes.isActive = true;

                startHeight = transform.position.y;
                // The rise is 0.09375 (3/32) above the height at which hover began, and the
                // descent returns to that same height.
                targetHeight = startHeight + 0.09375f;
            }
            else if(!runes.isActive && runeError && !errorRunes.isActive)
            {
                errorRunes.isActive = true;
            }

            // A press that just switched the runes on still sees hoverStop true, so one press
            // cannot switch them on and off.
            if (runes.isActive && !runes.isTurning && !hoverStop)
            {
                runes.isActive = false;
                // The collar runes are turned off below, and only after runes.isTurning clears.
                collarOff = true;
            }
        }

        if(!runes.isActive && !runes.isTurning && collarOff)
        {
            collarRunes.isActive = false;
            collarOff = false;

            if (Cursor.visible)
            {
                Cursor.visible = false;
            }
        }

        if (collarRunes.isActive) //Looping hover animation, only happens if the player is in hover
        {
            if (!isHover)
            {
                animControl.Play("Hover");

                isHover = true;
            }
        }
        else
        {
            AnimatorStateInfo currentAnim = animControl.GetCurrentAnimatorStateInfo(0);

            if (currentAnim.IsName("Hover Idle") || currentAnim.IsName("Hover"))
            {
                animControl.Play("Hover Down");
                isHover = false;
            }
        }

        if (isHover) //If the player is in hover mode, move the player up until it is in a certain position
        {
            if(rawY < targetHeight)
            {
                // At 0.3 units per second, the 0.09375 rise takes about 0.31 s.
                rawPosition = Vector3.MoveTowards(rawPosition, new Vector3(rawX, targetHeight, rawZ), 0.3f * Time.deltaTime);
            }
            else
            {
                rawPosition = new Vector3(rawX, targetHeight, rawZ);
            }

            // While this is false, Update skips movement, jumping and gravity.
            hoverStop = false; //Stops falling/jumping/movement
        }
        else
        {
            if(rawY > startHeight)
            {
                rawPosition = Vector3.MoveTowards(rawPosition, new Vector3(rawX, startHeight, rawZ), 0.3f * Time.deltaTime); //Returns the player to ground level
            }
            else
            {
                rawPosition = new Vector3(rawX, startHeight, rawZ);
                hoverStop = true; //Restarts falling/jumping/movement
            }
        }
    }

    private void ErrorCheck()
    {
        Vector2 checkPoint = new Vector2(transform.position.x, transform.position.y);
        int layerMask = LayerMask.NameToLayer("Rune Error");

        // Zero-distance overlap test of the player's box against Rune Error areas, repeated every
        // frame.
        RaycastHit2D hitCheck = Physics2D.BoxCast(checkPoint, new Vector2(0.375f, 0.735f), 0f, Vector2.right, 0f, 1 << layerMask);

        if (hitCheck)
        {
            runeError = true;
        }
        else
        {
            runeError = false;
        }
    }

    private void FinishCheck() //Checks if the player is at the finish location
    {
        Vector2 checkPoint = new Vector2(transform.position.x, transform.position.y);
        int layerMask = LayerMask.NameToLayer("Finish");

        RaycastHit2D hitCheck = Physics2D.BoxCast(checkPoint, new Vector2(0.375f, 0.75f), 0f, Vector2.right, 0f, 1 << layerMask);

        if (hitCheck)
        {
            isFinished = true;
        }
    }

    /// <summary>
    /// Runs every frame once finished, even when timeScale is not 1. The player falls until
    /// grounded, then Finish plays.
    /// </summary>
    private void FinishLevel() //Plays the finish animation which creates a menu at the end
    {
        if (!isIdle) //Applies gravity if the player is not grounded
        {
            Gravity();
        }
        else
        {
            animControl.Play("Finish");

            if (!menuCreated)
            {
                AnimatorStateInfo finishAnim = animControl.GetCurrentAnimatorStateInfo(0);

                // finishMenu is spawned after Finish reaches its end, and menuCreated keeps it to
                // one instance.
                if (finishAnim.IsName("Finish") && finishAnim.normalizedTime >= 1f)
                {
                    Instantiate(finishMenu, finishMenu.transform.position, Quaternion.identity);

                    menuCreated = true;
                }
            }
        }
    }
}
