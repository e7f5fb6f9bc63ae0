// Stand-in for UnityEngine.ScriptableObject: a data asset. CreateInstance makes one (its constructor and
// field initializers run); Resources.Load fills one from JSON.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public ScriptableObject()
        {
        }

        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            if (type == null || type.IsAbstract || !typeof(ScriptableObject).IsAssignableFrom(type))
                return null;
            return (ScriptableObject)Activator.CreateInstance(type, true);
        }

        public static ScriptableObject CreateInstance(string className)
        {
            foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = a.GetType(className, false);
                if (t != null)
                    return CreateInstance(t);
            }
            return null;
        }

        public void SetDirty()
        {
        }
    }
}
