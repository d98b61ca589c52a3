/*
 * Drives the player ship each frame. Input moves an offset around an anchor point that travels
 * forward at engineThrust, and the transform is set to anchor plus offset. Shields regenerate and
 * enemy projectiles drain them; at zero the ship dies, loses a life, scatters powerups and drops
 * both weapons to level 0. A full special gauge instead raises both weapons one level, up to 2.
 * From death until two seconds after respawn, collisions between layers 0 and 11 are ignored.
 */
using System;
using UnityEngine;

public class Player : GameEntity
{
    private PlatformInput input;
    public PlayerCamera playerCamera;
    /// <summary>
    /// offsetX and offsetZ give the ship's displacement from the moving anchor and are kept inside
    /// the min/max bounds below.
    /// </summary>
    float offsetZ = 0;
    float offsetX = 0;
    float specialEnergy = 0;
    bool dead = false;
    bool invulnerable = false;
    Vector3 startPos;
    Vector3 startOffset;

    float upDownSpeed = 100.0f;
    float leftRightSpeed = 100.0f;
    public float engineThrust = 10.0f;
    public Vector3 velocity = Vector3.zero;
    public Vector3 dst_velocity = Vector3.zero;

    float minOffsetZ = -50.0f;
    float maxOffsetZ = 100.0f;

    float minOffsetX = -100.0f;
    float maxOffsetX = 100.0f;

    float maxShieldEnergy = 1.0f;
    float shieldEnergy = 1.0f;
    
    float invulnerableCooldown = 2.0f;
    bool inputEnabled = true;

    /// <summary>
    /// The anchor point, which Update advances by velocity; Start replaces this value with the
    /// transform's position.
    /// </summary>
    public Vector3 position = new Vector3(0,0,-999);

    /// <summary>
    /// Sets a square range of plus or minus wantedHeight on both axes, so wantedHeight 60 allows
    /// offsets from -60 to 60. androidInput overwrites these bounds while the pointer is held.
    /// </summary>
    public void setOffsets(CameraTrigger camera)
    {
        minOffsetX = -camera.wantedHeight;
        maxOffsetX = camera.wantedHeight;
        minOffsetZ = -camera.wantedHeight;
        maxOffsetZ = camera.wantedHeight;
    }
    public void disableInput()
    {
        inputEnabled = false;
    }

    public override float getHp()
    {
        return shieldEnergy; 
    }
    public bool IsDead
    {
        get { return dead; }
    }
    public override EntityType entityType
    {
        get { return EntityType.PLAYER; }
    }
    public float ShieldEnergy
    {
        get { return this.shieldEnergy; }
        // The setter caps the value at maxShieldEnergy but leaves negative values as they are.
        set { this.shieldEnergy = value; 
                if(this.shieldEnergy > maxShieldEnergy)
                    this.shieldEnergy = maxShieldEnergy ;
            }
    }
    public float MaxShieldEnergy
    {
        get { return this.maxShieldEnergy; }
    }
    public float SpecialEnergy
    {
        get { return this.specialEnergy; } 
        set { this.specialEnergy = value; 
               if(specialEnergy > 1.0f) 
                    this.specialEnergy = 1.0f;
        }
    }
    /// <summary>
    /// This is also true while dead, so OnCollisionEnter ignores hits on a destroyed ship.
    /// </summary>
    public bool Invulnerable
    {
        get { return this.invulnerable || this.dead; }
    }

    public void OnEnemyTrigger(Enemy enemy)
    {
    }
  
    public override void FireWeapon (Transform transform) 
    { 
    }    
    public override void destroy ()
    {
        Debug.LogWarning("destroy was called on player!");
    }
    public void FirePrimary()
    {
        PrimaryWeapon.fire(this.gameObject.collider, WeaponType.PLAYER, this.transform);
        SecondaryWeapon.fire(this.gameObject.collider, WeaponType.PLAYER, this.transform);
    }

    /// <summary>
    /// Fires when there is any special energy above zero and spends all of it on one secondary
    /// shot.
    /// </summary>
    public void FireSecondary()
    {
        if(dead) return;
        if(specialEnergy > 0.0f)
        {
            specialEnergy = 0.0f;

            SecondaryWeapon.fire(this.gameObject.collider, WeaponType.PLAYER, this.transform);
        }
    }
 
