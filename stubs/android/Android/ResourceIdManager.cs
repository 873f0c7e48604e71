// Stand-in for Android.Runtime.ResourceIdManager (Mono.Android). The head's generated Resource class
// calls UpdateIdValues from its static constructor; on Android it copies the ids of the libraries'
// resources into the app's. The ids here are the designer's own, so there is nothing to copy.
namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}
