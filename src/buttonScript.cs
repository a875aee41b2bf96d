/*
 * Runs one GUITexture menu button. Start reads the saved unlock level and sound setting. Update
 * swaps between the normal and pressed images as touches move over the button. A completed press
 * runs ButtonClic_Action, which branches on the GameObject's name to load a scene, quit, resume
 * play or toggle sound. Progress and sound live in PlayerPrefs under "level-unlock" and "sound",
 * which every button reads and writes.
 */
using UnityEngine;
using System.Collections;

public class buttonScript : MonoBehaviour
{
	/// <summary>
	/// Name captured when a press completes; ButtonClic_Action reads it, so it must be set before
	/// the coroutine starts.
	/// </summary>
	string btn_type;
	/// <summary>
	/// Name recorded when a touch begins on this button. A release only counts if it matches, so a
	/// drag that starts elsewhere and ends here does nothing.
	/// </summary>
	string btn_typeBegin;
	public Texture2D normalBtnImage;
	public Texture2D SelecterBtnImage;
	Texture2D temp;
	public static bool Retry = false;
	public AudioSource audioSource;
	public int levelno;
	int level_unlock;
	void  Start ()
	{
		
		// A missing key reads as 0, so a first run stores 1 and leaves the first level open.
		level_unlock = PlayerPrefs.GetInt("level-unlock");
		if(level_unlock ==0)
		{
			PlayerPrefs.SetInt("level-unlock" ,1);
			level_unlock =1;
		}
		
		if(level_unlock >= levelno)
		{
			guiTexture.texture = normalBtnImage;
		}
		if(audioSource == null) audioSource = gameObject.AddComponent<AudioSource> ();
		// Swaps the two images so the sound button starts in its "off" look, and muted, when sound
		// was saved as off.
		if(PlayerPrefs.GetString("sound") == "false" && guiTexture.name == "sound_btn")
		{
			temp = normalBtnImage;
			normalBtnImage = SelecterBtnImage;
			SelecterBtnImage = temp;
			guiTexture.texture = normalBtnImage;
			AudioListener.pause = true;

		}
	}
	void OnMouseDown()
	{		
				// Mouse clicks act only on the web player and editors. This path does not compare
				// level_unlock with levelno, and it is the only path that plays audioSource.
				if(Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
				{
						btn_type = guiTexture.name;
						audioSource.Play ();
						StartCoroutine ("ButtonClic_Action");
						guiTexture.texture = normalBtnImage;
				}
	}
	void  Update ()
	{
		if(Input.touchCount>0)
		{
			if(level_unlock >= levelno)
			{
				foreach(Touch touch  in Input.touches)
				{
					if(touch.phase == TouchPhase.Began)
					{
						if(guiTexture.HitTest (touch.position))
						{
							guiTexture.texture = SelecterBtnImage;
							btn_typeBegin = guiTexture.name;
						}
					}
					else if(touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved)
					{
						if(guiTexture.HitTest (touch.position))
						{
							guiTexture.texture = SelecterBtnImage;
						}
						else
						{
							if(level_unlock >= levelno)
							{
								guiTexture.texture = normalBtnImage;
							}
						}
					}
					else if(touch.phase == TouchPhase.Ended)
					{
						if(guiTexture.HitTest (touch.position)  && btn_typeBegin == guiTexture.name)
						{
							btn_type = guiTexture.name;	
							StartCoroutine ("ButtonClic_Action");
							guiTexture.texture = normalBtnImage;						
						}
					}
					else 
					{
						// The one phase left here is Canceled, and clearing both names means a
						// later release cannot complete the press.
						btn_typeBegin = string.Empty;	
						btn_type = string.Empty;	
					}
				}
			}
		}
		else
		{
			if(level_unlock >= levelno)
			{
				guiTexture.texture = normalBtnImage;
			}
		}
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(Application.loadedLevel ==10)
			{
				Application.LoadLevel(0);
			}
		}
	}
	
