/*
 * Plays a configured sequence of effect steps on this object and its sprite children: fading their
 * alpha, scaling, moving or waiting. Activate rewinds to the first step, restores the position and
 * scale saved in Awake, and enables Update. Update runs the current step each frame, and when the
 * step reaches its goal it advances step and prepares the next one. After the last step, Complete
 * stops updates, may deactivate the object and calls the caller's callback. Reset rewinds the same
 * way but leaves updates off.
 */
using UnityEngine;
using System;

public class GameNotificationEffect : MonoBehaviour
{
	//Effect State
	[Serializable]
	public class EffectTransition
	{
		public enum eTransitionState
		{
			FadeIn = 0,
			FadeOut,
			Scale,
			StayIdle,	
			Translate,
			Fly
		};

		public eTransitionState state = eTransitionState.FadeIn;
		public Vector3 scaleTarget;
		public float scaleSpeed;
		public float fadeFrom = 0.0f;
		public float fadeTo;
		public float fadeSpeed;
		public float idleTime;
		public Transform translateTarget = null;
		public float translateSpeed;
		public Vector3 flyTarget = Vector3.zero;
		public float flySpeed;
	};

	/// <summary>
	/// Steps run in array order; Start, Activate and Reset all read effects[0], so the array needs
	/// at least one entry.
	/// </summary>
	public EffectTransition[] effects; //Set of effects

	public SpriteText STText = null;

	//Variables
	private SpriteRoot[] srNodes = null;
	/// <summary>
	/// Child sprites and texts, found in Start including inactive ones; every fade writes m_fade
	/// into the alpha of each of them.
	/// </summary>
	private SpriteText[] stNodes = null;
	private int ctr = 0;
	private float idleStartTime = 0;
	/// <summary>
	/// World position that the Fly and Translate steps move toward; it keeps its last value when a
	/// Translate step has no target.
	/// </summary>
	private Vector3 targetPos = Vector3.zero;
	private bool m_disableOnComplete = true;
	private Action m_callback = null;
	private bool m_bEnabled = false;
	
	/// <summary>
	/// Current alpha, changed by fadeSpeed each frame during fades and never clamped, so it can
	/// pass fadeTo by up to one frame's change.
	/// </summary>
	private float m_fade = 1.0f;

	public int step = 0;
	
	private Vector3 m_velocity = Vector3.zero;

	private Vector3 baseScale = Vector3.zero;
	private Vector3 basePos = Vector3.zero;

	/// <summary>
	/// Saves the starting scale and position so that Activate and Reset can return to them each
	/// time.
	/// </summary>
	void Awake()
	{
		baseScale = transform.localScale;
		basePos = transform.position;
	}

	void Start () 
	{
		srNodes = GetComponentsInChildren<SpriteRoot>(true);
		stNodes = GetComponentsInChildren<SpriteText>(true);

		idleStartTime = Time.time;

		m_fade = effects[step].fadeFrom;
		
		SetTranslateTarget();
		if(stNodes.Length == 1)
		{
			STText = stNodes[0];
		}
	}
	
	/// <summary>
	/// Only the x of the target's position is used, scaled by 0.9; y and z stay at this object's
	/// own values. For a target at x 10 the goal x is 9.
	/// </summary>
	void SetTranslateTarget()
	{
		if(effects[step].translateTarget != null)
		{
			targetPos = effects[step].translateTarget.position * 0.9f;
			targetPos.y = transform.position.y;
			targetPos.z = transform.position.z;
		}
	}
	
