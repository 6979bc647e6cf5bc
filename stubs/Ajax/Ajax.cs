// Stand-in for the outside Ajax page-method library, which no registry serves: a client proxy per
// registered type and the handler (web.config, ajax/*.ashx) that calls its [AjaxMethod] methods.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.SessionState;
using System.Web.UI;

namespace Ajax
{
    public enum HttpSessionStateRequirement
    {
        None,
        Read,
        ReadWrite
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class AjaxMethodAttribute : Attribute
    {
        public HttpSessionStateRequirement RequireSessionState;

        public AjaxMethodAttribute()
        {
        }

        public AjaxMethodAttribute(HttpSessionStateRequirement requireSessionState)
        {
            RequireSessionState = requireSessionState;
        }
    }

    public static class Utility
    {
        private const string Core = "function Ajax_Invoke(url, method, args, callback) {\n" +
            "    var xhr = new XMLHttpRequest();\n" +
            "    xhr.open('POST', url + '?m=' + method, true);\n" +
            "    xhr.onreadystatechange = function () {\n" +
            "        if (xhr.readyState != 4 || !callback) return;\n" +
            "        var res;\n" +
            "        try { res = JSON.parse(xhr.responseText); } catch (e) { res = { value: null, error: xhr.status + ' ' + xhr.statusText }; }\n" +
            "        callback(res);\n" +
            "    };\n" +
            "    xhr.send(JSON.stringify(args));\n" +
            "}\n";

        /// <summary>Writes into the current page a script object named after the type, one function per [AjaxMethod].</summary>
        public static void RegisterTypeForAjax(Type type)
        {
            Page page = (Page)HttpContext.Current.Handler;
            string url = VirtualPathUtility.ToAbsolute("~/ajax/" + type.FullName + "," + type.Assembly.GetName().Name + ".ashx");
            StringBuilder sb = new StringBuilder();
            sb.Append("var " + type.FullName.Replace('.', '_') + " = {\n");
            foreach (MethodInfo method in type.GetMethods())
            {
                if (!method.IsDefined(typeof(AjaxMethodAttribute), true))
                    continue;
                StringBuilder args = new StringBuilder();
                foreach (ParameterInfo p in method.GetParameters())
                    args.Append((args.Length > 0 ? ", " : "") + p.Name);
                sb.Append("    " + method.Name + ": function (" + args + (args.Length > 0 ? ", " : "") + "callback) { Ajax_Invoke('" + url + "', '" + method.Name + "', [" + args + "], callback); },\n");
            }
            sb.Append("    url: '" + url + "'\n};\n");
            page.ClientScript.RegisterClientScriptBlock(typeof(Utility), "Ajax_Invoke", Core, true);
            page.ClientScript.RegisterClientScriptBlock(typeof(Utility), type.FullName, sb.ToString(), true);
        }
    }

    /// <summary>Picks the handler whose session mode the called method's attribute names.</summary>
    public class AjaxHandlerFactory : IHttpHandlerFactory
    {
        public IHttpHandler GetHandler(HttpContext context, string requestType, string url, string pathTranslated)
        {
            Type type = Type.GetType(Path.GetFileNameWithoutExtension(context.Request.FilePath), true);
            MethodInfo method = type.GetMethod(context.Request.QueryString["m"] ?? "");
            AjaxMethodAttribute attribute = method == null ? null : (AjaxMethodAttribute)Attribute.GetCustomAttribute(method, typeof(AjaxMethodAttribute));
            if (attribute == null)
                throw new HttpException(404, "No Ajax method " + context.Request.QueryString["m"]);
            if (attribute.RequireSessionState == HttpSessionStateRequirement.ReadWrite)
                return new AjaxSessionHandler(type, method);
            if (attribute.RequireSessionState == HttpSessionStateRequirement.Read)
                return new AjaxReadOnlySessionHandler(type, method);
            return new AjaxHandler(type, method);
        }

        public void ReleaseHandler(IHttpHandler handler)
        {
        }
    }

    public class AjaxHandler : IHttpHandler
    {
        private Type type;
        private MethodInfo method;

        public AjaxHandler(Type type, MethodInfo method)
        {
            this.type = type;
            this.method = method;
        }

        public bool IsReusable
        {
            get { return false; }
        }

        public void ProcessRequest(HttpContext context)
        {
            JavaScriptSerializer json = new JavaScriptSerializer();
            Hashtable result = new Hashtable();
            try
            {
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                object[] args = json.Deserialize<object[]>(body) ?? new object[0];
                ParameterInfo[] parameters = method.GetParameters();
                object[] values = new object[parameters.Length];
                for (int i = 0; i < parameters.Length; i++)
                    values[i] = ConvertTo(i < args.Length ? args[i] : null, parameters[i].ParameterType);
                result["value"] = method.Invoke(Activator.CreateInstance(type), values);
            }
            catch (Exception ex)
            {
                while (ex is TargetInvocationException && ex.InnerException != null)
                    ex = ex.InnerException;
                result["error"] = ex.Message;
            }
            context.Response.ContentType = "application/json";
            context.Response.Write(json.Serialize(result));
        }

        private static object ConvertTo(object value, Type target)
        {
            if (value == null)
                return target.IsValueType ? Activator.CreateInstance(target) : null;
            if (target.IsArray)
            {
                IList items = (IList)value;
                Array array = Array.CreateInstance(target.GetElementType(), items.Count);
                for (int i = 0; i < items.Count; i++)
                    array.SetValue(ConvertTo(items[i], target.GetElementType()), i);
                return array;
            }
            return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }
    }

    public class AjaxReadOnlySessionHandler : AjaxHandler, IReadOnlySessionState
    {
        public AjaxReadOnlySessionHandler(Type type, MethodInfo method) : base(type, method)
        {
        }
    }

    public class AjaxSessionHandler : AjaxHandler, IRequiresSessionState
    {
        public AjaxSessionHandler(Type type, MethodInfo method) : base(type, method)
        {
        }
    }
}
