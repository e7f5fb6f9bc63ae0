// Stand-in for the Adjust attribution SDK's Unity component (com.adjust.sdk.Adjust), which the game
// adds to its manager object. Not the real SDK and no network: starting is printed.
using StandInSupport;
using UnityEngine;

namespace com.adjust.sdk
{
    public class Adjust : MonoBehaviour
    {
        void Awake()
        {
            StandInLog.Print("Adjust", "start");
        }
    }
}
