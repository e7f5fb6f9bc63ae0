// Stand-in for Unity IAP's channel-store login types (UnityEngine.Store), which the game's
// purchaser implements but never signs in with. Not the real service: only the listener interface
// and the user record its OnLogin takes.
namespace UnityEngine.Store
{
    public class UserInfo
    {
    }

    public interface ILoginListener
    {
    }
}
