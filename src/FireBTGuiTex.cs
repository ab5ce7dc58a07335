/*
 * Draws the assigned texture on every GUI pass, or logs an error on each pass while none is
 * assigned.
 */
using System;
using UnityEngine;

[Serializable]
public class FireBTGuiTex : MonoBehaviour
{
    public Texture aTexture;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnGUI()
    {
        if (!aTexture)
            Debug.LogError("Assign a Texture in the inspector.");
        else
            GUI.DrawTexture(new Rect(Screen.width * 0.8f, Screen.height * 0.6f, Screen.width * 0.2f, Screen.height * 0.3f), aTexture, ScaleMode.StretchToFill, true, 10f);
    }

    public virtual void Main()
    {
    }
}
