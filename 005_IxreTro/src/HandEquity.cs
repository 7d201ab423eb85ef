//===============================================================
// Hold'em Hand Analysis/Display Tool
//===============================================================
///////////////////////////////////////////////////////////////////////////////////////////
//
//	Program to perform equity calculations
//
///////////////////////////////////////////////////////////////////////////////////////////
using System;
using System.Collections.Generic;

namespace IxreTro
{
	public static partial class HandEquity
	{
		/* make the straight table for all 8K conditions */
		public static void MakeOmahaStaightTable()
		{
			for(ushort boardCards=0; boardCards < 8192; boardCards++)
			{
				List<uint> ourStraights = new List<uint>();
				ourStraights.Clear();

				/* don't want to test boards with 6+ cards */
				if( nBitsTable[boardCards] > 5 )
					continue;

				// holeA runs from the ace bit down to bit 1 and holeB over every lower bit, so
				// each pair of distinct ranks is tried once: 78 pairs.
				for(ushort holeA=4096, holeB; holeA > 1 ; holeA /= 2)
					for(holeB = (ushort)(holeA/2); holeB > 0 ; holeB /= 2)
					{
						ushort holeCombo = (ushort)(holeA | holeB);
						ushort cardsInStraight = (ushort)(boardCards | holeCombo);

						if( 0 == straightTable[cardsInStraight] )
							continue;

						/* the hole cards are there - add them in and go! */

						ushort allOfStraight = (ushort)(1 << straightTable[cardsInStraight]);
						// A value of 13 would shift past the 13 rank bits, so the window starts at
						// bit 0 instead.
						if( 13 == straightTable[cardsInStraight] ) allOfStraight = 1;

						/* while there are more straights */
						while(true)
						{
							ushort tmpStr = allOfStraight;
							int nHoleCards = 0, nBoardCards = 0;

							for(int j=0; j< 5; j++)
							{
								if( 0 != (tmpStr & boardCards) ) nBoardCards++;
								if( 0 != (tmpStr & holeCombo) )  nHoleCards++;

								tmpStr >>= 1;
								// The five-rank window wraps from bit 0 to the ace bit, so the ace
								// can serve as the low end of a straight.
								if(tmpStr == 0) tmpStr = 4096;
							}

							/* set entry in the straight table to add 2 hole cards */
							if( 2 == nHoleCards ) /* 2 hole cards added right */
								if(nBoardCards >= 3) /* and 3+ board cards */
									ourStraights.Add((uint)((uint)straightTable[cardsInStraight]<<16) + holeA + holeB);

							// Removing this straight's ranks lets the next straightTable lookup
							// find a lower straight. Once a straight uses a hole rank, no lower
							// one is checked.
							cardsInStraight &= (ushort)~allOfStraight;
							if( 0 != (holeCombo & allOfStraight) ) break;
							/* move to next straight */
							allOfStraight >>= 1;
						
							if( 0 == straightTable[cardsInStraight] ) break;
						}
					}
				if(ourStraights.Count > 0)
				{
					// Entries hold the straight value from bit 16 up and the two hole ranks in the
					// low 13 bits, so sorting groups them by straight value, lowest first.
					ourStraights.Sort();
					OmahaStraightTable[boardCards] = ourStraights.ToArray();
					
					//Output straight table
					Console.Write("OmahaStraightTable[ 0x" + boardCards.ToString("x") + "]= new UInt32[] {");
					string output = "";
					// Printed from highest to lowest, while the stored array stays ascending.
					for(int i = ourStraights.Count-1; i>=0; --i)
						output += "0x" + ourStraights[i].ToString("x") + ",";

					output = output.Trim(',');
					Console.WriteLine(output + "};");
				}
			}      
		}

