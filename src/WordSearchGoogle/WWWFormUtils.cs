using UnityEngine;

namespace WordSearchGoogle
{
    /// <summary>
    /// 请求表单
    /// </summary>
    public static class WWWFormUtils
    {
        /// <summary>
        /// The form the config requests post: the app id, the platform and the config version.
        /// </summary>
        public static WWWForm GetMainForm()
        {
            WWWForm form = new WWWForm();
            form.AddField("appid", Application.identifier);
            form.AddField("platform", "android");
            form.AddField("ver", 1);
            return form;
        }
    }
}
