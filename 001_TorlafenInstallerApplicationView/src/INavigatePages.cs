namespace Torlafen.Installer.Application.ViewModel
{
    /// <summary>
    /// Moves between the installer pages. The peek properties are null where there is no page to
    /// move to.
    /// </summary>
    public interface INavigatePages
    {
        InstallerPage? PeekNextPage { get; }

        InstallerPage? PeekPreviousPage { get; }

        void NextPage(bool resetViewModel = false);

        void PreviousPage(bool resetViewModel = false);
    }
}
