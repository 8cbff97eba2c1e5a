/*
 * Casts a ray downward on a repeating timer and publishes the results in static fields that other
 * code reads. The fields hold grounded or falling, distance to ground, and a grinding value taken
 * from the slope normal. Each frame Update eases the target transform toward the last hit normal,
 * except while rolling, falling or doing a trick. While airborne it snaps the target to a fixed
 * yaw. The timer starts on enable and stops on disable.
 */
using UnityEngine;

public class GroundChecker : MonoBehaviour
{

    [HideInInspector]
    public static bool Grounded = true;
    [HideInInspector]
    public static bool Falling = false;
    [HideInInspector]
    public static float Grinding = 0;
    [HideInInspector]
    public static float DistanceFromGround;

    public Transform target;
    public LayerMask mask;

    /// <summary>
    /// Kept between checks so Update can keep aligning to the last surface normal in the frames
    /// between ray casts.
    /// </summary>
    RaycastHit hit;
    Transform cachedTransform;
    Animator PlayerAnimator;
    int slopeHits = 0;
    
    void Start()
    {
        PlayerAnimator = GameManager.Player.Animator;
        cachedTransform = transform;
    }
    public float RaycastRatio = 0.15f;
    Vector3 rayOffset = new Vector3(0, 0.15f, 0);

    void Check()
    {
        // The ray starts 0.15 above the pivot and reaches 15 units; a miss leaves every static
        // value as it was.
        if (Physics.Raycast(cachedTransform.position + rayOffset, -Vector3.up, out hit, 15f, mask))
        {
            if(hit.normal.x > 0.2f)
            {
                // slopeHits counts consecutive hits with normal.x above 0.2; Grinding is only
                // reported from the third, about 0.45 s at the default interval.
                slopeHits++;
            } else
            {
                slopeHits = 0;
            }

            if(slopeHits >= 3)
            {
                Grinding = hit.normal.x;
            } else
            {
                Grinding = 0;
            }

            DistanceFromGround = hit.distance;
            PlayerAnimator.SetFloat("Grinding", Grinding);

            // More than one unit of clearance counts as falling, which also stops the slope
            // alignment in Update.
            if (hit.distance > 1)
            {
                Grounded = false;
                Falling = true;
            }
            else
            {
                Grounded = true;
                Falling = false;
            }
        }
    }

    void Update ()
    {
        if (Grounded == false)
        {
            target.eulerAngles = new Vector3(0, 90, 0);
        }

        if (GameManager.Player.Rolling || Falling || GameManager.Player.Trick)
        {
            return;
        }

        Quaternion rot = Quaternion.FromToRotation(target.up, hit.normal) * target.rotation;
        // A factor of 3.5 times deltaTime eases the tilt; at 60 fps each frame covers about 6% of
        // the remaining angle.
        target.rotation = Quaternion.Slerp(target.rotation, rot, Time.deltaTime * 3.5f);
    }

    void OnEnable()
    {
        // Runs at once and then every RaycastRatio seconds, so a new RaycastRatio takes effect
        // only on the next enable.
        InvokeRepeating("Check", 0, RaycastRatio);
    }

    void OnDisable()
    {
        CancelInvoke("Check");
    }
}
