// The enums of the control library that the tree control (014) reads; values from its callers.
namespace Alnonix.Controls
{
	public enum AutoExpandAreaEnum { AllColumns, FirstColumn, HierarchyColumn }
	public enum AutoScrollDirectionEnum { None, Up, Down, Left, Right }
	public enum BackgroundAppearanceEnum { Undefined, ButtonPlain, ButtonRaised, HeaderEmptyArea }
	public enum ButtonBehaviorEnum { BounceBack }
	public enum ButtonLookEnum { ThemedSystem }
	public enum ButtonStatusEnum { None, Hot, Pressed }
	public enum CalcSizeEnum { Exact, Extent, BestDimensions }
	public enum CharSearchModeEnum { None, Char1, AllChars }
	public enum CollapseStyleEnum { All, SaveCurrent }
	public enum ControlRunModeEnum { Unknown, Design, Run }
	public enum CopyStyleEnum { AfterTargetAsSibling, BeforeTargetAsSibling, TargetAsParentAdd, TargetAsParentInsertFirst }
	public enum DragStyleEnum { None, Detect }
	public enum ExpandCollapseButtonStyleEnum { Conditional, Show, Hide, ShowChildren = Conditional }
	public enum ExpandStyleEnum { Simple, DirectOnly, All, RestoreLast }
	public enum GadgetAppearanceEnum { Default, Flat, Themed }
	public enum GadgetUsageEnum { RowHeader }
	public enum HAlignmentEnum { Left, Center, Right }
	public enum HierarchyColorStyleEnum { Inherit }
	public enum LinesPenStyleEnum { Solid, Dots }
	public enum MoveStyleEnum { AfterTargetAsSibling, BeforeTargetAsSibling, TargetAsParentAdd, TargetAsParentInsertFirst, UpSibling, DownSibling, UpHierarchy, DownHierarchy }
	public enum OrientationEnum { LeftToRight, TopToBottom, Horizontal = LeftToRight, Vertical = TopToBottom }
	public enum OrientationOptionalEnum { Undefined = -1, LeftToRight, TopToBottom, Automatic }
	public enum PositionEnum { Left, Right }
	public enum ScrollStyleEnum { Visible, Conditional, Hidden }
	public enum SelectableAreaEnum { Anywhere, None, Cells, FirstCell, HierarchyCell, MimicSelectionHighlight }
	public enum SelectionHighlightStyleEnum { Complete, Cells, FirstCell, HierarchyCell, HierarchyPartsOnlyLoose, HierarchyPartsOnlyTight }
	public enum SelectionOutlineStyleEnum { None, UsingOutline }
	public enum SelectionStyleEnum { SingleItem, MultipleItems, SingleCell, MultipleCells, BlockOfCells }
	public enum ShowExpandCollapseButtonsEnum { Never, AllLevels }
	public enum SortIndicatorPositionEnum { Undefined = -1, Default, None }
	public enum ToolTipAppearanceEnum { Standard, Balloon }
	public enum TreeLineStyleEnum { Never, AllLevels, AllLevelsExcept0 }

	/// <summary>Why a strategy pass runs; the second names are the ones the capture code uses.</summary>
	public enum StrategyReasonEnum {
		Paint, MouseDown, MouseDown2, MouseUp, MouseMove, MouseEnter, MouseDoubleClick, HoverTest, ToolTip,
		Single = MouseDown, Double = MouseDoubleClick, DoubleClick = MouseDoubleClick, Up = MouseUp
	}
}
