/*
 * Plays a timed intro that ends by loading the Title scene. After a wait, two pieces each tip
 * slightly counter-clockwise with a click before swinging to their final angle, the second then
 * makes a half turn, and a closing sound plays. turnState is a step counter from 1 to 12 read by a
 * chain of separate if blocks, so a step that finishes can let the next block run in the same
 * frame. TurnWait provides the timed pauses by advancing turnState, and isPlaying keeps each sound
 * to one play per step.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashControl : MonoBehaviour
{
    private int turnState = 1;
    private float turnTimer;
    public GameObject splash2;
    public GameObject splash3;

    public AudioSource soundPlay;
    public AudioClip turnSound1;
    public AudioClip turnSound2;
    public AudioClip turnSound3;
    public AudioClip glingSound;
    bool isPlaying = false;

    private void Start()
    {
        Cursor.visible = false;
        PlayerPrefs.SetInt("Level Group", 2);
    }

    void Update()
    {
        if (turnState == 1)
        {
            TurnWait(0.5f);
        }

        if (turnState == 2)
        {
            // Eases toward 10 degrees; Unity's approximate Quaternion equality ends the step once
            // close, and the angle is then snapped exactly.
            splash2.transform.rotation = Quaternion.Slerp(splash2.transform.rotation, Quaternion.Euler(0, 0, 10), 30 * Time.deltaTime);
            PlayTurnSound(turnSound1);

            if (splash2.transform.rotation == Quaternion.Euler(0, 0, 10))
            {
                splash2.transform.rotation = Quaternion.Euler(0, 0, 10);
                // Clearing isPlaying after each tip lets the next step's sound play.
                isPlaying = false;
                turnState = 3;
            }

        }

        if (turnState == 3)
        {
            // Swings back at half the rate to -90, a quarter turn clockwise overall.
            splash2.transform.rotation = Quaternion.Slerp(splash2.transform.rotation, Quaternion.Euler(0, 0, -90), 15 * Time.deltaTime);

            if (splash2.transform.rotation == Quaternion.Euler(0, 0, -90))
            {
                splash2.transform.rotation = Quaternion.Euler(0, 0, -90);
                turnState = 4;
            }

        }


        if (turnState == 4)
        {
            TurnWait(0.2f);
        }

        if (turnState == 5)
        {
            splash3.transform.rotation = Quaternion.Slerp(splash3.transform.rotation, Quaternion.Euler(0, 0, 10), 30 * Time.deltaTime);
            PlayTurnSound(turnSound2);

            if (splash3.transform.rotation == Quaternion.Euler(0, 0, 10))
            {
                splash3.transform.rotation = Quaternion.Euler(0, 0, 10);
                isPlaying = false;
                turnState = 6;
            }

        }

        if (turnState == 6)
        {
            splash3.transform.rotation = Quaternion.Slerp(splash3.transform.rotation, Quaternion.Euler(0, 0, -90), 15 * Time.deltaTime);

            if (splash3.transform.rotation == Quaternion.Euler(0, 0, -90))
            {
                splash3.transform.rotation = Quaternion.Euler(0, 0, -90);
                turnState = 7;
            }

        }

        if (turnState == 7)
        {
            TurnWait(0.2f);
        }


        if (turnState == 8)
        {
            // The third tip starts from -90: a 10 degree nudge to -80, then a swing to -180.
            splash3.transform.rotation = Quaternion.Slerp(splash3.transform.rotation, Quaternion.Euler(0, 0, -80), 30 * Time.deltaTime);
            PlayTurnSound(turnSound3);

            if (splash3.transform.rotation == Quaternion.Euler(0, 0, -80))
            {
                splash3.transform.rotation = Quaternion.Euler(0, 0, -80);
                isPlaying = false;
                turnState = 9;
            }

        }

        if (turnState == 9)
        {
            splash3.transform.rotation = Quaternion.Slerp(splash3.transform.rotation, Quaternion.Euler(0, 0, -180), 15 * Time.deltaTime);

            if (splash3.transform.rotation == Quaternion.Euler(0, 0, -180))
            {
                splash3.transform.rotation = Quaternion.Euler(0, 0, -180);
                turnState = 10;
            }

        }

        if (turnState == 10)
        {
            TurnWait(.25f);
        }

        if (turnState == 11)
        {
            // isPlaying was cleared at the end of step 8, so the closing sound plays once on
            // entering this step while TurnWait keeps counting each frame.
            if (!isPlaying)
            {
                soundPlay.PlayOneShot(glingSound, 1);
                isPlaying = true;
            }

            TurnWait(0.75f);
        }

        if (turnState == 12)
        {
            SceneManager.LoadScene("Title");
        }

    }

    /// <summary>
    /// Adds deltaTime until the timer reaches waitTime, then on the next call resets it and
    /// advances turnState; at 60 fps a 0.5 second wait takes about 31 frames.
    /// </summary>
    private void TurnWait(float waitTime)
    {
        if (turnTimer < (waitTime))
        {
            turnTimer += 1 * Time.deltaTime;
        }
        else
        {
            turnTimer = 0;
            turnState += 1;
        }
    }

    /// <summary>
    /// Plays the clip at half volume only while isPlaying is clear, then sets it; callers clear it
    /// when their step ends.
    /// </summary>
    private void PlayTurnSound(AudioClip soundToPlay)
    {
        if (!isPlaying)
        {
            soundPlay.PlayOneShot(soundToPlay, 0.5f);
            isPlaying = true;
        }
    }

}
