/*
 * Keeps named byte blobs packed end to end in one large static byte array, with a list of name,
 * start and length records pointing into it. Callers set a size in megabytes, call Initialize
 * once, then add, read, check and remove blobs by name. Before Initialize, every public operation
 * does nothing or returns null or false. The array grows in whole-megabyte steps when an addition
 * will not fit and shrinks when a blob is removed. ByteBufferTest is an OnGUI harness that drives
 * setup and builds sprites from sample PNGs, logging buffer usage after each one.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using System.IO;

public static class ByteBuffer
{
	#region fields
	private static byte[ ] buffer ;
	private static List<BufferByteObject> bufferedObjects = new List<BufferByteObject>();
	private static int currentEndIndex;
	/// <summary>
	/// Sizes are in megabytes: the default 100 gives 100*1024*1024 = 104,857,600 bytes, and each
	/// automatic growth step adds 25 MB.
	/// </summary>
	private static int _size = 100;
	private static int _expandSize = 25;
	
	public static bool _isInited = false;
	#endregion
	public static int Size
	{
		get{ return _size;}

		private set
		{
				_size = value;
		}
	}
	public static float UsedPercent
	{ get { return (float) currentEndIndex / (float)buffer.Length * 100; } }
	
	public static float FreePercent 
	{ get { return 100f - UsedPercent; } }

	/// <summary>
	/// Ignored once Initialize has run, because the array is already allocated by then.
	/// </summary>
	public static void SetSize(int size)
	{
		if(_isInited)
		{
			return;
		}
		
		Size = size;
	}
	
	public static void Initialize()
	{
		if(_isInited)
		{
			return;
		}
		
		_isInited = true;
		buffer = new byte[ Size*1024*1024 ];
	}
	
	public static void AddBytes( string fileName, byte[ ] bytes )
	{
		if(!_isInited)
		{
			return;
		}
		
		if( bytes == null || bytes.Length<1 )
		{
			return;
		}
		
		// Grows step by step until the blob fits: adding a 30 MB blob at offset 90 MB in a 100 MB
		// array takes one 25 MB step, to 125 MB.
		while(currentEndIndex+bytes.Length > buffer.Length)
		{
			ExpandBufferInternal(); //extend size
		}
		
		// Names are not checked for duplicates, and lookups by name return the first matching
		// record.
		BufferByteObject bufferedObject = new BufferByteObject( fileName, currentEndIndex, bytes.Length );
		bufferedObjects.Add(bufferedObject);
		
		System.Array.Copy(bytes,0, buffer, currentEndIndex, bytes.Length); 
		
		currentEndIndex+=bytes.Length;
	}
	
	public static bool HasBytes( string fileName )
	{
		if(!_isInited)
		{
			return false;
		}
		
		BufferByteObject bufferedObject = GetBufferByteObject(fileName);
		return bufferedObject!=null && bufferedObject.length>0;
	}
	
	public static byte[ ] GetBytes( string fileName, bool autoAddIfNotExists=false )
	{
		if(!_isInited)
		{
			return null;
		}
		
		BufferByteObject bufferedObject = GetBufferByteObject(fileName);
		if(bufferedObject==null || bufferedObject.length==0)
		{
			if(!autoAddIfNotExists)
			{
				return null;
			}
			else
			{
				// If the file is missing or unreadable, ReadFile yields null and AddBytes stores
				// nothing. The recursive call with autoAdd off then returns null instead of
				// looping.
				AddBytes(fileName, ReadFile(fileName));
				return GetBytes(fileName, false);
			}
		}
		
		// Returns a copy, so changes to the result do not touch the buffer.
		byte[ ] bytes = new byte[bufferedObject.length];
		System.Array.Copy(buffer, bufferedObject.startIndex, bytes, 0, bufferedObject.length);
		return bytes;
	}
	
	public static void RemoveBytes( string fileName )
	{
		if(!_isInited)
		{
			return;
		}
		
		BufferByteObject bufferedObject = GetBufferByteObject(fileName);
		
		if(bufferedObject==null || bufferedObject.length==0)
		{
			return;
		}
		
		// Rebuilds the array without the removed range, so the total array length shrinks by the
		// blob length.
		byte[ ] before = new byte[bufferedObject.startIndex];
		System.Array.Copy(buffer, 0, before, 0, before.Length);
		byte[ ] after = new byte[buffer.Length - bufferedObject.startIndex - bufferedObject.length];
		System.Array.Copy(buffer, bufferedObject.startIndex+bufferedObject.length, after, 0, after.Length);
		
		buffer = before.Concat(after).ToArray();
		
		currentEndIndex-=bufferedObject.length;
		
		bufferedObjects.Remove(bufferedObject);
		// Records after the removed one slide down. With A(0,10), B(10,5) and C(15,20), removing B
		// moves C to start 10 and currentEndIndex from 35 to 30.
		foreach (BufferByteObject item in bufferedObjects)
		{
			if(item.startIndex > bufferedObject.startIndex)
			{
				item.startIndex -= bufferedObject.length;
			}
		}
		
	}
	
	private static BufferByteObject GetBufferByteObject( string fileName )
	{
		return bufferedObjects.Find(delegate (BufferByteObject x)
		                            {
			return x.name==fileName;
		}
		                            );
	}
	
	/// <summary>
	/// Temporarily swaps the growth step so this one expansion uses the caller's increment in
	/// megabytes, then restores the previous step.
	/// </summary>
	public static void ExpandBuffer( int increment )
	{
		int tmpExpandSize = _expandSize;
		
		_expandSize = increment;
		ExpandBufferInternal();
		
		_expandSize = tmpExpandSize;
	}
	
	private static void ExpandBufferInternal()
	{
		if(!_isInited)
		{
			return;
		}
		
		System.Array.Resize( ref buffer, buffer.Length + (_expandSize * 1024 * 1024 ) );
	}
	
	/// <summary>
	/// A missing file or any I/O exception becomes null, which AddBytes treats as nothing to add.
	/// </summary>
	private static byte[ ] ReadFile( string fileName )
	{
		try
		{
			if(File.Exists( fileName ))
			{
				byte[ ] bytes = File.ReadAllBytes(fileName);
				return bytes;
			}
			return null;
		}
		catch
		{
			return null;
		}
	}
}
#region classes
public class BufferByteObject
{
	public string name;
	public int startIndex;
	public int length;
	
	public BufferByteObject( string name ) { this.name = name; }
	
	public BufferByteObject( string name, int startIndex, int length ) : this( name )
	{
		this.startIndex = startIndex;
		this.length = length;
	}
}
#endregion





public class ByteBufferTest : MonoBehaviour 
{
	public int bufferSize = 100;
	
	private void OnGUI()
	{
		if (GUI.Button(GUIControls.GetButtonRect(1), "Set Buffer size")) {
			ByteBuffer.SetSize( bufferSize );
		}

		if (GUI.Button(GUIControls.GetButtonRect(2), "Init Buffer")) {
			ByteBuffer.Initialize( );
		}
		
		if (GUI.Button(GUIControls.GetButtonRect(3), "Create Sprites")) {
			CreateSprites(  );
		}
	}
	
	private void CreateSprites()
	{
		GameObject holder = GameObject.Find("Sprites");
		
		if (holder == null) {
			holder = new GameObject {
				name = "Sprites"
			};
		}
		
		// Drops Unity .meta files, then keeps only paths containing .png; the first filter is what
		// excludes hero.png.meta.
		List<string> files = Directory.GetFiles( Application.dataPath + "/AssetPacks/ByteBuffer/Samples" ).ToList();
		files.RemoveAll( delegate( string x ) {
			return x.EndsWith(".meta");
		});
		files.RemoveAll( delegate( string x ) {
			return !x.Contains(".png");
		});

		foreach (var item in files)
		{
			// Takes the text after the last slash and strips .png, so .../Samples/hero.png becomes
			// hero. That name is also used to reuse an existing GameObject.
			string spriteName = item.Substring(item.LastIndexOf("/")+1).Replace(".png","");
			RALVENIXGameConstants.ShowLog(spriteName);
			GameObject spriteHolder = GameObject.Find(spriteName);
			
			if (spriteHolder == null) {
				spriteHolder = new GameObject {
					name = spriteName
				};
				spriteHolder.transform.parent = holder.transform;
			}
		
			SpriteRenderer spriteRenderer = spriteHolder.GetComponent<SpriteRenderer>();
			
			if (spriteRenderer == null) {
				spriteRenderer = spriteHolder.AddComponent<SpriteRenderer>();
			}
		
			spriteRenderer.sprite = SpriteXT.CreateSprite(item );
			RALVENIXGameConstants.ShowLog("Buffer usage is now "+ ByteBuffer.UsedPercent.ToString("G4")+"%" );

		}


	}
}
