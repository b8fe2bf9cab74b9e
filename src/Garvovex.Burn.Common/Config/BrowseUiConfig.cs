/*
 * Texts of the install-folder browse view, filled by the install location flow.
 */
namespace Garvovex.Burn.Common.Config
{
    public class BrowseUiConfig : UiConfig
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public string IconText { get; set; }
    }
}