    public override void takeDamage(float damage)
    {
        if(dead) return;

        shieldEnergy -= damage;
        // The damage is added to the GameManager tally and the ship flashes even when the hit does
        // not kill.
        GameManager.Instance.PlayerDamage += damage;
        this.Fighter.FlashDamage();

        // Clamping keeps the shield from reading below zero, so the <= test catches exact and
        // overshooting hits alike.
        if(shieldEnergy < 0.0f)
        {
            shieldEnergy = 0.0f;
        }

        if( shieldEnergy <= 0.0f)
        {
            GameManager.Instance.PlayerLives--;
            dead = true;
            SecondaryWeapon.StopFiring();
            resetWeapons();
            Fighter.SetModelActive(false);
            // Start puts the player on layer 0, and this ignores collisions between layers 0 and
            // 11 until Update ends the invulnerability.
            Physics.IgnoreLayerCollision(0, 11, true);

            if(this.Fighter != null)
            {
                if(this.Fighter.Explosion != null)
                {
                    Instantiate(this.Fighter.Explosion, this.transform.position, this.transform.rotation);
                    Fighter.doExplosionEffects();
                }
            }

            // Lives were already decremented, so with 1 life left a death brings them to 0 and
            // shows MissionFailed instead of respawning.
            if(GameManager.Instance.PlayerLives <= 0)
                Instantiate(Resources.Load("MissionFailed"));
            else
              GameManager.Instance.RespawnPlayer();
        }
    }


    /// <summary>
    /// Scatters 4 + 4 × weaponLevel powerups (level 2 gives 12), removes auto turrets, and reloads
    /// both weapons at level 0 while keeping their class.
    /// </summary>
    void resetWeapons()
    {
        for(int i=0;i< (4 + (4 *  PrimaryWeapon.metadata.weaponLevel) ); i++)
        {
            Vector3 rnd = UnityEngine.Random.insideUnitSphere * 1000;
            // Zeroing y keeps the push horizontal, with a force magnitude of at most 1000.
            rnd.y=0;
            GameObject powerup = Instantiate(Resources.Load("EnemyPowerup"), transform.position, Quaternion.identity) as GameObject;
            powerup.rigidbody.AddForce(rnd);
        }

        this.Fighter.removeAutoTurrets();
        PrimaryWeapon.init(GameManager.Instance.GetWeapon(PrimaryWeapon.metadata.className, 0));
        SecondaryWeapon.init(GameManager.Instance.GetWeapon(SecondaryWeapon.metadata.className, 0));
    }

    /// <summary>
    /// Refills the shield to a size set by the fighter (shieldHitPoints 2 gives 10), clears special
    /// energy and starts two seconds of invulnerability.
    /// </summary>
    public void respawn()
    {
        dead = false;
        invulnerable = true;
        invulnerableCooldown = 2.0f;
        maxShieldEnergy = 5.0f * Fighter.shieldHitPoints;
        shieldEnergy = maxShieldEnergy;
        specialEnergy = 0;
        Fighter.SetModelActive(true);
    }
    void regenerateShields()
    {
        shieldEnergy += Time.deltaTime * Fighter.shipRegeneration;
        if(shieldEnergy > maxShieldEnergy)
            shieldEnergy = maxShieldEnergy;
    }

    void regenerateSpecial()
    {
        specialEnergy += Time.deltaTime * 0.01f;
        if(specialEnergy > 1.0f)
            specialEnergy = 1.0f;
    }

    /// <summary>
    /// androidInput runs on every platform, so drag steering also works on desktop; pcInput adds
    /// axis input everywhere except iPhone and Android.
    /// </summary>
    private void handleInput()
    {
        if(!inputEnabled) return;
        androidInput();
        
        switch(Application.platform)
        {
        case RuntimePlatform.IPhonePlayer:
        case RuntimePlatform.Android:
            break;
        default:
            pcInput ();
            break;
        }
    }
    /// <summary>
    /// The vertical axis has a 0.1 dead zone and moves at a fixed upDownSpeed; the horizontal axis
    /// scales leftRightSpeed by the axis value. Moving up doubles the booster scale.
    /// </summary>
    private void pcInput()
    {
        if(input.GetYAxis() > 0.1f) // up
        {
            offsetZ += upDownSpeed * Time.deltaTime;
            offsetZ = Mathf.Clamp(offsetZ, minOffsetZ, maxOffsetZ);
            Fighter.SetBoosterScale(2f);
        }
        else if(input.GetYAxis() < -0.1f)// down
        {
            offsetZ -= upDownSpeed * Time.deltaTime;
            offsetZ = Mathf.Clamp(offsetZ, minOffsetZ, maxOffsetZ);
            Fighter.SetBoosterScale(1f);
        }
        else
             Fighter.SetBoosterScale(1f);

        if(input.GetXAxis() != 0.0f)// left and right                                      
        {
            offsetX += input.GetXAxis() * Time.deltaTime * leftRightSpeed;
            offsetX = Mathf.Clamp(offsetX, minOffsetX, maxOffsetX);
        }

        if(input.PrimaryWeapon())
        {
            FirePrimary();
        }
    }

