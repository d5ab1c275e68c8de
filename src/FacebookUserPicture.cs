/*
 * JSON shape of a user's picture field, which wraps its data.
 */
using System;

[Serializable]
public class FacebookUserPicture
{
	public FacebookUserPictureData data;
}
