/*
 * Loops a credits display. This object's material fades in, holds, and fades out, and while it is
 * fully transparent the "Credits" object switches between two textures before the next fade-in.
 */
using UnityEngine;

public class CreditsManager : MonoBehaviour {
	
	private GameObject creditsPanel;
	private Color fadeColor;
	public Texture[] arrayCredits = new Texture[2];

	// Use this for initialization
	void Start () 
	{
		creditsPanel = GameObject.Find("Credits");
		
		fadeColor = GetComponent<Renderer>().material.color;
		fadeColor.a = 0.0f;
		GetComponent<Renderer>().material.color = fadeColor;
				
		// After 3 s, alpha rises 0.01 every 0.03 s, about 100 ticks, so the first fade-in takes
		// roughly 3 s.
		InvokeRepeating("FadeIn", 3f, 0.03f);
	}
	
	
	void ChangeCredits()
	{
		// Any texture other than arrayCredits[1], including the starting one, is replaced by
		// arrayCredits[1].
		if(creditsPanel.GetComponent<Renderer>().material.mainTexture == arrayCredits[1])
			creditsPanel.GetComponent<Renderer>().material.mainTexture = arrayCredits[0];
		
		else 
			creditsPanel.GetComponent<Renderer>().material.mainTexture = arrayCredits[1];

	}
	
	void FadeIn()
	{
		fadeColor.a += 0.01f;
		
		if(fadeColor.a > 1.0f)
		{
			fadeColor.a = 1.0f;
			
			CancelInvoke("FadeIn");
			
			// The image holds opaque for 2 s, then fades out at 0.01 per 0.01 s, about 1 s.
			InvokeRepeating("FadeOut", 2f, 0.01f);
		}
		
		GetComponent<Renderer>().material.color = fadeColor;	
	}
	
	void FadeOut()
	{
		fadeColor.a -= 0.01f;
		
		if(fadeColor.a < 0.0f)
		{
			fadeColor.a = 0.0f;
			CancelInvoke("FadeOut");		
		
			// The swap happens at zero alpha, so it is not visible.
			ChangeCredits();
			
			InvokeRepeating("FadeIn", 0.01f, 0.01f);
		}
		
		GetComponent<Renderer>().material.color = fadeColor;
	}
	
}
