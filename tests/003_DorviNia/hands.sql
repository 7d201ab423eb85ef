-- Test data set for the DorviNia queries: three cash hands (1: showdown, 2: ends on the flop, 3: ends on the
-- turn after an all-in) between Alice and Bob, one tournament hand, and monthly stats of three players.
insert into gametypes values (1, '$0.50/$1 NL', 1, false, 100), (2, 'Tourney NL', 1, true, 100);
insert into pokersites values (1, 'SiteA');
insert into players values (1, 1, 'Alice'), (2, 1, 'Bob'), (3, 1, 'Carol');
insert into playeractiontypes values (0, '-'), (1, 'X'), (2, 'B'), (3, 'C'), (4, 'R'), (5, 'F'), (6, 'XC'), (7, 'XF'), (8, 'XR'), (9, 'BC'), (10, 'BF'), (11, 'BR');
-- boards: 1 = Ac 7d 2h Kc 9c, 2 = Kc Qd 4h, 3 = 5c 6d Th Js 3d
insert into pokerhands (pokerhand_id, gametype_id, site_id, handtimestamp, handhistory, potsize, numberofplayerssawflop, numberofplayerssawturn,
    numberofplayerssawriver, floppotsize, turnpotsize, riverpotsize, flopcard1, flopcard2, flopcard3, turncard, rivercard) values
    (1, 1, 1, '2026-01-05 10:00', 'HAND1' || chr(10), 2000, 2, 2, 2, 600, 1200, 2000, 1, 20, 28, 13, 9),
    (2, 1, 1, '2026-01-05 10:05', 'HAND2' || chr(10), 2100, 2, 0, 0, 600, 0, 0, 13, 25, 30, 0, 0),
    (3, 1, 1, '2026-01-05 10:10', 'HAND3' || chr(10), 5500, 2, 2, 0, 400, 1400, 0, 5, 19, 36, 50, 16);
insert into tourneyhands (pokerhand_id, gametype_id, site_id, handtimestamp, handhistory, potsize, numberofplayerssawflop, floppotsize, flopcard1, flopcard2, flopcard3) values
    (2, 2, 1, '2026-01-06 12:00', 'TOURNEYHAND2' || chr(10), 800, 2, 400, 1, 20, 28);
insert into playerhandscashkeycolumns (playerhand_id, pokerhand_id, player_id, gametype_id, tourneysummaries_id, positiontype_id, holecardvalue_id,
    holecard1int, holecard2int, sawflopastype_id, netamountwon, maxstreetseen, flopplayeractiontype_id, turnplayeractiontype_id, riverplayeractiontype_id) values
    (11, 1, 1, 1, null, 5, 1, 40, 52, 1, 1000, 4, 2, 2, 1),   -- Alice As Ks
    (12, 1, 2, 1, null, 1, 1, 46, 47, 2, -1000, 4, 3, 3, 1),  -- Bob 7s 8s
    (21, 2, 1, 1, null, 2, 1, 24, 23, 1, 300, 1, 2, 0, 0),    -- Alice Jd Td
    (22, 2, 2, 1, null, 3, 0, 0, 0, 2, -300, 1, 5, 0, 0),     -- Bob, cards unknown
    (31, 3, 1, 1, null, 0, 1, 7, 8, 2, 1000, 2, 6, 2, 0),     -- Alice 7c 8c
    (32, 3, 2, 1, null, 1, 0, 0, 0, 1, -1000, 2, 2, 5, 0),    -- Bob, cards unknown
    (111, 2, 1, 2, 7, 5, 1, 40, 52, 1, 400, 2, 2, 0, 0);      -- Alice in the tournament, its hand 2 to the turn
insert into playerhandscashmisc (playerhand_id, betamountpreflop, callamountpreflop, postamountpreflop, flopcbetmade, flopfacedcbet, flopfoldedtocbet, calledcbet) values
    (11, 300, 0, 0, true, false, false, false), (12, 0, 200, 100, false, true, false, true),
    (21, 300, 0, 0, true, false, false, false), (22, 0, 300, 0, false, true, true, false),
    (31, 0, 150, 50, false, false, false, false), (32, 200, 0, 100, false, false, false, false),
    (111, 200, 0, 0, false, false, false, false);
insert into playerhandsstreet (playerhand_id, street, amount, facingamount, allin, handstrength, madehandvalue, flushdrawvalue, straightdrawvalue, lasttoactonstreet) values
    (11, 1, 300, 0, false, 4, 23, 0, 0, true), (11, 2, 1000, 0, false, 6, 40, 0, 0, true), (11, 3, 0, 0, false, 6, 40, 0, 0, true),
    (12, 1, 300, 300, false, 2, 27, 0, 0, false), (12, 2, 1000, 1000, false, 2, 27, 0, 0, false), (12, 3, 0, 0, false, 2, 27, 0, 0, false),
    (21, 1, 1500, 0, false, 5, 10, 0, 1, false), (22, 1, 0, 1500, false, 0, 0, 0, 0, true),
    (31, 1, 500, 500, false, 5, 0, 0, 1, false), (31, 2, 4000, 0, true, 5, 0, 0, 1, false),
    (32, 1, 500, 0, false, 0, 0, 0, 0, true), (32, 2, 0, 4000, false, 0, 0, 0, 0, true),
    (111, 1, 200, 0, false, 1, 0, 0, 0, true);
insert into compiledplayerresults_month values
    (1, 30, 20, 40, 20, 10, 2, 10, 5, 40, 10, 6, 20, 10000),
    (2, 22, 10, 10, 30, 20, 1, 20, 2, 60, 20, 8, 25, -2000),
    (3, 10, 5, 5, 5, 5, 0, 5, 1, 20, 5, 2, 8, 0);
insert into compiledresults_month values (1, 1, 1, 202601, 100), (2, 2, 1, 202601, 200), (3, 3, 1, 202601, 50);