    /// <summary>
    /// Pressing records the pointer and the current offsets. While held, the offset equals the
    /// start offset plus the drag, scaled so a full screen height or width equals 300 units;
    /// dragging up half the screen height adds 150 to offsetZ.
    /// </summary>
    private void androidInput()
    {
        if(Input.GetMouseButtonDown(0))
        {

                startPos = Input.mousePosition;
                startOffset = new Vector3(offsetX, 0,offsetZ);
        }
        if(Input.GetMouseButton(0))
        {
            // Each bound becomes half the camera's range on either side, so MinX -80 and MaxX 120
            // give plus or minus 100.
            minOffsetX = -(PlayerCamera.MaxX - PlayerCamera.MinX) /2;
            maxOffsetX = -(minOffsetX);
            minOffsetZ = -(PlayerCamera.MaxZ - PlayerCamera.MinZ) /2;
            maxOffsetZ = -(minOffsetZ);

            Vector3 res = Input.mousePosition - startPos;
            offsetZ = startOffset.z + (res.y / Screen.height) * 300;
            offsetX = startOffset.x + (res.x / Screen.width) * 300;

            offsetZ = Mathf.Clamp(offsetZ, minOffsetZ, maxOffsetZ);
            offsetX = Mathf.Clamp(offsetX, minOffsetX, maxOffsetX);

        }

        if(input.PrimaryWeapon())
        {
            FirePrimary();
        }
    }

    /// <summary>
    /// Adds the input component to this object; Start calls this before any Update reads input.
    /// </summary>
    private void initInputController()
    {
        switch(Application.platform)
        {
        case RuntimePlatform.IPhonePlayer:
            input = gameObject.AddComponent<IosInput>();
            break;
        case RuntimePlatform.Android:
            input = gameObject.AddComponent<AndroidInput>();
            break;
        default:
            input = gameObject.AddComponent<PcInput>();
            break;
        }
    }
    /// <summary>
    /// Only ENEMY weapons hurt the player. A projectile that hits is destroyed after dealing
    /// damage, but it is left alone while the ship is Invulnerable.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        Weapon weapon = collision.gameObject.GetComponent<Weapon>();
            
        if (weapon==null || weapon.weaponType != WeaponType.ENEMY)
            return;

        if(Invulnerable) return;

        takeDamage(weapon.Damage);
        weapon.playCollisionAudio();
        Destroy(weapon.gameObject);

    }
    // Use this for initialization
    void Start () 
	{ 
        // Runs first so the shield and special values are set before any damage or regeneration.
        respawn();
        initInputController();
        // Turns back on the collisions that a death would have turned off.
        Physics.IgnoreLayerCollision(0, 11,false);
        GameManager.Instance.Player = this;
        gameObject.layer = 0;
        this.tag = Tags.PLAYER;
       

        // The anchor starts at the placed position and moves along z at engineThrust units per
        // second.
        position = this.transform.position;
        velocity = new Vector3(0,0,engineThrust);
        dst_velocity = new Vector3(0,0,engineThrust);
        playerCamera = PlayerCamera.Instance;
        playerCamera.setPlayer(this);
 
    }
	
    void Update () 
    {
        if(!dead)
        {

            regenerateShields();

            handleInput();

            // A full gauge is spent even when both weapons are already at level 2.
            if(specialEnergy >= 1.0f)
            {
                specialEnergy=0.0f;

                if(PrimaryWeapon.metadata.weaponLevel < 2)
                {
                    Debug.Log ("Weapon level up!!!");
                    PrimaryWeapon.init(GameManager.Instance.GetWeapon(PrimaryWeapon.metadata.className, (PrimaryWeapon.metadata.weaponLevel+1)));
                }

                if(SecondaryWeapon.metadata.weaponLevel< 2)
                {
                    Debug.Log ("Weapon level up!!!");
                    SecondaryWeapon.init(GameManager.Instance.GetWeapon(SecondaryWeapon.metadata.className, (SecondaryWeapon.metadata.weaponLevel+1)));
                }
            }
        }

        // The timer counts down even while dead; respawn resets it to two seconds.
        if(invulnerable)
        {
            Fighter.FlashDamage();
            invulnerableCooldown -= Time.deltaTime;
            if(invulnerableCooldown <= 0.0f)
            {
                invulnerable = false;
                Physics.IgnoreLayerCollision(0, 11,false);
            }
        }
        if(!dead)
        {
            position += velocity * Time.deltaTime;
            if(!dst_velocity.Equals(velocity))
            {
                velocity = Vector3.Lerp(velocity,dst_velocity,7);
            }

            // The transform is rebuilt every frame from anchor plus offsets, so any other move of
            // the transform is overwritten.
            transform.position = position + new Vector3(offsetX,0,offsetZ);

            Fighter.SetBankDirection(input.GetXAxis());
        }
    }

}
