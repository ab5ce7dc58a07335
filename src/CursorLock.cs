/*
 * Hides the cursor when the scene starts; each Escape press then flips Screen.showCursor, so odd
 * presses show it and even presses hide it.
 */
using System;
using UnityEngine;

[Serializable]
public class CursorLock : MonoBehaviour
{
    public virtual void Start()
    {
        Screen.showCursor = false;
    }

    public virtual void Update()
    {
        if (Input.GetKeyDown("escape"))
        {
            if (!Screen.showCursor)
                Screen.showCursor = true;
            else
                Screen.showCursor = false;
        }
    }

    public virtual void Main()
    {
    }
}
