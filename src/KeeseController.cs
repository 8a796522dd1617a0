/*
 * Cycles through patrolling, slowing to a stop, sleeping and speeding back up, all driven by one
 * timer that wraps to 0 after the last phase. speedRatio is kept between 0 and 1 and feeds both
 * Patrol and the animator's animSpeed.
 */
using UnityEngine;
using Script;

public class KeeseController : Enemy
{
    private float timer;
    public float patrolTime;
    public float sleepTime;
    public float sleepTransientTime;

    private Animator keeseAnim;
    private float speedRatio;
    
    public float keeseAccelerate;

    void Start()
    {
        dirNum = 8;
        timer = 0;
        keeseAnim = GetComponent<Animator>();
        speedRatio = 1f;
    }

    void Update()
    {
        timer += Time.deltaTime;

        // With patrolTime 3, sleepTransientTime 1 and sleepTime 2, it patrols from 0 to 3 s, slows
        // from 3 to 4, sleeps from 4 to 6 and wakes from 6 to 7, then the timer resets.
        if (timer < patrolTime) Patrol(1, true);
        if (timer >= patrolTime && timer < patrolTime + sleepTransientTime) SleepTrans();
        if (timer >= patrolTime + sleepTransientTime && timer < patrolTime + sleepTransientTime + sleepTime) KeeseSleep();
        if (timer >= patrolTime + sleepTransientTime + sleepTime && timer < patrolTime + sleepTransientTime + sleepTime + sleepTransientTime) WakeUpTrans();
        if (timer >= patrolTime + sleepTransientTime + sleepTime + sleepTransientTime) timer = 0;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (!collision.transform.CompareTag("Player"))
        {
            nextPos = lastPos;
        }
    }

    private void SleepTrans()
    {
        // keeseAccelerate is applied once per frame, so a value of 0.05 takes 20 frames to reach
        // 0. A short slowdown phase can leave speedRatio above 0.
        if (speedRatio > 0) speedRatio -= keeseAccelerate;
        if (speedRatio < 0) speedRatio = 0;
        ChangeAnimSpeed(speedRatio);
        Patrol(speedRatio, true);
    }

    private void KeeseSleep()
    {
        Patrol(0, true);
    }

    private void WakeUpTrans()
    {
        if (speedRatio < 1) speedRatio += keeseAccelerate;
        if (speedRatio > 1) speedRatio = 1;
        ChangeAnimSpeed(speedRatio);
        Patrol(speedRatio, true);   
    }

    private void ChangeAnimSpeed(float animSpeed)
    {
        keeseAnim.SetFloat("animSpeed", animSpeed);
    }

}