	/// <summary>
	/// Only the sound branch yields, so every other branch runs at once inside StartCoroutine.
	/// Time.timeScale is set back to 1 before leaving a dialog, because the level-fail dialog stops
	/// time with 0.
	/// </summary>
	IEnumerator ButtonClic_Action()
	{
		if(btn_type == "LevelCompleteNext")
		{
			Time.timeScale = 1f;
			// Stores the current scene index as the unlock level if that is higher, then loads the
			// next index. From scene 3 the key becomes at least 3 and scene 4 loads.
			int nextLevel = Application.loadedLevel;
			nextLevel++;
            if (PlayerPrefs.GetInt("level-unlock") < (nextLevel - 1))
            {
                PlayerPrefs.SetInt("level-unlock", nextLevel - 1);
            }
			Application.LoadLevel(nextLevel);
			
			
		}
		if(btn_type == "MonsterNext")
		{
			Time.timeScale = 1f;
			Destroy(GameObject.Find("LevelMonsterObj(Clone)"));
			Monster.AnimationMode = true ;
			BigMonster.AnimationMode = true ;
			Monster.IsContinue= true;
			BigMonster.IsContinue= true;

		}
      
		else if(btn_type == "LevelFailRetry" || btn_type == "LevelCompleteRetry")
		{		
			Time.timeScale = 1f;
			LevelSuccessScript.IsDialogComplete = false;
			Application.LoadLevel(Application.loadedLevel);
		}
		else if(btn_type == "PlayGame")
		{
			Application.LoadLevel(1);
		}
		else if(btn_type == "Help")
		{
			Application.LoadLevel(15);
		}
		else if(btn_type == "Go")
		{
			Application.LoadLevel(0);
		}
		else if(btn_type == "EndPlayagain")
		{
			Application.LoadLevel(1); 
		}
		else if(btn_type == "ExitGame")
		{
			Application.Quit();
		}
		else if(btn_type == "LevelFailExit")
		{
			Time.timeScale = 1f;
			LevelSuccessScript.IsDialogComplete = false;
			Application.LoadLevel(0);
		}
		else if(btn_type == "TopGameQuit" && !LevelSuccessScript.IsDialogComplete)
		{
			// These top-bar actions are skipped while LevelSuccessScript.IsDialogComplete is true,
			// which maove_man sets when a level fails.
			Time.timeScale = 1f;			
			Application.LoadLevel(0);
		}
		else if(btn_type == "TopGameRetry" && !LevelSuccessScript.IsDialogComplete)
		{
			Time.timeScale = 1f;
			Application.LoadLevel(Application.loadedLevel);
		}
		else if(btn_type == "restart")
		{
			Application.LoadLevel(0);
		}
		else if(btn_type == "Btn1")
		{
			// Btn1 to Btn12 load scene indices 2 to 13, one above the button number.
			Application.LoadLevel(2);
		}
		else if(btn_type == "Btn2")
		{
			Application.LoadLevel(3);
		}
		else if(btn_type == "Btn3")
		{
			Application.LoadLevel(4);
		}
		else if(btn_type == "Btn4")
		{
			Application.LoadLevel(5);
		}
		else if(btn_type == "Btn5")
		{
			Application.LoadLevel(6);
		}
		else if(btn_type == "Btn6")
		{
			Application.LoadLevel(7);
		}
		else if(btn_type == "Btn7")
		{
			Application.LoadLevel(8);
		}
		else if(btn_type == "Btn8")
		{
			Application.LoadLevel(9);
		}
		else if(btn_type == "Btn9")
		{
			Application.LoadLevel(10);
		}
		else if(btn_type == "Btn10")
		{
			Application.LoadLevel(11);
		}
		else if(btn_type == "Btn11")
		{
			Application.LoadLevel(12);
		}
		else if(btn_type == "Btn12")
		{
			Application.LoadLevel(13);
		}
		else if(btn_type == "sound_btn")
		{
			// After a 0.1 s wait the two images swap, so the shown image marks the new state. An
			// unset "sound" key counts as on, so the first toggle turns sound off.
			yield return new WaitForSeconds(0.1f);
			temp = normalBtnImage;
			normalBtnImage = SelecterBtnImage;
			SelecterBtnImage = temp;
			guiTexture.texture = normalBtnImage;
			if(PlayerPrefs.GetString("sound") == "true" || PlayerPrefs.GetString("sound") == string.Empty)
			{
				PlayerPrefs.SetString("sound","false");
				AudioListener.pause = true ;
			}
			else if(PlayerPrefs.GetString("sound") == "false" )
			{
				PlayerPrefs.SetString("sound","true");
				AudioListener.pause = false ;
			}

		}
	}
}
