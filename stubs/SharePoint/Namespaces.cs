// Stand-in for SharePoint 2010: the namespaces that SUIE's files name and that hold nothing else here.
namespace Microsoft.SharePoint
{
    /// <summary>
    /// Holds the Microsoft.SharePoint namespace.
    /// </summary>
    internal static class NamespaceHolder
    {
    }
}

namespace Microsoft.SharePoint.WebControls
{
    /// <summary>
    /// Holds the Microsoft.SharePoint.WebControls namespace.
    /// </summary>
    internal static class NamespaceHolder
    {
    }
}