		/* see if we can make the lowball version of the straight */
		public static int GetOmahaNutLowDraw(ulong hole, ulong board)
		{
			uint boardAll;
			uint handAll = (uint)((hole >> DIAMOND_OFFSET | 
				hole >> CLUB_OFFSET | 
				hole >> SPADE_OFFSET |
				hole >> HEART_OFFSET) & 0x107F);

			if( nBitsTable[handAll] < 2)
				return -1;

			boardAll = (uint)((board >> DIAMOND_OFFSET | 
				board >> CLUB_OFFSET | 
				board >> SPADE_OFFSET |
				board >> HEART_OFFSET) & 0x107F);

			if( nBitsTable[boardAll] < 3)
				return -1;

			/* there's a good start - we have 2 valid hole cards and 3 board cards to make our low */

			uint holifyBoard = 0; /* all holes become high */
			int boardCount = 0;

			// Walks the low ranks ace first, then bit 0 upward. It stops at 128 or after three
			// board ranks, so holifyBoard holds the board's three lowest low ranks, with the ace
			// counted lowest.
			uint counter = 4096;
			do
			{
				/* if this is a card, high out the rest */
				if( 0 != (boardAll & counter) )
				{
					holifyBoard |= counter ;
					boardCount ++;
				}

				if(counter == 4096) counter = 1;
				else
				{
					counter += counter;
					if(counter == 128) break; /* done with all low ranks */
				}
			} while( boardCount < 3 );

			/* go through our LowMask table to see if we have a match */

			int ret = 0;

			// The result is how many LowMask entries that avoid those board ranks come before the
			// first one the hand fully covers; 0 means the first such entry matches. With no match
			// it is the count of all such entries.
			foreach(int nextLow in LowMask)
			{
				/* if we made the card high because the board has it, next! */
				if( 0 != (holifyBoard & nextLow)) 
					continue;

				/* now test it */
				if( (handAll & nextLow) == nextLow ) break;

				ret ++;
			
			}
			return ret;

		}

		/* show the flush winners */
		public static void OmahaFlushWinners(ushort boardSuit, int suit)
		{
			// 0x8000 marks a flush entry, with the suit index placed from bit 13.
			retList.Add((ushort)(0x8000 + (suit<<13)));
		}

		/* show the straight flush winners */
		public static void OmahaStraightFlushWinners(ushort boardRanks, int suit)
		{
			if( null != OmahaStraightTable[boardRanks] )
			{
				/* set each card in the straight - if it doesn't match a board card, set it up as a winner */	

				foreach(uint potentialFlush in OmahaStraightTable[boardRanks])
				{
					// Only straights whose two hole ranks are both off this suit's board ranks are
					// added; the low 16 bits of an entry hold those ranks.
					if(0 == (((ushort)potentialFlush) & boardRanks) ) /* no cards match the first 2, so no pair to keep it from being the nuts */
						retList.Add((ushort)(0x8000 + (suit<<13) + (ushort)potentialFlush));
				}
			}
		}

		/* show the straight winners */
		public static void OmahaStraightWinners(ushort boardRanks)
		{
			if( null != OmahaStraightTable[boardRanks] )
			{
				int lastLossNumber = 0;

				for(int counter=0; counter < OmahaStraightTable[boardRanks].Length; counter++)
				{
					uint potentialStraight = OmahaStraightTable[boardRanks][counter];

					// Relies on entries with the same straight value (bits 16-19) sitting next to
					// each other. Every entry in such a run except the last gets 0x2000.
					if( counter > 0 && (potentialStraight & 0xf0000) == lastLossNumber ) /* same straight as the previous one, so flag the previous entry */
					{
						retList[retList.Count-1] = (ushort)(retList[retList.Count-1] | 0x2000);
					}
					else
						lastLossNumber = (int)(potentialStraight & 0xf0000);

					// The ushort cast keeps only the hole-rank bits and drops the straight value.
					retList.Add((ushort)(potentialStraight));
				}
			}
		}

		/* show the set winners */
		public static void OmahaSetWinners(ushort[] boardR)
		{
			foreach(ushort nextCard in boardR)
			{
				// The first zero ends the board ranks; the rest is padding.
				if( 0 == nextCard ) return;
				retList.Add((ushort)(0x4000 + nextCard));
			}
		}

		/* show the 2-pair winners */
		public static void OmahaSet2Winners(ushort boardPair, ushort boardRanks)
		{
			/* our pair hand is made by itself + anything that doesn't pair the board or match it */

			for(ushort baseCard = 4096; baseCard > 0; baseCard >>= 1)
				{
					if(0 != (baseCard & boardRanks)) continue;  //skip if the card matches the board
					retList.Add((ushort)(boardPair + baseCard)); //add to the list
				}
			

			/* our sets are: a single hand card, matching a board pair + anything */
			for(ushort holeA = 4096; holeA > 0; holeA >>= 1)
				{
					/* skip the board pair */
					if( 0 != (holeA & boardPair) ) continue;

					/* if we match a board card, then it's set + something */
					if( 0 != (holeA & boardRanks ) )
					{
						for(ushort counter = 4096; 0 != counter ; counter >>= 1)
							if( 0 == (counter & boardRanks) ) 
								retList.Add((ushort)(holeA | counter)); /* set holeA to what we match */
						continue;
					}

					/* OK, we don't match so we're set + anything */

					retList.Add((ushort)(holeA | 0x4000));

				}
		}
		
