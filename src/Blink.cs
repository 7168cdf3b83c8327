/*
 * Pulses the alpha of every SpriteRoot and SpriteText under this object, including inactive ones,
 * between MinFadeValue and MaxFadeValue. The alpha moves at fadeSpeed per second and reverses
 * direction at each bound.
 */
using UnityEngine;

public class Blink : MonoBehaviour 
{
	public float MaxFadeValue 	= 1.0f;
	public float MinFadeValue 	= 0.0f;	
	public float fadeSpeed 		= 1.0f;

	private float fadeValue 	= 1.0f;
	private bool m_fadeout 		= true;

	private SpriteRoot[] 	srNodes;
	private SpriteText[] 	stNodes;
	private int 			ctr;
	private bool 			m_deactivate = false;

	private void Awake ()
	{
	
	}

	void Start ()
	{
		// fadeValue starts at 1.0, so the first pulse is always a fade-out.
		if(fadeValue >= 0.9f)
			m_fadeout = true;
		if(fadeValue <= 0.1f)
			m_fadeout = false;

		srNodes = GetComponentsInChildren<SpriteRoot>(true);
		stNodes = GetComponentsInChildren<SpriteText>(true);
	}

	void Update () 
	{
		if(m_fadeout)
		{
			fadeValue -= fadeSpeed * Time.deltaTime;
			// Deactivation is checked only while fading out, so a fade-in that is under way first
			// reaches MaxFadeValue. The return skips the alpha loops, which leaves the sprites at
			// their last alpha.
			if(m_deactivate)
			{
				fadeValue = 1.0f;
				return;
			}
			if(fadeValue <= MinFadeValue)
			{
				m_fadeout = false;
			}
		}
		else
		{
			fadeValue += fadeSpeed * Time.deltaTime;
			if(fadeValue >= MaxFadeValue)
			{
				m_fadeout = true;
			}
		}

		for(ctr=0;ctr<srNodes.Length;ctr++)
		{
			Color tempColor = srNodes[ctr].Color;
			tempColor.a = fadeValue;
			srNodes[ctr].Color = tempColor;
		}

		for(ctr=0;ctr<stNodes.Length;ctr++)
		{
			Color tempColor = stNodes[ctr].Color;
			tempColor.a = fadeValue;
			stNodes[ctr].Color = tempColor;
		}
	}

	public void Activate()
	{
		// This only resets when the object was inactive or deactivated, so calling it while
		// already blinking does nothing.
		if(!gameObject.activeSelf || m_deactivate)
		{
			gameObject.SetActive(true);
			// With defaults, starting at 0 while fading out drops below MinFadeValue on the first
			// frame and flips to fading in, for example 0 − 1.0×0.02 = −0.02.
			fadeValue = 0.0f;
			m_fadeout = true;
			m_deactivate = false;
		}
	}

	public void Deactivate()
	{
		m_deactivate = true;
	}
}
