namespace IxreTro
{
    // Enums the code uses but does not declare; members and order from their callers
    // (Street: the order of the switch in CommonFunctions.GetStreetDescription).
    public enum Street
    {
        Overall, Flop, Turn, River, LimpedFlop, FlopAsPFR, FlopVersusPFR, FlopAs2Bet, FlopVersus3Bet, FlopAs3Bet, FlopVersus4Bet,
        FlopCall2Raisers, FlopRaise2Raisers, FlopLimpReraised, PostflopLimpedFlop, PostflopAsPFR, PostflopVersusPFR, PostflopAs2Bet,
        PostflopVersus3Bet, PostflopAs3Bet, PostflopVersus4Bet, PostflopCall2Raisers, PostflopRaise2Raisers, PostflopLimpReraised,
        CouldCBetFlop, CouldCBetTurn, CouldCBetRiver, FacingCBetFlop, FacingCBetTurn, FacingCBetRiver, TurnAfterCheckRaiseFlop,
        RiverAfterCheckRaiseTurn, TurnAfterRaiseFlop, RiverAfterRaiseTurn, TurnAfterCBetIPFlop, RiverAfterCBetIPTurn,
        FlopVersusCheckedBack, TurnVersusCheckedBack, RiverVersusCheckedBack, FlopCheckRaiseChanceTurn, TurnCheckRaiseChanceRiver
    }

    /// <summary>The first preflop action of a player; values as PlayerHand.PreFlopFirstActionName names them.</summary>
    public enum PlayerPreFlopAction { Fold = 0, Check = 1, Call = 2, Raise = 3 }

    /// <summary>Where a tourney came from; a higher value wins when tourneys are merged.</summary>
    public enum ImportTypeEnum { HandHistory = 1, FullTiltFinish = 2, Player = 3 }

    public enum eImportType { History = 1, Summary = 2 }

    /// <summary>Values as FullTiltImporter writes them into TourneySpeed: 1 turbo, 2 regular, 3 super turbo.</summary>
    public enum FTPTourneySpeeds { Turbo = 1, Regular = 2, SuperTurbo = 3 }

    public enum FTPTourneyTables { OneTable = 1, TwoTables = 2, ThreeTables = 3 }
}
