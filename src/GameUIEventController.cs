/*
 * Button callbacks that log and set the static InputManager pedal flags to true; nothing here
 * resets them.
 */
using UnityEngine;

public class GameUIEventController : MonoBehaviour
{
    public void gasPedal()
    {
        Debug.Log("gas");
        InputManager.gasPedal = true;
    }
    public void reversePedal()
    {
        Debug.Log("reverse");
        InputManager.reversePedal = true;
    }
}
