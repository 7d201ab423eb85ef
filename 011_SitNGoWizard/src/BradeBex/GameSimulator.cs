/*
 * Runs a repeated random study of how one game's push-minus-fold equity changes when opponent hand
 * ranges are jittered. A single shared instance holds the current game. Each AddGameSimulation
 * call jitters the ranges, records the equity difference in a Histogram and in the bucket
 * accumulators of each registered opponent node, and reports progress. Assigning a different Game
 * discards the results so the next call reinitializes, and the saved ranges are put back after the
 * final step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using SitNGoWizard.General;

namespace SitNGoWizard
{
	public class GameSimulator
	{
		#region Fields

		private Game _game;
		private int _currentStep;

		private Dictionary<string, DiffAccumulatorCollection> _opponentActionDiffs;
		private Histogram _histogram;
		private Hashtable _savedUserDefinedHandRanges;

		private static Random _rand = new Random();

		#endregion // Fields

		#region Singleton

		private static GameSimulator _gameSimulator = null;
		public static GameSimulator Instance
		{
			get
			{
				if ( null == _gameSimulator )
				{
					_gameSimulator = new GameSimulator();
				}

				return _gameSimulator;
			}
		}
				
		private GameSimulator()
		{
			_currentStep = 0;
			Game = null;
		}

		#endregion // Singleton

		#region Properties

		public Game Game
		{
			get
			{
				return _game;
			}
			set
			{
				// Only a different game resets progress and results; assigning the same game keeps
				// the run going.
				if ( _game != value )
				{
					_game = value;
					_currentStep = 0;
					_histogram = null;
					_opponentActionDiffs = null;
				}
			}
		}

		public int StepCount
		{
			get
			{
				return _stepCount;
			}
		}
		private int _stepCount = 1000;

		#endregion // Properties

		#region Accessors

		public Histogram Histogram
		{
			get
			{
				return _histogram;
			}
		}

        /// <summary>
        /// Finds the maximum value to be shown in the chart along the y-axis using the Series points
        /// </summary>
        public double MaxYValue
        {
            get
            {
                double maxY = 0.0;

                // Reading SeriesCount builds the histogram bins on demand. With no recorded diffs
                // it is 0, and the result stays 0.0.
                for (int i = 0; i < _histogram.SeriesCount; ++i)
                {
                    if (maxY < _histogram.GetYValue(i))
                    {
                        maxY = _histogram.GetYValue(i);
                    }
                }
                return maxY;
            }
        }

		public DiffAccumulatorCollection GetAccumulators(string key)
		{
			if ( null == _opponentActionDiffs )
			{
				return null;
			}

			DiffAccumulatorCollection ret = null;
			_opponentActionDiffs.TryGetValue(key, out ret);
			return ret;
		}

		#endregion // Accessors

		#region Simulation

		/// <returns>the percent completion  Integer in [0,100]</returns>
		public int AddGameSimulation()
		{
			// A missing or unanalysable game reports 100, the same value a finished run returns.
			if ( null == _game || _currentStep == _stepCount || !_game.CanAnalyze )
			{
				return 100;
			}

			if ( 0 == _currentStep || null == _opponentActionDiffs )
			{
				Initialize();
			}

			// slightly randomize the opponent hand ranges

            _game.UserDefinedHandRanges = _savedUserDefinedHandRanges;
            // Jitter is applied after the ranges are reset to the copy saved by Initialize, so
            // each step varies the same baseline rather than the previous step's result.
            _game.UserDefinedHandRanges = _game.GetJitteredHandRanges();

			// Get the diff
			double diff = _game.EquityPush - _game.EquityFold;

			_histogram.AddDiff(diff);			// all of them

			foreach ( PlayerActionTreeNode node in _game.PlayerActionTree.Root )
			{
				DiffAccumulatorCollection accumes;
				// Only nodes registered in Initialize, meaning non-hero editable ones, collect
				// per-bucket diffs; the others are skipped.
				if ( _opponentActionDiffs.TryGetValue(node.Path, out accumes) )
				{
					int index = accumes.HandRangeToIndex(node.HandRange.IncludeRange);
					accumes.Accumulators[index].Add(diff);
				}
			}
			_currentStep++;
			if ( _currentStep == _stepCount )
			{
				_game.UserDefinedHandRanges = _savedUserDefinedHandRanges;
				Console.WriteLine();
			}
			// The multiplication comes first in integer arithmetic, so step 250 of 1000 reports 25
			// and step 1 reports 0.
			return 100 * _currentStep / _stepCount;
		}

		private void Initialize()
		{
			if ( null == _game )
			{
				return;
			}

            _savedUserDefinedHandRanges = _game.UserDefinedHandRanges;
			_opponentActionDiffs = new Dictionary<string, DiffAccumulatorCollection>();
			_histogram = new Histogram();

			foreach ( PlayerActionTreeNode node in _game.PlayerActionTree.Root )
			{
				if ( !node.IsHeroNode && node.IsEditable )
				{
					double minJitterHandRange = _game.GetMinimumJitterHandRange(node);
					double maxJitterHandRange = _game.GetMaximumJitterHandRange(node);
					// The bucket count covers both ends of the jitter interval. A minimum of 0.10,
					// a maximum of 0.30 and a step of 0.02 give 10 intervals plus one, so 11
					// buckets.
					int stepCount = (int)System.Math.Round( (maxJitterHandRange - minJitterHandRange) / _game.JitterStep) + 1;
					_opponentActionDiffs[node.Path] = new DiffAccumulatorCollection(minJitterHandRange, _game.JitterStep, stepCount);
				}
			}
		}

		#endregion // Simulation

	}
}
