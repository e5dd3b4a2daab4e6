/*
 * Moves a ball toward a target across x and y, while z works as height: z of 0 is the ground and
 * negative z is in the air. OnEnter sets a horizontal speed and a vertical speed from the
 * distance, and OnUpdate advances both every frame. When the ball passes the target or gets close
 * to it, it snaps to the target and FinishEvent is sent.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using Random = UnityEngine.Random;
using Tooltip = HutongGames.PlayMaker.TooltipAttribute;

[ActionCategory(ActionCategory.GameObject)]
[Tooltip("Shoot ball custom action for the spielzug")]
public class ShootBall : FsmStateAction
{
    [UIHint(UIHint.Variable)] [Tooltip("GameObject to move")] public FsmGameObject GameObject;

    [Tooltip("GameObject to move to")] public FsmGameObject Target;

    [Tooltip("Position to move to, if GameObject is not set")]
    public FsmVector3 TargetPosition;

    [Tooltip("Is it a shot on goal or somewhere?")]
    public FsmBool IsShot;

    [Tooltip("Event to send when the Finish Distance is reached.")]
    public FsmEvent FinishEvent;

    /// <summary>
    /// Velocities are in reference units and are later multiplied by the root scale.
    /// MinShotVelocity and MaxShotVelocity clamp the starting horizontal speed.
    /// </summary>
    private const float MinShotVelocity = 300f;
    private const float MaxShotVelocity = 1250f;
    private const float NormalShotModifier = 1.5f;
    private const float NormalShotHeightModifier = 0.75f;
    private const float ShotVelocityModifier = 1.5f;
    private const float Gravity = 1250f;
    /// <summary>
    /// Friction is applied per frame, not per second, so the slowdown depends on the frame rate.
    /// </summary>
    private const float Friction = 0.9925f;
    private const float JumpVelocityReduction = 0.75f;
    private const float ShotHeightRange = 0.75f;

    /// <summary>
    /// Holds the velocity for x (speed) and y (height)
    /// </summary>
    private Vector2 currentVelocity;

    private Vector3 newPosition;
    private float initialDistance;
    private float modifier;

    public override void OnEnter()
    {
        base.OnEnter();

        if (GameObject.Value == null)
        {
            return;
        }

        // The root's x scale converts between reference units and world units.
        modifier = GameObject.Value.transform.root.localScale.x;

        var transform = GameObject.Value.transform;

        var target = GetTargetPosition();

        var vector = target - transform.position;
        vector.z = 0;

        initialDistance = vector.magnitude;

        // For example, a target 400 world units away at scale 1 gives a horizontal speed of
        // clamp(600, 300, 1250) = 600. A shot raises that to 900, and the height speed becomes 300
        // times a random factor between 0.25 and 1.
        var distance = initialDistance * (1f / modifier);

        currentVelocity = new Vector2(Mathf.Clamp(distance * NormalShotModifier, MinShotVelocity, MaxShotVelocity), distance * NormalShotHeightModifier);
        // Scaling the height randomly makes each pass arc differently.
        currentVelocity.y *= Random.Range(0.25f, 1f);

        if (IsShot.Value)
        {
            currentVelocity.x *= ShotVelocityModifier;
        }

        newPosition = transform.position;
    }

    public override void OnUpdate()
    {
        base.OnUpdate();

        if (GameObject.Value == null)
        {
            return;
        }

        var transform = GameObject.Value.transform;

        // The target is read again each frame, so a moving Target object is followed.
        var target = GetTargetPosition();

        var vector = target - newPosition;
        vector.z = 0;

        newPosition += vector.normalized * currentVelocity.x * Time.deltaTime * modifier;

        var newVector = target - newPosition;
        newVector.z = 0;

        var velocityDot = Vector3.Dot(vector.normalized, newVector.normalized);
        // A negative dot product means this step passed the target. Being closer than one scale
        // unit also counts as arrival.
        if (velocityDot < 0 || newVector.magnitude < modifier)
        {
            transform.position = target;

            // Only FinishEvent is sent here, and Finish is not called.
            Fsm.Event(FinishEvent);
        }
        else
        {
            // Friction slows the ball only while it is near the ground, within 5 units.
            if (newPosition.z > -5)
            {
                currentVelocity.x *= Friction;
            }

            if (newPosition.z > 0)
            {
                // The initial height speed is positive, so on the first frame z rises above 0. The
                // ball then bounces with 75% of its speed reversed into negative z, which launches
                // the arc, and each later landing bounces the same way.
                currentVelocity.y *= -JumpVelocityReduction;
                newPosition.z = 0;
            }
            else
            {
                // Gravity adds positive speed, pulling negative z back toward the ground.
                currentVelocity.y += Gravity * Time.deltaTime;
            }

            newPosition += Vector3.forward * currentVelocity.y * Time.deltaTime;

            transform.position = newPosition;
        }
    }

    /// <summary>
    /// Target takes precedence over TargetPosition whenever it holds an object.
    /// </summary>
    Vector3 GetTargetPosition()
    {
        return (Target.Value != null) ? Target.Value.transform.position : TargetPosition.Value;
    }
}
