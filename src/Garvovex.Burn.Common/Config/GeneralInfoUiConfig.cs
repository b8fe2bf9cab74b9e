/*
 * Title and two information texts of a general information view, such as ready to repair.
 */
namespace Garvovex.Burn.Common.Config
{
    public class GeneralInfoUiConfig : UiConfig
    {
        public string Title { get; set; }
        public string Information { get; set; }
        public string Information2 { get; set; }
    }
}
