/*
 * Drives one rolling ball. Awake scales its mass to the physics step. FixedUpdate adds up the
 * distance rolled, applies low-speed friction and stops the ball. Update turns that distance into
 * a roll-animation frame, steers the sprite toward the velocity, caps speed, drops footprints
 * through DoStep and sets the rolling volume. Collisions, leaving the Starter trigger, magnets and
 * death clear the testGameOver latch, so the next stop runs IsGameOver. IsGameOver starts a
 * restart only when Lives reports no life left and no Ball-tagged object passes TestForActivity.
 * The sand flag set by SetOnSand controls both footprint spacing and sound level.
 */
using UnityEngine;
using System.Collections;

public class Ball:MonoBehaviour {
    /// <summary>
    /// Holds +1 or -1. It multiplies both velocity components before Atan2, which turns the sprite
    /// heading by 180 degrees, and it signs the distance added to way. FixedUpdate flips it
    /// whenever the heading changes by more than 90 degrees in one step.
    /// </summary>
    public int aniDirectiron = 1;
    /// <summary>
    /// Signed distance rolled, used to pick the animation frame; totalWay is the unsigned total
    /// that drives footprint spacing.
    /// </summary>
    public float way;
    private float totalWay;
    private float oneSpriteWay;
    private Vector3 oldDirection;
    public GameObject step;
    /// <summary>
    /// Distance mark for the next footprint. Starting at 1e6 keeps footprints off until leaving the
    /// Starter trigger sets it to the current totalWay.
    /// </summary>
    private float stepWay = 1e6f;
    private float stepLenght = 30;
    /// <summary>
    /// Opacity of the next footprint. Each footprint lowers it by 0.1, DoStep resets it to 1 every
    /// frame while on sand, and SetOnSand(false) sets it to 0, which stops footprints.
    /// </summary>
    private float stepAlpha = 1f;
    public bool onSand;
    public GameObject sandStep;
    public bool dead;
    public bool wind;
    public bool magnited = false;
    /// <summary>
    /// Seconds spent magnetised. TestForActivity counts the ball as active below 12, and Update
    /// runs the game-over test once it passes 14.
    /// </summary>
    private float magnitedTimer = 0;
    /// <summary>
    /// Scales every volume this script sets: 1 normally, 0.25 on sand.
    /// </summary>
    private float soundFactor = 1.0f;

    /// <summary>
    /// Latch: while true, IsGameOver returns at once. It starts true, so a ball resting before its
    /// first collision or before leaving Starter cannot end the game; IsGameOver sets it true again
    /// after each test.
    /// </summary>
    bool testGameOver = true;
    public bool soundEnabled = true;

    private bool ballInLunka = false;

    /// <summary>
    /// Sprite ids for the names ball-000 to ball-099, filled in Start; Update only reads indices 1
    /// to 80.
    /// </summary>
    int[] lookupId = new int[100];

    private Rigidbody _rigidbody;

    //перемножаем все что связанно с физикой на PhysicsMod() для большей стабильности физики игры
    void Awake () {
        GetComponent<Rigidbody>().mass *= PhysicsMod();
    }

    public static float PhysicsMod() {
        // Number of 1 ms substeps in one fixed step; for example 0.02 / 0.001 = 20. Ball and
        // barierOnOil multiply their mass by it.
        return Time.fixedDeltaTime / 0.001f;
    }

    // Use this for initialization
    void Start () {
        oneSpriteWay = 3.2986724f;

        oldDirection = GetComponent<Rigidbody>().velocity;

        // Starts the counter 50000 sprite lengths up, so running backward with aniDirectiron = -1
        // keeps way / oneSpriteWay positive for a long time and the % 80 in Update stays
        // non-negative.
        way = oneSpriteWay * 50000;

        // Reads the global sound setting once, when the ball starts.
        soundEnabled = SoundManager.GetInstance().soundEnabled;
        if (!soundEnabled)
        {
            GetComponent<AudioSource>().volume = 0;
        }

        sprite = GetComponent<tk2dSprite>();
        // Ids are looked up by name once here, so Update can switch frames by index.
        for (int i = 0; i < 100; i++) {
            string spriteName = "ball-" + i.ToString("000");
            lookupId[i] = sprite.GetSpriteIdByName(spriteName);
        }

        _rigidbody = GetComponent<Rigidbody>();
    } // Start ()

