/*
 * Fades the collar rune sprite in while isActive is set and out while it is clear, at two alpha
 * units per second, so a full fade takes half a second.
 */
using UnityEngine;

public class CollarRuneFade : MonoBehaviour
{
    public bool isActive;
    public SpriteRenderer runeSprite;
    float opacity;

    private void Start()
    {
        // opacity starts at 0, so the sprite is hidden from the first frame.
        runeSprite.color = new Color(1f, 1f, 1f, opacity);
    }

    // Update is called once per frame
    void Update()
    {
        if (isActive)
        {
            if (opacity != 1f)
            {
                opacity = Mathf.MoveTowards(opacity, 1f, 2f * Time.deltaTime);
            }
            else
            {
                opacity = 1f;
            }

            runeSprite.color = new Color(1f, 1f, 1f, opacity);
        }
        else
        {
            if (opacity != 0f)
            {
                opacity = Mathf.MoveTowards(opacity, 0f, 2f * Time.deltaTime);
            }
            else
            {
                opacity = 0f;
            }

            runeSprite.color = new Color(1f, 1f, 1f, opacity);
        }
    }
}
