using System;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;

/// <summary>
/// Runs a test body in a fresh load of the game, the stand-ins and the host, as a new start of the
/// program would: no static of one boot reaches the next. The body must capture nothing.
/// </summary>
static class Isolated
{
    static readonly string[] Fresh = { "Tests", "Host", "Game", "Stubs" };

    public static void Run(Action body)
    {
        Invoke(body.Method, null);
    }

    /// <summary>The same, handing the body a string, e.g. the save folder two boots share.</summary>
    public static void Run(string argument, Action<string> body)
    {
        Invoke(body.Method, new object[] { argument });
    }

    static void Invoke(MethodInfo method, object[] arguments)
    {
        var load = new FreshLoad();
        try
        {
            var type = load.LoadFromAssemblyPath(typeof(Isolated).Assembly.Location).GetType(method.DeclaringType.FullName, true);
            var target = method.IsStatic ? null : Activator.CreateInstance(type, true);
            var copy = type.GetMethod(method.Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance);
            copy.Invoke(target, arguments);
        }
        catch (TargetInvocationException e)
        {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
        finally
        {
            load.Unload();
        }
    }

    class FreshLoad : AssemblyLoadContext
    {
        public FreshLoad() : base(true) { }

        protected override Assembly Load(AssemblyName name)
        {
            var path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
            return Array.IndexOf(Fresh, name.Name) >= 0 && File.Exists(path) ? LoadFromAssemblyPath(path) : null;
        }
    }
}
