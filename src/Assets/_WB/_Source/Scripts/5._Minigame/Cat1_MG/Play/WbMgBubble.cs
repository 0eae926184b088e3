/*
 * A bubble owns its own copy of the given prefab and sends it along the z axis between two fixed
 * values, wobbling slightly as it goes. The constructor picks a random direction, size and speed.
 * Each frame, translate moves the bubble, and once it passes its end the bubble jumps back to
 * start and becomes inactive. translate returns the active flag.
 */
using UnityEngine;


public class WbMgBubble
{
    private float start;
    private float end;
    private float step;
    private float size;
    private float elapsed;



    /// <summary>
    /// Gibt an, ob die Bubble gerade unterwegs ist.
    /// </summary>
    private bool active;
    private GameObject bubble;


    /// <summary>
    /// The two z values a bubble travels between; one becomes start, the other end.
    /// </summary>
    private float[] starts = { 2430f, 2125f };

    public WbMgBubble(float height, float bubbleX, GameObject bubble)
    {
        int x = Random.Range(0, 2);

        this.bubble = (GameObject)GameObject.Instantiate(bubble);
        this.bubble.name = "Mg_CatHotspots_Bubble";

        start = starts[x];
        // With x = 1, start is 2125 and end is 2430, since (1 + 1) % 2 is 0.
        end = starts[(x + 1) % 2];

        size = Random.Range(0.5f, 2.0f);
        // The sign of step records the travel direction, and translate checks it.
        if (start == starts[1])
            step = Random.Range(-0.1f, -0.8f);
        else
            step = Random.Range(0.1f, 0.8f);

        active = false;

        this.bubble.transform.position = new Vector3(bubbleX, height, start);
        this.bubble.transform.eulerAngles = new Vector3(0, 180, 270);
        this.bubble.transform.localScale = new Vector3(size, size, size);
    }

    private float getLocalHeight()
    {
        elapsed += Time.deltaTime;
        // Sine offset with amplitude 0.05 and a period of about 2.1 seconds.
        return Mathf.Sin(elapsed * 3.0f) * 0.05f;
    }

    public Vector3 getPosition()
    {
        return bubble.transform.position;
    }
    public float getSize()
    {
        return size;
    }
    public float getStep()
    {
        return step;
    }

    public bool translate()
    {
        // The translation is in local space, so the constructor's rotation decides the world
        // direction.
        bubble.transform.Translate(new Vector3(getLocalHeight(), 0, step * Time.deltaTime * 50f));
        if (bubble.transform.position.z <= end && step > 0 || bubble.transform.position.z >= end && step < 0)
        {
            resetBubble();
        }
        return active;

    }

    public void resetBubble()
    {
        active = false;
        // Only z returns to start; x and y keep their current values.
        bubble.transform.position = new Vector3(bubble.transform.position.x, bubble.transform.position.y, start);
    }

    public void destroyBubble()
    {
        GameObject.Destroy(bubble);
    }

    public bool getActive()
    {
        return active;
    }

    public void setActive(bool active)
    {
        this.active = active;
    }
}
