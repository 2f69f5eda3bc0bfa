using System;
using UnityEngine;

[Serializable]
public partial class donme : MonoBehaviour
{
    public float scrollSpeed;
    public float scrollSpeed2;

    public donme()
    {
        scrollSpeed = 0.9f;
        scrollSpeed2 =  0.9f;
    }

    public virtual void FixedUpdate()
    {
        // Offset comes from total elapsed time, so changing a speed jumps the texture; e.g. 2s at
        // 0.9 gives 1.8.
        // scrollSpeed2 drives x; scrollSpeed drives y, negated.
        renderer.material.mainTextureOffset = new Vector2(Time.time * scrollSpeed2, -Time.time * scrollSpeed);
    }

    public virtual void Main()
    {
    }

}