		/* shows 2 pair winners in omaha */
		public static void Omaha2PairWinners(ushort[] boardR)
		{
			for(int boardCounter=0; boardCounter < boardR.Length - 1; boardCounter++)
			{
				if( boardR[boardCounter+1] <0 ) break;

				for(int boardCounterTwo = boardCounter+1; boardCounterTwo < boardR.Length ; boardCounterTwo ++)
				{
					if( boardR[boardCounterTwo] == 0 ) break;
					retList.Add((ushort)(boardR[boardCounter] + boardR[boardCounterTwo]));
				}
			}
		}

		/* shows 1 pair winners in omaha */
		public static void Omaha1PairWinners(ushort[] boardR, ushort boardAll)
		{
			/* the ones without pair cards first */

			for(ushort boardCounter=4096; boardCounter > 0; boardCounter >>= 1 )
				if(0 == (boardCounter & boardAll))
				{
					retList.Add((ushort)(boardCounter + 0x4000));
				}
				else /* find boardCounter pairing ranks */
				{
					ushort nextCard = 4096;

					while(nextCard > 0)
					{
						if( 0 != (nextCard & boardAll)) 
						{	
							nextCard >>= 1;
							continue;
						}
					
						retList.Add((ushort)(boardCounter + nextCard));
						nextCard >>= 1;
					}
				}
		}

		/* shows boat winners in omaha */
		public static void OmahaBoat3Winners(ushort boardTrips, ushort boardOne, ushort[] boardR)
		{
			/* first make trips with hand cards */

			for(ushort boardCounter=4096; boardCounter > 0; boardCounter >>= 1 )
			{
				if(boardCounter == boardTrips) continue; /* skip the trips cards - because we can't make a fullhouse by making trips */
				retList.Add((ushort)(boardCounter + boardTrips));
			}

			/* now make full with higher card than highest pair on board */

			foreach(ushort nextCard in boardR)
			{
				// Ranks are single bits, so a larger value is a higher rank.
				if( nextCard > boardTrips)
					retList.Add((ushort)(0x4000 + nextCard));
			}

			/* everything else that doesn't match a higher board card */

			for(ushort boardCounter=4096; boardCounter > 0; boardCounter >>= 1 )
			{
				if( 0 != (boardCounter & boardOne) )
					if(boardCounter > boardTrips) continue;

				retList.Add((ushort)(0x4000 + boardCounter));
			}
		}

		/* shows full house winners in omaha */
		public static void OmahaSet22Winners(ushort boardPair, ushort boardRanks, ushort[] boardR)
		{
			foreach(ushort boardCard in boardR )
			{
				if( 0 == boardCard) continue; /* no card in this slot */

				if( 0 == ( boardCard & boardPair ) ) continue; /* have to use an active pair */

				for(ushort holeA = 4096; holeA > 0; holeA >>= 1)
				{
					if( 0 != ( holeA & boardRanks )) continue; /* skip unless they are an kicker */
					retList.Add((ushort)(holeA + boardCard));
				}
			}

			/* now we go back to the original 2-pair + setup */

			for(ushort holeA = 4096; holeA > 0; holeA >>= 1)
			{
				/* skip pairs on the board */
				if( 0 != ( holeA & boardPair ) ) continue;

				if( 0 != ( holeA & boardRanks ) ) /* it's 2-pair + something */
				{
					for(ushort holeB = 4096; holeB > 0; holeB >>=1 )
					{

						if( 0 != ( holeB & boardRanks )) continue; /* skip board-cards */
						retList.Add((ushort)(holeA + holeB));
					}
				}
				else
				{
					/* 2 pair (based upon holecard A) + whatever we have */
					retList.Add((ushort)(holeA + 0x4000));
				}
			}
		}

		/* shows full house winners in omaha */
		public static void OmahaBoat22Winners(ushort boardPair, ushort[] boardR)
		{
			for(ushort holeA = 4096; holeA > 0; holeA >>= 1)
			{
				if(  0 != (holeA & boardPair) )
				{
					retList.Add((ushort)(holeA + 0x4000));
				}
			}

			/* foreach board card - this is a high card */

			for(int highCard = 0; highCard < boardR.Length && boardR[highCard] > 0; highCard ++)
			{
				if(0 != (boardR[highCard] & boardPair) ) /* the high card is a pair - this is full + any pair */
				{
					for(int lowCard = 0; lowCard < boardR.Length && boardR[lowCard] > 0; lowCard ++)
					{
						if(highCard == lowCard) continue; /* we don't need the high card as the low card */
						retList.Add((ushort)(boardR[highCard] + boardR[lowCard]));
					}
				}
				else
				{
					retList.Add((ushort)(0x4000 + boardR[highCard]));
				}
			}
		}


