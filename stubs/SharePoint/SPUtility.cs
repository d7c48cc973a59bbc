// Stand-in for SharePoint 2010: SPUtility, as far as SUIE calls it.
using System.IO;
using System.Web.Configuration;
using System.Web.Hosting;

namespace Microsoft.SharePoint.Utilities
{
    /// <summary>
    /// Utility methods of the SharePoint stand-in.
    /// </summary>
    public static class SPUtility
    {
        /// <summary>
        /// Gets the full path of a file or folder under the SharePoint root, the folder that holds TEMPLATE.
        /// The root is the site's setting SharePointRoot, a path that may begin with ~/.
        /// </summary>
        /// <param name="path">The path under the SharePoint root.</param>
        /// <returns>The root joined with the path; with an empty path, the root ending with a separator.</returns>
        public static string GetGenericSetupPath(string path)
        {
            // The root comes from an app setting here, not from SharePoint's install folder.
            string root = WebConfigurationManager.AppSettings["SharePointRoot"];
            if (root.StartsWith("~"))
            {
                root = HostingEnvironment.MapPath(root);
            }

            return Path.Combine(root.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, path);
        }
    }
}
