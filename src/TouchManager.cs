/*
 * Turns touch, mouse and gamepad input into aiming and launching balls from a rotating launcher.
 * Each frame Update raycasts every touch against named scene colliders. The RotateButton turns the
 * launcher, the StartButton or a mouse press claims the spring by storing an id in start_fingerId,
 * and objects named "button" or "slider" receive forwarded messages. While the spring is held,
 * RecalcStarterMech maps the pointer's distance from the pivot to a spring frame number kept in
 * currentSpriteNum. Releasing calls Fire, which spawns the ball with force scaled by that number.
 * JoystickControl runs last and drives the same spring and Fire path from the gamepad.
 */
using UnityEngine;

public class TouchManager : MonoBehaviour
{
	/// <summary>
	/// Shared by every instance; JoystickControl sets it on each gamepad shot and skips gamepad
	/// spring input for one real-time second after it.
	/// </summary>
	public static float lastFireTime = 0;
	public GameObject thePrefab;
	/// <summary>
	/// Base launch force; Fire scales it by a factor between 0.1 and 1 taken from the spring frame.
	/// </summary>
	public float power = 1500000;
	public float angle = 0;
	public float targetAngle = 0;
	
	private GameObject pivotPoint;
	private GameObject ballPoint;
	private GameObject starterMech;
    private bool firstRotate = false;
    
	/// <summary>
	/// -1 means no pull is in progress, 100 means the mouse holds the spring, and any other value
	/// is the fingerId of the touch that holds it.
	/// </summary>
	private int start_fingerId = -1;
	Vector3 finger_pos = Vector3.zero;
	
	private StarterMech starterMechScript;
	private bool on_control = false;
	private Vector3 mouseOldPos;
	
	/// <summary>
	/// False blocks aiming, pulling and the gamepad; Fire clears it when lives run out, and in this
	/// class only SetEnabled sets it back.
	/// </summary>
	private bool myEnable = true;
	/// <summary>
	/// Starts at 20, above the 1..14 range in which frame changes play the spring sound;
	/// JoystickControl treats values above 14, or 0, as a spring that is not pulled.
	/// </summary>
	private int currentSpriteNum = 20;
	
	/// <summary>
	/// Seconds of off-aim RotateButton touching before the launcher turns; also the span of the
	/// path colour fade from green to orange.
	/// </summary>
	private float rotateDelay = 0.4f;
	
	private float rotateTimer = 0.4f;
	
	void Start()
	{
		pivotPoint = GameObject.Find("PivotPoint");
		ballPoint = GameObject.Find("BallEndPoint");
		starterMech = GameObject.Find("StarterMech");
		
		starterMechScript = starterMech.GetComponent<StarterMech>();
		
		if (DeviceUtil.IsSlow())
		{
			Resources.UnloadUnusedAssets();
		}
	}

	/// <summary>
	/// Converts the screen position to world space through the 2D camera's screen camera, then maps
	/// its distance from PivotPoint to a spring frame. Returns -1 and leaves the spring alone when
	/// nothing holds it. Example, not on a phone: a point 200 units away gives distance 130 and
	/// frame (int)(20 - 13) = 7, and if the frame changed the spring sound plays at pitch 1 + (14 -
	/// 7) * 0.05 = 1.35. The result is whatever SetSprite returns, and it is also stored in
	/// currentSpriteNum.
	/// </summary>
	private int RecalcStarterMech(Vector3 end)
	{
        // Client-advised for View port change
        if (tk2dCamera.Instance)
        {
            Camera screenCamera = tk2dCamera.Instance.ScreenCamera;

            if (screenCamera != null)
            {
                end = screenCamera.ScreenToWorldPoint (end);
            }
        }

		if (start_fingerId >= 0)
		{
			Vector3 begin = pivotPoint.transform.position;
			
			Vector3 directionVector = end - begin;
			// z is dropped so only the distance in the screen plane counts.
			directionVector.z = 0;
			
			float distance = directionVector.magnitude - 70;
			
			// Phones subtract 130 more, so the same pull reads as a larger frame number.
			if (DeviceUtil.IsPhone())
			{
				distance -= 130;
			}
			
			// Each 10 units of distance lowers the frame by one and the cast truncates toward
			// zero: distance 135 gives 6.5, so 6. Distances of 200 or more give 0 or less, and
			// distances under 60 give more than 14.
			int newSpriteNum = (int)(20-distance / 10);
			
			// The sound plays only for frames 1..14 that differ from the last one, so holding
			// still stays silent and pitch rises as the frame number drops.
			if ((newSpriteNum > 0)&&(newSpriteNum < 15)&&(newSpriteNum != currentSpriteNum))
			{
				AudioSource audio = SoundManager.PlayAudio("StartSpring");
				if (audio != null)
				{
					audio.pitch = 1 + ((14 - newSpriteNum) * 0.05f);
					audio.volume = 0.32f;
				}
			}
			newSpriteNum = starterMechScript.SetSprite(newSpriteNum);
			
			currentSpriteNum = newSpriteNum;
			return newSpriteNum;
		}
		return -1;
	}
	/// <summary>
	/// Gamepad variant: steps the current frame by a_value (+1 or -1 as called here) instead of
	/// reading a pointer, with the same sound rule and the same storing of SetSprite's result.
	/// </summary>
	private int RecalcStarterMechGamepad(int a_value)
	{
		int newSpriteNum = currentSpriteNum + a_value;
		if ((newSpriteNum > 0)&&(newSpriteNum < 15)&&(newSpriteNum != currentSpriteNum))
		{
			AudioSource audio = SoundManager.PlayAudio("StartSpring");
			if (audio != null)
			{
				audio.pitch = 1 + ((14 - newSpriteNum) * 0.05f);
				audio.volume = 0.32f;
			}
		}
		newSpriteNum = starterMechScript.SetSprite(newSpriteNum);
		
		currentSpriteNum = newSpriteNum;
		return newSpriteNum;
	}
	
