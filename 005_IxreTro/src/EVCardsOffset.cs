/*
 * Maps each of 169 two-card hand classes, keyed by strings such as "AA", "AKs" or "72o", to one
 * shared record of five integers held in a static table. From turns a Cards value into its short
 * string and looks that string up, so every hand of the same class gets the same instance. The
 * table lists pairs first, then suited hands, then offsuit hands. Each column after Index is a
 * running total that starts at zero for "AA" and grows by a fixed stride for each category.
 */
using System;
using System.Collections.Generic;

namespace IxreTro
{
	/// <summary>
	/// Only the private constructor can build an instance, and only the static table calls it, so
	/// every instance is a table entry. Its values never change after the type is initialized.
	/// </summary>
	public class EVCardsOffset
	{
		/// <summary>
		/// This is the 1-based position in table order: 1 to 13 are the pairs from AA down to 22,
		/// 14 to 91 are the suited hands, and 92 to 169 are the offsuit hands.
		/// </summary>
		private int _index;
		/// <summary>
		/// This is a running total that is 0 for AA. Each entry adds a stride set by the category
		/// of the entry before it: 507 after a pair, 416 after a suited hand, and 832 after an
		/// offsuit hand. For example, 22 holds 6084, so AKs is 6084 + 507 = 6591 and AQs is 6591 +
		/// 416 = 7007. AKo follows 32s and is 38623 + 416 = 39039.
		/// </summary>
		private int _offset;
		/// <summary>
		/// This is a running total that grows in the same way as Offset, with strides of 3 after a
		/// pair, 2 after a suited hand and 4 after an offsuit hand. For example, AKs is 36 + 3 =
		/// 39, AQs is 41, AKo is 193 + 2 = 195, and AQo is 195 + 4 = 199.
		/// </summary>
		private int _vsPair;
		/// <summary>
		/// This running total grows by 2 after a pair, 2 after a suited hand and 3 after an offsuit
		/// hand. For example, AKo holds 182, so AQo holds 185.
		/// </summary>
		private int _vsSuited;
		/// <summary>
		/// This running total grows by 4 after a pair, 3 after a suited hand and 7 after an offsuit
		/// hand. For example, AKs is 48 + 4 = 52, AKo is 283 + 3 = 286, and AQo is 286 + 7 = 293.
		/// </summary>
		private int _vsOffsuit;

		/// <summary>
		/// These getters have no setters, so callers only ever see the values fixed by the
		/// constructor.
		/// </summary>
		public int Index { get { return _index; } }
		public int Offset { get { return _offset; } }
		public int VsPair { get { return _vsPair; } }
		public int VsSuited { get { return _vsSuited; } }
		public int VsOffsuit { get { return _vsOffsuit; } }

		/// <summary>
		/// The constructor stores its arguments as given, with no checks. The running-total pattern
		/// therefore holds only because of the table literals.
		/// </summary>
		private EVCardsOffset(int index, int offset, int vsPair, int vsSuited, int vsOffsuit)
		{
			_index = index;
			_offset = offset;
			_vsPair = vsPair;
			_vsSuited = vsSuited;
			_vsOffsuit = vsOffsuit;
		}

