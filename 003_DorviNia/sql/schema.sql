-- The plainest form of the tracker's hand database that DorviNia's queries read (BelteLinDataAccess and the SQL
-- in the screens). Amounts are in cents; cards are 1..52 (rank = card % 13 with 0 = king and 1 = ace,
-- suit = (card - 1) / 13). Streets: 1 flop, 2 turn, 3 river; maxstreetseen 0 preflop .. 3 river, 4 showdown.
create table gametypes (gametype_id int primary key, description text not null, pokergame smallint not null default 1,
    istourney boolean not null default false, bigblind int not null);
create table pokersites (site_id smallint primary key, sitename text not null);
create table players (player_id int primary key, site_id smallint not null, playername text not null);
-- Street action letters: X check, B bet, C call, R raise, F fold (e.g. 'XC' check-call, 'BR' bet then raise).
create table playeractiontypes (playeractiontype_id smallint primary key, actionstring text not null unique);
create table pokerhands (pokerhand_id int primary key, gametype_id int not null, site_id smallint not null,
    handtimestamp timestamp not null, handhistory text not null, rakeamount int not null default 0, potsize int not null default 0,
    numberofplayerssawflop smallint not null default 0, numberofplayerssawturn smallint not null default 0, numberofplayerssawriver smallint not null default 0,
    floppotsize int not null default 0, turnpotsize int not null default 0, riverpotsize int not null default 0,
    flopcard1 smallint not null default 0, flopcard2 smallint not null default 0, flopcard3 smallint not null default 0,
    turncard smallint not null default 0, rivercard smallint not null default 0,
    flopflushcards smallint not null default 0, turnflushcards smallint not null default 0, riverflushcards smallint not null default 0,
    flophighcardvalue smallint not null default 0, turnhighcardvalue smallint not null default 0, riverhighcardvalue smallint not null default 0);
-- Tournament hands have the same shape; their player hands carry a tourneysummaries_id.
create table tourneyhands (like pokerhands including all);
create table playerhandscashkeycolumns (playerhand_id int primary key, pokerhand_id int not null, player_id int not null,
    gametype_id int not null, tourneysummaries_id int, positiontype_id smallint not null, -- 0 SB, 1 BB, 2 EP, 3 MP, 4 CO, 5 BTN
    holecardvalue_id smallint not null default 0, holecard1int smallint not null default 0, holecard2int smallint not null default 0,
    sawflopastype_id smallint not null default 0, netamountwon int not null default 0, maxstreetseen smallint not null default 0,
    flopplayeractiontype_id smallint not null default 0, turnplayeractiontype_id smallint not null default 0, riverplayeractiontype_id smallint not null default 0);
create table playerhandscashmisc (playerhand_id int primary key, betamountpreflop int not null default 0, callamountpreflop int not null default 0,
    postamountpreflop int not null default 0, flopcbetmade boolean not null default false, flopfacedcbet boolean not null default false,
    flopfoldedtocbet boolean not null default false, calledcbet boolean not null default false, raisedcbet boolean not null default false);
-- One row per player hand and street played: amount put in, amount faced, hand strength category
-- (0 unknown cards, 1 nothing, 2 pair, 3 top pair weak kicker, 4 top pair good kicker or better, 5 good draw,
-- 6 two pair or better), the tracker's made-hand and draw codes.
create table playerhandsstreet (playerhand_id int not null, street smallint not null, amount int not null default 0,
    facingamount int not null default 0, allin boolean not null default false, handstrength smallint not null default 0,
    madehandvalue smallint not null default 0, flushdrawvalue smallint not null default 0, straightdrawvalue smallint not null default 0,
    lasttoactonstreet boolean not null default false, stackpotratio numeric not null default 0, primary key (playerhand_id, street));
create table compiledplayerresults_month (compiledplayerresults_id int primary key, vpiphands int not null default 0,
    pfrhands int not null default 0, totalbets int not null default 0, totalcalls int not null default 0,
    threebetopportunities int not null default 0, threebetmade int not null default 0, stealopportunities int not null default 0,
    stealattempts int not null default 0, sawflop int not null default 0, wenttoshowdown int not null default 0,
    wonshowdown int not null default 0, wonwhensawflop int not null default 0, netamountwon int not null default 0);
create table compiledresults_month (compiledplayerresults_id int primary key, player_id int not null, gametype_id int not null,
    playedonmonth int not null, totalhands int not null);
