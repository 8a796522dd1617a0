/*
 * Runs the player each frame. It reads the movement axes and the X, Z and 1 keys, moves the
 * Rigidbody2D along one axis at a time on a half-unit grid, swings the sword or fires a secondary
 * weapon, and applies knockback and damage from collisions. Collision callbacks only record locked
 * door tiles, which OnDoor-style handling in LateUpdate consumes and clears in the same frame
 * before CheckHealth reloads a scene on death. Trigger callbacks collect pickups and move the
 * player and camera through doors. Health, keys, rupees, bombs and weapon flags live here, while
 * Inventory holds maximum health, the god-mode values and the values saved while god mode is on.
 */
using UnityEngine;
using Script;
using Random = UnityEngine.Random;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerMovementController : MonoBehaviour
{
    public enum Direction { Down, Up, Left, Right };
    /// <summary>
    /// Bow, Bomb, Boomarang and Hook double as indices 0 to 3 into hasSecondWeapon and
    /// inventory.hadSecondaryWeapon; None has no slot.
    /// </summary>
    public enum SecondWeapon { Bow, Bomb, Boomarang, Hook, None };
    public float moveSpeed = 4;
    public int health = 6;

    public CameraController cameraController;
    public Inventory inventory;

    private Rigidbody2D rb2d;
    public int rupee = 0;
    public int key = 0;
    public int bomb = 0;
    public Animator animator;
    public Direction state;
    public bool seizedByHand;
    public bool[] hasSecondWeapon;
    public SecondWeapon secondWeapon = SecondWeapon.None;
    /// <summary>
    /// Counts weapon pickups. It rises on each Bow, Boomarang or Hook pickup but only on the first
    /// Bomb pickup, and god mode forces it to 4.
    /// </summary>
    public int secondaryWeaponNum;


    /// <summary>
    /// These hold the locked door tiles touched this frame. OnCollisionEnter2D sets them by tile
    /// name and OpenDoor clears them every frame; a paired door fills leftDoor and rightDoor.
    /// </summary>
    private GameObject leftDoor = null;
    private GameObject rightDoor = null;
    private GameObject realLeftDoor = null;
    private GameObject realRightDoor = null;
    /// <summary>
    /// Knockback covers pushBackDist units in about pushBackTime seconds, so 1 / 0.3 gives about
    /// 3.33 units per second.
    /// </summary>
    float pushBackDist = 1.00f;
    float pushBackTime = 0.3f;
    public bool isPushed = false;
    Vector3 pushBackDest;
    float pusheTimer = 0;

    // damaged after being attacked or not
    bool attacked = false;
    /// <summary>
    /// Seconds of red tint left after an UnderAttack hit.
    /// </summary>
    float attackedTimer = 0;
    public float invincibleTime = 0.6f;
    /// <summary>
    /// Zero means the player is not invincible. Any positive value is the time since the last hit;
    /// Update counts it up to invincibleTime and then resets it to 0.
    /// </summary>
    float invincibleTimeMeasure = 0;

    //swing the sword or not
    public bool swingSword = false;
    /// <summary>
    /// Frames elapsed in the current swing. PlayerMove also refuses to run while this is non-zero.
    /// </summary>
    int _frameCounter;

    // all sorts of AudioClip
    public AudioClip rupeeCollectionSound;
    public AudioClip heartCollectionSound;
    public AudioClip openDoorSound;
    public AudioClip swingSwordSound;
    public AudioClip healthWarningSound;
    public AudioClip bombPlaceSound;
    /// <summary>
    /// Cycles from 0 to 23, and the low-health warning plays only on frame 0 of each cycle.
    /// </summary>
    int _healthFrameCount = 0;
    public AudioClip specialPickupSound1;
    public AudioClip BowspecialPickupSound2;
      

    //bomeringColdDown
    float bomerangColdTime;
    void Start() {
        //initial setting
        hasSecondWeapon = new bool[4];
        for (int i = 0; i < hasSecondWeapon.Length; i++) {
            hasSecondWeapon[i] = false;
        }
        animator = GetComponent<Animator>();
        rb2d = GetComponent<Rigidbody2D>();
    }
    void Update()
    {
        // The boomerang cooldown counts down before the freeze and seize returns, so it keeps
        // running while the player cannot act. An overshoot below zero is clamped to 0 on the next
        // frame, and 0 is the value the Z handler waits for.
        if (bomerangColdTime > 0)
        {
            bomerangColdTime -= Time.deltaTime;
        }
        else
        {
            bomerangColdTime = 0;
        }


        // While SpecialSkills freezes control, nothing below runs, including the hit tint and
        // invincibility timers.
        if (GetComponent<SpecialSkills>().freezePlayerControl) return;
        //state attack
        if (attacked)
        {
            // This runs before the seizedByHand return, so the red tint from UnderAttack still
            // clears while the player is held.
            attackedTimer -= Time.deltaTime;
            if (attackedTimer <= 0)
            {
                GetComponent<SpriteRenderer>().color = Color.white;
                attackedTimer = 0;
                attacked = false;
            }
        }

        // While held, the invincibility timer below also stops. A hit taken just before being
        // seized therefore keeps the player invincible until release.
        if (seizedByHand) return;

        //invincible timer
        if (invincibleTimeMeasure != 0) {
            invincibleTimeMeasure += Time.deltaTime;
            if (invincibleTimeMeasure >= invincibleTime)
                invincibleTimeMeasure = 0;
        }

        //warning sound effect
        if(health <= 2 && _healthFrameCount == 0) {
           AudioSource.PlayClipAtPoint(healthWarningSound, Camera.main.transform.position);
        }
       
        //warning frame counter
        _healthFrameCount++;
        // 60 * 4 / 10 is 24 in integer arithmetic. With health at 2 or less, the warning repeats
        // every 24 frames.
        _healthFrameCount %= 60 * 4 / 10;

        

        if (!swingSword)
        {
            // Children 0 to 3 are the sword hitboxes, in Direction order (Down, Up, Left, Right),
            // because SwordAttack enables child (int)state. They stay off whenever no swing is
            // running.
            for (int i = 0; i < 4; i++)
            {
                transform.GetChild(i).gameObject.GetComponent<Collider2D>().enabled = false;
            }
        }
        else
        {
            // 60 * 2 / 5 is 24. The counter climbs from 0 to 24 and the next frame ends the swing,
            // so a swing holds the player still for 25 Updates and blocks all other input; flying
            // swords and arrows set swingSword too.
            if (_frameCounter == 60 * 2 / 5)
            {
                _frameCounter = 0;
                swingSword = false;
            }
            else
                _frameCounter++;
            rb2d.velocity = Vector2.zero;
            return;
        }


        // While the camera pans to another room, the player neither moves nor acts.
        if (cameraController.startMoving == true)
            return;

        
        // Knockback ends after pushBackTime, when MoveTowards makes no more progress because the
        // destination is reached, or when OnCollisionEnter2D clears isPushed. Input is ignored
        // until then.
        if (isPushed)
        {
            pusheTimer += Time.deltaTime;
            if (pusheTimer >= pushBackTime)
            {
                pusheTimer = 0;
                isPushed = false;
                GetComponent<SpriteRenderer>().color = Color.white;

            }
            Vector3 newPos = Vector3.MoveTowards(transform.position, pushBackDest, pushBackDist / pushBackTime * Time.deltaTime);
            if (Vector3.Distance(newPos, transform.position) == 0)
            {
                isPushed = false;
                GetComponent<SpriteRenderer>().color = Color.white;
                return;
            }
            transform.position = newPos;
            return;
        }
        // PlayerMove runs before the X check. On an X press it only starts the sword animation and
        // returns, and the attack itself is chosen below.
        PlayerMove();
        if (Input.GetKeyDown(KeyCode.X))
        {
            AudioSource.PlayClipAtPoint(swingSwordSound, Camera.main.transform.position);
            // At full health a flying sword is spawned instead of the close-range hitbox being
            // enabled.
            if (health == inventory.maxHealth)
            {
                FlySwordAttack();
            }
            else
                SwordAttack();

        }
        if (Input.GetKeyDown(KeyCode.Z))
        {
            // At most one of these branches fires, since secondWeapon holds a single value. Owning
            // a weapon without selecting it does nothing.
            if (hasSecondWeapon[(int)SecondWeapon.Bow] && secondWeapon == SecondWeapon.Bow)
            {
                ArrowAttack();
            }
            if (hasSecondWeapon[(int)SecondWeapon.Boomarang] && secondWeapon == SecondWeapon.Boomarang)
            {
                // Firing sets a 2-second cooldown, and presses during it are ignored.
                if (bomerangColdTime == 0)
                {
                    BomerangAttack();
                    bomerangColdTime = 2f;
                }
            }
            if (hasSecondWeapon[(int)SecondWeapon.Bomb] && secondWeapon == SecondWeapon.Bomb)
            {
                PlaceBomb();
            }
        }

        if (Input.GetKeyDown(KeyCode.Alpha1))
        {

            // Turning god mode on first copies bombs, keys, rupees, health and weapon ownership
            // into inventory, then applies the god values. Turning it off copies the saved values
            // back, so whatever changed in between is replaced.
            inventory.godMode = !inventory.godMode;
            if (inventory.godMode)
            {
                inventory.bombTemp = bomb;
                inventory.keyTemp = key;
                inventory.rupeeTemp = rupee;
                inventory.healthTemp = health;
                rupee = inventory.rupeeGod;
                health = inventory.maxHealth;
                bomb = inventory.bombGod;
                key = inventory.keyGod;
                
                //give secondary weapon
                for(int i = 0; i < hasSecondWeapon.Length; i++)
                {
                    // inventory.hadSecondaryWeapon must hold at least four entries.
                    inventory.hadSecondaryWeapon[i] = hasSecondWeapon[i];
                    hasSecondWeapon[i] = true;
                }
                inventory.secondWeapon = secondWeapon;
                inventory.secondaryWeaponNum = secondaryWeaponNum;
                secondaryWeaponNum = 4;
                secondWeapon = SecondWeapon.Bomb;
            }
            else
            {
                bomb = inventory.bombTemp;
                key = inventory.keyTemp;
                rupee = inventory.rupeeTemp;
                health = inventory.healthTemp;
                for (int i = 0; i < hasSecondWeapon.Length; i++)
                {
                    hasSecondWeapon[i] = inventory.hadSecondaryWeapon[i];
                }
                secondaryWeaponNum = inventory.secondaryWeaponNum;
                secondWeapon = inventory.secondWeapon;
            }
        }
    }
    void LateUpdate()
    {
        // OpenDoor runs after this frame's collision callbacks have filled the door fields.
        // CheckHealth runs after all of the frame's damage.
        OpenDoor();
        CheckHealth();
    }
    void CheckHealth()
    {
        if(health <= 0)
        {
            // Loads build index 1 as soon as health is 0 or below, including an overshoot such as
            // health 1 minus a harm of 2.
            SceneManager.LoadScene(1);
        }
    }
    // My player move methods
    Vector3 GetInput()
    {
        // Get Axis Raw
        float x = Input.GetAxisRaw("Horizontal");
        float y = Input.GetAxisRaw("Vertical");
        // Remove Y if there is input on x
        if (Mathf.Abs(x) > 0)
            y = 0;
        return new Vector3(x, y);
    }

    private void PlayerMove()
    {
        if (isPushed == true || _frameCounter != 0)
        {
            return;
        }
        // An X press only slows the animator and triggers the swing animation. Velocity keeps its
        // old value this frame, and Update's swing branch zeroes it from the next frame.
        if (Input.GetKeyDown(KeyCode.X))
        {
            animator.speed = 0.5f;
            animator.SetTrigger("Use Sword");
            Debug.Log("X is pushed");
            return;
        }

        // Get my vel
        Vector3 vel = moveSpeed * GetInput();

        // Get my curr position
        Vector3 currPos = transform.position;

        // If just press Key W or Key S
        if (vel.x == 0 && vel.y != 0)
        {
            animator.speed = 1.0f;
            // if player's position has floating number
            if (currPos.x % 1 != 0 && currPos.x % .5 != 0)
            {
                // Moving vertically requires x to sit on a multiple of 0.5. For x = 3.3,
                // Round(6.6) / 2 gives 3.5, which is above x, so the player faces Right and is
                // placed at 3.5; the vertical move starts next frame. Math.Round sends halves to
                // even, so x = 3.25 snaps to 3.0.
                double temp = System.Math.Round(currPos.x * 2) / 2;

                if (temp > currPos.x)
                {
                    state = Direction.Right;
                    animator.SetTrigger("MoveRight");
                }
                else
                {
                    state = Direction.Left;
                    animator.SetTrigger("MoveLeft");
                }

                // The velocity left from walking the other way would undo the snap every frame.
                rb2d.velocity = Vector2.zero;
                transform.position = new Vector3((float)temp, currPos.y);
                return;
            }
            else
            {
                rb2d.velocity = vel;
                // all kind of state of the player
                if (vel.y > 0f)
                {
                    state = Direction.Up;
                    animator.SetTrigger("MoveUp");
                }
                else if (vel.y < 0f)
                {
                    state = Direction.Down;
                    animator.SetTrigger("MoveDown");
                }
            }
        }
        else if (vel.x != 0 && vel.y == 0)
        {
            // if player's position has floating number
            animator.speed = 1.0f;
            if (currPos.y % 1 != 0 && currPos.y % .5 != 0)
            {
                // The same snap applies to y for horizontal moves. For y = 4.8, Round(9.6) / 2
                // gives 5.0, which is above y, so the player faces Up and is placed at 5.0.
                double temp = System.Math.Round(currPos.y * 2) / 2;

                if (temp > currPos.y)
                {
                    animator.SetTrigger("MoveUp");
                    state = Direction.Up;
                }
                else
                {
                    animator.SetTrigger("MoveDown");
                    state = Direction.Down;
                }

                rb2d.velocity = Vector2.zero;
                transform.position = new Vector3(currPos.x, (float)temp);
                return;
            }
            else
            {
                rb2d.velocity = vel;
                if (vel.x > 0f)
                {
                    state = Direction.Right;
                    animator.SetTrigger("MoveRight");
                }
                else if (vel.x < 0f)
                {
                    state = Direction.Left;
                    animator.SetTrigger("MoveLeft");
                }
            }
        }
        else if (vel.x == 0 && vel.y == 0)
        {
            rb2d.velocity = vel;
            // Speed 0 freezes the walk animation on its current frame while idle.
            animator.speed = 0.0f;
        }

    }


    void GenerateNewDoor(GameObject prevDoor)
    {
        string prefabName;
        // Maps each locked door tile name to its open counterpart. The name must match exactly;
        // any other name falls to the default.
        switch (prevDoor.transform.name)
        {
            case ("Tile_RDRL"):
                prefabName = "Tile_RDOR";
                break;
            case ("Tile_LDRL"):
                prefabName = "Tile_LDOR";
                break;
            case ("Tile_ULDL"):
                prefabName = "Tile_ULDR";
                break;
            case ("Tile_URDL"):
                prefabName = "Tile_URDR";
                break;
            default:
                prefabName = "";
                break;
        }
        // The new tile is created under the old tile's parent at the prefab's local position, not
        // the old tile's, so each Variant prefab must carry its own placement. Its name becomes,
        // for example, "Tile_RDOR Variant(Clone)", which OnTriggerExit2D trims to nine characters.
        Instantiate(getPrefab(prefabName), prevDoor.transform.parent);
        Destroy(prevDoor);
    }
    UnityEngine.Object getPrefab(string prefabName)
    {
        // Resources.Load looks inside a Resources folder for myPrefab/<name> Variant and returns
        // null when nothing is there.
        return Resources.Load("myPrefab/" + prefabName + " Variant");
    }
    void OpenDoor()
    {
        // A paired door opens only when both halves were touched in the same frame, and it costs
        // one key for both. Each single door costs its own key, and god mode spends none.
        if (leftDoor != null && rightDoor != null)
        {
            if (inventory.godMode)
            {
                GenerateNewDoor(leftDoor);
                GenerateNewDoor(rightDoor);
                AudioSource.PlayClipAtPoint(openDoorSound, Camera.main.transform.position);
            }
            else
            {
                if (key != 0)
                {
                    key--;
                    GenerateNewDoor(leftDoor);
                    GenerateNewDoor(rightDoor);
                    AudioSource.PlayClipAtPoint(openDoorSound, Camera.main.transform.position);
                }
            }
        }
        if (realLeftDoor != null)
        {
            if (inventory.godMode)
            {
                GenerateNewDoor(realLeftDoor);
                AudioSource.PlayClipAtPoint(openDoorSound, Camera.main.transform.position);
            }
            else
            {
                if (key != 0)
                {
                    key--;
                    GenerateNewDoor(realLeftDoor);
                    AudioSource.PlayClipAtPoint(openDoorSound, Camera.main.transform.position);
                }
            }
        }
        if (realRightDoor != null)
        {
            if (inventory.godMode)
            {
                GenerateNewDoor(realRightDoor);
                AudioSource.PlayClipAtPoint(openDoorSound, Camera.main.transform.position);
            }
            else
            {
                if (key != 0)
                {
                    key--;
                    GenerateNewDoor(realRightDoor);
                    AudioSource.PlayClipAtPoint(openDoorSound, Camera.main.transform.position);
                }
            }
        }
        // Clearing every reference each frame means a door opens only on the frame contact began.
        // With no key, the player must touch it again after getting one.
        leftDoor = null;
        rightDoor = null;
        realLeftDoor = null;
        realRightDoor = null;
    }
    void UnderEnemyCollisionAttack(GameObject enemy, int harm = 1)
    {
        if (invincibleTimeMeasure > 0 || inventory.godMode)
            return;
        // Knockback is one unit along the axis on which the player is farther from the enemy. With
        // the enemy at (2, 0) and the player at (3, 0.4), distance is (1, 0.4), so dest is (1, 0,
        // 0) and the player slides to (4, 0.4). When both axes are equal, the push is vertical.
        Vector3 distance = -enemy.transform.position + transform.position;
        Vector3 dest;
        if (System.Math.Abs(distance.x) > System.Math.Abs(distance.y))
            dest = new Vector3(distance.x / System.Math.Abs(distance.x), 0, 0);
        else
            dest = new Vector3(0, distance.y / System.Math.Abs(distance.y), 0);

        pushBackDest = transform.position + dest * pushBackDist;
        isPushed = true;
        // The tint returns to white when knockback ends in Update or OnCollisionEnter2D.
        GetComponent<SpriteRenderer>().color = Color.red;

        // Damage starts the invincibility timer, so no hit lands again for invincibleTime.
        health -= harm;
        invincibleTimeMeasure = Time.deltaTime;
    }
    void UnderAttack(int harm)
    {
        if (invincibleTimeMeasure > 0 || inventory.godMode)
            return;
        // Unlike collision damage, this applies no knockback. The tint lasts 0.2 seconds through
        // attackedTimer in Update.
        attacked = true;
        attackedTimer = 0.2f;
        GetComponent<SpriteRenderer>().color = Color.red;

        health -= harm;
        // Time.deltaTime makes the timer non-zero, which starts the invincibility count in Update.
        invincibleTimeMeasure = Time.deltaTime;
    }
    void FlySwordAttack()
    {

        // send sword.callShow
        swingSword = true;
        // The swing flag set above freezes the player for the swing time even though no hitbox
        // child is enabled.
        int _direction = (int)state;
        GameObject sword = (GameObject)Instantiate(Resources.Load("myPrefab/FlySword"));
        sword.transform.position = transform.position;
        sword.GetComponent<FlySwordController>().hit = 5;
        sword.GetComponent<FlySwordController>().callShow = _direction;
    }
    void ArrowAttack()
    {

        // The freeze applies even when there is no rupee; then no arrow appears. Each arrow costs
        // one rupee.
        swingSword = true;
        if (rupee > 0)
        {
            rupee--;
            int _direction = (int)state;
            GameObject arrow = (GameObject)Instantiate(Resources.Load("myPrefab/Arrow"));
            arrow.transform.position = transform.position;
            arrow.GetComponent<FlySwordController>().callShow = _direction;
        }
    }


    void SwordAttack()
    {
        // Only the hitbox child facing state is enabled. Update turns all four off again once the
        // swing ends.
        transform.GetChild((int)state).gameObject.GetComponent<Collider2D>().enabled = true;
        swingSword = true;
    }

    void BomerangAttack()
    {
        GameObject boomarang = (GameObject)Instantiate(Resources.Load("myPrefab/bomarang"));
        boomarang.transform.position = transform.position;
        Vector3 direction;
        // all kind of state of the player
        if (state == Direction.Down)
        {
            direction = new Vector3(0, -1, 0);
        }
        else if (state == Direction.Up)
        {
            direction = new Vector3(0, 1, 0);
        }
        else if (state == Direction.Left)
        {
            direction = new Vector3(-1, 0, 0);
        }
        else if (state == Direction.Right)
        {
            direction = new Vector3(1, 0, 0);
        }
        else
            direction = new Vector3(0, 0, 0);
        boomarang.GetComponent<BomerangController>().SetDir(direction, 1f, 5f, 300f);
    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        // Any collision cuts knockback short, so the player stops at whatever it hits.
        if (isPushed)
        {
            isPushed = false;
            GetComponent<SpriteRenderer>().color = Color.white;

        }
        if (collision.transform.name == "Tile_ULDL")
        {
            leftDoor = collision.gameObject;
        }
        if (collision.transform.name == "Tile_URDL")
        {
            rightDoor = collision.gameObject;
        }

        if (collision.transform.name == "Tile_RDRL")
        {
            realRightDoor = collision.gameObject;
        }
        if (collision.transform.name == "Tile_LDRL")
        {
            realLeftDoor = collision.gameObject;
        }
        // Stalfo, Keese, Gel, Goriya and Boss contact deals 1 damage with knockback. Trap and
        // banana deal 2 and fireball and Wallmaster deal 1, all without knockback.
        if (collision.gameObject.CompareTag("Stalfo"))
        {
            UnderEnemyCollisionAttack(collision.gameObject);
        }
        if (collision.gameObject.CompareTag("Keese"))
        {
            UnderEnemyCollisionAttack(collision.gameObject);
        }
        if (collision.gameObject.CompareTag("Gel"))
        {
            UnderEnemyCollisionAttack(collision.gameObject);
        }
        if (collision.gameObject.CompareTag("Goriya"))
        {
            UnderEnemyCollisionAttack(collision.gameObject);
        }
        if (collision.gameObject.CompareTag("Trap"))
        {
            UnderAttack(2);
        }
        if (collision.gameObject.CompareTag("Boss"))
        {
            UnderEnemyCollisionAttack(collision.gameObject);
        }
        if (collision.gameObject.CompareTag("fireball"))
        {
            UnderAttack(1);
        }
        if (collision.gameObject.CompareTag("Wallmaster"))
        {
            UnderAttack(1);
        }
        if (collision.gameObject.CompareTag("banana"))
        {
            UnderAttack(2);
        }
    }
    
    void OnTriggerEnter2D(Collider2D other)
    {
        // In god mode every trigger is ignored, including pickups and the Bow room entrance and
        // exit.
        if (inventory.godMode)
        {
            return;
        }
        // BigHealth is checked outside the else-if chain. It raises maxHealth by 4 and refills
        // health to the new maximum.
        if(other.transform.CompareTag("BigHealth"))
        {
            Destroy(other.gameObject);
            inventory.maxHealth += 4;
            health = inventory.maxHealth;
            AudioSource.PlayClipAtPoint(specialPickupSound1, Camera.main.transform.position);
        }
        if (other.gameObject.CompareTag("Rupee"))
        {
            Destroy(other.gameObject);
            rupee++;
            AudioSource.PlayClipAtPoint(rupeeCollectionSound, Camera.main.transform.position);
        }
        else if (other.gameObject.CompareTag("Health"))
        {
            Destroy(other.gameObject);
            // Health rises by 2 and is capped at maxHealth, so with a maximum of 6, health 5
            // becomes 6.
            if (health <= inventory.maxHealth)
            {
                health += 2;
                if (health > inventory.maxHealth) // 超过限度是多余加的越界了
                    health = inventory.maxHealth;
            }
            AudioSource.PlayClipAtPoint(heartCollectionSound, Camera.main.transform.position);
        }
        else if (other.gameObject.CompareTag("Bow"))
        {
            Destroy(other.gameObject);
            hasSecondWeapon[(int)SecondWeapon.Bow] = true;
            // A new weapon becomes selected only when none was selected before.
            if (secondWeapon == SecondWeapon.None)
            {
                secondWeapon = SecondWeapon.Bow;
            }
            // Unlike Bomb, repeated Bow, Boomarang or Hook pickups each raise secondaryWeaponNum.
            secondaryWeaponNum++;
            AudioSource.PlayClipAtPoint(BowspecialPickupSound2, Camera.main.transform.position);
            AudioSource.PlayClipAtPoint(specialPickupSound1, Camera.main.transform.position);

        }
        else if (other.gameObject.CompareTag("Key"))
        {
            Destroy(other.gameObject);
            key++;
            AudioSource.PlayClipAtPoint(heartCollectionSound, Camera.main.transform.position);
        }
        else if (other.gameObject.CompareTag("Boomarang"))
        {
            Destroy(other.gameObject);
            hasSecondWeapon[(int)SecondWeapon.Boomarang] = true;
            if (secondWeapon == SecondWeapon.None)
            {
                secondWeapon = SecondWeapon.Boomarang;
            }
            secondaryWeaponNum++;
            AudioSource.PlayClipAtPoint(specialPickupSound1, Camera.main.transform.position);

        }
        else if (other.gameObject.CompareTag("Bomb"))
        {
            Destroy(other.gameObject);

            // Only the first Bomb pickup counts as a new weapon, while every pickup adds 4 bombs.
            if (hasSecondWeapon[(int)SecondWeapon.Bomb] == false)
            {
                secondaryWeaponNum++;
            }
            hasSecondWeapon[(int)SecondWeapon.Bomb] = true;
            if (secondWeapon == SecondWeapon.None)
            {
                secondWeapon = SecondWeapon.Bomb;
            }

            bomb += 4;
            AudioSource.PlayClipAtPoint(specialPickupSound1, Camera.main.transform.position);

        }
        else if (other.gameObject.CompareTag("BowRoom"))
        {
            Camera.main.transform.position = new Vector3(0, 12.2f, -10);
            transform.position = new Vector3(-4, 15, 0);
            Debug.Log("Enter Bowroom");
        }
        else if(other.gameObject.CompareTag("LeaveBowRoom"))
        {
            // Leaving counts only while moving upward, so entering this trigger downward does
            // nothing.
            if(rb2d.velocity.y > 0)
            {
                Camera.main.transform.position = new Vector3(23.5f, 61.7f, -10);
                transform.position = new Vector3(22, 58, 0);
            }
            
        }
        else if (other.gameObject.CompareTag("Hook"))
        {
            Destroy(other.gameObject);
            hasSecondWeapon[(int)SecondWeapon.Hook] = true;
            if (secondWeapon == SecondWeapon.None)
            {
                secondWeapon = SecondWeapon.Hook;
            }
            secondaryWeaponNum++;
            AudioSource.PlayClipAtPoint(specialPickupSound1, Camera.main.transform.position);

        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        // Names are cut to nine characters so that clones such as "Tile_RDOR Variant(Clone)" match
        // their base tile name.
        string transformName = other.transform.name;
        if (other.transform.name.Length > 9)
            transformName = other.transform.name.Substring(0, 9);
        // While held, door exits move neither the player nor the camera.
        if (seizedByHand)
        {
            return;
        }
        if (transformName == "Tile_LDOR")
        {
            // Each exit counts only when the player ends up past the door's centre in the exit
            // direction. The player is then moved 2 units sideways or 1 unit vertically, and the
            // camera pans that way.
            if (transform.position.x <= other.transform.position.x)
            {
                CameraController.Direction dir = CameraController.Direction.Left;
                transform.position = transform.position + new Vector3(-2, 0);
                cameraController.moveCamera(dir);
            }
        }
        else if (transformName == "Tile_RDOR")
        {
            if (transform.position.x >= other.transform.position.x)
            {
                CameraController.Direction dir = CameraController.Direction.Right;
                transform.position = transform.position + new Vector3(2, 0);
                cameraController.moveCamera(dir);
            }
        }
        else if (transformName == "Tile_ULDR" || transformName == "Tile_URDR")
        {
            if (transform.position.y >= other.transform.position.y)
            {
                CameraController.Direction dir = CameraController.Direction.Up;
                transform.position = transform.position + new Vector3(0, 1);
                cameraController.moveCamera(dir);
            }
        }
        else if (transformName == "Tile_DLDR" || transformName == "Tile_DRDR")
        {
            if (transform.position.y <= other.transform.position.y)
            {
                CameraController.Direction dir = CameraController.Direction.Down;
                transform.position = transform.position + new Vector3(0, -1);
                cameraController.moveCamera(dir);
            }
        }
    }

    void PlaceBomb()
    {
        // With no bombs nothing happens outside god mode. In god mode bombs are placed without
        // being used up.
        if (bomb == 0 && !inventory.godMode)
            return;
        if(!inventory.godMode)
        bomb--;
        Vector3 pos = transform.position;
        // This sound plays at the player's position, while the other clips play at the camera.
        AudioSource.PlayClipAtPoint(bombPlaceSound, pos);
        GameObject _bomb = (GameObject)Instantiate(Resources.Load("myPrefab/placedBomb"));
        _bomb.transform.position = pos;
    }


}