	/// <summary>
	/// Each state check is a separate if, in the order Fly, Translate, Scale, StayIdle, FadeIn,
	/// FadeOut. A step that finishes can hand over to a state checked later, which then also runs
	/// in the same frame.
	/// </summary>
	void Update ()
	{
		if(!m_bEnabled)
			return;
		
		if(step >= effects.Length)
			return;

		if(effects[step].state == EffectTransition.eTransitionState.Fly)
		{
			// Lerping by deltaTime times speed covers that fraction of the remaining distance each
			// frame, so the motion slows as it nears the goal; at speed 5 and 0.02 s frames, each
			// frame covers 10 percent.
			transform.position = Vector3.Lerp(transform.position, targetPos, Time.deltaTime * effects[step].flySpeed);
			
			// The step ends within 0.1 units of the goal, looser than the 0.01 used by Translate
			// and Scale.
			if(Mathf.Abs((transform.position-targetPos).magnitude) <= 0.1f)
			{
				// Each move to a new step sets up what that step needs: the idle start time, the
				// fade start value, or the fly or translate target.
				step++;
				if(step >= effects.Length)
				{
					Complete();
					return;
				}
				if(effects[step].state == EffectTransition.eTransitionState.StayIdle)
					idleStartTime = Time.time;
				
				if(effects[step].state == EffectTransition.eTransitionState.FadeIn || effects[step].state == EffectTransition.eTransitionState.FadeOut)
					m_fade = effects[step].fadeFrom;
				
				// flyTarget is an offset from where the object stands when the Fly step begins,
				// not a world position.
				if(effects[step].state == EffectTransition.eTransitionState.Fly)
					targetPos = transform.position + effects[step].flyTarget;

				if(effects[step].state == EffectTransition.eTransitionState.Translate)
					SetTranslateTarget();
				
			}
		}
		if(effects[step].state == EffectTransition.eTransitionState.Translate)
		{
			transform.position = Vector3.Lerp(transform.position, targetPos, Time.deltaTime * effects[step].translateSpeed);
			
			if(Mathf.Abs((transform.position-targetPos).magnitude) <= 0.01f)
			{
				step++;
				if(step >= effects.Length)
				{
					Complete();
					return;
				}
				if(effects[step].state == EffectTransition.eTransitionState.StayIdle)
					idleStartTime = Time.time;
				
				if(effects[step].state == EffectTransition.eTransitionState.FadeIn || effects[step].state == EffectTransition.eTransitionState.FadeOut)
					m_fade = effects[step].fadeFrom;
				
				if(effects[step].state == EffectTransition.eTransitionState.Fly)
					targetPos = transform.position + effects[step].flyTarget;

				if(effects[step].state == EffectTransition.eTransitionState.Translate)
					SetTranslateTarget();
				
			}
		}
		if(effects[step].state == EffectTransition.eTransitionState.Scale)
		{
			transform.localScale = Vector3.Lerp(transform.localScale, effects[step].scaleTarget, Time.deltaTime * effects[step].scaleSpeed);
			
			if(Mathf.Abs((transform.localScale-effects[step].scaleTarget).magnitude) <= 0.01f)
			{
				step++;
				if(step >= effects.Length)
				{
					Complete();
					return;
				}
				if(effects[step].state == EffectTransition.eTransitionState.StayIdle)
					idleStartTime = Time.time;
				
				if(effects[step].state == EffectTransition.eTransitionState.FadeIn || effects[step].state == EffectTransition.eTransitionState.FadeOut)
					m_fade = effects[step].fadeFrom;

				if(effects[step].state == EffectTransition.eTransitionState.Fly)
					targetPos = transform.position + effects[step].flyTarget;

				if(effects[step].state == EffectTransition.eTransitionState.Translate)
					SetTranslateTarget();
				
			}
		}
		if(effects[step].state == EffectTransition.eTransitionState.StayIdle)
		{
			// idleTime counts game time from when the step began, so a StayIdle step with idleTime
			// 2 that starts at 10 s ends on the first frame at or after 12 s.
			if(Time.time >= idleStartTime + effects[step].idleTime)
			{
				step++;
				if(step >= effects.Length)
				{
					Complete();
					return;
				}
				if(effects[step].state == EffectTransition.eTransitionState.StayIdle)
					idleStartTime = Time.time;
				
				if(effects[step].state == EffectTransition.eTransitionState.FadeIn || effects[step].state == EffectTransition.eTransitionState.FadeOut)
					m_fade = effects[step].fadeFrom;
				
				if(effects[step].state == EffectTransition.eTransitionState.Fly)
					targetPos = transform.position + effects[step].flyTarget;

				if(effects[step].state == EffectTransition.eTransitionState.Translate)
					SetTranslateTarget();
				
			}
		}
		if(effects[step].state == EffectTransition.eTransitionState.FadeIn)
		{
			// Example: fadeFrom 0, fadeTo 1, fadeSpeed 2 and 0.016 s frames add 0.032 per frame,
			// so the step ends after 32 frames with alpha 1.024.
			m_fade += Time.deltaTime * effects[step].fadeSpeed;

			ctr = 0;
			while(ctr < srNodes.Length)
			{
				Color c = srNodes[ctr].Color;
				c.a = m_fade;
				srNodes[ctr].Color = c;
				ctr++;
			}
			ctr = 0;
			while(ctr < stNodes.Length)
			{
				Color c = stNodes[ctr].Color;
				c.a = m_fade;
				stNodes[ctr].Color = c;
				ctr++;
			}

			if(m_fade >= effects[step].fadeTo)
			{
				step++;
				if(step >= effects.Length)
				{
					Complete();
					return;
				}
				if(effects[step].state == EffectTransition.eTransitionState.StayIdle)
					idleStartTime = Time.time;
				
				if(effects[step].state == EffectTransition.eTransitionState.FadeIn || effects[step].state == EffectTransition.eTransitionState.FadeOut)
					m_fade = effects[step].fadeFrom;
				
				if(effects[step].state == EffectTransition.eTransitionState.Fly)
					targetPos = transform.position + effects[step].flyTarget;

				if(effects[step].state == EffectTransition.eTransitionState.Translate)
					SetTranslateTarget();
				
			}
		}
		if(effects[step].state == EffectTransition.eTransitionState.FadeOut)
		{
			m_fade -= Time.deltaTime * effects[step].fadeSpeed;

			ctr = 0;
			while(ctr < srNodes.Length)
			{
				Color c = srNodes[ctr].Color;
				c.a = m_fade;
				srNodes[ctr].Color = c;
				ctr++;
			}

			ctr = 0;
			while(ctr < stNodes.Length)
			{
				Color c = stNodes[ctr].Color;
				c.a = m_fade;
				stNodes[ctr].Color = c;
				ctr++;
			}

			if(m_fade <= effects[step].fadeTo)
			{
				step++;
				if(step >= effects.Length)
				{
					Complete();
					return;
				}
				if(effects[step].state == EffectTransition.eTransitionState.StayIdle)
					idleStartTime = Time.time;
				
				if(effects[step].state == EffectTransition.eTransitionState.FadeIn || effects[step].state == EffectTransition.eTransitionState.FadeOut)
					m_fade = effects[step].fadeFrom;
				
				if(effects[step].state == EffectTransition.eTransitionState.Fly)
					targetPos = transform.position + effects[step].flyTarget;

				if(effects[step].state == EffectTransition.eTransitionState.Translate)
					SetTranslateTarget();
				
			}
		}
	}

