using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A player's picture loaded from url (through ResourceManager.LoadTexture, cached) into rawImage at
/// width × height. onPhotoLoaded hears each texture shown.
/// </summary>
public class Photo : MonoBehaviour
{
    public string url;
    public RawImage rawImage;
    public int width = 120;
    public int height = 120;
    public Action<Texture2D> onPhotoLoaded;

    public void SetSize(int width, int height)
    {
        this.width = width;
        this.height = height;
    }

    public virtual void Load()
    {
        AppFacade.Instance.GetResourceManager().LoadTexture(url, MyPictureCallback, width, height, true);
    }

    /// <summary>
    /// A failed load, or one that ends after the picture is gone, changes nothing.
    /// </summary>
    public virtual void MyPictureCallback(string url, Texture2D texture)
    {
        if (texture == null || rawImage == null)
        {
            return;
        }
        rawImage.texture = texture;
        OnPhotoLoaded(texture);
    }

    protected virtual void OnPhotoLoaded(Texture2D texture)
    {
        if (onPhotoLoaded != null)
        {
            onPhotoLoaded(texture);
        }
    }
}
