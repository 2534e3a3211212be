// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms: the local user of the default
// social platform, which signs in successfully at once.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        class LocalUser : SocialPlatforms.ILocalUser
        {
            public void Authenticate(Action<bool> callback) { callback?.Invoke(true); }
        }
        public static SocialPlatforms.ILocalUser localUser { get; } = new LocalUser();
    }
}
