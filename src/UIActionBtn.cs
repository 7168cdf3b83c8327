using UnityEngine;

/// A momentary button to invoke events
/// 
/// \ingroup EZGUI
[ AddComponentMenu( "EZ GUI/Controls/Action Button" ) ]
public class UIActionBtn : UIButton 
{
	/// <summary>
	/// We override the OnInput method to handle setting the UI Manager's RayActive state
	/// </summary>
	/// <param name="ptr"></param>
	public override void OnInput( ref POINTER_INFO ptr )
	{
		// A deleted control ignores all input.
		if( deleted )
			return;
		
		// If we're not enabled or we're hidden, simply call the base OnInput so that it can properly
		// handle a drag happening
		if( !m_controlIsEnabled || IsHidden() )
		{
			base.OnInput( ref ptr );
			return;
		}

		// A normal button makes the UI ray momentary only on the event that invokes it, before the
		// base handler fires it.
		if(!repeat && ptr.evt == whenToInvoke)
			UIManager.instance.RayActive = UIManager.RAY_ACTIVE_STATE.Momentary;
		
		base.OnInput( ref ptr );

		// A repeating button reads the state the base handler has just set: the ray stays constant
		// while held and turns off otherwise.
		if(repeat)
			UIManager.instance.RayActive = (controlState == CONTROL_STATE.ACTIVE) ? UIManager.RAY_ACTIVE_STATE.Constant : UIManager.RAY_ACTIVE_STATE.Inactive;
	}

	
	/// <summary>
	/// Creates a new GameObject at pos with an attached action button; the caller still sets it up.
	/// </summary>
	public static UIActionBtn Create( string name, Vector3 pos )
	{
		GameObject go = new GameObject(name);
		go.transform.position = pos;
		UIActionBtn btn = go.AddComponent(typeof(UIActionBtn)) as UIActionBtn;
		return btn;
	}

	public static UIActionBtn Create(string name,Vector3 pos,Quaternion rotation) 
	{
		GameObject go = new GameObject(name);
		go.transform.position = pos;
		go.transform.rotation = rotation;
		UIActionBtn btn = go.AddComponent(typeof(UIActionBtn)) as UIActionBtn;
		return btn;

	}
}
