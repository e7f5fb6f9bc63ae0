/*
 * Shows the profile picture of the first friend in listFriend as a 120x120 sprite on headIcon,
 * then passes the texture to onPhotoLoaded. Set listFriend before calling Initialized, as
 * MapNormalLevel does.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapFBFriendItem : Photo
{
    public List<FBFriendItem> listFriend;

    public SpriteRenderer headIcon;

    public void Initialized()
    {
        // Size is set before Load so the loader is asked for a 120x120 texture.
        this.SetSize(120, 120);
        this.Load();
    }

    public override void Load()
    {
        // An empty list or null first entry leaves the current sprite unchanged.
        if (listFriend.Count > 0 && listFriend[0] != null)
        {
            AppFacade.Instance.GetResourceManager().LoadTexture(listFriend[0].photoUrl, this.MyPictureCallback, this.width, this.height, true);
        }
    }

    public override void MyPictureCallback(string url, Texture2D texture)
    {
        // Textures not exactly the requested size are discarded.
        if (texture == null || texture.width != width || texture.height != height)
        {
            return;
        }
        // Drops the result if the item was deactivated while the texture was loading.
        if (this.gameObject == null || !this.gameObject.activeSelf || headIcon == null)
        {
            return;
        }
        Sprite sp = Sprite.Create(texture, new Rect(0.0f, 0.0f, width, height), new Vector2(0.5f, 0.5f));
        if (sp == null)
        {
            return;
        }
        headIcon.sprite = sp;
        OnPhotoLoaded(texture);
    }

    protected override void OnPhotoLoaded(Texture2D texture)
    {
        if (onPhotoLoaded != null)
        {
            onPhotoLoaded(texture);
        }
    }
}