	/// <summary>
	/// Launches a ball for spring frame ballPos, or, when the mech reports a frame above 14, only
	/// releases the spring and clears the pull. Force is power * multy with multy = 0.1 + 0.9 * (15
	/// - ballPos) / 15 and ballPos capped at 15. Frame 5 gives 0.1 + 0.9 * 10/15 = 0.7, frame 0
	/// gives 1.0 and frame 15 gives 0.1. multy is also handed to the spring as fSpeed.
	/// </summary>
	void Fire(int ballPos)
	{
        if (starterMechScript.GetSprite() > 14)
        {
			start_fingerId = -1;           
			starterMechScript.Unlock();
            return;
        }
        
		// The force below is applied against this direction, along the launcher's local up.
		Vector3 direction = transform.rotation * Vector3.down;
 		direction.Normalize();
		
		Vector3 pos = ballPoint.transform.position;
		// The spawn point moves ballPos * 10 units along the launcher's local y axis, from the
		// base point whose z is forced to -5.
		Vector3 offset = transform.rotation * new Vector3(0,ballPos*10,0);
		pos.z = -5;
		
		
		GameObject go = GameObject.Instantiate(thePrefab,(pos + offset),transform.rotation);
		
		
		int posNorm = ballPos;
		if (posNorm > 15) posNorm = 15;
		
		float multy = 0.1f+0.9f*((15-posNorm)/15.0f);
		
		go.GetComponent<Rigidbody>().AddForce(direction * (-1) * power * multy);
		start_fingerId = -1;
		
		starterMechScript.Lock(false);
		
		starterMechScript.fSpeed = multy;
		
        go.SendMessage("PlaySound", 1.0f);

		SoundManager.PlayAudio("StartBall");
		
		// Each shot spends a life. When DecLives returns false, the launcher is disabled and its
		// child sprites are greyed to 0.75.
		GameObject livesGo = GameObject.Find ("Lives");
		if (livesGo != null)
		{
			Lives lives = livesGo.GetComponent<Lives>();
			if ((lives != null) && (!lives.DecLives()))
			{
				this.myEnable = false;
                tk2dSprite []sprites = this.GetComponentsInChildren<tk2dSprite>();
                for (int q = 0; q < sprites.Length; ++q)
                {
                    sprites[q].color = new Color(0.75f, 0.75f, 0.75f);
                }
			}
		}
	}
	
	/// <summary>
	/// Also drops any pull in progress, so no touch or mouse release matches start_fingerId
	/// afterwards.
	/// </summary>
	void SetDisabled()
	{
		this.myEnable = false;
		this.start_fingerId = -1;
	}
	
	void SetEnabled()
	{
		this.myEnable = true;
	}
	
