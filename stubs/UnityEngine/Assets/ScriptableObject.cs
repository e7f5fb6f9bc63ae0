// Stand-in for UnityEngine.ScriptableObject: a data asset. CreateInstance makes one (its constructor and
// field initializers run); Resources.Load fills one from JSON.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            if (type == null || type.IsAbstract || !typeof(ScriptableObject).IsAssignableFrom(type))
                return null;
            return (ScriptableObject)Activator.CreateInstance(type, true);
        }
    }
}
