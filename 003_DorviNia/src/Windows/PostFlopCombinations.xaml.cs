/*
 * Shows how a weighted opponent starting-hand range breaks down into hand categories on a chosen
 * board, with one pie chart per street and a 13x13 heat grid of the range. ShowCombos must run
 * first: it stores the range and draws the grid. Choosing a board (picked or random) stores it as
 * card lists and bitmasks, then CalculateCombos runs on a thread-pool thread. That method
 * classifies every pocket combo per street, keeps per-hand-type counts and normalized category
 * shares in fields, and hands chart filling back to the UI thread. Hovering a pie segment redraws
 * the grid for that street and category; leaving restores the plain range.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using DorviNia.SimpleCharts;
using System.Threading;
using System.Windows.Controls;
using System.Linq;
using HoldemHand;
using System.Data;
using ZaltaVex.Licensing.v3;
using System.Windows.Media;
using System.ComponentModel;
using Microsoft.Win32;
using System.Windows.Shapes;
using DorviNia.Windows;

namespace DorviNia.Windows
{
	/// <summary>
	/// Interaction logic for PostFlopCombinations.xaml
	/// </summary>
	public partial class PostFlopCombinations : Window
	{
		/// <summary>
		/// Board cards as 0-51 indices in the order chosen: the first three are the flop, then turn
		/// and river. Its count (3 to 5) decides how many streets get computed and charted.
		/// </summary>
		private List<int> _boardCardList;
		/// <summary>
		/// Bitmask of the whole board, one bit per card index.
		/// </summary>
		private ulong _board;
		/// <summary>
		/// Board bitmask per street: index 0 holds the flop cards, 1 flop plus turn, 2 all five;
		/// streets the board does not reach stay 0.
		/// </summary>
		private ulong[] _boardByStreet = new ulong[3];
		/// <summary>
		/// Opponent range as a 13x13 grid in the A-to-2 order used by the grid labels, offsuit
		/// below the diagonal, suited above it.
		/// </summary>
		private double[,] _startingHandRange;
		/// <summary>
		/// One dictionary per street, keyed by the 0-168 pocket-hand type, with combo counts,
		/// per-category counts and the normalized range weight.
		/// </summary>
		private List<Dictionary<int, CategorizedPocketHandResult>> _multiStreetResults;
		/// <summary>
		/// Per street, each category's share of all weighted combos; the shares on one street add
		/// up to 1.
		/// </summary>
		private List<Dictionary<HandClassificationCategory, double>> _multiStreetCategorizedResults;
		/// <summary>
		/// Pie segment under the mouse, kept so its outline can be reset when another segment is
		/// entered or the mouse leaves.
		/// </summary>
		private PieSegment _highlightedSegment;

		public PostFlopCombinations()
		{
			InitializeComponent();
			_boardCardList = new List<int>();
			this.Resources.Source = new Uri("pack://application:,,,/HoldemVision;component/resources/ExpressionDark.xaml", UriKind.Absolute);

			// All three charts share the same handlers; each segment carries its own Street, so
			// the handlers can tell the charts apart.
			riverChart.PieSegmentEnter += pieChart_PieSegmentEnter;
			riverChart.PieSegmentLeave += pieChart_PieSegmentLeave;
			riverChart.PieSegmentMouseLeftButtonUp += pieChart_PieSegmentMouseLeftButtonUp;

			turnChart.PieSegmentEnter += pieChart_PieSegmentEnter;
			turnChart.PieSegmentLeave += pieChart_PieSegmentLeave;
			turnChart.PieSegmentMouseLeftButtonUp += pieChart_PieSegmentMouseLeftButtonUp;

			flopChart.PieSegmentEnter += pieChart_PieSegmentEnter;
			flopChart.PieSegmentLeave += pieChart_PieSegmentLeave;
			flopChart.PieSegmentMouseLeftButtonUp += pieChart_PieSegmentMouseLeftButtonUp;
		}

		private void SelectBoardCards_Click(object sender, RoutedEventArgs e)
		{
			
			CardSelector cs = new CardSelector();
			// Asks for 3 to 5 cards, passing the current board along.
			List<int> cards = cs.SelectCards(3, 5, null, _boardCardList);
			SetBoardCards(cards);
		}

		private void RandomBoardCards_Click(object sender, RoutedEventArgs e)
		{
			List<int> cards = GetRandomFlop();
			SetBoardCards(cards);
		}

		#region Result Chart event handlers

		/// <summary>
		/// Highlights the hovered segment, switches labels to its street's chart, redraws the grid
		/// for that street and category, and fills in the text labels.
		/// </summary>
		private void pieChart_PieSegmentEnter(object sender, RoutedEventArgs e)
		{
			// Undoes the previous highlight first, so only one segment stands out at a time.
			if (_highlightedSegment != null)
			{
				_highlightedSegment.Path.Stroke = new SolidColorBrush(Colors.Black);
				_highlightedSegment.Path.SetValue(Panel.ZIndexProperty, 0);
			}

			_highlightedSegment = (PieSegment)sender;
			// The code uses the street value minus one as the 0-based street index (flop 0, turn
			// 1, river 2), the same index used for the result lists.
			ShowPieChartLabels(((int)_highlightedSegment.Street) - 1);

			DrawOpponentRangeForCategory(_highlightedSegment.Street, _highlightedSegment.HandClassificationCategory);

			((PieSegment)sender).Path.Stroke = new SolidColorBrush(Colors.White);
			((PieSegment)sender).Path.StrokeThickness = 3;
			((PieSegment)sender).Path.SetValue(Panel.ZIndexProperty, 100);
			switch (_highlightedSegment.Street)
			{
				case DorviNia.Street.Flop: 
					StreetLabel.Text = "flop";
					break;
				case DorviNia.Street.Turn: 
					StreetLabel.Text = "turn";
					break;
				case DorviNia.Street.River: 
					StreetLabel.Text = "river";
					break;
			}
			HandTypeLabel.Text = Common.GetEnumValueDescription(_highlightedSegment.HandClassificationCategory);
			// Percentage is stored on a 0-100 scale, so 25 becomes 0.25 and prints as "25.0%".
			PCLabel.Text = String.Format("{0:P1}",_highlightedSegment.Percentage/100);
		}
		
		/// <summary>
		/// Clears the highlight and text labels, then goes back to the full starting-range grid.
		/// </summary>
		private void pieChart_PieSegmentLeave(object sender, RoutedEventArgs e)
		{
			if (_highlightedSegment != null)
			{
				_highlightedSegment.Path.Stroke = new SolidColorBrush(Colors.Black);
				_highlightedSegment.Path.StrokeThickness = 0;
				StreetLabel.Text = String.Empty;
				HandTypeLabel.Text = String.Empty;
				PCLabel.Text = String.Empty;
			}
			DrawOpponentRangeChart();
		}
		
		private void pieChart_PieSegmentMouseLeftButtonUp(object sender, RoutedEventArgs e)
		{
		}

		#endregion

		/// <summary>
		/// Lists with fewer than three cards, or null, leave the board and results untouched.
		/// Otherwise it updates the card images, rebuilds both bitmask fields and starts a new
		/// calculation.
		/// </summary>
		private void SetBoardCards(List<int> boardCards)
		{
			if (boardCards != null && boardCards.Count >= 3)
			{
				this.BoardCard1.Card = boardCards[0];
				this.BoardCard2.Card = boardCards[1];
				this.BoardCard3.Card = boardCards[2];
				this.BoardCard1.Visibility = System.Windows.Visibility.Visible;
				this.BoardCard2.Visibility = System.Windows.Visibility.Visible;
				this.BoardCard3.Visibility = System.Windows.Visibility.Visible;

				if (boardCards.Count >= 4)
				{
					this.BoardCard4.Card = boardCards[3];
					this.BoardCard4.Visibility = System.Windows.Visibility.Visible;

					if (boardCards.Count == 5)
					{
						this.BoardCard5.Card = boardCards[4];
						this.BoardCard5.Visibility = System.Windows.Visibility.Visible;
					}
					else
					{
						this.BoardCard5.Visibility = System.Windows.Visibility.Hidden;
						this.BoardCard5.Visibility = System.Windows.Visibility.Hidden;
					}

				}
				else
				{
					this.BoardCard4.Visibility = System.Windows.Visibility.Hidden;
					this.BoardCard5.Visibility = System.Windows.Visibility.Hidden;
				}

				// Each card index sets one bit, e.g. cards 0, 13 and 51 set bits 0, 13 and 51.
				this._board = 0;
				foreach (int card in boardCards)
				{
					this._board = this._board | ((ulong)1 << card);
				}

				this._boardCardList = boardCards;

				// Street i uses the first i+3 cards. With four cards, index 0 gets cards 0-2,
				// index 1 cards 0-3, and index 2 stays 0.
				for (int i = 0; i < 3; i++)
				{
					this._boardByStreet[i] = 0;
					if (boardCards.Count >= i+3)
					{
						for (int j = 0; j < i + 3; j++)
						{
							this._boardByStreet[i] = this._boardByStreet[i] | ((ulong)1 << boardCards[j]);
						}	
					}
				}

				// The calculation runs off the UI thread; it posts its chart update back through
				// the Dispatcher when done.
				ThreadPool.QueueUserWorkItem(new WaitCallback(CalculateCombos));
			}
		}

		/// <summary>
		/// Has to run before any board is chosen, since the calculation and both grid drawings read
		/// _startingHandRange. Without the licensed feature, it only shows a warning and leaves the
		/// window hidden.
		/// </summary>
		public void ShowCombos(double[,] startingHandRange)
		{
			if (LicenseManager.IsFeatureLicensed(LicensedFeatures.PostFlopCombos))
			{
				this._startingHandRange = startingHandRange;
				DrawOpponentRangeChart();
			
				this.Show();
			}
			else
				MessageBox.Show("This feature is only available with Hold'em Vision PRO", "Hold'em Vision", MessageBoxButton.OK, MessageBoxImage.Warning);
		}

		/// <summary>
		/// Redraws the canvas as a heat grid of the raw range. Each cell is coloured by its weight
		/// relative to the largest cell, so the heaviest hand type always lands in the top band.
		/// </summary>
		private void DrawOpponentRangeChart()
		{
			int axonMargin = 2;
			Canvas opponentRangeCanvas = (Canvas)(this.FindName("OpponentRange"));
			opponentRangeCanvas.Children.Clear();
			opponentRangeCanvas.Visibility = Visibility.Visible;

			// Splits the width into 15 squares and 14 gaps of 2. A width of 313 gives (313 - 28) /
			// 15 = 19.
			double squareWidth = (opponentRangeCanvas.Width - (axonMargin*14)) / 15;

			double max = MaxMatrix(_startingHandRange);
			for (int i = 0; i <= 12; i++)
			{
				for(int j=0; j <= 12; j++)
				{
					Rectangle rectangle = new Rectangle();
					rectangle.Width = squareWidth;
					rectangle.Height = squareWidth;
					// Cells start one square and one gap in, leaving row 0 and column 0 free for
					// labels. With squares of 19, cell (0,0) sits at 21,21.
					rectangle.SetValue(Canvas.TopProperty, (((double)i + 1) * (double)(squareWidth)) + ((i + 1) * axonMargin));
					rectangle.SetValue(Canvas.LeftProperty, (((double)j + 1) * squareWidth) + ((j + 1) * axonMargin));
					// If every weight is 0 this is 0/0, NaN, which falls through ColorHandWeight
					// to its fallback colour.
					rectangle.Fill = ColorHandWeight(_startingHandRange[i,j]/max);
					rectangle.Stroke = Brushes.Gray;

					opponentRangeCanvas.Children.Add(rectangle);
				}
			}

			// Rank labels run along the top row and down the left column, in the same A-to-2 order
			// as the grid rows and columns.
			String[] labelStrings = new String[] {"A", "K", "Q", "J", "T", "9", "8", "7", "6", "5", "4", "3", "2"};
			for (int labelIndex = 0; labelIndex < 13; labelIndex++)
			{

				TextBlock label = new TextBlock();
				label.Text = labelStrings[labelIndex];
				label.FontSize = 8;

				label.SetValue(Canvas.TopProperty, 0.1d);
				label.SetValue(Canvas.LeftProperty, (double)(((labelIndex + 1) * squareWidth) + ((labelIndex + 2) * axonMargin)));

				SolidColorBrush textColor = new SolidColorBrush(Colors.Gray);

				label.Foreground = textColor;

				opponentRangeCanvas.Children.Add(label);

				TextBlock label2 = new TextBlock();
				label2.Text = labelStrings[labelIndex];
				label2.FontSize = 8;

				label2.SetValue(Canvas.TopProperty, (double)(((labelIndex + 1) * (double)(squareWidth)) + ((labelIndex + 1) * axonMargin)));
				label2.SetValue(Canvas.LeftProperty, 2d);

				label2.Foreground = textColor;

				opponentRangeCanvas.Children.Add(label2);
			}

		}

		/// <summary>
		/// Draws the grid for one street and category. A cell's value is the share of that hand
		/// type's combos that fall in the category, times its range weight, divided by the largest
		/// weight on that street. It needs CalculateCombos to have filled _multiStreetResults for
		/// that street.
		/// </summary>
		private void DrawOpponentRangeForCategory(Street street, HandClassificationCategory categoryForChart)
		{
			double[,] resultMatrix = new double[13, 13];
			double[,] startingRangeMatrix= new double[13, 13];
			double maxGames = 0;
			double max = 0;
			

			for (int i = 0; i < 169; i++)
			{

				Hand.PocketHand169Enum hand = (Hand.PocketHand169Enum)i;
				// StartingGridIndexFromPocket169 counts ranks from 2 upward, so 12 minus it flips
				// to the A-first grid order. Suited AK maps to x 0, y 1.
				int x = 12 - this.StartingGridIndexFromPocket169(hand, true);
				int y = 12 - this.StartingGridIndexFromPocket169(hand, false);

				maxGames = Math.Max(maxGames, _multiStreetResults[((int)street - 1)][i].Games * _multiStreetResults[((int)street - 1)][i].Weight);
				max = Math.Max(max, _multiStreetResults[((int)street - 1)][i].Weight);

				// E.g. a hand type with the largest weight and 3 of its 12 combos in the category
				// gets 0.25 of max, the 0.2-0.3 colour band.
				if (_multiStreetResults[((int)street - 1)][i].CategorizedResult.ContainsKey(categoryForChart))
				{
					resultMatrix[x, y] = (_multiStreetResults[((int)street - 1)][i].CategorizedResult[categoryForChart].Games / _multiStreetResults[((int)street - 1)][i].Games) * _multiStreetResults[((int)street - 1)][i].Weight;
				}
				else
				{
					// -1 marks hand types with no combo in this category; those cells below are
					// drawn with an outline but no fill.
					resultMatrix[x, y] = -1;
				}

				if (_multiStreetResults[((int)street - 1)][i].Weight > 0)
				{
					startingRangeMatrix[x, y] = _multiStreetResults[((int)street - 1)][i].Weight;
				}

			}

			int axonMargin = 2;
			Canvas opponentRangeCanvas = (Canvas)(this.FindName("OpponentRange"));
			opponentRangeCanvas.Children.Clear();
			opponentRangeCanvas.Visibility = Visibility.Visible;

			double squareWidth = (opponentRangeCanvas.Width - (axonMargin * 14)) / 15;

			for (int i = 0; i <= 12; i++)
			{
				for (int j = 0; j <= 12; j++)
				{
					Rectangle rectangle = new Rectangle();
					rectangle.Width = squareWidth;
					rectangle.Height = squareWidth;
					rectangle.SetValue(Canvas.TopProperty, (((double)i + 1) * (double)(squareWidth)) + ((i + 1) * axonMargin));
					rectangle.SetValue(Canvas.LeftProperty, (((double)j + 1) * squareWidth) + ((j + 1) * axonMargin));

					if (resultMatrix[i, j] >= 0)
					{
						rectangle.Fill = ColorHandWeight(resultMatrix[i, j] / max);
					} 
					rectangle.Stroke = Brushes.Gray;

					opponentRangeCanvas.Children.Add(rectangle);
				}
			}

			String[] labelStrings = new String[] { "A", "K", "Q", "J", "T", "9", "8", "7", "6", "5", "4", "3", "2" };
			for (int labelIndex = 0; labelIndex < 13; labelIndex++)
			{

				TextBlock label = new TextBlock();
				label.Text = labelStrings[labelIndex];
				label.FontSize = 8;

				label.SetValue(Canvas.TopProperty, 0.1d);
				label.SetValue(Canvas.LeftProperty, (double)(((labelIndex + 1) * squareWidth) + ((labelIndex + 2) * axonMargin)));

				SolidColorBrush textColor = new SolidColorBrush(Colors.Gray);

				label.Foreground = textColor;

				opponentRangeCanvas.Children.Add(label);

				TextBlock label2 = new TextBlock();
				label2.Text = labelStrings[labelIndex];
				label2.FontSize = 8;

				label2.SetValue(Canvas.TopProperty, (double)(((labelIndex + 1) * (double)(squareWidth)) + ((labelIndex + 1) * axonMargin)));
				label2.SetValue(Canvas.LeftProperty, 2d);

				label2.Foreground = textColor;

				opponentRangeCanvas.Children.Add(label2);
			}
		}

		/// <summary>
		/// Rebuilds the pie segments from the normalized category shares. There is one chart per
		/// street that has results; turn and river charts collapse when the board stops short of
		/// them.
		/// </summary>
		private void FillComboChart()
		{
			this.flopChart.Visibility = Visibility.Visible;
			this.flopChart.Segments.Clear();

			// Segments are ordered by the category's enum value, so categories keep the same order
			// in all three charts.
			var orderedFlopResults = _multiStreetCategorizedResults[0].OrderBy(x => (int)x.Key);
			foreach (KeyValuePair<HandClassificationCategory, double> categoryResult in orderedFlopResults)
			{
				PieSegment segment = new PieSegment(); 
				segment.Percentage = categoryResult.Value * 100;
				segment.Label = Common.GetEnumValueDescription(categoryResult.Key);
				segment.ForegroundColor = ColorForCategory(categoryResult.Key);
				segment.HandClassificationCategory = categoryResult.Key;
				segment.Street = DorviNia.Street.Flop;
				this.flopChart.Segments.Add(segment);
			}

			this.turnChart.Segments.Clear();
			if (_multiStreetCategorizedResults.Count > 1)
			{
				this.turnChart.Visibility = Visibility.Visible;

				var orderedTurnResults = _multiStreetCategorizedResults[1].OrderBy(x => (int)x.Key);
				foreach (KeyValuePair<HandClassificationCategory, double> categoryResult in orderedTurnResults)
				{
					PieSegment segment = new PieSegment();
					segment.Percentage = categoryResult.Value * 100;
					segment.Label = Common.GetEnumValueDescription(categoryResult.Key);
					segment.ForegroundColor = ColorForCategory(categoryResult.Key);
					segment.HandClassificationCategory = categoryResult.Key;
					segment.Street = DorviNia.Street.Turn;
					this.turnChart.Segments.Add(segment);
				}
			}
			else
			{
				this.turnChart.Visibility = Visibility.Collapsed;
			}

			this.riverChart.Segments.Clear();
			if (_multiStreetCategorizedResults.Count > 2)
			{
				this.riverChart.Visibility = Visibility.Visible;

				var orderedRiverResults = _multiStreetCategorizedResults[2].OrderBy(x => (int)x.Key);
				foreach (KeyValuePair<HandClassificationCategory, double> categoryResult in orderedRiverResults)
				{
					PieSegment segment = new PieSegment();
					segment.Percentage = categoryResult.Value * 100;
					segment.Label = Common.GetEnumValueDescription(categoryResult.Key);
					segment.ForegroundColor = ColorForCategory(categoryResult.Key);
					segment.HandClassificationCategory = categoryResult.Key;
					segment.Street = DorviNia.Street.River;
					this.riverChart.Segments.Add(segment);
				}
			}
			else
			{
				riverChart.Visibility = Visibility.Collapsed;
			}
		}

		/// <summary>
		/// Shows labels and full brightness on the chart at the given 0-based street index, and
		/// hides labels and dims the others; any other index changes nothing.
		/// </summary>
		private void ShowPieChartLabels(int street)
		{
			PieChart flopChart = (PieChart)(this.FindName("flopChart"));
			PieChart turnChart = (PieChart)(this.FindName("turnChart"));
			PieChart riverChart = (PieChart)(this.FindName("riverChart"));
			
			switch (street)
			{
				case 0:
					flopChart.ShowLabels();
					flopChart.BrightenSegments();
					turnChart.HideLabels();
					turnChart.DimSegments();
					riverChart.HideLabels();
					riverChart.DimSegments();
					break;
				case 1:
					flopChart.HideLabels();
					flopChart.DimSegments();
					turnChart.ShowLabels();
					turnChart.BrightenSegments();
					riverChart.HideLabels();
					riverChart.DimSegments();
					break;
				case 2:
					flopChart.HideLabels();
					flopChart.DimSegments();
					turnChart.HideLabels();
					turnChart.DimSegments();
					riverChart.ShowLabels();
					riverChart.BrightenSegments();
					break;
			}
		}

		/// <summary>
		/// Sets the same label radius on all three charts from the 0-based index of the board's
		/// last street.
		/// </summary>
		private void SetPieChartLabelRadius(int street)
		{
			PieChart flopChart = (PieChart)(this.FindName("flopChart"));
			PieChart turnChart = (PieChart)(this.FindName("turnChart"));
			PieChart riverChart = (PieChart)(this.FindName("riverChart"));
			
			// Flop-only boards (0) get 175, turn boards 205, river boards 235.
			double lableRadius = 205 + (street - 1) * 30;
			flopChart.LabelRadius = lableRadius;
			turnChart.LabelRadius = lableRadius;
			riverChart.LabelRadius = lableRadius;
		}

		/// <summary>
		/// Runs on a thread-pool thread. It sets up the three per-street result dictionaries with
		/// range weights, counts each category per hand type and street, then turns weighted counts
		/// into category shares. It stores both in fields before asking the UI thread to redraw the
		/// charts.
		/// </summary>
		private void CalculateCombos(object args)
		{
			String[] startingHandIndex = new String[] {"A", "K", "Q", "J", "T", "9", "8", "7", "6", "5", "4", "3", "2"};
			List<Dictionary<int, CategorizedPocketHandResult>> results = new List<Dictionary<int, CategorizedPocketHandResult>>();

			// Model 0 only normalizes, so the 169 weights add up to 1.
			double[,] startingRange = BuildWeightedStartingHandRange(0);
			results.Add(new Dictionary<int, CategorizedPocketHandResult>());
			results.Add(new Dictionary<int, CategorizedPocketHandResult>());
			results.Add(new Dictionary<int, CategorizedPocketHandResult>());

			//Assigning the starting range weight to each of the 169 starting hand types
			for (int i = 0; i < 13; i++)
			{
				for (int j = 0; j < 13; j++)
				{
					int rank1 = 0;
					int rank2 = 0;
					String suit1 = "h";
					String suit2 = "h";

					// Cell [i,j] with i >= j becomes an offsuit or paired hand ("s" then "h"),
					// e.g. [1,0] is KsAh. With i < j both cards are hearts, so [0,1] is KhAh,
					// suited AK. This matches the grid layout.
					if (i >= j)
					{
						rank1 = i;
						rank2 = j;
						suit1 = "s";
					}
					else
					{
						rank1 = j;
						rank2 = i;
					}

					ulong startingHand = Hand.ParseHand(startingHandIndex[rank1] + suit1 + startingHandIndex[rank2] + suit2);
					Hand.PocketHand169Enum handType = Hand.PocketHand169Type(startingHand);

					// Every cell maps to its own hand type, so each of the three dictionaries ends
					// up with all 169 keys; the later 0-168 lookups rely on this.
					if (!results[0].ContainsKey((int)handType))
					{
						
						results[0].Add((int)handType, new CategorizedPocketHandResult());
						results[1].Add((int)handType, new CategorizedPocketHandResult());
						results[2].Add((int)handType, new CategorizedPocketHandResult());
					}

					results[0][(int)handType].Weight = startingRange[i, j];
					results[1][(int)handType].Weight = startingRange[i, j];
					results[2][(int)handType].Weight = startingRange[i, j];
				}
			}

			//Classifying every remaining pocket combo on each street
			int[] equityLoops = new int[3];
			// currentStreet counts board cards, 3 to the board size; currentStreet - 3 is the
			// 0-based street index.
			for (int currentStreet = 3; currentStreet <= _boardCardList.Count; currentStreet++)
			{
				// Enumerates every two-card pocket that shares no card with the whole board
				// (passed as dead cards). Later-street cards are therefore excluded from flop and
				// turn combos too.
				foreach (ulong pocket in Hand.Hands(0, _board, 2))
				{
					Hand.PocketHand169Enum handType = Hand.PocketHand169Type(pocket);
					HandClassifier classifier = new HandClassifier(pocket, this._boardByStreet[currentStreet - 3]);
					// The pocket is classified against only the cards dealt by that street.
					HandClassificationCategory category = classifier.ClassifyHand((Street)(currentStreet - 2)).Category;

					results[currentStreet - 3][(int)handType].Cards = pocket;
					if (!results[currentStreet - 3][(int)handType].CategorizedResult.ContainsKey(category))
					{
						results[currentStreet - 3][(int)handType].CategorizedResult[category] = new PocketHandResult();
					}

					// Games counts combos per hand type, and the category entry counts the ones
					// that landed there. Both are needed for the fractions drawn by
					// DrawOpponentRangeForCategory.
					results[currentStreet - 3][(int)handType].Games++;
					results[currentStreet - 3][(int)handType].CategorizedResult[category].Games++;
					results[currentStreet - 3][(int)handType].CategorizedResult[category].Weight = results[currentStreet - 3][(int)handType].Weight;
					equityLoops[currentStreet - 3]++;
				}

				results.Add(results[currentStreet - 3]);
			}

			this._multiStreetResults = results;

			List<Dictionary<HandClassificationCategory, double>> multiStreetCategorizedResults = new List<Dictionary<HandClassificationCategory, double>>();

			double[] sum = new double[3];
			double add;
			// Adds up, per street and category, combos times range weight, keeping a per-street
			// total for normalizing.
			for (int streetIndex = 3; streetIndex <= _boardCardList.Count; streetIndex++)
			{
				if (multiStreetCategorizedResults.Count < streetIndex - 2)
				{
					multiStreetCategorizedResults.Add(new Dictionary<HandClassificationCategory, double>());
				}
				Dictionary<HandClassificationCategory, double> categorizedResults = new Dictionary<HandClassificationCategory, double>();

				for (int pocketPosition = 0; pocketPosition < 169; pocketPosition++)
				{

					foreach (var categoryResult in results[streetIndex - 3][pocketPosition].CategorizedResult)
					{
						// E.g. 6 combos of a hand type with weight 0.01 add 0.06 to that category.
						add = categoryResult.Value.Games * categoryResult.Value.Weight;
						if (!multiStreetCategorizedResults[streetIndex - 3].ContainsKey(categoryResult.Key))
						{
							multiStreetCategorizedResults[streetIndex - 3].Add(categoryResult.Key, 0);
						}
						multiStreetCategorizedResults[streetIndex - 3][categoryResult.Key] += add;
						sum[streetIndex - 3] += add;
					}
				}
			}

			List<Dictionary<HandClassificationCategory, double>> multiStreetCategorizedResultsNormalized = new List<Dictionary<HandClassificationCategory, double>>();
			// Divides each category total by its street's total, so each street's shares add up to
			// 1 and the pie percentages come straight from them.
			for (int streetIndex = 3; streetIndex <= _boardCardList.Count; streetIndex++)
			{
				if (multiStreetCategorizedResultsNormalized.Count < streetIndex - 2)
				{
					multiStreetCategorizedResultsNormalized.Add(new Dictionary<HandClassificationCategory, double>());
				}

				foreach (var categoryResult in multiStreetCategorizedResults[streetIndex - 3])
				{
					multiStreetCategorizedResultsNormalized[streetIndex - 3].Add(categoryResult.Key, categoryResult.Value / sum[streetIndex - 3]);
				}
			}

			this._multiStreetCategorizedResults = multiStreetCategorizedResultsNormalized;

			// Chart controls may only be touched on the UI thread, so the redraw is marshalled
			// through the Dispatcher.
			this.Dispatcher.BeginInvoke(new Action(() =>
			{
				FillComboChart();
				this.SetPieChartLabelRadius(_boardCardList.Count - 3);
				this.ShowPieChartLabels(_boardCardList.Count - 3);
			}));
		}

		/// <summary>
		/// Draws three distinct card indices in 0-51.
		/// </summary>
		private List<int> GetRandomFlop()
		{
			List<int> cards = new List<int>();
			Random random = new Random();

			this._boardCardList.Clear();
			int cardsSeen = 0;
			// Repeats a draw until it is not already in the list, so exactly three distinct cards
			// come back.
			while (cardsSeen < 3)
			{
				int card = random.Next(52);
				if (!cards.Contains(card))
				{
					cards.Add(card);
					cardsSeen++;
				}
			}

			return cards;
		}

		#region Helper functions

		/// <summary>
		/// Reads the enum name: the character at index 6 is the first rank, index 7 the second, and
		/// a ninth character 's' or 'o' gives suitedness. The result is a rank index from 0 for '2'
		/// to 12 for 'A'.
		/// </summary>
		public int StartingGridIndexFromPocket169(HoldemHand.Hand.PocketHand169Enum startingHand, bool returnRow)
		{
			String cardRanks = "23456789TJQKA";
			String pocketHand = startingHand.ToString();

			int firstRankIndex = cardRanks.IndexOf(pocketHand[6]);

			// Rows take the first rank for suited hands; columns take it for offsuit hands. Pairs
			// (no ninth character) return the second rank both ways, which equals the first.
			if (returnRow)
			{
				if (pocketHand.Length == 9 && pocketHand[8] == 's')
					return firstRankIndex;
				return cardRanks.IndexOf(pocketHand[7]);
			}
			else
			{
				if (pocketHand.Length == 9 && pocketHand[8] == 'o')
					return firstRankIndex;
				return cardRanks.IndexOf(pocketHand[7]);
			}
		}

		/// <summary>
		/// Maps a 0-1 ratio into ten bands of width 0.1, each with its own colour; 1.0 and above
		/// fall in the top band.
		/// </summary>
		private System.Windows.Media.Brush ColorHandWeight(double weightPercent)
		{
			if (weightPercent >= 0.9)
				return new System.Windows.Media.SolidColorBrush(ColorFromHex("#cc0001"));
			if (weightPercent >= 0.8 && weightPercent < 0.9)
				return new System.Windows.Media.SolidColorBrush(ColorFromHex("#fe0005"));
			if (weightPercent >= 0.7 && weightPercent < 0.8)
				return new System.Windows.Media.SolidColorBrush(ColorFromHex("#ff6602"));
			if (weightPercent >= 0.6 && weightPercent < 0.7)
				return new System.Windows.Media.SolidColorBrush(ColorFromHex("#ff9900"));
			if (weightPercent >= 0.5 && weightPercent < 0.6)
				return new System.Windows.Media.SolidColorBrush(ColorFromHex("#fecb00"));
			if (weightPercent >= 0.4 && weightPercent < 0.5)
				return new System.Windows.Media.SolidColorBrush(ColorFromHex("#ffff00"));
			if (weightPercent >= 0.3 && weightPercent < 0.4)
				return new System.Windows.Media.SolidColorBrush(ColorFromHex("#99ff33"));
			if (weightPercent >= 0.2 && weightPercent < 0.3)
				return new System.Windows.Media.SolidColorBrush(ColorFromHex("#00cf02"));
			if (weightPercent >= 0.1 && weightPercent < 0.2)
				return new System.Windows.Media.SolidColorBrush(ColorFromHex("#009900"));
			if (weightPercent > 0 && weightPercent < 0.1)
				return new System.Windows.Media.SolidColorBrush(ColorFromHex("#006600"));
			// Zero, negative and NaN ratios end up here.
			return new System.Windows.Media.SolidColorBrush(ColorFromHex("#111111"));
		}

		/// <summary>
		/// Parses "#RRGGBB" with full alpha, or "#AARRGGBB" with its own alpha. "#cc0001" gives
		/// alpha 255, red 204, green 0, blue 1.
		/// </summary>
		private System.Windows.Media.Color ColorFromHex(string colorString)
		{
			byte startingPosition = 0;
			string hexColor = colorString.Replace("#", "");
			byte alpha = Convert.ToByte("FF", 16);
			if (hexColor.Length == 8)
			{
				alpha = Convert.ToByte(hexColor.Substring(startingPosition, 2), 16);
				startingPosition = 2;
			}

			byte red = Convert.ToByte(hexColor.Substring(startingPosition, 2), 16);

			startingPosition = (byte)(startingPosition + 2);
			byte green = Convert.ToByte(hexColor.Substring(startingPosition, 2), 16);

			startingPosition = (byte)(startingPosition + 2);
			byte blue = Convert.ToByte(hexColor.Substring(startingPosition, 2), 16);

			startingPosition = (byte)(startingPosition + 2);
			return System.Windows.Media.Color.FromArgb(alpha, red, green, blue);
		}

		/// <summary>
		/// Takes the six charted categories' colours from the shared legend brushes, which must be
		/// SolidColorBrush for the casts to work; any other category is gray.
		/// </summary>
		private System.Windows.Media.Color ColorForCategory(HandClassificationCategory category)
		{
			switch (category)
			{
				case HandClassificationCategory.Nothing:
					return ((SolidColorBrush)Common.LegendHandStrengthCategory1Color).Color;
				case HandClassificationCategory.Pair:
					return ((SolidColorBrush)Common.LegendHandStrengthCategory2Color).Color;
				case HandClassificationCategory.TP_GKorBetter:
					return ((SolidColorBrush)Common.LegendHandStrengthCategory4Color).Color;
				case HandClassificationCategory.GoodDraw:
					return ((SolidColorBrush)Common.LegendHandStrengthCategory5Color).Color;
				case HandClassificationCategory.TPWK:
					return ((SolidColorBrush)Common.LegendHandStrengthCategory3Color).Color;
				case HandClassificationCategory.TwoPairOrBetter:
					return ((SolidColorBrush)Common.LegendHandStrengthCategory6Color).Color;
			}
			return Colors.Gray;
		}

		/// <summary>
		/// Scales the range so it adds up to 1. Models 1 to 3 then round every weight up to steps
		/// of 1/5, 1/3 or 1/2 of the largest weight and scale again.
		/// </summary>
		private double[,] BuildWeightedStartingHandRange(int weightModel)
		{
			double[,] normalizedStartingRangeMatrix = new double[13, 13];
			int i;
			int j;
			double currentSum;
			for (i = 0; i < 13; i++)
			{
				for (j = 0; j < 13; j++)
				{
					// An all-zero range gives a zero total, so every weight becomes NaN.
					currentSum = SumMatrix(this._startingHandRange);
					normalizedStartingRangeMatrix[i, j] = (double)_startingHandRange[i, j] / currentSum;
				}
			}


			// Scales a second time so the total comes out exactly 1 after the first division.
			double sum = SumMatrix(normalizedStartingRangeMatrix);
			double multiplier = 1 / sum;

			for (int row = 0; row < 13; row++)
			{
				for (int col = 0; col < 13; col++)
				{
					normalizedStartingRangeMatrix[row, col] *= multiplier;
				}
			}

			//Optionally rounds the weights up to a few coarse levels and normalizes again
			if (weightModel > 0)
			{
				// Rounding is relative to the largest weight, so that weight always becomes
				// exactly 1 before scaling again.
				double max = MaxMatrix(normalizedStartingRangeMatrix);

				for (i = 0; i < 13; i++)
				{
					for (j = 0; j < 13; j++)
					{
						switch (weightModel)
						{
							// A weight at 0.3 of max becomes ceil(1.5) / 5 = 0.4; zero weights
							// stay zero.
							case 1: normalizedStartingRangeMatrix[i, j] = Math.Ceiling((double)(normalizedStartingRangeMatrix[i, j] / max) * 5) / 5;
								break;
							case 2: normalizedStartingRangeMatrix[i, j] = Math.Ceiling((double)(normalizedStartingRangeMatrix[i, j] / max) * 3) / 3;
								break;
							case 3: normalizedStartingRangeMatrix[i, j] = Math.Ceiling((double)(normalizedStartingRangeMatrix[i, j] / max) * 2) / 2;
								break;
						}
					}
				}

				sum = SumMatrix(normalizedStartingRangeMatrix);
				multiplier = 1 / sum;

				for (int row = 0; row < 13; row++)
				{
					for (int col = 0; col < 13; col++)
					{
						normalizedStartingRangeMatrix[row, col] *= multiplier;
					}
				}
			}

			return normalizedStartingRangeMatrix;
		}

		/// <summary>
		/// Starts from 0, so a matrix with no positive entries returns 0.
		/// </summary>
		public double MaxMatrix(double[,] matrix)
		{
			double max = 0;
			for (int i = 0; i <= matrix.GetUpperBound(0); i++)
			{
				for (int j = 0; j <= matrix.GetUpperBound(1); j++)
				{
					if (matrix[i, j] > max)
						max = matrix[i, j];
				}
			}
			return max;
		}

		/// <summary>
		/// Adds up every entry of a 2-D int matrix, whatever its size.
		/// </summary>
		public int SumMatrix(int[,] matrix)
		{
			int sum = 0;
			for (int i = 0; i <= matrix.GetUpperBound(0); i++)
			{
				for (int j = 0; j <= matrix.GetUpperBound(1); j++)
				{
					sum += matrix[i, j];
				}
			}
			return sum;
		}

		/// <summary>
		/// Adds up every entry of a 2-D double matrix; used to normalize the range weights.
		/// </summary>
		public double SumMatrix(double[,] matrix)
		{
			double sum = 0;
			for (int i = 0; i <= matrix.GetUpperBound(0); i++)
			{
				for (int j = 0; j <= matrix.GetUpperBound(1); j++)
				{
					sum += matrix[i, j];
				}
			}
			return sum;
		}

		#endregion
	}
}