		/* Calculate Omaha winners, returns the list of all winning patterns */
		public static List<ushort> GetOmahaWinners(ulong boardMask, int cards)
		{
			/* make sure we have our straight table */
			if( false == omahaStraightInitted)
				InitOmahaStraightTable();

			ushort[] boardArray = new ushort[4];
			ushort boardRanks = 0, boardTwo = 0, boardThree = 0;
			int boardSuit = -1;

			for(int i=0; i < 4; i++ )
			{
				boardArray[i] = (ushort)((boardMask >> (DIAMOND_OFFSET* i)) & 0x1fff); /* convert to a 13-bit card */
				// Order matters: boardThree and boardTwo read the masks as they stood before this
				// suit. A rank therefore enters boardTwo on its second suit and boardThree on its
				// third. E.g. a rank held in the first three suit fields enters boardRanks at i=0,
				// boardTwo at i=1 and boardThree at i=2.
				boardThree |= (ushort)(boardTwo & boardArray[i]);
				boardTwo |= (ushort)(boardRanks & boardArray[i]);
				boardRanks |= boardArray[i];

				// Marks a suit holding three or more board cards, the only way a flush or straight
				// flush is possible.
				if( nBitsTable[boardArray[i]] >= 3) boardSuit = i;
			}

			// boardSeq lists the board ranks from the ace bit down, zero-padded to five; the
			// winner builders stop at the first zero.
			ushort[] boardSeq = new ushort[5];
			int boardSeqCount = 0;

			for(ushort counter = 4096; counter > 0; counter >>= 1)
				if(0 != (counter & boardRanks))
					boardSeq[boardSeqCount++] = counter;

			/* filler */
			while(boardSeqCount < 5)
				boardSeq[boardSeqCount++] = 0;


			// The list returned is this same shared instance, so the next call clears and refills
			// what an earlier caller holds.
			retList.Clear();

			/* check for straight flush */
			if( -1 != boardSuit)
			{
				OmahaStraightFlushWinners(boardArray[boardSuit], boardSuit);
			}

			switch(cards)
			{
					/* 5-card evaluation */
				case 5:
				// Counts distinct board ranks: 5 means no pair, 4 one pair, 3 trips or two pair, 2
				// full house or four of a kind.
				switch(nBitsTable[(int)boardRanks])
				{
					case 5:

						if( -1 != boardSuit)
						{
							OmahaFlushWinners(boardArray[boardSuit], boardSuit);
						}

						/* the leaves win */
						OmahaStraightWinners(boardRanks);

						/* where to we show the set winners */
						OmahaSetWinners(boardSeq);

						/* the 2-pairs win */
						Omaha2PairWinners(boardSeq);
						Omaha1PairWinners(boardSeq, boardRanks);
			
						break;

					case 4:

						OmahaBoat22Winners(boardTwo, boardSeq);

						if( -1 != boardSuit)
						{
							OmahaFlushWinners(boardArray[boardSuit], boardSuit);
						}
						
						/* the leaves win */
						OmahaStraightWinners(boardRanks);

						OmahaSet2Winners(boardTwo, boardRanks);
						break;

					case 3:
				
						if( 0 != boardThree )
						{
							OmahaBoat3Winners(boardThree, boardRanks, boardSeq); /* boat winners */

							if( -1 != boardSuit)
							{
								OmahaFlushWinners(boardArray[boardSuit], boardSuit);
							}

							OmahaStraightWinners(boardRanks);
						}
						else
						{
							/* there are two pairs */
							OmahaBoat22Winners(boardTwo, boardSeq);
							if( -1 != boardSuit)
							{
								OmahaFlushWinners(boardArray[boardSuit], boardSuit);
							}
							OmahaStraightWinners(boardRanks);

							OmahaSet22Winners(boardTwo, boardRanks, boardSeq);
						}

						break;

					case 2:
						// Two ranks on five cards are either four of a kind plus one or three plus
						// two. Only four of a kind makes boardTwo equal boardThree, since on a
						// trips-plus-pair board the pair rank is in boardTwo as well.
						if( boardTwo == boardThree ) /* the ternary pair of cards match a binary card */
						{
							OmahaBoat3Winners(boardThree, boardRanks, boardSeq); /* set 3's with a 2 */
						}
						else
						{
							// For three plus two the XOR leaves the pair rank. E.g. boardTwo
							// 0x1001 and boardThree 0x1000 give nonpair 0x0001. Ranks are single
							// bits, so comparing with boardThree orders the two ranks.
							int nonpair = boardTwo^boardThree;

							if(nonpair > boardThree) retList.Add((ushort) (0x4000 + nonpair));
							for(ushort j = 4096; j > 0; j >>= 1)
							{
								if(j == boardThree) continue;
								retList.Add((ushort)(j + boardThree));
							}

							if(nonpair < boardThree) retList.Add((ushort) (0x4000 + nonpair));

							for(ushort j = 4096; j > 0; j >>= 1)
							{
								if(0 != (j & boardTwo)) continue;
								retList.Add((ushort) (0x4000 + j));
							}

							if(nonpair > boardThree)
							for(ushort j = 4096; j > 0; j >>= 1)
							{
								if(0 != (j & boardTwo)) continue;
								retList.Add((ushort) (j | nonpair));
							}

						}

						break;

				}
				break;

					/* process 3-card boards */
				case 3:

				switch(nBitsTable[(int)boardRanks])
				{
					case 1:
						OmahaBoat3Winners(boardThree, boardRanks, boardSeq);
						break;
					case 2:
						OmahaBoat22Winners(boardTwo, boardSeq);
						OmahaSet22Winners(boardTwo, boardRanks, boardSeq);
						break;
					case 3:

						if( -1 != boardSuit)
						{
							OmahaFlushWinners(boardArray[boardSuit], boardSuit);
						}

						OmahaStraightWinners(boardRanks);
						OmahaSetWinners(boardSeq);
						Omaha2PairWinners(boardSeq);
						Omaha1PairWinners(boardSeq, boardRanks);

						break;

				}

				break;

			}

			return retList;
		}

