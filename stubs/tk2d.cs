// Stand-in for the 2D Toolkit (tk2d), a renderer: a plain stand-in that keeps what each component would
// draw (sprite, text, clip rect, animation clip) for the host to print, and the UI camera's mask and
// buttons. The drawing components need a Renderer on their object.
using UnityEngine;

public class tk2dSprite : Component
{
    public Vector3 scale = Vector3.one;
    public string spriteName { get; private set; }
    public void SetSprite(string name) { spriteName = name; }
}

// Not a tk2dSprite: a sprite shown only inside ClipRect.
public class tk2dClippedSprite : Component
{
    public Rect ClipRect = new Rect(0, 0, 1, 1);
}

public class tk2dTextMesh : Component
{
    public string text = "";
}

public class tk2dSpriteAnimator : Component
{
    public string CurrentClip { get; private set; }
    public void Play(string clipName) { CurrentClip = clipName; }
}

// Mask 0: no taps register.
public class tk2dUICamera : Component
{
    public int RaycastLayerMask { get; private set; } = -1;
    public void AssignRaycastLayerMask(int mask) { RaycastLayerMask = mask; }
}

// A button: a tap sends its message to its target.
public class tk2dUIItem : Component
{
    public GameObject sendMessageTarget;
    public string SendMessageOnClickMethodName;
    public void Click() { sendMessageTarget.SendMessage(SendMessageOnClickMethodName); }
}
