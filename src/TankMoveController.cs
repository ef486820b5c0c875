/*
 * Player tank input and camera follow. Awake caches the camera and its offset from the character.
 * On Android, Start creates the left joystick and its background, places them by screen width, and
 * builds camera-yaw movement axes. Update converts joystick input into motor.movementDirection and
 * smooth-damps the camera toward the character plus the offset and a facing lead. Static helpers
 * project screen points onto a plane, and HandleCursorAlignment positions, turns and scales a
 * cursor object.
 */
using UnityEngine;

public class TankMoveController : MonoBehaviour {

/// <summary>
/// Assigned in Start; Friender reads friendPoint through it and skips waypoint changes while it is
/// null.
/// </summary>
public static TankMoveController playCtroller;
/// <summary>
/// Friender wraps indices into this array with modulo by its length.
/// </summary>
public Transform[] friendPoint;//伴走友机目标查找点

public MovementMotor motor;
public Transform character;
public GameObject cursorPrefab;
public GameObject joystickPrefabl;
public GameObject joystickbgPrefabl;
public float movespeed;

// For fancier cursor aligning
public float cursorPlaneHeight = 0.0f;	// position of aiming cursor, where to arrange it
public float cursorFacingCamera = 0.0f;	// how much will it be facing the camera
public float cursorSmallerWithDistance = 0.0f;	// how much smaller the cursor will be when further away

private Camera mainCamera;					// main camera

public Transform cursorObject;						// reference to the cursor object in the scene
private Joystick joystickLeft;
private Joystick joystickRight;
private Transform mainCameraTransform;      // cached transform of the camera
private Vector3 initOffsetToPlayer;         // the initial offset from the camera to the player
private GameObject joystickLeftGO;
private GameObject joystickLeftBG;
private GameObject joystickRightGO;
private GameObject joystickRightBG;

// Move towards where the camera is looking
public float cameraSmoothing = 0.01f;
public float cameraPreview = 2.0f;				// This will add a constant offset towards the mouse

/// <summary>
/// Computed once in Start from the camera's yaw, so later camera rotation does not change the
/// joystick axes.
/// </summary>
private Quaternion screenMovementSpace;
private Vector3 screenMovementForward;
private Vector3 screenMovementRight;

public float cursorSmallerWhenClose = 1;
/// <summary>
/// SmoothDamp state that must persist between frames to give continuous easing.
/// </summary>
private Vector3 cameraVelocity = Vector3.zero;

void Awake ()
{
	// Vector2.zero converts implicitly to Vector3.zero.
	motor.movementDirection = Vector2.zero;
	motor.facingDirection = Vector2.zero;
	mainCamera=Camera.main;
	mainCameraTransform = mainCamera.transform;
	
	if (!character)
		character = transform;
	
	// Captured once; Update adds it back to the character position so the camera keeps its initial
	// framing.
	initOffsetToPlayer = mainCameraTransform.position - this.character.position;
}

void Start () {
    // The joystick is created only on Android and only when its prefab is assigned.
    if(Application.platform == RuntimePlatform.Android && joystickPrefabl)
    {
        Debug.Log("dodododdo");
        joystickLeftGO = Instantiate(joystickPrefabl) as GameObject;
        joystickLeftGO.name = "Joystick Left";

        joystickLeft = joystickLeftGO.GetComponent<Joystick>();
        
        joystickLeftBG =Instantiate(joystickbgPrefabl) as GameObject;
        
    }
    playCtroller = this;
    if(Application.platform == RuntimePlatform.Android )
    {
        GUITexture leftStick = joystickLeftGO.GetComponent<GUITexture>();
        GUITexture leftStickBG = joystickLeftBG.GetComponent<GUITexture>();
        // In both layouts the stick is centred in its background: for small screens, 48+160/2 =
        // 78+100/2 = 128 on x; for larger ones, 57+260/2 = 137+100/2 = 187.
        if(Screen.width<=480)
        {
            leftStick.pixelInset=new Rect(78,125,100,100);
            leftStickBG.pixelInset = new Rect(48,95,160,160);
        }
        else
        {
            leftStick.pixelInset=new Rect(137,211,100,100);
            leftStickBG.pixelInset = new Rect(57,131,260,260);
        }
    }

    
    // Only yaw is used, so pushing the stick up moves along the camera's forward direction
    // flattened onto the ground.
    screenMovementSpace = Quaternion.Euler (0, mainCameraTransform.eulerAngles.y, 0);
	screenMovementForward = screenMovementSpace * Vector3.forward;
	screenMovementRight = screenMovementSpace * Vector3.right;
}

void OnDisable () {
	// Cut controls when disabled
    if(joystickLeft)
		joystickLeft.enabled = false;
    if (joystickRight )
		joystickRight.enabled = false;
}

void OnEnable () {
    if(joystickLeft)
        joystickLeft.enabled = true;
}    

void Update () 
{
    if(UIManager.gameState!=UIManager.GameState.run)
    return;
    Vector3 facing = Vector3.zero;
    if(Application.platform == RuntimePlatform.Android)
    {
        // For example, a stick position of (1, 0) gives exactly screenMovementRight, and (0, 1)
        // gives screenMovementForward.
        motor.movementDirection=joystickLeft.position.x * screenMovementRight + joystickLeft.position.y * screenMovementForward;
        // Movement sets PlayerManager.AutoOrientation to true; nothing here sets it back.
        if(motor.movementDirection !=Vector3.zero)
          PlayerManager.AutoOrientation=true;
        // On other platforms facing stays zero, so the camera gets no preview lead.
        facing=motor.facingDirection = motor.movementDirection;
    }

    // Only vectors longer than one are shortened; a diagonal (1, 1) of length 1.414 becomes
    // (0.707, 0.707).
    if(motor.movementDirection.sqrMagnitude > 1)
		motor.movementDirection.Normalize();
		
    Vector3 preview;
    preview = character.position + initOffsetToPlayer + facing * cameraPreview;
    // The camera target leads the character by facing times cameraPreview; with smoothing 0.01,
    // SmoothDamp reaches it almost at once.
    mainCameraTransform.position = Vector3.SmoothDamp(mainCameraTransform.position, preview, ref cameraVelocity, cameraSmoothing);
}

/// <summary>
/// The distance comes from Raycast's out parameter, and the point is taken that far along the ray.
/// </summary>
public static Vector3 PlaneRayIntersection (Plane plane, Ray ray) 
{
	float dist;
	plane.Raycast (ray, out dist);
	return ray.GetPoint (dist);
}

public static Vector3 ScreenPointToWorldPointOnPlane (Vector3 screenPoint, Plane plane, Camera camera)  
{
	// Set up a ray corresponding to the screen position
	Ray ray = camera.ScreenPointToRay (screenPoint);
	
	// Find out where the ray intersects with the plane
	return PlaneRayIntersection (plane, ray);
}

void HandleCursorAlignment (Vector3 cursorWorldPosition) {
	if (!cursorObject)
		return;
		
	// HANDLE CURSOR POSITION
	cursorObject.position = cursorWorldPosition;	
	
	// The system cursor is shown only while the mouse is outside the screen rectangle.
	Screen.showCursor = (Input.mousePosition.x < 0 || Input.mousePosition.x > Screen.width || Input.mousePosition.y < 0 || Input.mousePosition.y > Screen.height);
	Quaternion cursorWorldRotation = cursorObject.rotation;
	// Without a facing direction the cursor keeps its current world rotation.
	if (motor.facingDirection != Vector3.zero)
		cursorWorldRotation = Quaternion.LookRotation (motor.facingDirection);
	
	// Measures, in screen pixels, from the character's point raised by cursorPlaneHeight to the
	// mouse, then flattens z so the look rotation stays in the screen plane.
	Vector3 vecToMouse = Input.mousePosition - mainCamera.WorldToScreenPoint (transform.position + character.up * cursorPlaneHeight);	
	vecToMouse.z = 0;
	
	// Turn model towards specified direction
	Quaternion cursorScreenspaceDirection = mainCameraTransform.rotation * Quaternion.LookRotation (vecToMouse, -Vector3.forward);
	// cursorFacingCamera 0 gives the world-facing rotation, and 1 gives the screen-space pointer
	// direction.
	cursorObject.rotation = Quaternion.Slerp (cursorWorldRotation, cursorScreenspaceDirection, cursorFacingCamera);
	
	// HANDLE CURSOR SCALING
	
	// Handle cursor scaling due to distance from camera
	float cursorScaleMultiplier = 0.1f * Vector3.Dot (cursorWorldPosition - mainCameraTransform.position, mainCameraTransform.forward);
	
	// Depth scale is 0.1 × distance along the camera forward, so 20 units gives 2; facing
	// magnitude 0.5 or less gives 0.7, 4 or more gives 1.0, and 2.25 gives 0.85.
	float shootingStraight = Mathf.Lerp (0.7f, 1.0f, Mathf.InverseLerp (0.5f, 4.0f, motor.facingDirection.magnitude));
	// Apply scaling
	cursorObject.localScale = Vector3.one * Mathf.Lerp (cursorScaleMultiplier, 1, cursorSmallerWithDistance) * shootingStraight;
	
	// The O/P and K/L keys tune the two blend factors live at 0.5 per second, each clamped to the
	// range 0–1.
	if (Input.GetKey(KeyCode.O))
		cursorFacingCamera += Time.deltaTime * 0.5f;
	if (Input.GetKey(KeyCode.P))
		cursorFacingCamera -= Time.deltaTime * 0.5f;
	
	cursorFacingCamera = Mathf.Clamp01 (cursorFacingCamera);
	
	if (Input.GetKey(KeyCode.K))
		cursorSmallerWithDistance += Time.deltaTime * 0.5f;
	
	if (Input.GetKey(KeyCode.L))
		cursorSmallerWithDistance -= Time.deltaTime * 0.5f;
	
	cursorSmallerWithDistance = Mathf.Clamp01 (cursorSmallerWithDistance);
}
}
