/*
 * Drives a grappling hook. Pressing Z launches the hook along the player's facing, and an integer
 * state then moves it through flying out, returning empty, pulling the player or dragging a hooked
 * object, and resetting. The rope is a LineRenderer: point 0 is the player end and point 1 follows
 * the hook. Nothing in this class assigns states 3 or 4, but state and hookedGo are public.
 */
using UnityEngine;
using Script;

public class SpecialSkills : MonoBehaviour
{
    /// <summary>
    /// This is how far the hook flies past its launch point, in world units along dir.
    /// </summary>
    public float distance=3;
    /// <summary>
    /// This is the gap between the player and the hook at launch, and state 3 also stops the player
    /// this far short of the hook.
    /// </summary>
    public float hookInitialPosOffset=0.3f;
    /// <summary>
    /// The states are 0 idle, 1 flying out, 2 returning empty, 3 pulling the player to the hook, 4
    /// dragging hookedGo back to endPos, and 5 reset.
    /// </summary>
    public int state = 0;
    public float flySpeed = 1f;
    public float pullSpeed = 0.6f;
    public GameObject hookedGo;
    private GameObject hook;
    private GameObject rope;
    public Vector3 dir;
    public Vector3 targetPos;
    public Vector3 endPos;
    public bool freezePlayerControl = false;

    void Start()
    {
        rope = GameObject.Find("Rope");
        hook = GameObject.Find("Hook");
        // GameObject.Find returns only active objects, so both are found first and then hidden
        // until UseHook shows them.
        hook.SetActive(false);
        rope.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        PlayerControl();
        RopeHookControl();
        if (Input.GetKeyDown(KeyCode.Z))
        {
            if (ableToUseHook())
            {
                UseHook();
            }
        }
    }

    private void GetDirVec()
    {
        // Maps the facing to a unit vector; any other value leaves the previous direction.
        switch (gameObject.GetComponent<PlayerMovementController>().state)
        {
            case PlayerMovementController.Direction.Down: dir = Vector3.down; break;
            case PlayerMovementController.Direction.Up: dir = Vector3.up; break;
            case PlayerMovementController.Direction.Left: dir = Vector3.left; break;
            case PlayerMovementController.Direction.Right: dir = Vector3.right; break;
        }
    }

    private void UseHook()
    {
        GetDirVec();
        rope.SetActive(true);
        hook.SetActive(true);
        // Facing right with the default offset of 0.3 puts the hook at player + (0.3, 0, 0). With
        // distance 3, targetPos is player + (3.3, 0, 0).
        hook.transform.position = (dir * hookInitialPosOffset) + transform.position;
        SetRopePos(0, hook.transform.position);
        AdjustHookAngle();
        targetPos = (dir * distance) + hook.transform.position;
        // endPos stays at the launch point, so both the empty return and the state 4 drag end
        // there.
        endPos = hook.transform.position;
        state = 1;
    }

    private void RopeHookControl()
    {
        if (state == 1)
        {
            
            // On arrival the state becomes 2, and the state 2 block below runs in the same call,
            // so the hook turns back at once.
            MoveGoToTarget(hook.transform, targetPos, 2, flySpeed);
            SetRopePos(1, hook.transform.position);
        }
        if (state == 2)
        {
            MoveGoToTarget(hook.transform, endPos, 5, flySpeed);
            SetRopePos(1, hook.transform.position);
        }
        if (state == 4)
        {
            if(hookedGo!=null)
            {
                MoveGoToTarget(hook.transform, endPos, 5, pullSpeed);
                // The hooked object is placed on the hook every frame, so it travels at pullSpeed
                // along with it.
                hookedGo.transform.position = hook.transform.position;
                SetRopePos(1, hook.transform.position);
            }
        }
        // States 2, 3 and 4 set state 5 on arrival, and this check resets the hook later in the
        // same frame.
        if(state == 5)
        {
            ResetState();
        }
    }

    private void ResetState()
    {
        state = 0;
        freezePlayerControl = false;
        // This re-enables the hooked object's collider and clears isHooked on Stalfo or Goriya
        // before the reference is dropped.
        if (hookedGo != null)
        {
            hookedGo.GetComponent<BoxCollider2D>().enabled = true;
            if (hookedGo.CompareTag("Stalfo"))
            {
                hookedGo.GetComponent<EnemyController>().isHooked = false;
            }
            if (hookedGo.CompareTag("Goriya"))
            {
                hookedGo.GetComponent<GoriyaController>().isHooked = false;
            }
            hookedGo = null;

        }
        GetComponent<BoxCollider2D>().enabled = true;
        // AdjustHookAngle rotates relative to the current rotation, so clearing it here keeps
        // turns from adding up across throws.
        hook.transform.rotation = Quaternion.Euler(Vector3.zero);
        hook.SetActive(false);
        rope.SetActive(false);
    }

    private void PlayerControl()
    {
        if (state != 0)
        {
            freezePlayerControl = true;
        }
        else
        {
            freezePlayerControl = false;
        }

        if (state == 3)
        {
            // The player moves to a point hookInitialPosOffset short of the hook along dir, and
            // the rope's player end follows.
            MoveGoToTarget(transform, hook.transform.position - hookInitialPosOffset * dir, 5, pullSpeed);
            SetRopePos(0, transform.position);
        }

    }

    private void MoveGoToTarget(Transform tf, Vector3 pos_, int stateIdxOnArrival, float speed)
    {
        // MoveTowards never overshoots, so the object lands exactly on the target. On the next
        // call it moves zero, and only then is the arrival state set, one frame after reaching the
        // target.
        Vector3 pos = Vector3.MoveTowards(tf.position, pos_, speed * Time.deltaTime);
        if(Vector3.Distance(pos,tf.position)==0)
        {
            state = stateIdxOnArrival;
        }
        else
        {
            tf.position = pos;
        }
    }

    private void SetRopePos(int idx,Vector3 pos)
    {
        rope.GetComponent<LineRenderer>().SetPosition(idx, pos);
    }

    private void AdjustHookAngle()
    {
        // Up gets no rotation. Right turns -90 degrees, left 90 and down 180 about the world z
        // axis.
        if(dir.x>0)
        {
            hook.transform.Rotate(Vector3.forward, -90, Space.World);
        }
        if (dir.x < 0)
        {
            hook.transform.Rotate(Vector3.forward, 90, Space.World);
        }
        if (dir.y < 0)
        {
            hook.transform.Rotate(Vector3.forward, 180, Space.World);
        }
    }

    
    private bool ableToUseHook()
    {
        // A throw needs an animator speed of zero, no hook already in use, a player who is neither
        // pushed nor seized, and the hook as the selected secondary weapon.
        return GetComponent<PlayerMovementController>().animator.speed == 0 && state == 0
            &&!GetComponent<PlayerMovementController>().isPushed && !GetComponent<PlayerMovementController>().seizedByHand
            && gameObject.GetComponent<PlayerMovementController>().secondWeapon == PlayerMovementController.SecondWeapon.Hook;
    }
    }
