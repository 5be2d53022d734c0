/*
 * A parameterless callback type with no return value, declared for native iOS code.
 */
namespace AppodealAds.Unity.iOS {
    internal delegate void AppodealNativeDelegate();
}
