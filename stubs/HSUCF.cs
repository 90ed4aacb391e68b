// Stand-in for the split container's outside UI library (HSUCF): the two enums this screen sets.
namespace HSUCF.Controls.SplitContainer
{
    public enum CollapsePanel { None }

    public enum hsSpliterPanelState { Expanded }
}
