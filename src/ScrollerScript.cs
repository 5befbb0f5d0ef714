/*
 * Moves the object by the menu scroll input each frame on the enabled axes, then clamps y between
 * yMinLimit and yMaxLimit.
 */
using UnityEngine;

public class ScrollerScript : MonoBehaviour
{
    
    public bool isHorizontal;
    public float followSpeed = 0.09f;

    public float yMinLimit = 3.0f;
    public float yMaxLimit = 13.5f;

    public bool isVertical = true;

    

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        float dx = MenuInputManager.scrollerVector.x;
        float dy = MenuInputManager.scrollerVector.y;

        if (!isHorizontal)
        {
            dx = 0;
        }

        if (!isVertical)
        {
            dy = 0;
        }

        // The target is the current position plus the input, so each frame moves by the input
        // times deltaTime times followSpeed; at 60 fps and 0.09, an input of 10 moves about 0.015.
        transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x + dx, transform.position.y + dy, transform.position.z), Time.deltaTime * followSpeed);

        // Clamping after the move keeps y inside 3 to 13.5 by default; x has no limit.
        if (transform.position.y > yMaxLimit)
        {
            transform.position = new Vector3(transform.position.x, yMaxLimit, transform.position.z);
        }

        if (transform.position.y < yMinLimit)
        {
            transform.position = new Vector3(transform.position.x, yMinLimit, transform.position.z);
        }     

    }
}
