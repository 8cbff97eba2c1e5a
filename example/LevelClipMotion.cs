using UnityEngine;

/// <summary>
/// The position curve of a ride's clip (the Animation stand-in moves nothing): while the clip
/// plays, this object moves from where it started by Offset, in step with the clip's time.
/// </summary>
public class LevelClipMotion : MonoBehaviour
{
    public Animation Anim;
    public Vector3 Offset;

    Vector3 start;

    void Start()
    {
        start = transform.localPosition;
    }

    void Update()
    {
        if (Anim.IsPlaying(Anim.clip.name))
            transform.localPosition = start + Offset * Anim[Anim.clip.name].normalizedTime;
    }
}
