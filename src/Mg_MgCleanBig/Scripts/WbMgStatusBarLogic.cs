/*
 * Keeps a percentage that eases toward a target. increase and decrease move the target within 0 to
 * 100, and Damping, called once per frame, makes the shown value follow it with SmoothDamp over
 * 0.3 seconds.
 */
using UnityEngine;

public class WbMgStatusBarLogic
{
    // in procent
    private float currentProcent;
    private float destProcent;
    private float velocityHealth;
    private float fadeDuration = 0.3f;

    public void Damping()
    {
        currentProcent = Mathf.SmoothDamp(currentProcent, destProcent, ref velocityHealth, fadeDuration);

        if (currentProcent < 0)
        {
            currentProcent = 0;
        }

        if (currentProcent > 100)
        {
            currentProcent = 100;
        }
    }

    /// <summary>
    /// Example: a target of 95 plus 14.285714 clamps to 100.
    /// </summary>
    public void increase(float add)
    {
        destProcent = destProcent + add;
        
        if (destProcent > 100)
        {
            destProcent = 100;
        }
    }

    public void decrease(float sub)
    {
        destProcent = destProcent - sub;

        if (destProcent < 0)
        {
            destProcent = 0;
        }
    }

    public float getProcent()
    {
        return currentProcent;
    }

    public bool isEmpty()
    {
        if (currentProcent == 0)
        {
            return true;
        }

        return false;
    }

    public bool isFull()
    {
        if (currentProcent == 100)
        {
            return true;
        }

        return false;
    }

    public void setDestProcent(float dest)
    {
        destProcent = dest;
    }

    /// <summary>
    /// setProcent moves both values at once with no easing; reset also zeroes the velocity so no
    /// motion is left over.
    /// </summary>
    public void setProcent(float source)
    {
        currentProcent = source;
        destProcent = source;
    }

    public void reset()
    {
        currentProcent = 0;
        destProcent = 0;
        velocityHealth = 0;
    }
}