    public void SetOnSand(bool value) {
        onSand = value;
        // Sand doubles footprint spacing to 60 and cuts rolling and click volume to a quarter.
        if (onSand) {
            step = sandStep;
            stepAlpha = 1f;
            stepLenght = 60f;
            soundFactor = 0.25f;
        } else {
            if (soundEnabled)
            {
                GetComponent<AudioSource>().volume = GetComponent<AudioSource>().volume * 5;
            }
            stepAlpha = 0f;
            soundFactor = 1.0f;
        }
    }

    void DoStep() {
        if (onSand) {
            stepAlpha = 1f;
        }

        if (stepAlpha > 0) {
            // Spawns at most one footprint per Update. The next mark is set from the current
            // totalWay, so after a long jump the gap is not filled in.
            if (totalWay > stepWay) {
                stepWay = totalWay + stepLenght;

                if (step != null) {
                    Vector3 velocity = GetComponent<Rigidbody>().velocity;
                    float angle = Mathf.Atan2(velocity.y * aniDirectiron, velocity.x * aniDirectiron);
                    // Turns the footprint so its up axis follows the velocity, the same heading
                    // the ball sprite uses.
                    Quaternion q = Quaternion.AngleAxis((-90 + angle * 180 / Mathf.PI), Vector3.forward);

                    GameObject g = Instantiate(step, transform.position + new Vector3(0, 0, 4.5f), q);
                    tk2dSprite tk = g.GetComponentInChildren<tk2dSprite>();
                    if (tk != null) {
                        tk.color = new Color(1f, 1f, 1f, stepAlpha);
                    }
                }
                stepAlpha -= 0.1f;
            }
        }
    }

    tk2dSprite sprite;
    // Update is called once per frame
    void Update () {
        // Picks frame 1 to 80 from whole sprite lengths rolled: way = 10.5 * oneSpriteWay gives 10
        // % 80 + 1 = frame 11.
        int frame = (int)(way / oneSpriteWay) % 80 + 1;

        if (magnited)
        {
            magnitedTimer += Time.deltaTime;

            //test game over
            if (magnitedTimer > 14)
            {
                // Clearing the latch forces IsGameOver to run. Subtracting 1.5 s repeats the test
                // every 1.5 s while the ball stays magnetised.
                testGameOver = false;
                IsGameOver();
                magnitedTimer -= 1.5f;
            }

        }

        DoStep();
        
        // Caps speed at 1400, the same figure that means full volume in the sound scale.
        if (GetComponent<Rigidbody>().velocity.magnitude > 1400)
        {
            GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity.normalized * 1400f;
        }
       
        // Below speed 10 the sprite keeps its frame and rotation, so a near-stopped ball does not
        // swing to a noisy heading.
        if (GetComponent<Rigidbody>().velocity.magnitude > 10)
        {
            sprite.spriteId = lookupId[frame];

            Vector3 velocity = GetComponent<Rigidbody>().velocity;
            float angle = Mathf.Atan2(velocity.y * aniDirectiron, velocity.x * aniDirectiron);

            float turnAngle = Quaternion.Angle(transform.rotation, Quaternion.AngleAxis((-90 + angle * 180 / Mathf.PI), Vector3.forward));

            // The turn limit shrinks with speed. At speed 600, maxTurn is 10 degrees, so a
            // 40-degree gap gives factor 0.25 and Lerp covers a quarter of it this frame.
            float maxTurn = 6000 / velocity.magnitude;
            float factor = 1f;
            if (turnAngle > maxTurn) {
                factor = maxTurn / turnAngle;
            }

            if (transform.parent == null) {
                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.AngleAxis(angle * 180 / Mathf.PI - 90, Vector3.forward), factor);
            } else {
                // A parented ball copies its parent's rotation instead of steering.
                transform.rotation = transform.parent.rotation;
            }
        }

        if (ballInLunka)
        {
            // After BallInLunka, speed is held at 50 or more until the ball is on the HolePhysics
            // layer, which SetDead sets.
            if (transform.GetComponent<Rigidbody>().velocity.magnitude < 50.0f)
            {
                if (gameObject.layer != LayerMask.NameToLayer("HolePhysics"))
                {
                    transform.GetComponent<Rigidbody>().velocity = transform.GetComponent<Rigidbody>().velocity.normalized * 50.0f;
                }
            }
        }

