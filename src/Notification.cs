/*
 * Message object that carries the sending component, a name and an optional Hashtable of data,
 * which the two-argument constructor leaves null.
 */
using System.Collections;
using UnityEngine;

public class Notification {
	
	public Component sender;
	public string name;
	public Hashtable data;
	
	public Notification (Component aSender, string aName) {
		this.sender 	= aSender;
		this.name 	= aName;
		this.data		= null; //useful if you need to quickly do pass/receive.
	}
	
	public Notification (Component aSender, string aName, Hashtable aData) {
		this.sender 	= aSender;
		this.name 	= aName;
		this.data	    = aData;
	}
	
}
