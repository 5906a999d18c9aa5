/*
 * Scrolls the background left at the shared scrollSpeed once the game starts, snapping it back to
 * its starting x after it passes -19.2.
 */
using UnityEngine;

public class BGScroll : MonoBehaviour
{
    float startPos;
    public static float scrollSpeed;
    void Start()
    {
        startPos = transform.position.x;
        scrollSpeed = 2;
    }


    void Update()
    {
        if (MenuControl.start)
        {
            transform.Translate(Vector2.left * scrollSpeed * Time.deltaTime);

            if (transform.position.x <= -19.2f)
            {
                transform.position = new Vector2(startPos, 0);
            }
        }
    }
}
