namespace Agilent.RapidControl.UI.Common
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Creates bookmarks in a UI and navigates to them.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsDual), ComVisible(true),
    Guid("78A8EE3A-D418-4c29-B105-46F0B2F7F429")]
    public interface IRCBookmark
    {
        /// <summary>
        /// Navigates to a bookmark.
        /// </summary>
        /// <param name="xmlBookmark">bookmark xml</param>
        void NavigateTo(string xmlBookmark);

        /// <summary>
        /// Creates a bookmark.
        /// </summary>
        /// <param name="xmlBookmark">bookmark xml</param>
        void CreateBookmark(out string xmlBookmark);
    }
}