		//////////////////////////////////////////////////////////////////////////////
		//////////////////////////////////////////////////////////////////////////////
		//////////////////////////////////////////////////////////////////////////////
		//////////////////////////////////////////////////////////////////////////////
		//////////////////////////////////////////////////////////////////////////////
		/* start of Pagat version of Omaha 8-eval adapted from their StdDeck eval */
		/*
		* These functions evaluate the special high/low poker variety
		* in which pocket cards cannot be pooled (A-A-A-2-2).
		*/

		/* Stuff the eval results into hival and loval.
		*
		* We could do without the checking of input data, but usage of this
		* function in non-controlled environments requires that all inputs need
		* to be checked.
		*
		* If doLow is false, don't compute low.
		*
		* Return 0 on success.
		*/
		public static int StdDeck_OmahaHiLow8_EVAL(ulong hole,
			ulong board, out uint hival, out uint loval, bool doLow)
		{
			hival = 0;
			loval = 0;

			ulong	mask;
			uint	hiEval, boardLow;
			uint	hiEvalMax = 0;
			uint	loEvalMin = LowHandVal_NOTHING;
			ulong[] pocket = new ulong[4];
			ulong[] brd = new ulong[5];
			ulong a, b, c, d;
			ulong	h;
			int	holeCount = 0, boardCount = 0;

			// Scans card bits 0 to 60 in order, so the code returned reflects the first offending
			// bit: 1 for a fifth hole card, 2 for a card in both masks, 3 for a sixth board card.
			for (mask = 1; mask < ((ulong)1<<61); mask += mask)
			{
				if(0 != (hole & mask))
				{
					if(holeCount >= 4) return 1;
					pocket[holeCount++] = mask;
				}
				if(0 != (board & mask))
				{
					if(0 != (hole & mask))  return 2;
					if(boardCount >= 5) return 3;
					brd[boardCount++] = mask;
				}
			}

			// 4 when the hole is not exactly four cards, 5 when the board is not three to five. On
			// any nonzero return hival and loval are 0.
			if(holeCount < 4 || holeCount > 4) return 4;
			if(boardCount < 3 || boardCount > 5) return 5;

			// If doLow arrives false, loval stays 0, not LowHandVal_NOTHING.
			if(doLow)
			{
				h = hole | board;
				boardLow = StdDeck_Lowball8_EVAL (h, (holeCount+boardCount));
				
				// When all the cards together make no low, no two-plus-three pick can, so the
				// per-pick low evaluation is skipped.
				doLow = boardLow != LowHandVal_NOTHING; /* no low possible */

				if(!doLow) 
					loval = LowHandVal_NOTHING;
			}

			// Each hand uses exactly two hole and three board cards: 6 hole pairs times 10 board
			// triples gives 60 evaluations on a five-card board, 6 on a three-card one.
			for (int i=0; i < holeCount-1; i++)
			{
				a = pocket[i];
				for (int j=i+1; j < holeCount; j++)
				{
					b = a | pocket[j];
					for (int k=0; k < boardCount-2; k++)
					{
						c = b | brd[k];
						for (int l=k+1; l < boardCount-1; l++)
						{
							d = c | brd[l];
							for (int m=l+1; m < boardCount; m++)
							{
								h = d | brd[m];
								hiEval = Evaluate(h, 5);
								// hiEvalMax == 0 lets the first result in. A higher value is the
								// better high, a lower value the better low.
								if (hiEval > hiEvalMax || hiEvalMax == 0)
									hiEvalMax = hiEval;
								if (doLow)
								{
									boardLow = StdDeck_Lowball8_EVAL (h, 5);
									if (boardLow < loEvalMin || loEvalMin == LowHandVal_NOTHING)
										loEvalMin = boardLow;
								}
							}
						}
					}
				}
			}
			
			if (doLow) loval = loEvalMin;
			hival = hiEvalMax;

			return 0;
		}

