using System;
using SitNGoWizard.General.Interfaces;

namespace SitNGoWizard.OpponentModel
{
	/// <summary>
	/// This opponent model assumes that the probability of an opponent
	/// holding a pair is a constant value, i.e. 10% 
	/// </summary>
	public class FixedOpponentModel : IOpponentModel
	{
		/// <summary>
		/// Opponent model that returns a fixed estimate for every opponent.
		/// </summary>
		public string Name
		{
			get { return "Fixed";}
		}

		/// <summary>
		/// "Virtually" include the hand pair into opponent's range.
		/// Estimate probability that the opponent's hand beats the specified hand.  
		/// </summary>
		/// <param name="game"></param>
		/// <param name="playerIndex"> Index of opponent</param>
		public double EstimateIncludeHandRange(IGame game, int playerIndex)
		{
			// Game and playerIndex are ignored, so every opponent in every game gets 0.1.
			return .1;		//assume 10% for anyone to hold a pair 
		}
	}
}
