// Stand-ins for small Unity enums and exceptions the game names: Space (Self), SendMessageOptions,
// UnityException.
using System;

namespace UnityEngine
{
    public enum Space
    {
        Self = 1
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }
}
