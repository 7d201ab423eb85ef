/*
 * Stores five values as plain get/set properties, each backed by its own private field with no
 * checks, so any value, including zero or a negative decimal, is kept exactly as given.
 */
namespace IxreTro
{





    /// <summary>
    /// Nothing links the properties, so TotalStackSize is never derived from the other values.
    /// </summary>
    internal class LastHandInfo
    {
        // Fields

        private decimal expectedHeroStack;
        private decimal bigBlindAmount;
        /// <summary>
        /// An unset hand date reads as DateTime.MinValue, the default for this struct.
        /// </summary>
        private System.DateTime handDate;
        private decimal totalStackSize;
        private decimal tourneyStartingStackSize;


    public decimal ExpectedHeroStack
    {
      get
      {
        return this.expectedHeroStack;
      }
      set
      {
        this.expectedHeroStack = value;
      }
    }

    public decimal BigBlindAmount
    {
      get
      {
        return this.bigBlindAmount;
      }
      set
      {
        this.bigBlindAmount = value;
      }
    }

    public System.DateTime HandDate
    {
      get
      {
        return this.handDate;
      }
      set
      {
        this.handDate = value;
      }
    }

    public decimal TotalStackSize
    {
      get
      {
        return this.totalStackSize;
      }
      set
      {
        this.totalStackSize = value;
      }
    }

    /// <summary>
    /// Reads and writes the tourneyStartingStackSize field.
    /// </summary>
    public decimal TourneyStatingStackSize
    {
      get
      {
        return this.tourneyStartingStackSize;
      }
      set
      {
        this.tourneyStartingStackSize = value;
      }
    }
  }
}
