/*
 * Sets this object's Image to a cached profile picture named after the last path segment of the
 * player avatar URL, falling back to androidProfilePic when nothing loads.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ProfileImageHandler : MonoBehaviour
{
	public Sprite androidProfilePic;

	public Sprite iOSProfilePic;

	private Image profileImage;

	private void Start()
	{
		this.profileImage = base.GetComponent<Image>();
		// With no '/' in the URL, LastIndexOf gives -1, so the whole string becomes the file name.
		string name = RALVENIXGameConstants.googlePlayerAvatarUrl.Substring(RALVENIXGameConstants.googlePlayerAvatarUrl.LastIndexOf('/') + 1);
		bool flag = ResourceLoader.loadProfile(Application.persistentDataPath + "/" + name) != null;
		if (flag)
		{
			this.profileImage.sprite = ResourceLoader.loadProfile(Application.persistentDataPath + "/" + name);
		}
		else
		{
			this.profileImage.sprite = this.androidProfilePic;
		}
	}
}
