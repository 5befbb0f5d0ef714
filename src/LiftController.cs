/*
 * Moves the object up and down between its starting height and that height plus desiredHeight,
 * pausing wait seconds at each end. Update runs a four-state loop. DOWN eases toward the top,
 * WAITING_UP pauses, UP eases back to the base, and WAITING_DOWN pauses before the cycle starts
 * again.
 */
using UnityEngine;

public class LiftController : MonoBehaviour
{
    private enum State
    {
        UP,
        WAITING_UP,
        DOWN,
        WAITING_DOWN
    }

    public float wait = 2;
    public float desiredHeight;
    public float baseHeight;
    private float delta = 0;
    public float speed;
    State activeState;

    void setActiveState(State activeState)
    {
        this.activeState = activeState;
    }

    // Use this for initialization
    void Start()
    {
        // desiredHeight is entered as an offset and becomes an absolute height here; for example,
        // an offset of 3 at y = 1 gives 4.
        desiredHeight  += transform.position.y;
        baseHeight = transform.position.y;
        setActiveState(State.DOWN);
    }

    // Update is called once per frame
    void Update()
    {
        switch (activeState)
        {
            case State.DOWN:               
                // This is refreshed every moving frame, so the pause is measured from the last
                // frame of movement.
                delta = Time.time + wait;
				// Speed is the inverse of the remaining distance, so the Lerp step (deltaTime *
				// speed * distance) is about 0.9 units per second. For example, at 3 units away
				// speed is 0.3, and a frame of 0.02 s moves 0.3 * 0.02 * 3 = 0.018.
				speed = 0.9f/Vector3.Distance (transform.position, new Vector3 (transform.position.x, desiredHeight, transform.position.z));
				transform.position = Vector3.Lerp (transform.position, new Vector3 (transform.position.x, desiredHeight, transform.position.z), Time.deltaTime * speed);
                
                // The 0.05 tolerance ends the move, since easing alone only approaches the target.
                if (transform.position.y >= desiredHeight - 0.05)
                {

                    if (transform.position.y != 0)
                    {
                        setActiveState(State.WAITING_UP);
                    }
                }
                break;
            case State.WAITING_UP:               
                if (Time.time > delta)
                {
                    setActiveState(State.UP);
                }
                break;
            case State.UP:          
                delta = Time.time + wait;
				speed = 0.9f/Vector3.Distance (transform.position, new Vector3 (transform.position.x, baseHeight, transform.position.z));
				transform.position = Vector3.Lerp (transform.position, new Vector3 (transform.position.x, baseHeight, transform.position.z), Time.deltaTime * speed);
                // Same tolerance on the way down; reaching it starts the pause before rising
                // again.
                if (transform.position.y <= baseHeight + 0.05)
                {
                    setActiveState(State.WAITING_DOWN);
                }
                break;
            case State.WAITING_DOWN:
                if (Time.time > delta)
                {
                    setActiveState(State.DOWN);
                }
                break;
            default:
                break;
        }
    }
}
