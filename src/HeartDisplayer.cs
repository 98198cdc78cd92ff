/*
 * Shows the player's health as three heart images. Every frame it gives each heart a full, half or
 * empty sprite from the HasHealth value, in half-point steps from 0 to 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeartDisplayer : MonoBehaviour
{
    public HasHealth player_health;

    public Image heart1;
    public Image heart2;
    public Image heart3;

    public Sprite empty_heart_sprite;
    public Sprite half_heart_sprite;
    public Sprite full_heart_sprite;


    float curHealth = 0.0f;

    // Update is called once per frame
    void Update()
    {
        if (player_health != null)
        {
            // The checks below test exact equality, so only 0, 0.5, 1, 1.5, 2, 2.5 and 3 change
            // sprites. Any other value, such as 3.2 or a negative, matches no branch and leaves
            // the hearts as they were.
            curHealth = player_health.GetHealth();

            // 0 HEALTH
            if(curHealth == 0)
            {
                // heart1 is always the first to fill and the last to empty.
                heart1.sprite = empty_heart_sprite;
                heart2.sprite = empty_heart_sprite;
                heart3.sprite = empty_heart_sprite;
            }

            // 0.5 HEALTH
            if (curHealth == 0.5f)
            {
                heart1.sprite = half_heart_sprite;
                heart2.sprite = empty_heart_sprite;
                heart3.sprite = empty_heart_sprite;
            }

            // 1.0 HEALTH
            if (curHealth == 1f)
            {
                heart1.sprite = full_heart_sprite;
                heart2.sprite = empty_heart_sprite;
                heart3.sprite = empty_heart_sprite;
            }

            // 1.5 HEALTH
            if (curHealth == 1.5f)
            {
                // Each full heart stands for one point and a half heart for 0.5, so 1.5 shows
                // full, half, empty.
                heart1.sprite = full_heart_sprite;
                heart2.sprite = half_heart_sprite;
                heart3.sprite = empty_heart_sprite;
            }

            // 2.0 HEALTH
            if (curHealth == 2f)
            {
                heart1.sprite = full_heart_sprite;
                heart2.sprite = full_heart_sprite;
                heart3.sprite = empty_heart_sprite;
            }

            // 2.5 HEALTH
            if (curHealth == 2.5f)
            {
                heart1.sprite = full_heart_sprite;
                heart2.sprite = full_heart_sprite;
                heart3.sprite = half_heart_sprite;
            }

            // 3.0 HEALTH
            if (curHealth == 3f)
            {
                heart1.sprite = full_heart_sprite;
                heart2.sprite = full_heart_sprite;
                heart3.sprite = full_heart_sprite;
            }


        }
    }
}
