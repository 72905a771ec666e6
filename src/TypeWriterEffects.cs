/*
 * Types a level description into a Text one character at a time, pausing letterPause seconds
 * between characters. Each character plays one of two clips at random pitch when both clips are
 * set and SoundPlay is on. WRIGHTING is false while typing, so StartText calls made during typing
 * are ignored. Skip stops typing and shows a whole message at once.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TypeWriterEffects : MonoBehaviour {
	
	public GameObject AsynchronusScreen;
	public Text LevelObjectiveText, LevelNumberTxt;
	public string[] LevelsDescription;
	public bool SoundPlay = true;
	bool isWriting = true;
	public float letterPause = 0.2f;

	public AudioSource efxSource;        

	public AudioClip typeSound1;       
	public AudioClip typeSound2;         

	public float lowPitchRange = .95f; 
	public float highPitchRange = 1.05f;
	public bool WRIGHTING = true;


	void OnEnable ()
	{
	}


	public void StartText(int LEVELNO)
	{
		if (WRIGHTING)
		{
			// LEVELNO indexes LevelsDescription directly, so it must be below the array length.
			StartCoroutine (TypeText (LevelObjectiveText, LevelsDescription [LEVELNO]));
		}
	}
    
	
	public void RandomizeSE (params AudioClip[] clips) {
		int randomIndex = Random.Range (0, clips.Length);

		float randomPitch = Random.Range (lowPitchRange, highPitchRange);
		efxSource.pitch = randomPitch;

		efxSource.PlayOneShot (clips [randomIndex]);
	}

	IEnumerator TypeText(Text WritablText,string Messagetext)
	{
		WritablText.text = "";
		if (isWriting) {
			WRIGHTING = false;
			foreach (char letter in Messagetext.ToCharArray()) {
				WritablText.text += letter.ToString ();
				if (typeSound1 && typeSound2) {
					if (SoundPlay) {
						RandomizeSE (typeSound1, typeSound2);
					}
				}
				yield return new WaitForSeconds (letterPause);
			}
			WRIGHTING = true;
		}
	}
	
	
	public void Skip(Text WritablText,string Messagetext)
	{
		StopAllCoroutines();
		// Stopping the coroutine leaves WRIGHTING false, so it is reset here to let StartText run
		// again.
		WRIGHTING = true;
		WritablText.text = "";
		WritablText.text = Messagetext;
	}
	
}
