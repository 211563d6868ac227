/*
 * Fades the runes sprite from fully opaque to invisible at one alpha unit per second, taking about
 * one second, then stops setting its colour.
 */
using UnityEngine;

public class BoundaryFade : MonoBehaviour
{
    bool visible = true;

    public SpriteRenderer runes;
    float opacity = 1f;

    // Update is called once per frame
    void Update()
    {
        if (visible)
        {
            if (opacity != 0f)
            {
                opacity = Mathf.MoveTowards(opacity, 0f, 1f * Time.deltaTime);
            }
            else
            {
                visible = false;
            }

            runes.color = new Color(1f, 1f, 1f, opacity);
        }
    }
}
