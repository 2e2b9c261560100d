#if UNITY_ANDROID
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace Google.Impl
{
    internal class NativeFuture : BaseObject, FutureAPIImpl<GoogleSignInUser>
    {
        internal NativeFuture(IntPtr ptr) : base(ptr)
        {
        }

        public override void Dispose()
        {
            GoogleSignInImpl.GoogleSignIn_DisposeFuture(SelfPtr());
            base.Dispose();
        }

        public bool Pending
        {
            get { return GoogleSignInImpl.GoogleSignIn_Pending(SelfPtr()); }
        }

        public GoogleSignInUser Result
        {
            get
            {
                var googleUserPtr = GoogleSignInImpl.GoogleSignIn_Result(SelfPtr());
                GoogleSignInUser googleUser;
                if (googleUserPtr != IntPtr.Zero)
                {
                    googleUser = new GoogleSignInUser();
                    HandleRef userPtr = new HandleRef(googleUser, googleUserPtr);
                    googleUser.DisplayName = OutParamsToString((byte[] out_string, UIntPtr out_size) =>
                        GoogleSignInImpl.GoogleSignIn_GetDisplayName(userPtr, out_string, out_size));
                    googleUser.Email = OutParamsToString((byte[] out_string, UIntPtr out_size) =>
                            GoogleSignInImpl.GoogleSignIn_GetEmail(userPtr, out_string, out_size));
                    googleUser.FamilyName = OutParamsToString((byte[] out_string, UIntPtr out_size) =>
                            GoogleSignInImpl.GoogleSignIn_GetFamilyName(userPtr, out_string, out_size));
                    googleUser.GivenName = OutParamsToString((byte[] out_string, UIntPtr out_size) =>
                            GoogleSignInImpl.GoogleSignIn_GetGivenName(userPtr, out_string, out_size));
                    googleUser.IdToken = OutParamsToString((byte[] out_string, UIntPtr out_size) =>
                            GoogleSignInImpl.GoogleSignIn_GetIdToken(userPtr, out_string, out_size));
                    googleUser.AuthCode = OutParamsToString((byte[] out_string, UIntPtr out_size) =>
                            GoogleSignInImpl.GoogleSignIn_GetServerAuthCode(userPtr, out_string, out_size));
                    string imageUrl = OutParamsToString((byte[] out_string, UIntPtr out_size) =>
                            GoogleSignInImpl.GoogleSignIn_GetImageUrl(userPtr, out_string, out_size));
                    // An account without a profile photo has no image URL.
                    googleUser.ImageUrl = string.IsNullOrEmpty(imageUrl) ? null : new Uri(imageUrl);
                    googleUser.UserId = OutParamsToString((byte[] out_string, UIntPtr out_size) =>
                            GoogleSignInImpl.GoogleSignIn_GetUserId(userPtr, out_string, out_size));
                    return googleUser;
                }
                return null;
            }
        }

        public GoogleSignInStatusCode Status
        {
            get
            {
                return (GoogleSignInStatusCode)GoogleSignInImpl.GoogleSignIn_Status(SelfPtr());
            }
        }
    }

    public class SignInHelperObject : MonoBehaviour
    {
        private static SignInHelperObject instance;

        internal static SignInHelperObject Instance
        {
            get
            {
                if (instance == null)
                {
                    if (Application.isPlaying)
                    {

                        GameObject go = new GameObject("GoogleSignInHelperObject");
                        UnityEngine.Object.DontDestroyOnLoad(go);
                        instance = go.AddComponent<SignInHelperObject>();

                    }
                    else
                    {
                        instance = new SignInHelperObject();
                    }
                }

                return instance;
            }
        }
    }
}
#endif
