// Stand-in for the SA plug-in namespaces that the scripts' usings name but take no type from.
namespace SA.Common.Models { internal static class NamespacePlaceholder { } }
namespace SA.Google { internal static class NamespacePlaceholder { } }
namespace SA.Google.Games { internal static class NamespacePlaceholder { } }
namespace SA.Android.GP { internal static class NamespacePlaceholder { } }
