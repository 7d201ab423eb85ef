/*
 * Declares the fields and disposal of a Windows Forms user control for hand history. The fields
 * are child controls: grid columns, radio buttons, two combo boxes, caption and footer labels,
 * picture boxes, a tooltip and split layout panels. Working state sits beside them: lists of
 * player tags, cell keys, texts and buttons, a list of hand records, a selected count and two
 * flags. Dispose releases the component container before handing off to the base class.
 */
namespace HandHistoryViews
{
    using DevComponents.DotNetBar.Controls;
    using GridContracts;
    using PokerHistory;
    using Statistics;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using Ui.Controls;
    using Widgets;

    internal partial class HandHistoryControl : UserControl
    {
        /// <summary>
        /// Owns components that need disposal, such as the tooltip. It may stay null, so Dispose
        /// checks it before use.
        /// </summary>
        private IContainer components;
        private Panel seatPanel;
        private Label titleLabel;
        private SplitContainer mainSplit;
        private DataGridViewTextBoxColumn nameColumn;
        private DataGridViewTextBoxColumn descriptionColumn;
        private DataGridViewImageColumn statusIconColumn;
        private DataGridViewTextBoxColumn valueColumn;
        private DataGridViewImageColumn flagIconColumn;
        private DataGridViewTextBoxColumn typeColumn;
        private DataGridViewImageColumn typeIconColumn;
        private DataGridViewTextBoxColumn unitColumn;
        private DataGridViewImageColumn warningIconColumn;
        private DataGridViewTextBoxColumn resultColumn;
        private DataGridViewTextBoxColumn maximumColumn;
        private DataGridViewTextBoxColumn defaultColumn;
        private DataGridViewTextBoxColumn extraColumn;
        private DataGridViewTextBoxColumn targetColumn;
        private DataGridViewTextBoxColumn formatColumn;
        private DataGridViewTextBoxColumn orderColumn;
        private DataGridViewTextBoxColumn groupColumn;
        private DataGridViewTextBoxColumn commentColumn;
        private DataGridViewTextBoxColumn lengthColumn;
        private DataGridViewImageColumn liveIconColumn;
        private DataGridViewTextBoxColumn keyColumn;
        private Splitter divider;
        private SplitContainer detailSplit;
        private Panel leftPanel;
        private Panel rightPanel;
        private GroupPanel optionsGroup;
        private RadioButton RadioOtherGames;
        private RadioButton RadioTournamentGames;
        private RadioButton RadioCashGames;
        /// <summary>
        /// Typed by the interface, so this field can hold any grid that implements it.
        /// </summary>
        private IHandGrid handGrid;
        private RadioButton RadioOmahaGames;
        private RadioButton RadioHoldemGames;
        private RadioButton RadioTurboGames;
        private RadioButton RadioSpinGames;
        private RadioButton RadioSitAndGoGames;
        private Label firstCaptionLabel;
        private Label secondCaptionLabel;
        private RadioButton RadioAllHands;
        private Label thirdCaptionLabel;
        private RadioButton RadioWinningHands;
        private Label fourthCaptionLabel;
        private RadioButton RadioLosingHands;
        private Label fifthCaptionLabel;
        private RadioButton RadioBreakEvenHands;
        private Panel comboPanel;
        private ComboBox PlayerComboBox;
        private ComboBox ModeComboBox;
        private Label sixthCaptionLabel;
        private Label seventhCaptionLabel;
        private Label eighthCaptionLabel;
        private Label ninthCaptionLabel;
        private Label tenthCaptionLabel;
        private Label eleventhCaptionLabel;
        private SelectableButton loadingIndicator;
        private ToolTip hoverTip;
        private Panel footerPanel;
        private Label footerLabelOne;
        private Label footerLabelTwo;
        private Label footerLabelThree;
        private PictureBox firstIconBox;
        private PictureBox secondIconBox;
        private PictureBox thirdIconBox;
        private PictureBox fourthIconBox;
        private PictureBox fifthIconBox;
        private PictureBox sixthIconBox;
        private Label footerLabelFour;
        private Label footerLabelFive;
        private Label footerLabelSix;
        private Label footerLabelSeven;
        private Label footerLabelEight;
        private Label footerLabelNine;
        /// <summary>
        /// These four lists are created with the instance, so they are empty rather than null
        /// before any use.
        /// </summary>
        private List<PlayerButtonTag> playerTags = new List<PlayerButtonTag>();
        private List<string> cellKeys = new List<string>();
        private List<string> cellTexts = new List<string>();
        private List<PlayerButton> cellLabels = new List<PlayerButton>();
        /// <summary>
        /// Has no initializer, so it stays null until something assigns it.
        /// </summary>
        private List<PokerHandRecord> cellInfos;
        private int selectedCount;
        private bool isLoaded;
        /// <summary>
        /// Starts true while the other flags start false, so code reading it sees an initializing
        /// state until it is cleared.
        /// </summary>
        private bool isInitializing = true;

        /// <summary>
        /// NoInlining keeps this method as its own frame, so the JIT never folds it into a caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool e)
        {
            // e is true only for an explicit Dispose call, not for finalization, so only then are
            // managed components released. The null check covers a container that was never
            // created.
            if (e && (this.components != null))
            {
                this.components.Dispose();
            }
            // Runs in both cases so that UserControl still frees its window handle and child
            // controls.
            base.Dispose(e);
        }
    }
}