		/* CALCULATE OMAHA8 WINNER: Calculates omaha8 winner using StdDeck Calc - which is more accurate */
		public static uint StdDeck_OmahaWinners(ref ulong hole, ref ulong board)
		{
			uint	hiEval;
			uint	hiEvalMax = 0;
			ulong[] pocket = new ulong[4];
			ulong[] brd = new ulong[5];
			ulong	a, b, c, d;
			ulong	h;
			int	holeCount = 0, boardCount = 0;

			// Same scan and codes 1 to 3 as above, but no count check follows. With fewer than two
			// hole or three board cards the loops never run, and 0 is returned with hole and board
			// untouched.
			for (ulong mask = 1; mask < ((ulong)1<<61); mask += mask)
			{
				if(0 != (hole & mask))
				{
					if(holeCount >= 4) return 1;
					pocket[holeCount++] = mask;
				}
				if(0 != (board & mask))
				{
					if(0 != (hole & mask))  return 2;
					if(boardCount >= 5) return 3;
					brd[boardCount++] = mask;
				}
			}

			/* this is different: we don't return here if the number doesn't match up */

			hiEvalMax = 0;

			for (int i=0; i < holeCount-1; i++)
			{
				a = pocket[i];
				for (int j=i+1; j < holeCount; j++)
				{
					b = a | pocket[j];
					for (int k=0; k < boardCount-2; k++)
					{
						c = b | brd[k];
						for (int l=k+1; l < boardCount-1; l++)
						{
							d = c | brd[l];
							for (int m=l+1; m < boardCount; m++)
							{
								h = d | brd[m];
								hiEval = Evaluate(h, 5);
								if (hiEval > hiEvalMax || hiEvalMax == 0)
								{
									hiEvalMax = hiEval;
									// b already contains a, so a|b is the two hole cards and the
									// XOR leaves the three board cards. Strict > keeps the first
									// of equally valued picks.
									hole = a|b;
									board = h^(a|b);
								}
							}
						}
					}
				}
			}
			return hiEvalMax;
		}