        if (soundEnabled && (GetComponent<AudioSource> ().clip != null))
        {
            float speed = _rigidbody.velocity.magnitude;            

            // Rolling volume follows speed: 700 out of the 1400 cap gives 0.5, or 0.125 on sand.
            GetComponent<AudioSource>().volume = (speed / 1400.0f) * soundFactor;
        }

    } //Update

    void SetWind(bool a_value)
    {
        wind = a_value;
    }

    void FixedUpdate() {
        // A dead ball skips distance, friction and direction tracking.
        if (dead)
        {
            return;
        }

        float speed = _rigidbody.velocity.magnitude;				

		way += speed * Time.fixedDeltaTime * aniDirectiron;

		totalWay += speed * Time.fixedDeltaTime;

        if (!wind && !magnited)
        {
            if (speed < 100)
            {
                // Applies the 0.999 factor once per 1 ms substep, so friction does not depend on
                // the fixed step: at 0.02 s that is 20 times, about 0.98 per step.
                int loopCount = (int)Mathf.Ceil(Time.fixedDeltaTime / 0.001f);
                for (int i = 0; i < loopCount; i++)
                {
                    _rigidbody.velocity = _rigidbody.velocity * 0.999f;
                }
            }

            // speed was read before damping; below 30 the ball stops and game over is tested.
            if (speed < 30)
            {                
                _rigidbody.velocity = _rigidbody.velocity * 0;
                IsGameOver();
            }
        }

        // Compares the heading of this fixed step with the previous one. A turn of more than 90
        // degrees, such as bouncing straight back off a wall, reverses the roll direction.
        float anglePrev = Mathf.Atan2(oldDirection.y, oldDirection.x);
        float angleCurr = Mathf.Atan2(_rigidbody.velocity.y, _rigidbody.velocity.x);

        float angle = Quaternion.Angle(Quaternion.AngleAxis((-90 + angleCurr * 180 / Mathf.PI), Vector3.forward), Quaternion.AngleAxis((-90 + anglePrev * 180 / Mathf.PI), Vector3.forward));

        if (angle > 90) {
                aniDirectiron *= -1;
            }

		oldDirection = _rigidbody.velocity;
    } //FixedUpdate()

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "Starter")
        {
            // Leaving Starter makes the collider solid, starts footprints from the current
            // distance and arms the game-over test.
            SphereCollider sphere = GetComponent<SphereCollider>();
            sphere.isTrigger = false;
            stepWay = totalWay;
            testGameOver = false;
        }                       

    }//OnTriggerExit    

    void OnCollisionEnter(Collision other) {
        //click sound
        float speed = GetComponent<Rigidbody>().velocity.magnitude;

        // PlayAudioAsObject в случае двух шаров трудно определить, какой из шаров, покоится ли другой или нет
        PlaySound(speed / 1400.0f);

        //BallHitBall MP3
        if (other.gameObject.name.StartsWith("Ball"))
        {
            // No new sound object is made while one named BallHitBallSound still exists, so two
            // balls hitting each other give one sound.
            GameObject soundObj = GameObject.Find("BallHitBallSound");
            if (soundObj == null) {
                SoundManager.PlayAudioAsObject("BallHitBallSound");
            }
        }
        
        //wall hit Cuve              
        if (other.gameObject.name.StartsWith("WoodenHit"))
        {
            SoundManager.PlayAudio("BallHitWood");
        }        

        // Any collision arms the game-over test for the next stop.
        testGameOver = false;
    }//OnCollisionEnter

    void PlaySound(float a_volume)
    {
        // Stops the previous click first, so rapid collisions restart the sound instead of
        // overlapping.
        GetComponent<AudioSource>().Stop();

        if (soundEnabled)
        {
            GetComponent<AudioSource>().volume = a_volume * soundFactor;
            // Pitch varies at random between 0.875 and 1.125.
            GetComponent<AudioSource>().pitch = 1.0f + (Random.value - 0.5f) * 0.25f;
            GetComponent<AudioSource>().Play();
        }
    }

    void IsGameOver(){             
        // Each call uses up the latch, so repeated stops are tested once until something clears it
        // again.
        if (testGameOver) return;
        testGameOver = true;

        GameObject lives = GameObject.Find("Lives");

        if (lives != null) {
            Lives l = lives.GetComponent<Lives>();
            if (l != null) {
                if (!l.IsLive()) {
                    // The list includes this ball. A ball passes TestForActivity only if it is
                    // magnetised for under 12 s, or moving at 10 or more and not dead.
                    GameObject[] balls = GameObject.FindGameObjectsWithTag("Ball");
                    bool anyActive = false;
                    for (int i = 0; i < balls.Length; i++) {
                        Ball b = balls[i].GetComponent<Ball> ();
                        if (b != null) {
                            if (b.TestForActivity() == true) {
                                anyActive = true;
                            }
                        }
                    }

                    if (anyActive == false) {
                        // Restarts after 1 second through buttonRestart.OnButtonPressed.
                        StartCoroutine(GameOver());                        
                    }
                }
            }
        }
    }

    void IsGameOverAfterCannonShoot()
    {
        // Marking the ball dead first keeps it from counting as active in the check below.
        dead = true;

        GameObject lives = GameObject.Find("Lives");

        if (lives != null)
        {
            Lives l = lives.GetComponent<Lives>();
            if (l != null)
            {
                if (!l.IsLive())
                {
                    GameObject[] balls = GameObject.FindGameObjectsWithTag("Ball");
                    bool anyActive = false;
                    for (int i = 0; i < balls.Length; i++)
                    {
                        Ball b = balls[i].GetComponent<Ball>();
                        if (b != null)
                        {
                            if (b.TestForActivity() == true)
                            {
                                anyActive = true;
                            }
                        }
                    }

                    if (anyActive == false)
                    {
                        GameObject button = GameObject.Find("buttonRestart");
                        if (button != null)
                        {
                            // OnButtonPressed2 waits 2 seconds before reloading, unlike the
                            // GameOver path.
                            button.SendMessage("OnButtonPressed2");
                        }
                    }
                }
            }
        }
    }

    public bool TestForActivity()
    {
        float speed = GetComponent<Rigidbody>().velocity.magnitude;
        // A magnetised ball counts as active for its first 12 seconds, whatever its speed.
        if (magnited)
        {
            if (magnitedTimer < 12)
            {
                return true;
            }
            return false;
        }

        if (speed < 10.0f)
        {
            return false;
        }
        if (dead)
        {
            return false;
        }
        return true;        
    }//TestForActivity()

	public IEnumerator GameOver(){
		// After one second it asks buttonRestart to reload. If no such object exists, nothing
		// happens, and buttonRestart applies its own 0.5 s and enable checks.
		yield return new WaitForSeconds (1);
        
        GameObject go = GameObject.Find("buttonRestart");
        if (go != null) {
            go.SendMessage("OnButtonPressed");
        }
	}

    void StopSound() {
        GetComponent<AudioSource>().Stop();
        // Clearing the clip also stops Update from setting the volume.
        GetComponent<AudioSource>().clip = null;        
    }

    void SoundVolume(float a_value)
    {
        if (soundEnabled)
        {
            GetComponent<AudioSource>().volume = a_value;
        }
    }

    void SetDead()
    {
        // Runs once; later calls on a dead ball return at once.
        if (dead) return;

        gameObject.name = "DeadBall";
        // The HolePhysics layer also ends the minimum-speed rule that BallInLunka turns on.
        gameObject.layer = LayerMask.NameToLayer("HolePhysics");
        tk2dSprite sprite = gameObject.GetComponent<tk2dSprite>();
        if (sprite != null)
        {
            sprite.SetScale(0.85f, -1.0f);
            sprite.SetAlpha(0f, -2f);
        }
        GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity*0;
        // A kinematic body stops responding to forces during the 2 s before the object is
        // destroyed.
        GetComponent<Rigidbody>().isKinematic = true;
        dead = true;
        StopSound();
        Destroy(gameObject, 2.0f);
        // Forces the game-over test, so losing this ball can end the game at once.
        testGameOver = false;
        IsGameOver();
    }

    void BallInLunka()
    {
        ballInLunka = true;
    }
}//Ball
