// Stand-in for Unity: AndroidJavaProxy, the base of C# classes that Java code calls back by method name. No Java runs here.
namespace UnityEngine
{
    public class AndroidJavaProxy
    {
        /// <summary>Name of the Java interface this proxy implements.</summary>
        public readonly string javaInterfaceName;
        public AndroidJavaProxy(string javaInterface) { javaInterfaceName = javaInterface; }
        /// <summary>How Java calls the proxy: runs the C# method of that name (public or not) with the arguments.</summary>
        public virtual object Invoke(string methodName, object[] args) =>
            GetType().GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)?.Invoke(this, args);
    }
}
