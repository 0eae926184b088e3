/*
 * Holds one item's position, state and accumulated distance as plain data; the GUI reads
 * getPosition to place its icon.
 */
using UnityEngine;

public class WbMgPlayHorse01Item{

    private Vector2 pos;
    private PlayHorseItemStates itemState;
    private float distance;

    public enum PlayHorseItemStates {
        NORMAL,
        WRONG,
        RIGHT,
        UNACTIVE
    };

    public WbMgPlayHorse01Item() {
    
    }

    public void setState(PlayHorseItemStates state) {
        itemState = state;
    }

    public PlayHorseItemStates getState() { return itemState; }

    public void setPosition(Vector2 pos) {
        this.pos = pos;
    }

    public Vector2 getPosition() { return pos; }

    public float getDistance() { return distance; }

    /// <summary>
    /// Distance grows only while it is not negative. After setDistanceFalse sets it to -1, later
    /// steps are ignored, so -1 stays fixed as a value callers can test.
    /// </summary>
    public void addDistance(float step) {
        if (distance >= 0)
        { distance = distance + step; }
    }

    public void setDistanceFalse()
    { distance = -1; }
}
