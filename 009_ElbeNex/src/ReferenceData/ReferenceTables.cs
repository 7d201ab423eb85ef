using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace ReferenceData
{
    static class ReferenceTables
    {
        internal static double[,] PrimaryTable;
        internal static double[,] SecondaryTable;
        public static string SecondaryFileNameOne;
        public static string PrimaryFileNameOne;
        public static string SecondaryFileNameTwo;
        public static string PrimaryFileNameTwo;
        public static string SecondaryFileNameThree;
        public static string PrimaryFileNameThree;
        public static string SecondaryFileNameFour;
        public static string PrimaryFileNameFour;
        public static string[] PrimaryFileNames;
        public static string[] SecondaryFileNames;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static ReferenceTables()
        {
            Bootstrap.Bootstrap.Initialize();
            PrimaryTable = new double[,]
            {
                {344.7738, 100d, 100d, 100d, 32.39498, 57.54834},
                {213.8259, 100d, 100d, 0d, 20.8616, 37.55601},
                {2836.043, 100d, 100d, 100d, 23.26789, 70.18925},
                {3073.312, 100d, 100d, 100d, 21.6559, 75.56384},
                {2091.264, 100d, 100d, 100d, 22.29748, 68.52811},
                {2350.498, 100d, 100d, 0d, 21.42542, 68.40778},
                {1603.293, 100d, 100d, 0d, 21.88649, 62.01009},
                {947.433, 100d, 100d, 0d, 10.71883, 57.35627},
                {1502.254, 100d, 100d, 0d, 3.881174, 64.03374},
                {844.8997, 100d, 100d, 96.91353, 6.040761, 52.82041},
                {3073.095, 100d, 100d, 95.71972, 7.419021, 75.99036},
                {2149.997, 100d, 0.8494779, 0d, 21.50523, 86.56969},
                {57.90199, 100d, 0.2093902, 0d, 26.23548, 39.85317},
                {70.49173, 100d, 0d, 0d, 21.54583, 28.17445},
                {25.31145, 32.46926, 13.39747, 5.474545, 28.81369, 40.77234},
                {20.70628, 35.43135, 14.65266, 6.106118, 29.90476, 40.06008},
                {19.64449, 35.65775, 14.72892, 6.172175, 29.89497, 39.99395},
                {36.99858, 37.62761, 14.59937, 6.024251, 26.49363, 39.77367},
                {32.85783, 37.71469, 14.81515, 6.080614, 26.80075, 39.37431},
                {23.40068, 32.91123, 13.55415, 5.409348, 28.85034, 40.2221},
                {28.90331, 35.72041, 14.30095, 5.890219, 28.67143, 39.61002},
                {22.75788, 35.46693, 14.46476, 6.06519, 28.93324, 39.52855},
                {36.43871, 37.00885, 14.39308, 5.922293, 26.64217, 39.27282},
                {0d, -1d, 0d, 0d, 0d, 0d},
                {28.52591, 36.1995, 14.42151, 5.831292, 23.6874, 39.85169},
                {20.49623, 35.19644, 14.28307, 5.923562, 26.95106, 40.66552},
                {22.20033, 35.32531, 14.21644, 5.928517, 26.94942, 39.96471},
                {100.7729, 35.05282, 12.59546, 5.375293, 22.59429, 41.73302},
                {122.5373, 36.33096, 13.5403, 6.061967, 24.45017, 41.75865},
                {76.92269, 36.34364, 13.90792, 6.10079, 25.79199, 40.31241},
                {71.74841, 37.23078, 14.31364, 6.186442, 23.15721, 39.52468},
                {96.31039, 38.32275, 14.26709, 6.003498, 24.02149, 39.97987},
                {48.03136, 33.62841, 12.35197, 4.96026, 23.89029, 39.47998},
                {48.66386, 34.94197, 13.26738, 5.718134, 25.15289, 39.06619},
                {30.16846, 34.83089, 13.68923, 5.902027, 26.49431, 38.51447},
                {31.74299, 36.99588, 14.14467, 5.792318, 24.30212, 38.16669},
                {40.14452, 38.42108, 14.7111, 6.145913, 25.17011, 38.26181},
                {115.6958, 34.82064, 12.92592, 5.287714, 25.29652, 41.24824},
                {121.2239, 35.91923, 13.73707, 5.980673, 26.03864, 41.02339},
                {74.08762, 36.44801, 14.15679, 6.107715, 27.11012, 39.49484},
                {74.14412, 37.34127, 14.33673, 5.907606, 25.33443, 39.19871},
                {92.10394, 37.51893, 14.43465, 5.940267, 26.10538, 39.33591},
                {31.2489, 37.04215, 13.73454, 5.682232, 21.45238, 38.24415},
                {55.52725, 36.527, 13.26691, 5.711767, 21.7707, 39.43887},
                {23.45242, 35.79676, 13.23091, 5.548779, 22.72031, 38.28447},
                {54.98442, 37.15983, 13.70806, 5.682693, 20.48071, 38.87299},
                {1359.397, 89.3539, 40.65972, 21.76271, 36.32674, 67.36223},
                {1280.728, 89.39273, 40.52724, 21.46276, 34.08164, 66.98975},
                {1597.898, 91.47763, 42.48811, 20.24422, 30.42856, 63.53841},
                {2599.117, 90.63776, 37.74553, 18.51643, 40.4566, 78.16914},
                {1833.645, 87.41174, 38.15461, 20.08951, 38.05327, 74.90143},
                {1555.069, 87.50051, 38.90253, 20.66457, 28.59203, 83.16948},
                {0d, -1d, 0d, 0d, 0d, 0d},
                {1526.333, 89.30142, 38.33891, 21.33769, 30.51551, 73.83694},
                {1089.884, 100d, 100d, 100d, 21.964, 61.16122},
                {944.9125, 85.14294, 36.26436, 17.96395, 35.03407, 67.71384},
                {1831.752, 100d, 21.37555, 5.384429, 13.28761, 69.66211},
                {3198.146, 100d, 32.96494, 6.275539, 37.80579, 73.85628},
                {505.6153, 100d, 100d, 98.73367, 39.26, 50.07599},
                {986.1852, 100d, 68.09884, 41.50724, 36.48083, 58.54538},
                {0d, -1d, 0d, 0d, 0d, 0d},
                {1181.761, 94.68279, 38.94582, 13.90044, 49.15886, 69.3884},
                {2096.743, 100d, 47.06687, 22.43921, 34.82626, 74.66365},
                {1949.705, 100d, 46.03088, 21.72449, 35.46401, 71.82123},
                {1295.249, 90.09705, 41.59315, 23.2816, 24.48337, 70.85978},
                {1838.936, 90.13383, 41.97876, 22.3499, 36.79285, 72.14532},
                {530.1359, 81.43717, 32.02098, 6.513616, 59.20583, 84.37549},
                {1404.219, 84.37766, 33.92231, 3.697069, 49.69416, 84.09115},
                {2700.073, 89.6919, 41.81503, 1.637861, 18.58697, 97.84711},
                {1552.764, 95.71941, 56.24596, 28.45826, 75.52595, 80.43956},
                {2765.921, 100d, 100d, 22.22222, 77.05561, 87.03778}
            };
            SecondaryTable = new double[,]
            {
                {562.6546, 100d, 100d, 100d, 27.1733, 58.58496},
                {372.4214, 100d, 100d, 0d, 16.80204, 38.66531},
                {3315.624, 100d, 100d, 100d, 20.26364, 80.69091},
                {2827.895, 100d, 100d, 100d, 11.62679, 86.60714},
                {2441.408, 100d, 100d, 100d, 17.00932, 81.15423},
                {2588.449, 100d, 100d, 0d, 17.73312, 76.20957},
                {2080.986, 100d, 100d, 0d, 18.41117, 65.73563},
                {1094.542, 100d, 100d, 0d, 5.635602, 57.93718},
                {1626.128, 100d, 100d, 0d, 2.155, 69.64001},
                {1243.853, 100d, 100d, 95.8037, 4.494709, 60.54444},
                {2838.881, 100d, 100d, 96.88934, 3.606667, 85.80401},
                {2822.992, 100d, 0d, 0d, 23.51396, 90.1035},
                {73.23459, 100d, 0.2125, 0d, 24.95667, 35.52667},
                {76.94145, 100d, 0d, 0d, 19.96216, 25.44055},
                {16.99791, 26.2716, 5.030248, 1.969753, 23.44445, 32.33333},
                {15.20132, 27.93235, 6.239705, 2.630146, 25.13383, 32.41029},
                {14.04098, 28.40629, 6.313985, 2.618181, 25.06224, 32.22868},
                {26.73155, 29.71971, 5.970422, 2.706338, 22.40282, 32.02535},
                {21.41548, 30.34841, 6.381744, 2.847619, 22.75079, 31.78253},
                {17.53844, 25.89188, 5.3525, 2.124374, 24.59875, 32.61625},
                {21.56567, 29.55175, 6.515386, 2.626574, 24.41119, 32.04406},
                {14.58479, 28.96364, 6.270302, 2.502424, 24.0697, 31.29152},
                {23.25566, 29.34474, 6.549999, 2.542106, 22.6592, 31.4171},
                {32.96035, 29.98943, 6.119717, 2.744366, 22.35704, 31.49507},
                {18.58841, 28.85682, 6.026515, 2.372727, 19.68864, 31.46591},
                {15.67052, 28.82592, 6.060741, 2.614074, 22.1, 32.32592},
                {13.4894, 28.84551, 6.078357, 2.563433, 22.70448, 32.01866},
                {69.68032, 29.20065, 4.794805, 2.25065, 19.09999, 33.89546},
                {81.74075, 29.23334, 6.140606, 2.933333, 20.81394, 33.95333},
                {52.14594, 29.38128, 6.111612, 2.879354, 22.02257, 32.78386},
                {49.40427, 30.77063, 6.160139, 2.988112, 19.26783, 31.14475},
                {61.9326, 29.9338, 6.264789, 2.347183, 20.93872, 32.10353},
                {29.75652, 26.80374, 4.83369, 2.064171, 20.5861, 31.84064},
                {37.41835, 28.08418, 5.511393, 2.523418, 21.4481, 31.54052},
                {20.94212, 27.94823, 5.568235, 2.602941, 22.44471, 30.61235},
                {21.28299, 30.46298, 6.608442, 2.895454, 21.02467, 30.68831},
                {22.69058, 30.85064, 6.06859, 2.76859, 21.31539, 30.37308},
                {75.72674, 27.84413, 4.803352, 2.135754, 22.43631, 33.9944},
                {74.58187, 29.71025, 5.576922, 2.454487, 22.97115, 32.5282},
                {51.13748, 29.20429, 6.264417, 2.82638, 23.1362, 31.6141},
                {46.31219, 29.63438, 5.841249, 2.47875, 21.36937, 31.175},
                {54.1693, 30.72775, 5.92, 2.637419, 21.62387, 31.65355},
                {22.64529, 30.8337, 5.965168, 2.588764, 18.54831, 30.65786},
                {32.72554, 29.26781, 5.908218, 2.793836, 18.52055, 31.66301},
                {14.35309, 28.28081, 5.426163, 2.448837, 19.62849, 30.44709},
                {31.9765, 29.52685, 5.681206, 2.225503, 18.14765, 30.94027},
                {1244.431, 83.8895, 20.73077, 8.734618, 36.6437, 69.42305},
                {1146.914, 83.99866, 21.36711, 8.772091, 34.7598, 68.51231},
                {1437.666, 87.6517, 20.04244, 5.126829, 29.17074, 64.87025},
                {2120.088, 86.60757, 19.7523, 10.51086, 41.14868, 77.90558},
                {1472.413, 81.42228, 19.24486, 8.964726, 39.72704, 75.32328},
                {1038.844, 78.34387, 17.45985, 6.740521, 26.15985, 82.14945},
                {0d, -1d, 0d, 0d, 0d, 0d},
                {1259.537, 85.4229, 23.44438, 15.05669, 29.45598, 73.39259},
                {1239.165, 100d, 100d, 100d, 19.00996, 62.90167},
                {746.9688, 78.65093, 16.34424, 7.481412, 34.94163, 68.07623},
                {1759.873, 100d, 13.59679, 2.12353, 13.70054, 68.87166},
                {3190.989, 100d, 14.56648, 1.188268, 39.07594, 81.58436},
                {713.1671, 100d, 100d, 86.66666, 38.26047, 51.86744},
                {1188.044, 100d, 45.90895, 14.46368, 36.88855, 60.49852},
                {0d, -1d, 0d, 0d, 0d, 0d},
                {1249.705, 94.06052, 18.64403, 7.055555, 51.57531, 71.47488},
                {1764.815, 100d, 26.26845, 8.171327, 34.36953, 76.42796},
                {1716.361, 100d, 25.9453, 11.60139, 35.46723, 73.58291},
                {1142.685, 86.12589, 29.09529, 16.91706, 24.2453, 71.3965},
                {1576.235, 84.62451, 22.03595, 9.627454, 36.69836, 73.47057},
                {423.1581, 76.01791, 14.70366, 1.242276, 57.16463, 84.77601},
                {1415.518, 87.98209, 15.48302, 1.864623, 48.60518, 84.45711},
                {2360.139, 93.33334, 27.22222, 0d, 20.53777, 98.88889},
                {1549.938, 90.02772, 35.41205, 8.979919, 76.91084, 81.78195},
                {4206.25, 100d, 100d, 0d, 91.675, 100d}
            };
            SecondaryFileNameOne = Localization.Strings.Get(491844);
            PrimaryFileNameOne = Localization.Strings.Get(491910);
            SecondaryFileNameTwo = Localization.Strings.Get(496668);
            PrimaryFileNameTwo = Localization.Strings.Get(496738);
            SecondaryFileNameThree = Localization.Strings.Get(500704);
            PrimaryFileNameThree = Localization.Strings.Get(500776);
            SecondaryFileNameFour = Localization.Strings.Get(504160);
            PrimaryFileNameFour = Localization.Strings.Get(504232);
            PrimaryFileNames = new string[] { PrimaryFileNameOne, PrimaryFileNameTwo, PrimaryFileNameThree, PrimaryFileNameFour };
            SecondaryFileNames = new string[] { SecondaryFileNameOne, SecondaryFileNameTwo, SecondaryFileNameThree, SecondaryFileNameFour };
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static System.Collections.Hashtable GetDefaultFileContents()
        {
            System.Collections.Hashtable contents = new System.Collections.Hashtable();

            contents.Add(Localization.Strings.Get(182798), Localization.Strings.Get(182846));
            contents.Add(Localization.Strings.Get(210230), Localization.Strings.Get(210286));
            return contents;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static System.Collections.Hashtable GetPrimaryFileContents()
        {
            System.Collections.Hashtable contents = new System.Collections.Hashtable();

            contents.Add(Localization.Strings.Get(237642), Localization.Strings.Get(237718));
            contents.Add(Localization.Strings.Get(238152), Localization.Strings.Get(238242));
            contents.Add(Localization.Strings.Get(238590), Localization.Strings.Get(238720));
            contents.Add(Localization.Strings.Get(242484), Localization.Strings.Get(242614));
            contents.Add(Localization.Strings.Get(245904), Localization.Strings.Get(246034));
            contents.Add(Localization.Strings.Get(247016), Localization.Strings.Get(247116));
            contents.Add(Localization.Strings.Get(263608), Localization.Strings.Get(263706));
            contents.Add(Localization.Strings.Get(265294), Localization.Strings.Get(265418));
            contents.Add(Localization.Strings.Get(274900), Localization.Strings.Get(275066));
            contents.Add(Localization.Strings.Get(282262), Localization.Strings.Get(282338));
            contents.Add(Localization.Strings.Get(282686), Localization.Strings.Get(282780));
            contents.Add(Localization.Strings.Get(307898), Localization.Strings.Get(307990));
            contents.Add(Localization.Strings.Get(308336), Localization.Strings.Get(308462));
            contents.Add(Localization.Strings.Get(317942), Localization.Strings.Get(318098));
            contents.Add(Localization.Strings.Get(318792), Localization.Strings.Get(318918));
            contents.Add(Localization.Strings.Get(319396), Localization.Strings.Get(319508));
            contents.Add(Localization.Strings.Get(320162), Localization.Strings.Get(320326));
            contents.Add(Localization.Strings.Get(321192), Localization.Strings.Get(321350));
            contents.Add(Localization.Strings.Get(322220), Localization.Strings.Get(322388));
            contents.Add(Localization.Strings.Get(323286), Localization.Strings.Get(323446));
            contents.Add(Localization.Strings.Get(324236), Localization.Strings.Get(324406));
            contents.Add(Localization.Strings.Get(325222), Localization.Strings.Get(325392));
            contents.Add(Localization.Strings.Get(326258), Localization.Strings.Get(326422));
            contents.Add(Localization.Strings.Get(327288), Localization.Strings.Get(327462));
            contents.Add(Localization.Strings.Get(328356), Localization.Strings.Get(328524));
            contents.Add(Localization.Strings.Get(329340), Localization.Strings.Get(329516));
            contents.Add(Localization.Strings.Get(330336), Localization.Strings.Get(330442));
            contents.Add(Localization.Strings.Get(330710), Localization.Strings.Get(330818));
            contents.Add(Localization.Strings.Get(331182), Localization.Strings.Get(331296));
            contents.Add(Localization.Strings.Get(331660), Localization.Strings.Get(331822));
            contents.Add(Localization.Strings.Get(332728), Localization.Strings.Get(332884));
            contents.Add(Localization.Strings.Get(333790), Localization.Strings.Get(333956));
            contents.Add(Localization.Strings.Get(334890), Localization.Strings.Get(335046));
            contents.Add(Localization.Strings.Get(335992), Localization.Strings.Get(336162));
            contents.Add(Localization.Strings.Get(337132), Localization.Strings.Get(337302));
            contents.Add(Localization.Strings.Get(338208), Localization.Strings.Get(338372));
            contents.Add(Localization.Strings.Get(339278), Localization.Strings.Get(339452));
            contents.Add(Localization.Strings.Get(340386), Localization.Strings.Get(340554));
            contents.Add(Localization.Strings.Get(341500), Localization.Strings.Get(341676));
            contents.Add(Localization.Strings.Get(342646), Localization.Strings.Get(342830));
            contents.Add(Localization.Strings.Get(343854), Localization.Strings.Get(344032));
            contents.Add(Localization.Strings.Get(345056), Localization.Strings.Get(345244));
            contents.Add(Localization.Strings.Get(346296), Localization.Strings.Get(346478));
            contents.Add(Localization.Strings.Get(347542), Localization.Strings.Get(347726));
            contents.Add(Localization.Strings.Get(348814), Localization.Strings.Get(348940));
            contents.Add(Localization.Strings.Get(349298), Localization.Strings.Get(349406));
            contents.Add(Localization.Strings.Get(349770), Localization.Strings.Get(349890));
            contents.Add(Localization.Strings.Get(350254), Localization.Strings.Get(350376));
            contents.Add(Localization.Strings.Get(350740), Localization.Strings.Get(350878));
            contents.Add(Localization.Strings.Get(351286), Localization.Strings.Get(351430));
            contents.Add(Localization.Strings.Get(351838), Localization.Strings.Get(351976));
            contents.Add(Localization.Strings.Get(352594), Localization.Strings.Get(352766));
            contents.Add(Localization.Strings.Get(353686), Localization.Strings.Get(353816));
            contents.Add(Localization.Strings.Get(354190), Localization.Strings.Get(354300));
            contents.Add(Localization.Strings.Get(354694), Localization.Strings.Get(354794));
            contents.Add(Localization.Strings.Get(355074), Localization.Strings.Get(355198));
            contents.Add(Localization.Strings.Get(355578), Localization.Strings.Get(355708));
            contents.Add(Localization.Strings.Get(356284), Localization.Strings.Get(356424));
            contents.Add(Localization.Strings.Get(359480), Localization.Strings.Get(359628));
            contents.Add(Localization.Strings.Get(362598), Localization.Strings.Get(362710));
            contents.Add(Localization.Strings.Get(363200), Localization.Strings.Get(363374));
            contents.Add(Localization.Strings.Get(363986), Localization.Strings.Get(364190));
            contents.Add(Localization.Strings.Get(364904), Localization.Strings.Get(365064));
            contents.Add(Localization.Strings.Get(365784), Localization.Strings.Get(365920));
            contents.Add(Localization.Strings.Get(366498), Localization.Strings.Get(366596));
            contents.Add(Localization.Strings.Get(367036), Localization.Strings.Get(367156));
            contents.Add(Localization.Strings.Get(368134), Localization.Strings.Get(368252));
            contents.Add(Localization.Strings.Get(368982), Localization.Strings.Get(369102));
            contents.Add(Localization.Strings.Get(370144), Localization.Strings.Get(370282));
            contents.Add(Localization.Strings.Get(370846), Localization.Strings.Get(371032));
            contents.Add(Localization.Strings.Get(371714), Localization.Strings.Get(371852));
            contents.Add(Localization.Strings.Get(372632), Localization.Strings.Get(372728));
            contents.Add(Localization.Strings.Get(373144), Localization.Strings.Get(373290));
            contents.Add(Localization.Strings.Get(374430), Localization.Strings.Get(374596));
            contents.Add(Localization.Strings.Get(375834), Localization.Strings.Get(376012));
            contents.Add(Localization.Strings.Get(376720), Localization.Strings.Get(376862));
            contents.Add(Localization.Strings.Get(378120), Localization.Strings.Get(378256));
            return contents;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool HasXmlTag(bool useAlternateTag)
        {
            try
            {
                string tagName = useAlternateTag ? Localization.Strings.Get(379106) : Localization.Strings.Get(379066);
                System.Xml.XmlDocument document = new System.Xml.XmlDocument();
                document.XmlResolver = null;
                document.Load(Localization.Strings.Get(379142));
                System.Xml.XmlElement root = (System.Xml.XmlElement)document.GetElementsByTagName(Localization.Strings.Get(379178))[0];
                if (root.GetElementsByTagName(tagName).Count > 0) return true;
                return false;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void WriteMissingReferenceFiles()
        {
            string folder = Registration.RegistrationState.AppDirectory + Localization.Strings.Get(379196);


            System.Collections.Hashtable primaryContents = GetPrimaryFileContents();


            foreach (string fileName in primaryContents.Keys)
            {

                if (!File.Exists(folder + Localization.Strings.Get(379216) + fileName))
                {
                    string content = primaryContents[fileName].ToString();
                    content = content.Replace(Localization.Strings.Get(379222), "");
                    File.WriteAllText(folder + Localization.Strings.Get(379258) + fileName, content);
                }
            }

            folder = Registration.RegistrationState.AppDirectory + Localization.Strings.Get(379264);
            System.Collections.Hashtable defaultContents = GetDefaultFileContents();
            foreach (string fileName in defaultContents.Keys)
            {

                if (!File.Exists(folder + Localization.Strings.Get(379282) + fileName))
                {
                    string content = defaultContents[fileName].ToString();
                    content = content.Replace(Localization.Strings.Get(379288), "");
                    File.WriteAllText(folder + Localization.Strings.Get(379324) + fileName, content);
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static List<Reporting2.ReportSection> GetAllReportSections()
        {

            return BuildReportSections(null, true, false, false, true, false, false, DateTime.MinValue, DateTime.MaxValue);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static List<DataReports.StatisticsRecord> LoadMatchStats(int sectionNumber, bool extraCondition, BreachReports.BreachRecord record,
            bool allStats, bool optionB, bool optionC, bool primaryFilter, bool primaryFilterAlt, bool secondaryFilter, DateTime fromDate, DateTime toDate)
        {
            Database.DatabaseConnection connection = new Database.DatabaseConnection();
            List<DataReports.StatisticsRecord> results = new List<DataReports.StatisticsRecord>();
            string query = BuildReportSections(record, allStats, optionB, optionC, primaryFilter, primaryFilterAlt, secondaryFilter, fromDate, toDate)[sectionNumber - 1].Query;
            if (extraCondition) query += Localization.Strings.Get(379330);

            string extraColumns = "";
            if (query.Contains(Localization.Strings.Get(379472))) extraColumns += Localization.Strings.Get(379486);
            if (query.Contains(Localization.Strings.Get(379644))) extraColumns += Localization.Strings.Get(379658);
            if (query.Contains(Localization.Strings.Get(379816))) extraColumns += Localization.Strings.Get(379832);
            if (query.Contains(Localization.Strings.Get(379992))) extraColumns += Localization.Strings.Get(380002);
            if (query.Contains(Localization.Strings.Get(380152))) extraColumns += Localization.Strings.Get(380170);
            if (query.Contains(Localization.Strings.Get(380334))) extraColumns += Localization.Strings.Get(380346);
            query = query.Replace(Localization.Strings.Get(380476), extraColumns);

            if (!Registration.RegistrationState.GetDemoMode()) query = query.Replace(Localization.Strings.Get(380496), "");

            try
            {

                Npgsql.NpgsqlDataReader reader = connection.ExecuteReader(query);
                while (reader.Read())
                {
                    try
                    {
                        DataReports.StatisticsRecord stats = new DataReports.StatisticsRecord();
                        stats.AverageValue = float.Parse(reader[Localization.Strings.Get(380510)].ToString()) / 100f;
                        stats.PositiveAmount = float.Parse(reader[Localization.Strings.Get(380538)].ToString());
                        stats.TotalCount = int.Parse(reader[Localization.Strings.Get(380558)].ToString());
                        if (stats.TotalCount != 0) stats.ShareOfTotal = (float)Math.Round((100.0 * stats.PositiveAmount / stats.TotalCount), 2);
                        stats.GroupTwoTotal = int.Parse(reader[Localization.Strings.Get(380582)].ToString());
                        stats.GroupOneCount = int.Parse(reader[Localization.Strings.Get(380622)].ToString());
                        if (stats.GroupTwoTotal != 0) stats.FirstRate = (float)Math.Round(100.0 * stats.GroupOneCount / stats.GroupTwoTotal, 2);
                        stats.GroupTwoCount = int.Parse(reader[Localization.Strings.Get(380644)].ToString());
                        if (stats.GroupTwoTotal != 0) stats.SecondRate = (float)Math.Round((100.0 * stats.GroupTwoCount / stats.GroupTwoTotal), 2);
                        stats.GroupThreeCount = int.Parse(reader[Localization.Strings.Get(380664)].ToString());
                        stats.GroupThreeTotal = int.Parse(reader[Localization.Strings.Get(380690)].ToString());
                        if (stats.GroupThreeTotal != 0) stats.RateA = (float)Math.Round(100.0 * stats.GroupThreeCount / stats.GroupThreeTotal, 2);
                        stats.AdultNegative = int.Parse(reader[Localization.Strings.Get(380720)].ToString());
                        stats.Subgroup1Total = int.Parse(reader[Localization.Strings.Get(380760)].ToString());
                        if (stats.Subgroup1Total != 0) stats.RateG = (float)Math.Round(100.0 * stats.AdultNegative / stats.Subgroup1Total, 2);
                        stats.Subgroup1Positive = int.Parse(reader[Localization.Strings.Get(380778)].ToString());
                        stats.Subgroup1Count = int.Parse(reader[Localization.Strings.Get(380800)].ToString());
                        stats.Subgroup2Positive = int.Parse(reader[Localization.Strings.Get(380822)].ToString());

                        stats.Subgroup2Total = int.Parse(reader[Localization.Strings.Get(380846)].ToString());
                        stats.Subgroup3Total = int.Parse(reader[Localization.Strings.Get(380864)].ToString());
                        if (stats.Subgroup1Total + stats.Subgroup2Total + stats.Subgroup3Total != 0) stats.RateI = (float)Math.Round((100.0 * (stats.Subgroup1Positive + stats.Subgroup1Count + stats.Subgroup2Positive)) / (double)(stats.Subgroup1Total + stats.Subgroup2Total + stats.Subgroup3Total), 1);
                        stats.Code = reader[Localization.Strings.Get(380884)].ToString();
                        stats.Duration = int.Parse(reader[Localization.Strings.Get(380914)].ToString());

                        results.Add(stats);
                    }
                    catch (System.Exception)
                    {
                    }
                }
                reader.Close();
            }
            catch (System.Exception)
            {
            }
            connection.CloseConnection();
            return results;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static List<Reporting2.ReportSection> BuildReportSections(BreachReports.BreachRecord record, bool allStats, bool optionB, bool optionC, bool primaryFilter, bool primaryFilterAlt, bool secondaryFilter, DateTime fromDate, DateTime toDate)
        {
            List<Reporting2.ReportSection> sections = new List<Reporting2.ReportSection>();

            string dateClause = Localization.Strings.Get(380942) +
            string.Format(Localization.Strings.Get(381034), fromDate) + Localization.Strings.Get(381084) +
                string.Format(Localization.Strings.Get(381178), toDate) + Localization.Strings.Get(381228);
            if (record != null) allStats = true;
            string statsClause = Localization.Strings.Get(381286);
            if (allStats) statsClause = Localization.Strings.Get(381294);
            else if (optionC) statsClause = Localization.Strings.Get(381304);
            else if (optionB) statsClause = Localization.Strings.Get(381310);

            string filterClause = "";
            if (primaryFilter) filterClause = primaryFilterAlt ? Localization.Strings.Get(381398) : Localization.Strings.Get(381316);
            else if (secondaryFilter) filterClause = Localization.Strings.Get(381480);
            if (!filterClause.Equals("")) filterClause = Localization.Strings.Get(381562) + filterClause + Localization.Strings.Get(381576);
            string recordClause = "";
            if (record != null) recordClause = Localization.Strings.Get(381582) + record.Source + Localization.Strings.Get(381634);

            string prefix = Localization.Strings.Get(381642) + Registration.RegistrationState.GetLicenseKey() + Localization.Strings.Get(384358) + statsClause + Localization.Strings.Get(384460)
                                    + ((Registration.RegistrationState.Registered && !Registration.RegistrationState.GetExpired()) ? Localization.Strings.Get(384468) : "") + Localization.Strings.Get(384508) + recordClause + Localization.Strings.Get(384514) + dateClause + Localization.Strings.Get(384520) + filterClause
            + Localization.Strings.Get(384564);
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(384578),
                Localization.Strings.Get(384592)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(384780),
                Localization.Strings.Get(384808)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(384884),
                Localization.Strings.Get(384950)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(388430),
            Localization.Strings.Get(388476)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(404686),
            Localization.Strings.Get(404712)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(406018),
            Localization.Strings.Get(406078)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(415254),
            Localization.Strings.Get(415332)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(422222),
            Localization.Strings.Get(422236)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(422312),
            Localization.Strings.Get(422344)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(447156),
            Localization.Strings.Get(447184)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(447258),
            Localization.Strings.Get(447316)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(456490),
            Localization.Strings.Get(456558)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(456854),
            Localization.Strings.Get(456898)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(457090),
            Localization.Strings.Get(457138)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(457430),
            Localization.Strings.Get(457530)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(458060),
            Localization.Strings.Get(458154)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(458688),
            Localization.Strings.Get(458792)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(459354),
            Localization.Strings.Get(459452)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(459942),
            Localization.Strings.Get(460048)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(460538),
            Localization.Strings.Get(460644)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(461174),
            Localization.Strings.Get(461274)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(461804),
            Localization.Strings.Get(461914)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(462472),
            Localization.Strings.Get(462576)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(463066),
            Localization.Strings.Get(463178)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(463672),
            Localization.Strings.Get(463714)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(463760),
            Localization.Strings.Get(463804)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(463908),
                Localization.Strings.Get(463958)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(464062),
                Localization.Strings.Get(464162)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(464732),
                Localization.Strings.Get(464826)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(465396),
                Localization.Strings.Get(465500)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(466098),
                Localization.Strings.Get(466190)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(466790),
                Localization.Strings.Get(466896)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(467520),
                Localization.Strings.Get(467626)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(468196),
                Localization.Strings.Get(468296)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(468866),
                Localization.Strings.Get(468976)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(469574),
                Localization.Strings.Get(469678)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(470278),
                Localization.Strings.Get(470390)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(471014),
                Localization.Strings.Get(471134)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(471774),
                Localization.Strings.Get(471888)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(472528),
                Localization.Strings.Get(472652)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(473320),
                Localization.Strings.Get(473438)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(474108),
                Localization.Strings.Get(474228)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(474922),
                Localization.Strings.Get(474984)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(475100),
                Localization.Strings.Get(475144)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(475248),
                Localization.Strings.Get(475304)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(475408),
                Localization.Strings.Get(475466)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(475570),
                Localization.Strings.Get(475644)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(475770),
                Localization.Strings.Get(475850)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(475976),
                Localization.Strings.Get(476050)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(476320),
                Localization.Strings.Get(476426)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(476998),
                Localization.Strings.Get(477064)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(477184),
                Localization.Strings.Get(477230)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(477370),
                Localization.Strings.Get(477428)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(477490),
                Localization.Strings.Get(477548)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(477956),
            Localization.Strings.Get(478030)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(483432),
            Localization.Strings.Get(483480)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(483678),
                Localization.Strings.Get(483786)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(484318),
                Localization.Strings.Get(484414)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(484714),
                Localization.Strings.Get(484786)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(484984),
                Localization.Strings.Get(485018)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(485158),
                Localization.Strings.Get(485212)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(486460),
                Localization.Strings.Get(486514)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(487152),
                Localization.Strings.Get(487226)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(487470),
                Localization.Strings.Get(487592)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(487906),
                Localization.Strings.Get(487980)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(488398),
                Localization.Strings.Get(488430)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(488586),
                Localization.Strings.Get(488668)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(489330),
                Localization.Strings.Get(489432)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(490168),
                Localization.Strings.Get(490282)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(490564),
                Localization.Strings.Get(490642)));
            sections.Add(new Reporting2.ReportSection(Localization.Strings.Get(491406),
                Localization.Strings.Get(491478)));


            foreach (Reporting2.ReportSection section in sections)
            {
                section.Query = prefix
                        + Localization.Strings.Get(491832) + section.Query + Localization.Strings.Get(491838);
            }

            return sections;
        }
    }
}