	/// <summary>
	/// Shows or hides the aiming path drawn by the child PathRaycast, if there is one.
	/// </summary>
	public void ShowRaycast(bool a_value)
	{
		PathRaycast raycaster = this.GetComponentInChildren<PathRaycast>();
		if (raycaster != null)
		{
			raycaster.MyEnabled(a_value);
		}
	}
	/// <summary>
	/// Fades the aiming path from green at 0 to orange at rotateDelay, and values outside that
	/// range leave the colour as it is. For example 0.2 with rotateDelay 0.4 gives p = 0.5, halfway
	/// between the two.
	/// </summary>
	private void SetRaycastColorSafe(float a_value)
	{
		if (a_value < 0)
		{
			return;
		}
		if (a_value > this.rotateDelay)
		{
			return;
		}
		Color orange = new Color(0.8f, 0.5f, 0.02f);
		Color green = new Color(0.149f, 0.718f, 0.063f);
		float p = a_value / this.rotateDelay;
		Color col = Color.Lerp(green, orange, p);
		this.SetRaycastColor(col);
	}
	
	private void SetRaycastColor(Color color)
	{
		PathRaycast raycaster = this.GetComponentInChildren<PathRaycast>();
		if (raycaster != null)
		{
			raycaster.SetColor(color);
		}
	}
	
