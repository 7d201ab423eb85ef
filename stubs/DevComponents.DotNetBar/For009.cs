// Stand-in additions used by 009 (ElbeNex): DotNetBar's ProgressBarX takes a DotNetBar style.
namespace DevComponents.DotNetBar.Controls
{
    public partial class ProgressBarX
    {
        public new eDotNetBarStyle Style { get; set; }
    }
}
