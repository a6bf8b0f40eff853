// Stand-in for the Facebook user info of Stan's Assets (sign-in service, plain stand-in): the signed-in user and their picture.
using System;
using Facebook.Unity;
using UnityEngine;

public enum FB_ProfileImageSize
{
    large
}

public class FB_UserInfo
{
    readonly string pictureUrl;
    Texture2D picture;

    public event Action<FB_UserInfo> OnProfileImageLoaded;

    public FB_UserInfo(string id, string name, string email, string pictureUrl)
    {
        Id = id;
        Name = name;
        Email = email;
        this.pictureUrl = pictureUrl;
    }

    public string Id { get; private set; }
    public string Name { get; private set; }
    public string Email { get; private set; }

    /// <summary>
    /// Ignores the size in this stub: every size gives the URL passed to the constructor, where the
    /// library asks for the picture at the size given.
    /// </summary>
    public string GetProfileUrl(FB_ProfileImageSize size)
    {
        return pictureUrl;
    }

    public Texture2D GetProfileImage(FB_ProfileImageSize size)
    {
        return picture;
    }

    public void LoadProfileImage(FB_ProfileImageSize size)
    {
        Debug.Log("[SPFacebook] LoadProfileImage " + size + " of " + Id);
        Engine.Later(() =>
        {
            picture = FacebookStandIn.PublishPicture(Id, pictureUrl);
            if (OnProfileImageLoaded != null)
            {
                OnProfileImageLoaded(this);
            }
        });
    }
}