	/// <summary>
	/// Clears m_bEnabled before any deactivation or callback, so Update stops stepping; the
	/// callback runs even when the object stays active.
	/// </summary>
	public void Complete()
	{
		m_bEnabled = false;
		if(m_disableOnComplete)
			gameObject.SetActive(false);
		
		if(m_callback != null)
			m_callback();
	}

	/// <summary>
	/// Shared setup for both Activate overloads: it rewinds to step 0, prepares whatever the first
	/// step needs, and writes the starting alpha to the children.
	/// </summary>
	void _activate()
	{
		step = 0;
		m_fade = 1.0f;

		m_bEnabled = true;
		gameObject.SetActive(true);
		transform.localScale = baseScale;
		transform.position = basePos;
		
		if(effects[step].state == EffectTransition.eTransitionState.FadeIn || effects[step].state == EffectTransition.eTransitionState.FadeOut)
			m_fade = effects[step].fadeFrom;
		
		if(effects[step].state == EffectTransition.eTransitionState.StayIdle)
			idleStartTime = Time.time;
		
		if(effects[step].state == EffectTransition.eTransitionState.Fly)
			targetPos = transform.position + effects[step].flyTarget;
		
		if(effects[step].state == EffectTransition.eTransitionState.Translate)
			SetTranslateTarget();
		
		// srNodes and stNodes stay null until Start runs, so an activation before Start skips the
		// alpha write.
		if( srNodes != null)
		{
			ctr = 0;
			while(ctr < srNodes.Length)
			{
				Color c = srNodes[ctr].Color;
				c.a =  m_fade;
				srNodes[ctr].Color = c;
				ctr++;
			}
		}
		if(stNodes != null)
		{
			ctr = 0;
			while(ctr < stNodes.Length)
			{
				Color c = stNodes[ctr].Color;
				c.a =  m_fade;
				stNodes[ctr].Color = c;
				ctr++;
			}
		}
		
	}

	public void Activate(Action callback)
	{
		m_callback = callback;
		m_disableOnComplete = true;
		_activate();
		
	}
	public void Activate(bool disableOnComplete,Action callback)
	{
		m_callback = callback;
		m_disableOnComplete = disableOnComplete;
		_activate();
	}

	/// <summary>
	/// Rewinds position, scale, step and alpha like _activate, but leaves m_bEnabled, the callback
	/// and the StayIdle, Fly and Translate setup as they were.
	/// </summary>
	public void Reset()
	{
		step = 0;
		m_fade = 1.0f;

		gameObject.SetActive(true);
		transform.localScale = baseScale;
		transform.position = basePos;
		
		if(effects[step].state == EffectTransition.eTransitionState.FadeIn || effects[step].state == EffectTransition.eTransitionState.FadeOut)
			m_fade = effects[step].fadeFrom;
		
		if( srNodes != null)
		{
			ctr = 0;
			while(ctr < srNodes.Length)
			{
				Color c = srNodes[ctr].Color;
				c.a =  m_fade;
				srNodes[ctr].Color = c;
				ctr++;
			}
		}
		if(stNodes != null)
		{
			ctr = 0;
			while(ctr < stNodes.Length)
			{
				Color c = stNodes[ctr].Color;
				c.a =  m_fade;
				stNodes[ctr].Color = c;
				ctr++;
			}
		}
		
	}
}