	/// <summary>
	/// The order matters: on_control is reset, then touches, the mouse, timer decay, spring
	/// recalculation, mouse release and finally the gamepad run. isTouchOnStart records whether any
	/// touch this frame is over the StartButton, and a release while it is true only unlocks the
	/// spring instead of firing.
	/// </summary>
	void Update ()
	{
		on_control = false;
		
		bool isTouchOnStart = false;
		
		foreach (Touch touch in Input.touches)
		{
            // Client-advised
            if (tk2dCamera.Instance)
            {
                Camera screenCamera = tk2dCamera.Instance.ScreenCamera;

                if (screenCamera != null)
                {
                    // The ray starts in front of the scene at z 100 and heads toward negative z,
                    // so colliders within 1000 units under the touch's x, y are hit.
                    Ray ray = screenCamera.ScreenPointToRay (touch.position);
                    
                    var orig = ray.origin;
                    orig.z = 100;
                    ray.origin = orig;
                    
                    var dir = ray.direction;
                    dir.z = -1;
                    ray.direction = dir;
                    
                    // test all objects in your scene against the ray
                    RaycastHit[] hits = Physics.RaycastAll(ray, 1000);
                    
                    // then iterate the list to see what has been hit.
                    foreach (RaycastHit hit in hits)
                    {
                        if ((hit.collider.gameObject.name == "RotateButton") && (myEnable))
                        {
                            // The target rotation is the angle of -delt in degrees minus 90 about
                            // z. This points the launcher's local up, the launch direction, away
                            // from the touch, like a slingshot pull.
                            Vector3 delt = (ray.origin - this.transform.position);
                            targetAngle = Mathf.Atan2(-delt.y, -delt.x);
                            float angle_between_quat = Quaternion.Angle(transform.rotation, Quaternion.AngleAxis(Mathf.Rad2Deg * targetAngle - 90, Vector3.forward));
                            // rotateTimer counts up while the aim is off and down once it is
                            // aligned. It is clamped to 0 before counting up and to 3*rotateDelay
                            // before counting down, so rotation starts only after about
                            // rotateDelay of steady touching.
                            if (Mathf.Abs(angle_between_quat) > 0.05f)
                            {
                                if (this.rotateTimer < 0)
                                {
                                    this.rotateTimer = 0;
                                }
                                this.rotateTimer += Time.deltaTime;
                                this.SetRaycastColorSafe(this.rotateTimer);
                            }
                            else
                            {
                                if (this.rotateTimer > rotateDelay * 3)
                                {
                                    this.rotateTimer = rotateDelay * 3;
                                }
                                this.rotateTimer -= Time.deltaTime;
                                this.SetRaycastColorSafe(this.rotateTimer);
                            }
                            // Turn rate cap: 3 degrees per frame, or 60 before the first
                            // StartButton or mouse press sets firstRotate. coeff keeps each Lerp
                            // step to about speed degrees, so a 30 degree gap with speed 3 gives
                            // coeff 0.1.
                            float speed = 3;
                            if (this.firstRotate == false)
                            {
                                speed = 60;
                            }
                            float coeff = 1;
                            if (angle_between_quat > speed)
                            {
                                coeff = speed / angle_between_quat;
                            }
                            // Turning waits until rotateTimer passes rotateDelay, as described
                            // above.
                            if (this.rotateTimer > rotateDelay)
                            {
                                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.AngleAxis(Mathf.Rad2Deg * targetAngle - 90, Vector3.forward), coeff);
                            }
                            on_control = true;
                        }
                        if (hit.collider.gameObject.name == "StartButton" && myEnable)
                        {
                            // A StartButton touch claims the spring for this finger. Began locks
                            // it. Ended or Canceled still on the button releases it without firing
                            // and resets fSpeed to 1. Any other phase keeps it locked and shows
                            // the path.
                            start_fingerId = touch.fingerId;
                            
                            if (touch.phase == TouchPhase.Began)
                            {
                                starterMechScript.Lock(true);
                            }
                            else if ((touch.phase == TouchPhase.Ended) || (touch.phase == TouchPhase.Canceled))
                            {
                                starterMechScript.Unlock();
                                this.starterMechScript.fSpeed = 1;
                                start_fingerId = -1;
                                this.ShowRaycast(false);
                            }
                            else
                            {
                                start_fingerId = touch.fingerId;
                                
                                ShowRaycast(true);
                                starterMechScript.Lock(true);
                            }
                            
                            on_control = true;
                            firstRotate = true;
                            isTouchOnStart = true;
                            // Placing the timer at the threshold lets off-aim touching turn the
                            // launcher without the full delay.
                            this.rotateTimer = this.rotateDelay;
                        }
                        // Objects named "button..." get OnButtonPressed when a touch lifts, but
                        // only while no pull is in progress. Because start_fingerId is cleared
                        // later in the frame, releasing the spring over a button does not press
                        // it.
                        if (hit.collider.gameObject.name.StartsWith("button"))
                        {
                            if (start_fingerId == -1)
                            {
                                if (touch.phase == TouchPhase.Ended)
                                {
                                    hit.collider.gameObject.SendMessage ("OnButtonPressed");            
                                }
                            }                        
                        }
                        // Objects named "slider..." get the touch's frame delta while it moves and
                        // when it ends or is cancelled.
                        if (hit.collider.gameObject.name.StartsWith("slider"))
                        {
                            if (touch.phase == TouchPhase.Moved)
                            {
                                hit.collider.gameObject.SendMessage ("OnSlide", touch.deltaPosition);
                            }
                            else if ((touch.phase == TouchPhase.Ended) || (touch.phase == TouchPhase.Canceled))
                            {
                                hit.collider.gameObject.SendMessage ("OnEnded", touch.deltaPosition);
                            }
                        }
                    }
                    // The finger holding the spring updates finger_pos. When it lifts, the pull
                    // fires with the frame at the lift point, unless a touch is on the StartButton
                    // this frame; in that case the spring is only released.
                    if ((touch.fingerId == start_fingerId) && (myEnable))
                    {
                        finger_pos = touch.position;
                        
                        if (touch.phase == TouchPhase.Ended)
                        {
                            int starterMechIndex = RecalcStarterMech(finger_pos);
                            if (!isTouchOnStart)
                            {
                                Fire(starterMechIndex);
                            }
                            else
                            {
                                start_fingerId = -1;                       
                                starterMechScript.Unlock();
                            }
                            this.ShowRaycast(false);
                        }
                    }
                }
            }
		}
		// The mouse pulls as finger 100: a press on the StartButton takes the spring, and the
		// pointer sets the tension while the button is held and when it is released.
		if (Input.GetMouseButtonDown(0) && (start_fingerId == -1) && myEnable && tk2dCamera.Instance)
		{
			Ray ray = tk2dCamera.Instance.ScreenCamera.ScreenPointToRay(Input.mousePosition);
			ray.origin = new Vector3(ray.origin.x, ray.origin.y, 100);
			ray.direction = new Vector3(ray.direction.x, ray.direction.y, -1);
			foreach (RaycastHit hit in Physics.RaycastAll(ray, 1000))
			{
				if (hit.collider.gameObject.name == "StartButton")
				{
					start_fingerId = 100;
					starterMechScript.Lock(true);
					ShowRaycast(true);
					firstRotate = true;
				}
			}
		}
		if ((Input.GetMouseButton(0) || Input.GetMouseButtonUp(0)) && (start_fingerId == 100))
		{
			finger_pos = Input.mousePosition;
			on_control = true;
		}
		// With the spring held but no control input this frame, the rotate timer keeps falling and
		// fades the path colour toward green.
		if ((!this.on_control))
		{
			if (this.start_fingerId != -1)
			{
				this.rotateTimer -= Time.deltaTime;
				this.SetRaycastColorSafe(this.rotateTimer);
			}
		}
		// rememberPos stays -1 unless a control touch or the mouse was active this frame.
		// RecalcStarterMech also returns -1 when nothing holds the spring.
		int rememberPos = -1;
		if (on_control)
		{
			rememberPos = RecalcStarterMech(finger_pos);
		}