		/// <summary>
		/// Keys match exactly and case-sensitively: a pair is two rank characters, and any other
		/// hand puts the higher rank first, then "s" for suited or "o" for offsuit. A duplicate key
		/// makes the collection initializer throw while the type is initialized. Inserting or
		/// removing an entry means renumbering Index and recomputing every later running total in
		/// all four columns, since each value depends on the entries before it.
		/// </summary>
		private static Dictionary<string, EVCardsOffset> offsets = new Dictionary<string, EVCardsOffset>()
		{
			{"AA", new EVCardsOffset(1, 0, 0, 0, 0)},
			{"KK", new EVCardsOffset(2, 507, 3, 2, 4)},
			{"QQ", new EVCardsOffset(3, 1014, 6, 4, 8)},
			{"JJ", new EVCardsOffset(4, 1521, 9, 6, 12)},
			{"TT", new EVCardsOffset(5, 2028, 12, 8, 16)},
			{"99", new EVCardsOffset(6, 2535, 15, 10, 20)},
			{"88", new EVCardsOffset(7, 3042, 18, 12, 24)},
			{"77", new EVCardsOffset(8, 3549, 21, 14, 28)},
			{"66", new EVCardsOffset(9, 4056, 24, 16, 32)},
			{"55", new EVCardsOffset(10, 4563, 27, 18, 36)},
			{"44", new EVCardsOffset(11, 5070, 30, 20, 40)},
			{"33", new EVCardsOffset(12, 5577, 33, 22, 44)},
			{"22", new EVCardsOffset(13, 6084, 36, 24, 48)},
			{"AKs", new EVCardsOffset(14, 6591, 39, 26, 52)},
			{"AQs", new EVCardsOffset(15, 7007, 41, 28, 55)},
			{"AJs", new EVCardsOffset(16, 7423, 43, 30, 58)},
			{"ATs", new EVCardsOffset(17, 7839, 45, 32, 61)},
			{"A9s", new EVCardsOffset(18, 8255, 47, 34, 64)},
			{"A8s", new EVCardsOffset(19, 8671, 49, 36, 67)},
			{"A7s", new EVCardsOffset(20, 9087, 51, 38, 70)},
			{"A6s", new EVCardsOffset(21, 9503, 53, 40, 73)},
			{"A5s", new EVCardsOffset(22, 9919, 55, 42, 76)},
			{"A4s", new EVCardsOffset(23, 10335, 57, 44, 79)},
			{"A3s", new EVCardsOffset(24, 10751, 59, 46, 82)},
			{"A2s", new EVCardsOffset(25, 11167, 61, 48, 85)},
			{"KQs", new EVCardsOffset(26, 11583, 63, 50, 88)},
			{"KJs", new EVCardsOffset(27, 11999, 65, 52, 91)},
			{"KTs", new EVCardsOffset(28, 12415, 67, 54, 94)},
			{"K9s", new EVCardsOffset(29, 12831, 69, 56, 97)},
			{"K8s", new EVCardsOffset(30, 13247, 71, 58, 100)},
			{"K7s", new EVCardsOffset(31, 13663, 73, 60, 103)},
			{"K6s", new EVCardsOffset(32, 14079, 75, 62, 106)},
			{"K5s", new EVCardsOffset(33, 14495, 77, 64, 109)},
			{"K4s", new EVCardsOffset(34, 14911, 79, 66, 112)},
			{"K3s", new EVCardsOffset(35, 15327, 81, 68, 115)},
			{"K2s", new EVCardsOffset(36, 15743, 83, 70, 118)},
			{"QJs", new EVCardsOffset(37, 16159, 85, 72, 121)},
			{"QTs", new EVCardsOffset(38, 16575, 87, 74, 124)},
			{"Q9s", new EVCardsOffset(39, 16991, 89, 76, 127)},
			{"Q8s", new EVCardsOffset(40, 17407, 91, 78, 130)},
			{"Q7s", new EVCardsOffset(41, 17823, 93, 80, 133)},
			{"Q6s", new EVCardsOffset(42, 18239, 95, 82, 136)},
			{"Q5s", new EVCardsOffset(43, 18655, 97, 84, 139)},
			{"Q4s", new EVCardsOffset(44, 19071, 99, 86, 142)},
			{"Q3s", new EVCardsOffset(45, 19487, 101, 88, 145)},
			{"Q2s", new EVCardsOffset(46, 19903, 103, 90, 148)},
			{"JTs", new EVCardsOffset(47, 20319, 105, 92, 151)},
			{"J9s", new EVCardsOffset(48, 20735, 107, 94, 154)},
			{"J8s", new EVCardsOffset(49, 21151, 109, 96, 157)},
			{"J7s", new EVCardsOffset(50, 21567, 111, 98, 160)},
			{"J6s", new EVCardsOffset(51, 21983, 113, 100, 163)},
			{"J5s", new EVCardsOffset(52, 22399, 115, 102, 166)},
			{"J4s", new EVCardsOffset(53, 22815, 117, 104, 169)},
			{"J3s", new EVCardsOffset(54, 23231, 119, 106, 172)},
			{"J2s", new EVCardsOffset(55, 23647, 121, 108, 175)},
			{"T9s", new EVCardsOffset(56, 24063, 123, 110, 178)},
			{"T8s", new EVCardsOffset(57, 24479, 125, 112, 181)},
			{"T7s", new EVCardsOffset(58, 24895, 127, 114, 184)},
			{"T6s", new EVCardsOffset(59, 25311, 129, 116, 187)},
			{"T5s", new EVCardsOffset(60, 25727, 131, 118, 190)},
			{"T4s", new EVCardsOffset(61, 26143, 133, 120, 193)},
			{"T3s", new EVCardsOffset(62, 26559, 135, 122, 196)},
			{"T2s", new EVCardsOffset(63, 26975, 137, 124, 199)},
			{"98s", new EVCardsOffset(64, 27391, 139, 126, 202)},
			{"97s", new EVCardsOffset(65, 27807, 141, 128, 205)},
			{"96s", new EVCardsOffset(66, 28223, 143, 130, 208)},
			{"95s", new EVCardsOffset(67, 28639, 145, 132, 211)},
			{"94s", new EVCardsOffset(68, 29055, 147, 134, 214)},
			{"93s", new EVCardsOffset(69, 29471, 149, 136, 217)},
			{"92s", new EVCardsOffset(70, 29887, 151, 138, 220)},
			{"87s", new EVCardsOffset(71, 30303, 153, 140, 223)},
			{"86s", new EVCardsOffset(72, 30719, 155, 142, 226)},
			{"85s", new EVCardsOffset(73, 31135, 157, 144, 229)},
			{"84s", new EVCardsOffset(74, 31551, 159, 146, 232)},
			{"83s", new EVCardsOffset(75, 31967, 161, 148, 235)},
			{"82s", new EVCardsOffset(76, 32383, 163, 150, 238)},
			{"76s", new EVCardsOffset(77, 32799, 165, 152, 241)},
			{"75s", new EVCardsOffset(78, 33215, 167, 154, 244)},
			{"74s", new EVCardsOffset(79, 33631, 169, 156, 247)},
			{"73s", new EVCardsOffset(80, 34047, 171, 158, 250)},
			{"72s", new EVCardsOffset(81, 34463, 173, 160, 253)},
			{"65s", new EVCardsOffset(82, 34879, 175, 162, 256)},
			{"64s", new EVCardsOffset(83, 35295, 177, 164, 259)},
			{"63s", new EVCardsOffset(84, 35711, 179, 166, 262)},
			{"62s", new EVCardsOffset(85, 36127, 181, 168, 265)},
			{"54s", new EVCardsOffset(86, 36543, 183, 170, 268)},
			{"53s", new EVCardsOffset(87, 36959, 185, 172, 271)},
			{"52s", new EVCardsOffset(88, 37375, 187, 174, 274)},
			{"43s", new EVCardsOffset(89, 37791, 189, 176, 277)},
			{"42s", new EVCardsOffset(90, 38207, 191, 178, 280)},
			{"32s", new EVCardsOffset(91, 38623, 193, 180, 283)},
			{"AKo", new EVCardsOffset(92, 39039, 195, 182, 286)},
			{"AQo", new EVCardsOffset(93, 39871, 199, 185, 293)},
			{"AJo", new EVCardsOffset(94, 40703, 203, 188, 300)},
			{"ATo", new EVCardsOffset(95, 41535, 207, 191, 307)},
			{"A9o", new EVCardsOffset(96, 42367, 211, 194, 314)},
			{"A8o", new EVCardsOffset(97, 43199, 215, 197, 321)},
			{"A7o", new EVCardsOffset(98, 44031, 219, 200, 328)},
			{"A6o", new EVCardsOffset(99, 44863, 223, 203, 335)},
			{"A5o", new EVCardsOffset(100, 45695, 227, 206, 342)},
			{"A4o", new EVCardsOffset(101, 46527, 231, 209, 349)},
			{"A3o", new EVCardsOffset(102, 47359, 235, 212, 356)},
			{"A2o", new EVCardsOffset(103, 48191, 239, 215, 363)},
			{"KQo", new EVCardsOffset(104, 49023, 243, 218, 370)},
			{"KJo", new EVCardsOffset(105, 49855, 247, 221, 377)},
			{"KTo", new EVCardsOffset(106, 50687, 251, 224, 384)},
			{"K9o", new EVCardsOffset(107, 51519, 255, 227, 391)},
			{"K8o", new EVCardsOffset(108, 52351, 259, 230, 398)},
			{"K7o", new EVCardsOffset(109, 53183, 263, 233, 405)},
			{"K6o", new EVCardsOffset(110, 54015, 267, 236, 412)},
			{"K5o", new EVCardsOffset(111, 54847, 271, 239, 419)},
			{"K4o", new EVCardsOffset(112, 55679, 275, 242, 426)},
			{"K3o", new EVCardsOffset(113, 56511, 279, 245, 433)},
			{"K2o", new EVCardsOffset(114, 57343, 283, 248, 440)},
			{"QJo", new EVCardsOffset(115, 58175, 287, 251, 447)},
			{"QTo", new EVCardsOffset(116, 59007, 291, 254, 454)},
			{"Q9o", new EVCardsOffset(117, 59839, 295, 257, 461)},
			{"Q8o", new EVCardsOffset(118, 60671, 299, 260, 468)},
			{"Q7o", new EVCardsOffset(119, 61503, 303, 263, 475)},
			{"Q6o", new EVCardsOffset(120, 62335, 307, 266, 482)},
			{"Q5o", new EVCardsOffset(121, 63167, 311, 269, 489)},
			{"Q4o", new EVCardsOffset(122, 63999, 315, 272, 496)},
			{"Q3o", new EVCardsOffset(123, 64831, 319, 275, 503)},
			{"Q2o", new EVCardsOffset(124, 65663, 323, 278, 510)},
			{"JTo", new EVCardsOffset(125, 66495, 327, 281, 517)},
			{"J9o", new EVCardsOffset(126, 67327, 331, 284, 524)},
			{"J8o", new EVCardsOffset(127, 68159, 335, 287, 531)},
			{"J7o", new EVCardsOffset(128, 68991, 339, 290, 538)},
			{"J6o", new EVCardsOffset(129, 69823, 343, 293, 545)},
			{"J5o", new EVCardsOffset(130, 70655, 347, 296, 552)},
			{"J4o", new EVCardsOffset(131, 71487, 351, 299, 559)},
			{"J3o", new EVCardsOffset(132, 72319, 355, 302, 566)},
			{"J2o", new EVCardsOffset(133, 73151, 359, 305, 573)},
			{"T9o", new EVCardsOffset(134, 73983, 363, 308, 580)},
			{"T8o", new EVCardsOffset(135, 74815, 367, 311, 587)},
			{"T7o", new EVCardsOffset(136, 75647, 371, 314, 594)},
			{"T6o", new EVCardsOffset(137, 76479, 375, 317, 601)},
			{"T5o", new EVCardsOffset(138, 77311, 379, 320, 608)},
			{"T4o", new EVCardsOffset(139, 78143, 383, 323, 615)},
			{"T3o", new EVCardsOffset(140, 78975, 387, 326, 622)},
			{"T2o", new EVCardsOffset(141, 79807, 391, 329, 629)},
			{"98o", new EVCardsOffset(142, 80639, 395, 332, 636)},
			{"97o", new EVCardsOffset(143, 81471, 399, 335, 643)},
			{"96o", new EVCardsOffset(144, 82303, 403, 338, 650)},
			{"95o", new EVCardsOffset(145, 83135, 407, 341, 657)},
			{"94o", new EVCardsOffset(146, 83967, 411, 344, 664)},
			{"93o", new EVCardsOffset(147, 84799, 415, 347, 671)},
			{"92o", new EVCardsOffset(148, 85631, 419, 350, 678)},
			{"87o", new EVCardsOffset(149, 86463, 423, 353, 685)},
			{"86o", new EVCardsOffset(150, 87295, 427, 356, 692)},
			{"85o", new EVCardsOffset(151, 88127, 431, 359, 699)},
			{"84o", new EVCardsOffset(152, 88959, 435, 362, 706)},
			{"83o", new EVCardsOffset(153, 89791, 439, 365, 713)},
			{"82o", new EVCardsOffset(154, 90623, 443, 368, 720)},
			{"76o", new EVCardsOffset(155, 91455, 447, 371, 727)},
			{"75o", new EVCardsOffset(156, 92287, 451, 374, 734)},
			{"74o", new EVCardsOffset(157, 93119, 455, 377, 741)},
			{"73o", new EVCardsOffset(158, 93951, 459, 380, 748)},
			{"72o", new EVCardsOffset(159, 94783, 463, 383, 755)},
			{"65o", new EVCardsOffset(160, 95615, 467, 386, 762)},
			{"64o", new EVCardsOffset(161, 96447, 471, 389, 769)},
			{"63o", new EVCardsOffset(162, 97279, 475, 392, 776)},
			{"62o", new EVCardsOffset(163, 98111, 479, 395, 783)},
			{"54o", new EVCardsOffset(164, 98943, 483, 398, 790)},
			{"53o", new EVCardsOffset(165, 99775, 487, 401, 797)},
			{"52o", new EVCardsOffset(166, 100607, 491, 404, 804)},
			{"43o", new EVCardsOffset(167, 101439, 495, 407, 811)},
			{"42o", new EVCardsOffset(168, 102271, 499, 410, 818)},
			{"32o", new EVCardsOffset(169, 103103, 503, 413, 825)},
		};

		/// <summary>
		/// The caller passes a non-null Cards value and gets back the shared table instance for
		/// that hand's class, not a new object.
		/// </summary>
		public static EVCardsOffset From(Cards c)
		{
			// The dictionary indexer throws KeyNotFoundException when the short string is not a
			// key, for example when the rank order or suffix differs from the table's form. A null
			// argument throws NullReferenceException before any lookup takes place.
			return offsets[c.ToShortString()];
		}
	}
}
