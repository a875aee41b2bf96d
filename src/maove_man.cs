/*
 * Walks an enemy at (x, y) and turns it back at f4 or EnemyReturn. At wall4 it stops, and while it
 * touches wall4 it raises wall_collide.POWER. Three arrow hits kill it. For type "double" it also
 * watches the objects tagged fruits and TopFruites, shows the level-fail dialog and pauses time
 * when they are gone, and removes man11 and Man12 past x 4.33. A y rotation of 180 means walking
 * back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class maove_man : MonoBehaviour {
	public float x;
	public float y;
	public GameObject wall;
	public string type;
	public string Level;
	public AudioSource AudioSourceWall;
	public AudioSource AudioSourceEnd;
	public AudioSource AudioSourceDie;
	/// <summary>
	/// Arrows that have hit this enemy; the third kills it.
	/// </summary>
	int NoOfArrowsInMan;
	Animator anim;
	/// <summary>
	/// Set once the enemy has turned back at f4 or EnemyReturn; after that the forward-walk
	/// branches no longer apply.
	/// </summary>
	bool IsFruit =false ;
	bool WallTrigger = false;
	/// <summary>
	/// Time of the next allowed wall hit; it stays 0 until the first touch of wall4.
	/// </summary>
	float nextHitTime = 0f;
	public float LoopTime = 1;
	bool IsAddt = true;
	GameObject red;
	GameObject red1;
	void Start () {
		// These AddComponent calls replace any AudioSource assigned in the Inspector for all three
		// sound fields.
		AudioSourceEnd = gameObject.AddComponent<AudioSource> ();
		AudioSourceEnd.loop = false;
		rigidbody2D.velocity = new Vector2 (x, y);
		AudioSourceWall = gameObject.AddComponent<AudioSource> ();
		AudioSourceWall.loop = false;
		if(name == "Man12")
		{
			AudioSourceWall.clip=Resources.Load ("sounds/WallBreakone") as AudioClip;
		}
		else if(name == "man11")
		{
			AudioSourceWall.clip=Resources.Load ("sounds/WallBreakTwo") as AudioClip;
		}
		AudioSourceDie = gameObject.AddComponent<AudioSource> ();
		AudioSourceDie.loop = false;
		AudioSourceDie.clip=Resources.Load ("sounds/Jin2Death") as AudioClip;
		AudioSourceDie.volume=1;
	}	
	void Update () {
		if(type == "double")
		{
			if(Level == "before")
			{
				// In "before" the level fails only when both fruit groups are gone.
				if(GameObject.FindWithTag("fruits") == null && GameObject.FindWithTag("TopFruites") == null && GameObject.Find("LevelFailObj(Clone)")== null)
				{	
					StartCoroutine("LevelFail");
					// Set on every frame the condition holds, which makes buttonScript ignore
					// TopGameQuit and TopGameRetry.
					LevelSuccessScript.IsDialogComplete = true;
				}
			}
			else if(Level == "after")
			{
				// "after" fails the level once either fruit group is gone; the LevelFailObj check
				// stops a second dialog.
				if((GameObject.FindWithTag("fruits") == null || GameObject.FindWithTag("TopFruites") == null) && GameObject.Find("LevelFailObj(Clone)")== null)
				{	
					StartCoroutine("LevelFail");
					LevelSuccessScript.IsDialogComplete = true;
				}
			}
			if(GameObject.FindWithTag("TopFruites") == null || GameObject.FindWithTag("fruits") == null)
			{
				if(name == "man11" || name == "Man12")
				{
					if(transform.position.x >= 4.33f)
					{
						Destroy(gameObject);
					}
				}
			}
			if(name == "man11" || name == "Man12")
			{
				if((int)transform.eulerAngles.y == 180)
				{
					if(transform.position.x >= 4.33f)
					{
						Destroy(gameObject);
					}
				}
			}
		}
		// Nudges the enemy 0.01 right and left on alternate frames, netting zero over two frames.
		if(IsAddt)
		{
			IsAddt = false;
			transform.position = new Vector3(transform.position.x+0.01f,transform.position.y,transform.position.z);
		}
		else
		{
			IsAddt = true;
			transform.position = new Vector3(transform.position.x-0.01f,transform.position.y,transform.position.z);
		}
		if(GameObject.FindGameObjectWithTag("wall") == null)
		{
			WallTrigger = false;
		}
		// The branches are tried in order. With no wall and IsFruit false, the enemy walks forward
		// and clears the hit animation. Wall contact stops it before the turned check, so a
		// returning enemy touching wall4 also halts. A turned enemy walks (-x, y).
		if(GameObject.FindGameObjectWithTag("wall")== null&& IsFruit ==false)
		{		
			anim = GetComponent<Animator> ();
			anim.SetInteger("hit_active",0);
			rigidbody2D.velocity = new Vector2 (x, y);
		}
		else if((int)transform.eulerAngles.y != 180 && IsFruit ==false && WallTrigger == false)
		{
			rigidbody2D.velocity = new Vector2 (x, y);
		}
		else if(WallTrigger)
		{	
			rigidbody2D.velocity = new Vector2 (0, 0);
		}
		else if((int)transform.eulerAngles.y == 180)
		{		
			rigidbody2D.velocity = new Vector2 (-x, y);
		}
	}
 
	void OnTriggerEnter2D(Collider2D coll) {
		if(coll.gameObject.name == "arrow_head")
		{	
			transform.Find("Man1PowerScale").gameObject.SetActive(true);
			red1 = transform.Find("Man1PowerScale").Find("Man1Red").gameObject;
			// The arrow's first child is moved onto this enemy before the arrow is destroyed, so
			// it moves with the enemy.
			coll.transform.GetChild(0).parent = transform;
			Destroy (coll.transform.gameObject);
			Destroy (coll);
			NoOfArrowsInMan++;
			// Monsters lose their arrow_tail child at once; others lose it after 1 s.
			if(type == "monster")
			{
				Destroy(transform.Find("arrow_tail").gameObject); 
			}
			else
			{
				Destroy(transform.Find("arrow_tail").gameObject,1); 
			}
			// The red bar's x scale tracks hits: 0.3, then 0.6, then 1 on death.
			if(NoOfArrowsInMan ==1)
			{
				red1.transform.localScale = new Vector3(0.3f,red1.transform.localScale.y ,red1.transform.localScale.z);
			}			
			if(NoOfArrowsInMan == 2)
			{
				red1.transform.localScale = new Vector3(0.6f,red1.transform.localScale.y ,red1.transform.localScale.z);
			}	  
			if(NoOfArrowsInMan == 3)  				// man dies
			{		
				red1.transform.localScale = new Vector3(1f,red1.transform.localScale.y ,red1.transform.localScale.z);
				rigidbody2D.velocity = new Vector2 (0, 0);
				anim = GetComponent<Animator>();
				anim.SetInteger("dad_active",1);
				AudioSourceDie.Play();
				Destroy (gameObject,1);				
			}
		}
		if(coll.gameObject.name == "f4")
		{
			IsFruit = true;
			Destroy (coll.gameObject);
			transform.eulerAngles = new Vector3(0f,180f,0f);
			rigidbody2D.velocity = new Vector2(-x,y);
			// Child 0 is switched on as the enemy turns back.
			transform.GetChild(0).gameObject.SetActive(true);
		}
		
		if(coll.gameObject.name == "EnemyReturn")
		{
			IsFruit = true;
			transform.eulerAngles = new Vector3(0f,180f,0f);
			rigidbody2D.velocity = new Vector2(-x,y);
		}
		if(coll.gameObject.name == "wall4" && Time.time >nextHitTime)
		{
			WallTrigger = true;
			// nextHitTime is 0 only on the first wall touch, so the stop and hit animation start
			// once; later hits come from OnTriggerStay2D.
			if(nextHitTime ==0)
			{
				rigidbody2D.velocity = new Vector2 (0, 0);
				anim = GetComponent<Animator>();
				anim.SetInteger("hit_active",1);
				nextHitTime = Time.time+LoopTime;
			}	
		}
	}
	IEnumerator LevelFail()
	{
		yield return new WaitForSeconds(0.2f);
		// Each frame of the wait may start another LevelFail; only the first shows the dialog.
		if(GameObject.Find("LevelFailObj(Clone)") != null) yield break;
		AudioSourceEnd.clip=Resources.Load ("sounds/End") as AudioClip;
		AudioSourceEnd.Play();
		Instantiate (Resources.Load ("LevelFailObj"));
		Time.timeScale = 0f;
	}
	void OnTriggerStay2D(Collider2D coll){ if(coll.gameObject.name == "wall4" && Time.time > nextHitTime) {			
				nextHitTime = Time.time + LoopTime;
				// With LoopTime 1, each second of contact adds 0.04, so 25 hits add 1.0.
				wall_collide.POWER += .04f;
				AudioSourceWall.Play();
		}
	}
}