		// Mouse release fires only when the mouse took the spring (start_fingerId 100); touch ids
		// are matched in the loop above.
		if ((Input.GetMouseButtonUp(0)) && (start_fingerId == 100)&&(myEnable))
		{
            if (!isTouchOnStart)
            {
				Fire(rememberPos);
            }
            else
            {
                start_fingerId = -1;        
                starterMechScript.Unlock();
            }
			
			this.ShowRaycast(false);
		}

        // The gamepad runs every frame after pointer input, so both can act in the same frame.
        JoystickControl();
	}
	
	public float smoothTime = 0.1F;
	/// <summary>
	/// The launcher turns currentHorizontal * speed degrees per frame, so full stick input
	/// approaches 0.12 degrees.
	/// </summary>
	private float speed = 0.12f;
	
	/// <summary>
	/// Skipped while disabled or while time is paused. The stick turns the launcher with the
	/// horizontal axis inverted and a 0.75 dead zone. After the one-second cooldown, Y steps the
	/// frame up to at most 14 and X steps it down to no less than 1. A steps it down and arms a
	/// shot, and each button repeats at most every 0.1 s. Releasing an armed A, or releasing B,
	/// fires.
	/// </summary>
	void JoystickControl ()
	{
		if (!myEnable) return;
		if (Time.timeScale == 0) return;
        float joys = -Input.GetAxisRaw ("Horizontal");

        // Below the dead zone the smoothing state resets, so the next push starts from zero.
        if (Mathf.Abs(joys) > 0.75f)
        {
            currentHorizontal = Mathf.SmoothDamp(currentHorizontal, joys, ref yVelocity, smoothTime);
            transform.Rotate(new Vector3(0, 0, currentHorizontal * speed), Space.Self);
            ShowRaycast(true);
        }
        else
        {
            currentHorizontal = 0;
            yVelocity = 0;
        }
		// Everything below waits one real-time second after the last gamepad shot; the stick
		// rotation above is not delayed.
		if (lastFireTime + 1.0f > Time.realtimeSinceStartup) {
			return;
		}

	    if (baseGamepadSingleton.UseJoystick && myEnable)
	    {
	        // 0 marks a spring just fired from the gamepad and is reset to 20. While the frame
	        // stays above 14 it steps down once per frame, for example 20, 19 and on to 14, where
	        // the spring sound first plays, provided SetSprite returns the requested frame.
	        if ((currentSpriteNum > 14) || (currentSpriteNum == 0))
	        {
                if (currentSpriteNum == 0)
                {
                    currentSpriteNum = 20;
                }
	            starterMechScript.Lock(true);
	            RecalcStarterMechGamepad(-1);
	        }
	    }

        // Compared with real time, so the 0.1 s repeat holds even when timeScale is not 1.
        if (Time.realtimeSinceStartup > gamepadPowerLastChangeTime + gamepadPowerDelay)
        {
            if (Input.GetButton("BUTTON_Y") && (currentSpriteNum < 14))
            {
                starterMechScript.Lock(true);
                RecalcStarterMechGamepad(1);
                gamepadPowerLastChangeTime = Time.realtimeSinceStartup;
            }
            if (Input.GetButton("BUTTON_X") && (currentSpriteNum > 1))
            {
                starterMechScript.Lock(true);
                RecalcStarterMechGamepad(-1);
                gamepadPowerLastChangeTime = Time.realtimeSinceStartup;
            }
            if (Input.GetButton("BUTTON_A"))
            {
                starterMechScript.Lock(true);
                RecalcStarterMechGamepad(-1);
                gamepadPowerLastChangeTime = Time.realtimeSinceStartup;
                
                joystickFirePressed = true;
            }
        }
		// A fires only if armed by a press counted above, while B fires on release with no arming.
		// Resetting currentSpriteNum to 0 restarts the countdown above once the cooldown ends.
		if ((joystickFirePressed && Input.GetButtonUp("BUTTON_A")) || Input.GetButtonUp("BUTTON_B"))           
		{
			Fire(currentSpriteNum);
            joystickFirePressed = false;
		    currentSpriteNum = 0;
			lastFireTime = Time.realtimeSinceStartup;
		}
	}

    /// <summary>
    /// Set when A steps the spring, so a release of A fires only after a press that was counted.
    /// </summary>
    private bool joystickFirePressed = false;


    private float gamepadPowerLastChangeTime = 0;
    private float gamepadPowerDelay = 0.1f;

    private float yVelocity = 0.0f;
    private float currentHorizontal = 0;
}
