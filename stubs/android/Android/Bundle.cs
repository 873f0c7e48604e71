// Stand-in for Android.OS.Bundle (Mono.Android): an activity's saved state. A first start has none
// (null), as here.
namespace Android.OS
{
    public sealed class Bundle
    {
    }
}
