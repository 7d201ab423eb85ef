/*
 * Declares the state of one part of the partial HandResult class: mostly private text fields plus
 * a few numeric and flag fields per instance, alongside static members shared by every instance,
 * namely a Hashtable, a list of HandField entries, an image array and one bitmap. No field has an
 * initializer, so each starts at its type's default value.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using BelteLin;
using KeyGenerateClassLibrary;
using System.Web;
using ZedGraph;

namespace LookupTables
{
	internal partial class HandResult
	{
		/// <summary>
		/// Static and non-generic, so one table serves all instances, stays null until assigned,
		/// and needs casts on each read.
		/// </summary>
		internal static Hashtable Cache;

		private string name;

		private string description;

		private string path;

		private bool flag;

		private string category;

		private string author;

		private string handTimeStamp;

		private string gameTypeDescription;

		private string pokerGame;

		private string chipStack;

		private string seatNumber;

		private string owner;

		private string source;

		private string flopCard1;

		private string label;

		private string dealerSeat;

		private string content;

		private string riverCard;

		private string turnCard;

		private string street;

		private string host;

		private string bet;

		private string action;

		private string preFlopPlayerActionType;

		private string color;

		private string format;

		private string details;

		private double amount;

		private string RaceNumber;

		private string bigBlind;

		private string PositionCode;

		private string ante;

		private string identifier;

		private string group;

		private string blinds;

		private string comment;

		private string prefix;

		private string equityPct;

		private string alias;

		private string board;

		private string heading;

		private string comment2;

		private string origin;

		private bool isAllIn;

		public int Width;

		public double HandAmount;

		public double Top;

		public double Bottom;

		public string Kind;

		public int GameType;

		/// <summary>
		/// Also static and null until assigned, so the list is shared by every HandResult rather
		/// than kept per hand.
		/// </summary>
		internal static List<HandField> Entries;

		private static Image[] CardImages;

		/// <summary>
		/// Like CardImages, this is static and shared by all instances, but it is public while the
		/// array is private.
		/// </summary>
		public static Bitmap CardSheet;
	}
}
