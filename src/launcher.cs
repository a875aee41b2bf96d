/*
 * Aims a bow and fires charged arrows. Update turns the object toward the mouse on the web player
 * and editors, or toward the last touch elsewhere. Pressing records the start time. Holding sets
 * ArrowHealthPower to the seconds held, capped at 1, and shows it as the x scale of the red bar.
 * Releasing spawns an arrow at child 0 with speed force × ArrowHealthPower. Shots need
 * Time.timeScale 1, and in scene 8 also Monster.IsContinue.
 */
using UnityEngine;

public class launcher : MonoBehaviour {
	Vector2 movement;						
	[SerializeField]
	float turnSpeed = 5f;
	float targetAngle;
	[SerializeField]
	float NextTime;
	[SerializeField]
	float ArrowSpeed;
	[SerializeField]
	float ArrowHealthPower;
	public int force;
	public float AngleOffset;
	GameObject gameobj;
	GameObject redPointerObject;
	GameObject truckGameObj;
	GameObject ArrowBarr;
	PhysicsMaterial2D material;
	Rigidbody2D truckBody;
	public static bool isCarCanMoveCheck = true;
	bool IsPowerBg =false;
	public static bool isCOllider;
	Vector2 moveTowards;
	/// <summary>
	/// Last touch position. Update aims at it on other platforms, so the aim holds at the last
	/// touched point once fingers lift.
	/// </summary>
	Vector2 touchPostion;
	bool isfirs=true;
	Sprite head;
	public AudioSource AudioSourceArrow;
	// Use this for initialization
	void Start () {
		// The bar is the child "red" under the ArrowHealthBarr object, and its x scale shows the
		// charge.
		ArrowBarr = GameObject.Find("ArrowHealthBarr").transform.FindChild("red").gameObject;
		AudioSourceArrow = gameObject.AddComponent<AudioSource> ();
		AudioSourceArrow.loop = false;
	}
	void OnMouseUp(){
		
		if(Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
		{
			IsPowerBg =false;
			if(Application.loadedLevel ==8)
			{
				// In scene 8 a mouse shot also needs Monster.IsContinue.
				if(Time.timeScale == 1f && Monster.IsContinue)
				{
					ArrowBarr.transform.localScale = new Vector3(0f,ArrowBarr.transform.localScale.y ,ArrowBarr.transform.localScale.z);	
					GameObject arrow = Instantiate (Resources.Load ("arrow11")) as GameObject;		
					arrow.transform.position = transform.GetChild (0).position;
					arrow.transform.eulerAngles = new Vector3(transform.GetChild (0).eulerAngles.x,transform.GetChild (0).eulerAngles.y,transform.GetChild (0).eulerAngles.z); 
					// The velocity goes on the arrow's first child, at the aim angle plus 3
					// degrees. For example, force 10 held 0.5 s gives speed 5 along targetAngle+3,
					// split by cos and sin.
					arrow.transform.GetChild(0).rigidbody2D.velocity = new Vector2 (force*ArrowHealthPower * Mathf.Cos (Mathf.Deg2Rad * (targetAngle+3)), force*ArrowHealthPower * Mathf.Sin (Mathf.Deg2Rad * (targetAngle+3)));
					head = Resources.Load<Sprite>("head1");
					GameObject.Find("squirrel_head").GetComponent<SpriteRenderer>().sprite=head;
					AudioSourceArrow.clip=Resources.Load ("sounds/Arrow") as AudioClip;
					AudioSourceArrow.Play();
				}
			}
			else if(Time.timeScale == 1f)
			{
				ArrowBarr.transform.localScale = new Vector3(0f,ArrowBarr.transform.localScale.y ,ArrowBarr.transform.localScale.z);	
				GameObject arrow = Instantiate (Resources.Load ("arrow11")) as GameObject;		
				arrow.transform.position = transform.GetChild (0).position;
				arrow.transform.eulerAngles = new Vector3(transform.GetChild (0).eulerAngles.x,transform.GetChild (0).eulerAngles.y,transform.GetChild (0).eulerAngles.z); 
				arrow.transform.GetChild(0).rigidbody2D.velocity = new Vector2 (force*ArrowHealthPower * Mathf.Cos (Mathf.Deg2Rad * (targetAngle+3)), force*ArrowHealthPower *Mathf.Sin (Mathf.Deg2Rad * (targetAngle+3)));
				head = Resources.Load<Sprite>("head1");
				GameObject.Find("squirrel_head").GetComponent<SpriteRenderer>().sprite=head;
				AudioSourceArrow.clip=Resources.Load ("sounds/Arrow") as AudioClip;
				AudioSourceArrow.Play();

			}
			
		}
		
	}
	void OnMouseDrag(){
		ArrowHealthPower = Time.time - ArrowSpeed;
		// Holding longer than 1 s adds no speed.
		if(ArrowHealthPower>1f)
		{
			ArrowHealthPower = 1f;
		}
		ArrowHealthPower = Time.time - ArrowSpeed;
		if(ArrowHealthPower>1f)
		{
			ArrowHealthPower = 1f;
		}
		ArrowBarr.transform.localScale = new Vector3(ArrowHealthPower,ArrowBarr.transform.localScale.y ,ArrowBarr.transform.localScale.z);	
	}
	void OnMouseDown(){
		if(Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
		{
			ArrowSpeed = Time.time;
			if(Time.timeScale == 1f)
			{
				// The bar shows the ArrowHealthPower kept from the previous shot until OnMouseDrag
				// updates it.
				ArrowBarr.transform.localScale = new Vector3(ArrowHealthPower,ArrowBarr.transform.localScale.y ,ArrowBarr.transform.localScale.z);	
				// head4 is the charging face, and each release puts head1 back.
				head = Resources.Load<Sprite>("head4");
				GameObject.Find("squirrel_head").GetComponent<SpriteRenderer>().sprite=head;			
			}
		}
	}
	void Update () {					
		Vector2 direction = transform.position;
		if (Input.touchCount > 0){
			foreach(Touch touch  in Input.touches)
			{
				// Every touch in the frame is handled, so a second finger's Began also restarts
				// the charge.
				if(touch.phase == TouchPhase.Began && Time.timeScale == 1f)
				{
					ArrowSpeed = Time.time;
					head = Resources.Load<Sprite>("head4");
					GameObject.Find("squirrel_head").GetComponent<SpriteRenderer>().sprite=head;			
				}
				else if((touch.phase == TouchPhase.Moved  ||touch.phase == TouchPhase.Stationary) && Time.timeScale == 1f)
				{
					ArrowHealthPower = Time.time - ArrowSpeed;
					if(ArrowHealthPower>1f)
					{
						ArrowHealthPower = 1f;
					}
					ArrowBarr.transform.localScale = new Vector3(ArrowHealthPower,ArrowBarr.transform.localScale.y ,ArrowBarr.transform.localScale.z);				
					touchPostion = touch.position;
				}
				if(Application.loadedLevel ==8)
				{
					if(touch.phase == TouchPhase.Ended && Monster.IsContinue && Time.timeScale == 1f)
					{	
						ArrowBarr.transform.localScale = new Vector3(0f,ArrowBarr.transform.localScale.y ,ArrowBarr.transform.localScale.z);				
						head = Resources.Load<Sprite>("head1");
						GameObject.Find("squirrel_head").GetComponent<SpriteRenderer>().sprite=head;
						// Touch releases spawn arrow1, while mouse releases spawn arrow11.
						GameObject arrow = Instantiate (Resources.Load ("arrow1")) as GameObject;		
						arrow.transform.position = transform.GetChild (0).position;
						arrow.transform.eulerAngles = new Vector3(transform.GetChild (0).eulerAngles.x,transform.GetChild (0).eulerAngles.y,transform.GetChild (0).eulerAngles.z); 
						// targetAngle here comes from the previous Update, since this frame's aim
						// is worked out after the touch loop.
						arrow.transform.GetChild(0).rigidbody2D.velocity = new Vector2 (force*ArrowHealthPower * Mathf.Cos (Mathf.Deg2Rad * (targetAngle+3)), force*ArrowHealthPower *Mathf.Sin (Mathf.Deg2Rad * (targetAngle+3)));
						touchPostion = touch.position;
						AudioSourceArrow.clip=Resources.Load ("sounds/Arrow") as AudioClip;
						AudioSourceArrow.Play();
					}
				}
				else if(touch.phase == TouchPhase.Ended && Time.timeScale == 1f)
				{
					ArrowBarr.transform.localScale = new Vector3(0f,ArrowBarr.transform.localScale.y ,ArrowBarr.transform.localScale.z);				
					head = Resources.Load<Sprite>("head1");
					GameObject.Find("squirrel_head").GetComponent<SpriteRenderer>().sprite=head;
					GameObject arrow = Instantiate (Resources.Load ("arrow1")) as GameObject;		
					arrow.transform.position = transform.GetChild (0).position;
					arrow.transform.eulerAngles = new Vector3(transform.GetChild (0).eulerAngles.x,transform.GetChild (0).eulerAngles.y,transform.GetChild (0).eulerAngles.z); 
					arrow.transform.GetChild(0).rigidbody2D.velocity = new Vector2 (force*ArrowHealthPower * Mathf.Cos (Mathf.Deg2Rad * (targetAngle+3)), force*ArrowHealthPower *Mathf.Sin (Mathf.Deg2Rad * (targetAngle+3)));
					touchPostion = touch.position;	
					AudioSourceArrow.clip=Resources.Load ("sounds/Arrow") as AudioClip;
					AudioSourceArrow.Play();
				}
				
			}	
		}
		if(Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
		{
			// ScreenToWorldPoint returns a Vector3, and assigning it to a Vector2 drops z, so
			// movement is the flat offset from this object to the pointer.
			moveTowards = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			movement = moveTowards - direction;	
		}
		else
		{
			moveTowards = Camera.main.ScreenToWorldPoint (touchPostion);		
			movement = moveTowards - direction;	
		}
		targetAngle = Mathf.Atan2 (movement.y, movement.x) * Mathf.Rad2Deg;
		// Slerp covers turnSpeed × deltaTime of the remaining turn each frame, about 8% at 5 and
		// 60 fps, so the bow eases toward the pointer. AngleOffset shifts only the drawn rotation;
		// launch velocity uses targetAngle without it.
		transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler(0f,0,targetAngle+AngleOffset), (turnSpeed * Time.deltaTime));	
	}
}
