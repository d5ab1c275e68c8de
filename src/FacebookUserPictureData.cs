/*
 * JSON picture data: the image URL and the silhouette flag.
 */
using System;

[Serializable]
public class FacebookUserPictureData
{
	public string url = string.Empty;
	public bool is_silhouette;
}
