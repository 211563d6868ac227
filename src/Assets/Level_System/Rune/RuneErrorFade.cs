/*
 * Shows the error rune sprite briefly when isActive is set. It fades in at eight alpha units per
 * second, clears isActive itself after half a second, then fades out.
 */
using UnityEngine;

public class RuneErrorFade : MonoBehaviour
{
    public bool isActive;
    public SpriteRenderer errorSprite;
    float opacity;
    float timer;

    private void Start()
    {
        errorSprite.color = new Color(1f, 1f, 1f, opacity);
    }

    // Update is called once per frame
    void Update()
    {
        if (isActive)
        {
            if (opacity != 1f)
            {
                opacity = Mathf.MoveTowards(opacity, 1f, 8f * Time.deltaTime);
            }
            else
            {
                opacity = 1f;
            }

            errorSprite.color = new Color(1f, 1f, 1f, opacity);

            // The half second counts from activation, fade-in included. The timer resets only once
            // the sprite is fully transparent, so isActive set again during the fade-out is
            // cleared on its next update.
            if (timer < 0.5f)
            {
                timer += 1f * Time.deltaTime;
            }
            else
            {
                isActive = false;
            }
        }
        else
        {
            if (opacity != 0f)
            {
                opacity = Mathf.MoveTowards(opacity, 0f, 8f * Time.deltaTime);
            }
            else
            {
                opacity = 0f;
                timer = 0f;
            }

            errorSprite.color = new Color(1f, 1f, 1f, opacity);
        }
    }
}
