/*
 * Drives a four-direction enemy that walks for patrolTime seconds, then throws one banana and
 * stands still until that banana reports readyForDestroy, after which it removes it and starts
 * again. Update first syncs the animation with the facing, then handles the hook, push and freeze
 * flags from Enemy. While frozen, the cycle timer does not advance. The banana reference is shared
 * by the throw, the cleanup and OnDestroy, so a live banana is removed along with its thrower.
 */
using UnityEngine;
using Script;

public class GoriyaController : Enemy
{
    private Animator animator;
    public float patrolTime;
    private float rotationSpeed = 333;
    public float waitTime;
    public float dist;
    public float bananaOffset;
    private float timer;
    private bool bananaGenerated;
    private GameObject banana;

    void Start()
    {
        timer = 0;
        dirNum = 4;
        animator = GetComponent<Animator>();
    }
    void Update()
    {
        // Triggers fire every frame, and faceDir values 0 to 3 map to down, up, left and right.
        UpdateFaceDir();
        switch (faceDir)
        {
            case 0:
                animator.SetTrigger("down");
                break;
            case 1:
                animator.SetTrigger("up");
                break;
            case 2:
                animator.SetTrigger("left");
                break;
            case 3:
                animator.SetTrigger("right");
                break;
        }
        // Being hooked ends any push and clears the freeze at once.
        if (isHooked)
        {
            if (isPushed) PushedEnd();
            if (Frozen)
            {
                frozenTime = 0;
                Frozen = false;
            }
        }
        if (isPushed) PushedReact();
        if (Frozen)
        {
            frozenTime -= Time.deltaTime;
            if (frozenTime <= 0)
            {
                frozenTime = 0;
                Frozen = false;
            }
            return;
        }
        timer += Time.deltaTime;
        if (timer < patrolTime)
        {
            Patrol(1, true);
        }
        else
        {
            // Past patrolTime the throw happens only once, and after it each frame checks the
            // banana for readyForDestroy.
            if (!bananaGenerated) ThrowBanana();
            else if(banana && banana.GetComponent<BananaController>() && banana.GetComponent<BananaController>().readyForDestroy) DestroyBanana();
        }
    }

    private void ThrowBanana()
    {
        bananaGenerated = true;
        var dir = FaceDir2Vector3();
        banana = (GameObject)Instantiate(Resources.Load("myPrefab/banana"));
        animator.SetBool("Attack", true);
        // The banana goes under the Goriya's grandparent, not under the Goriya, so that
        // grandparent must exist.
        banana.transform.SetParent(transform.parent.transform.parent);
        banana.transform.position = transform.position + dir * bananaOffset;
        banana.GetComponent<BananaController>().SetDir(dir, waitTime, dist, rotationSpeed);
    }

    private void DestroyBanana()
    {
        Destroy(banana);
        animator.SetBool("Attack", false);
        // Setting the timer back to 0 starts a new patrolTime walk.
        timer = 0;
        bananaGenerated = false;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // Any contact that is not the player ends a push and sends nextPos back to lastPos.
        if (!collision.transform.CompareTag("Player"))
        {
            PushedEnd();
            nextPos = lastPos;
            UpdateFaceDir();
        }
    }

    private void OnDestroy()
    {
        if (!banana) return;
        Destroy(banana);
    }
}