		/* get straights for both hands */
		public static int GetOmahaStraight(ulong hole, ulong board)
		{
			/* make the ordinary hand and the straight calc */
			ulong boardTop13Cards = (hole | (hole >> DIAMOND_OFFSET) | 
				(hole >> HEART_OFFSET) | (hole >> (SPADE_OFFSET) )) & 0x1FFF;

			ulong tmpNonStraightHand = (board | (board >> DIAMOND_OFFSET) | 
										(board >> HEART_OFFSET) | 
										(board >> (SPADE_OFFSET) )) & 0x1FFF;

			// Both hands are folded into 13-bit rank masks, one bit per rank whatever the suit.
			int wht = 0;

			/* foreach hole card */

			for(ulong nextHoleCard = 4096; nextHoleCard !=0; nextHoleCard >>=1 )
				{
					if(0 != (nextHoleCard & board)) continue;


					ulong  boardTop13 = nextHoleCard | tmpNonStraightHand; /* board with this card added */
					ulong holeCards = boardTop13Cards;
					// myBoardCards is only used to find straights. Counting then needs 2+ hole
					// ranks and 3+ board ranks, the trial rank counting as a board rank.
					ulong myBoardCards = boardTop13Cards|nextHoleCard;

					myBoardCards |= boardTop13;

					if( straightTable[myBoardCards] != 0 ) /* there's a hand we need to test eval on */
					{
						/* now evaluate the straight itself */
						ulong allOfStraight = 1; /* 1 = 2 - ace */

						if(13 != straightTable[myBoardCards]) /* avoid bound problems */
							allOfStraight <<= straightTable[myBoardCards]; /* convert to a bitmask */

						do{

							/* calc board cards in the straight */
							ulong tmpStr = allOfStraight;

							int nHoleCards = 0, nBoardCards = 0;

							for(int j=0; j< 5; j++)
							{
								if( 0 != (tmpStr & boardTop13) ) nBoardCards++;
								if( 0 != (tmpStr & holeCards) ) nHoleCards++;

								tmpStr >>= 1;
								if(tmpStr == 0) tmpStr = 4096;
							}

							// Each rank that completes a straight adds 4, less one per card of
							// that rank in the hole, so the total counts outs. E.g. two completing
							// ranks, one of them held once in the hole, give 4 + 3 = 7.
							if( nHoleCards >= 2 )
								if(nBoardCards >= 3) /* and 3+ board cards */
								{
									/* add 4 for each straight completion */
									wht += 4;

									/* remove from wht if we're using the hole cards */
									for(int cardCount=0; cardCount < 4; cardCount++ )
									{
										if( 0 != ( (nextHoleCard << cardCount*13) & hole ) )
											wht --;
									}

									// Stops at the first qualifying straight, so a rank counts
									// once.
									break;
								}

							/* clear out so we can get a new straight */

							boardTop13 &= ~allOfStraight;
							holeCards &= ~allOfStraight;
							myBoardCards &= ~allOfStraight;

							allOfStraight >>= 1;

						} while( straightTable[myBoardCards] != 0 ); /* until we completely clear out this straight */
					}
				}

			return wht;
		}

		//////////////////////////////////////////////////////////////////////////////
		//////////////////////////////////////////////////////////////////////////////
		//////////////////////////////////////////////////////////////////////////////
		//////////////////////////////////////////////////////////////////////////////
		//////////////////////////////////////////////////////////////////////////////
		/* End of Pagat's Omaha 8-Eval - adapted for optimized version */


		//////////////////////////////////////////////////////////////////////////////
		//////////////////////////////////////////////////////////////////////////////
		// Convert text card to a number
		//////////////////////////////////////////////////////////////////////////////
		/* Function to convert card string to number.
		* cards string should contain two card strings separated by some separator
		* non-card character
		*/
		private static int NextCard(string cards, ref int index)
		{
			// Skips spaces, reads a rank character then a suit character, and returns value +
			// color*13 with index moved past the card. Returns -1 when only spaces remain or '1'
			// is not followed by '0', and -2 for an unknown rank or suit or a missing suit. A '1'
			// at the end of the string throws ArgumentException.
			int value = 0, color = 0;
	
			while(index < cards.Length && cards[index] == ' ') index++;

			if( index >= cards.Length )  return -1;

			if(index < cards.Length)
				switch(cards[index++])
				{
					case '1':
						try
						{
							if(cards[index] == '0')
							{ index++;value = RankTen;}
							else return -1; /* bad card */

						}
						catch
						{ throw new ArgumentException("Bad hand string"); }
						break;
					
					case '2':
						value = Rank2;
						break;
					
					case '3':
						value = Rank3;
						break;
					
					case '4':
						value = Rank4;
						break;
					
					case '5':
						value = Rank5;
						break;
					
					case '6':
						value = Rank6;
						break;
					
					case '7':
						value = Rank7;
						break;
					
					case '8':
						value = Rank8;
						break;
					
					case '9':
						value = Rank9;
						break;
					
					case 't':
					case 'T':
						value = RankTen;
						break;
					
					case 'j':
					case 'J':
						value = RankJack;
						break;
					
					case 'q':
					case 'Q':
						value = RankQueen;
						break;
					
					case 'k':
					case 'K':
						value = RankKing;
						break;
					
					case 'a':
					case 'A' :
						value = RankAce;
						break;

					default:
						return -2;
				}
			else
				return -2;
	
			if(index < cards.Length)
				switch(cards[index++])
				{
					case 'h':
					case 'H':
						color = Hearts;
						break;
					
					case 'd':
					case 'D':
						color = Diamonds;
						break;
					
					case 'c':
					case 'C':
						color = Clubs;
						break;
					
					case 's':
					case 'S':
						color = Spades;
						break;
					default:
						return -2;
				}
			else
			{
				return -2; /* Bad card Bad */
			}

			return(value + color*13);	
		}
		//////////////////////////////////////////////////////////////////////////////

