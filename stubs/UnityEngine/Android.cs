// Stand-in for Unity: AndroidJavaProxy, the base of C# classes that Java code calls back by method name. No Java runs here.
namespace UnityEngine
{
    public class AndroidJavaProxy
    {
        /// <summary>Name of the Java interface this proxy implements.</summary>
        public readonly string javaInterfaceName;
        public AndroidJavaProxy(string javaInterface) { javaInterfaceName = javaInterface; }
    }
}
