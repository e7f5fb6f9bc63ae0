/*
 * Carries named integer arguments for the older event system, one value per key.
 */
using System.Collections.Generic;

namespace BaseFramework
{
    /// <summary>
    /// 旧事件系统的参数包
    /// </summary>
    public class EventInfo
    {
        public Dictionary<string, int> eventInteger = new Dictionary<string, int>();
    }
}
