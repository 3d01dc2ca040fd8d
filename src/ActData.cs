using UnityEngine;
using System;

/** Used for database class */
[Serializable]
public class ActData {

	/*Defining attributes*/
	public int id;
	/// <summary>
	/// Serialized field; renaming it changes the stored data layout.
	/// </summary>
	public string yeah;
	public int okay;
	/*Defining constructor*/
	public ActData(int id, string yeah, int okay)
	{
		this.id		= id;
		this.yeah	= yeah;
		this.okay	= okay;
	}
}