		//////////////////////////////////////////////////////////////////////////////
		/* Returns the specific value of card. */
		public static uint TopCard(uint hv)
		{ return (hv >> 16) & CARD_MASK; }

		/// <summary>
		/// Hand values hold card fields at shifts 16, SECOND_CARD_SHIFT, 8, 4 and 0, and the hand
		/// type from bit 24 up.
		/// </summary>
		private static uint SECOND_CARD(uint hv)
		{ return (hv >> SECOND_CARD_SHIFT) & CARD_MASK; }

		private static uint THIRD_CARD(uint hv)
		{ return (hv >> 8) & CARD_MASK; }

		private static uint FOURTH_CARD(uint hv)
		{ return (hv >> 4) & CARD_MASK; }

		private static uint FIFTH_CARD(uint hv)
		{ return hv & CARD_MASK; }

		//////////////////////////////////////////////////////////////////////////////
		/* Returns the value of handtype portion of hand value. */
		private static uint HANDTYPE_VALUE(Calculator.HandTypes ht) { return ((uint)(ht))<<24;}


		//////////////////////////////////////////////////////////////////////////////
		/* Convert our 13-bit 52-bit board into our old board */

		public static string CardsFromMask2(ulong cardMask)
		{
			// Suit fields are bits 0-12, 13-25, 26-38 and 39-51, printed as c, d, h, s. The mask
			// below has bits 12, 25, 38 and 51, the ace of each suit, and shifting it right steps
			// every suit down one rank. Output runs from high rank to low, suits in that order
			// within a rank: the ace of clubs and king of spades give "AcKs". An empty mask gives
			// "".
			char[] suits = { 'c', 'd', 'h', 's'};
			string ranks = "23456789TJQKA";
			string tmp = "";

			/* one bit per suit for the current rank */
			ulong suitMask = 0x8004002001000;

			for(int rank = 12; rank >= 0; rank--)
			{
				ulong suitMMask = 0x1fff;

				if(0 != (cardMask & suitMask & suitMMask))
				{
					tmp += ranks.Substring(rank,1); tmp += suits[0];
				}

				if(0 != (cardMask & suitMask & (suitMMask << 13)))
				{
					tmp += ranks.Substring(rank,1); tmp += suits[1];
				}

				if(0 != (cardMask & suitMask & (suitMMask << 26)))
				{
					tmp += ranks.Substring(rank,1); tmp += suits[2];
				}

				if(0 != (cardMask & suitMask & (suitMMask << 39)))
				{
					tmp += ranks.Substring(rank,1); tmp += suits[3];
				}

				suitMask >>= 1;
			}
	
			return tmp;
		}

		/// <summary>
		/// Equity Versus single hand
		/// </summary>
		/// <param name="YourCards"> Your cards in the format "ssss" ss == so 8 as offsuit 2c2d</param>
		/// <param name="OpponentCards">OpponentCards</param>
		/// <returns>Win,Lose,Tie</returns>
		public static decimal[] GetEquityVersusSingleHand(string YourCards, string OpponentCards)
		{
            try
			{
                // Both hands are built before the length check, so a string the constructor
                // rejects also falls through to the 0.5/0.5/0 result in the catch.
                Cards me = new Cards(YourCards);
                Cards opp = new Cards(OpponentCards);
                // Each hand must be exactly four characters, two two-character cards.
                if ((YourCards.Length != 4) || (OpponentCards.Length != 4))
                    return new decimal[3] { 0.5m, 0.5m, 0 };

                int index = me.GetLookupIndexVersusSingleHand(opp);

				UpdateEquityTable();

                decimal winEq  = EquityTable[index+0];
                decimal tieEq  = EquityTable[index+1];

                // Loss is what win and tie leave: win 0.80 and tie 0.02 give 0.18. The result is
                // ordered win, lose, tie, while the table stores win then tie.
                decimal loseEq = 1m - winEq - tieEq;

                return new decimal[3] { winEq, loseEq, tieEq };
			}
			catch
			{
				return new decimal[3] { 0.5m, 0.5m, 0 };
			}
		}

	}
}
