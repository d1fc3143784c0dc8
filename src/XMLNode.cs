/*
 * A Hashtable XML node whose lookups walk '>'-separated paths, where a key that holds a list takes
 * the next segment as a numeric index.
 */
using UnityEngine;
using System.Collections;

public class XMLNode : Hashtable
{
	public XMLNodeList GetNodeList( string path ) {
		return GetObject(path) as XMLNodeList;
	}
	
	public XMLNode GetNode( string path ) {
		return GetObject(path) as XMLNode;
	}
	
	public string GetValue( string path ) {
		object o = GetObject(path); 
		if( o!=null ) return o as string;
		else return string.Empty;
	}
	
	/// <summary>
	/// For example, "a&gt;0&gt;b" reads this["a"], takes item 0 of that list, then returns that
	/// node's "b"; a non-list value ends the walk at once, even with segments left.
	/// </summary>
	private object GetObject( string path ) {
		string [] paths = path.Split( '>' );
		//pour toutes les clé du chemin on essaie de retouver la branche
		XMLNode xml = this as XMLNode;
		XMLNodeList xmlList = null;
		bool inList = false;
		object o;
		for( int n=0 ; n<paths.Length ; n++ ) {
			if( inList ) {
				xml = xmlList[int.Parse(paths[n])] as XMLNode;
				o = xml;
				inList = false;
			} else {
				o = xml[paths[n]];
				if( o is ArrayList ) {
					xmlList = o as XMLNodeList;
					inList = true;
				} else {
					return o;
				}
			}
		}
		if( inList ) return xmlList;
		else return xml;
	}
}
