// Stand-in for UnityEngine.Serialization.FormerlySerializedAsAttribute: an old field name, kept for
// the serialized data; it changes nothing here.
using System;

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class FormerlySerializedAsAttribute : Attribute
    {
        private readonly string formerName;

        public FormerlySerializedAsAttribute(string oldName)
        {
            formerName = oldName;
        }

        public string oldName
        {
            get { return formerName; }
        }
    }
}
