/*
 * Declares a plain class with only an empty public constructor and no state.
 */
using UnityEngine;

public class InputManager{

    public InputManager()
    {
    }
}
