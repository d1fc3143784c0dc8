/*
 * An ArrayList of XMLNode values used as a stack: Pop takes the last entry and Push returns the
 * new count.
 */
using UnityEngine;
using System.Collections;

public class XMLNodeList : ArrayList {
	public XMLNode Pop()
	{
		XMLNode item = null;
		item = this[this.Count-1] as XMLNode;
		this.Remove(item);
		return item;
	}
	
	public int Push(XMLNode item)
	{
		this.Add(item);
		return this.Count;
	}
}
