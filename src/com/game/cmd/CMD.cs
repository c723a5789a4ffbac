/*
 * Defines numeric message codes as public uint constants on one class, grouped by module number.
 * Each name CMD_m_s holds m × 256 + s, so the module sits in the high byte and the sub-id in the
 * low byte; for example, CMD_3_1 is 3 × 256 + 1 = 769, or 0x0301. There are no methods and no
 * state: callers compare against these values or pass them on. C# const fields are compiled into
 * every consumer, so a changed value reaches other assemblies only after they are rebuilt. Two
 * groups also declare named aliases that repeat an existing code. The largest sub-id used is 142,
 * below 256, so no group's codes spill into the next module's range.
 */
namespace com.game.cmd
{
    /// <summary>
    /// The class has only const fields. In C# these are implicitly static, so they are read as
    /// CMD.CMD_1_0 without creating an instance. Every value is under 65536; the largest,
    /// CMD_171_8, is 43784, so each fits in 16 bits. From module 128 on (base 32768) the values
    /// exceed 32767 and would not fit in a signed 16-bit short. When adding a code, compute m × 256
    /// + s and make sure no other constant in this class already holds that number.
    /// </summary>
    public class CMD
    {
        /*LoginModule = 1*/
        public const uint CMD_1_0 = 256;
        /// <summary>
        /// Module 1 starts at 1 × 256 = 256, so CMD_1_0 is the module base itself with sub-id zero,
        /// and CMD_1_1 is 256 + 1 = 257. Sub-id 0 is also used in modules 19, 25, 26, 27, 29, 53
        /// and 117, so zero is a valid low byte here.
        /// </summary>
        public const uint CMD_1_1 = 257;
        public const uint CMD_1_2 = 258;
        public const uint CMD_1_3 = 259;
        public const uint CMD_1_4 = 260;
        public const uint CMD_1_5 = 261;
        public const uint CMD_1_6 = 262;
        public const uint CMD_1_7 = 263;
        public const uint CMD_1_8 = 264;
        public const uint CMD_1_9 = 265;
        public const uint CMD_1_10 = 266;
        public const uint CMD_1_11 = 267;
        /// <summary>
        /// After sub-id 11 (267) the next constant is sub-id 20, which is 256 + 20 = 276. No
        /// constant here holds 268 through 275, and sub-ids need not be contiguous.
        /// </summary>
        public const uint CMD_1_20 = 276;
        public const uint CMD_1_21 = 277;
        /// <summary>
        /// CMD_1_30 = 256 + 30 = 286 is the highest module-1 code. Module 1's range allows sub-ids
        /// up to 255 (value 511) before reaching 512, the value a module-2 base would have.
        /// </summary>
        public const uint CMD_1_30 = 286;
        /*PartnerModule = 3*/
        public const uint CMD_3_1 = 769;
        /// <summary>
        /// Module 3 has base 3 × 256 = 768, so CMD_3_2 = 768 + 2 = 770. The declared sub-ids are
        /// 1–8, 10–12, 20, 30, 38–43, 50–54, 56–65, 67, 68 and 70.
        /// </summary>
        public const uint CMD_3_2 = 770;
        public const uint CMD_3_3 = 771;
        public const uint CMD_3_4 = 772;
        public const uint CMD_3_5 = 773;
        public const uint CMD_3_6 = 774;
        public const uint CMD_3_7 = 775;
        public const uint CMD_3_8 = 776;
        /// <summary>
        /// No sub-id 9 is declared, so 777 is unassigned here, and CMD_3_10 = 768 + 10 = 778.
        /// </summary>
        public const uint CMD_3_10 = 778;
        public const uint CMD_3_11 = 779;
        public const uint CMD_3_12 = 780;
        public const uint CMD_3_20 = 788;
        public const uint CMD_3_30 = 798;
        /// <summary>
        /// CMD_3_38 = 768 + 38 = 806 follows CMD_3_30 = 798. Keeping the name's second number equal
        /// to the offset from 768 is what lets each value be checked by arithmetic from its name.
        /// </summary>
        public const uint CMD_3_38 = 806;
        public const uint CMD_3_39 = 807;
        public const uint CMD_3_40 = 808;
        public const uint CMD_3_41 = 809;
        public const uint CMD_3_42 = 810;
        public const uint CMD_3_43 = 811;
        public const uint CMD_3_50 = 818;
        public const uint CMD_3_51 = 819;
        public const uint CMD_3_52 = 820;
        public const uint CMD_3_53 = 821;
        public const uint CMD_3_54 = 822;
        public const uint CMD_3_56 = 824;
        public const uint CMD_3_57 = 825;
        public const uint CMD_3_58 = 826;
        public const uint CMD_3_59 = 827;
        public const uint CMD_3_60 = 828;
        public const uint CMD_3_61 = 829;
        public const uint CMD_3_62 = 830;
        public const uint CMD_3_63 = 831;
        public const uint CMD_3_64 = 832;
        public const uint CMD_3_65 = 833;
        public const uint CMD_3_67 = 835;
        public const uint CMD_3_68 = 836;
        /// <summary>
        /// CMD_3_70 = 768 + 70 = 838 is the highest module-3 code. Sub-ids 55, 66 and 69 (823, 834
        /// and 837) are not declared in this group.
        /// </summary>
        public const uint CMD_3_70 = 838;

        /*SimRoomModule = 4*/
        public const uint CMD_4_1 = 1025;
        /// <summary>
        /// Module 4's base is 4 × 256 = 1024, so CMD_4_2 = 1026. Sub-ids run from 1 to 69 with only
        /// 14 and 29 unassigned.
        /// </summary>
        public const uint CMD_4_2 = 1026;
        public const uint CMD_4_3 = 1027;
        public const uint CMD_4_4 = 1028;
        public const uint CMD_4_5 = 1029;
        public const uint CMD_4_6 = 1030;
        public const uint CMD_4_7 = 1031;
        public const uint CMD_4_8 = 1032;
        public const uint CMD_4_9 = 1033;
        public const uint CMD_4_10 = 1034;
        public const uint CMD_4_11 = 1035;
        public const uint CMD_4_12 = 1036;
        public const uint CMD_4_13 = 1037;
        /// <summary>
        /// CMD_4_15 = 1024 + 15 = 1039 follows CMD_4_13 = 1037, so 1038 (sub-id 14) has no constant
        /// here.
        /// </summary>
        public const uint CMD_4_15 = 1039;
        public const uint CMD_4_16 = 1040;
        public const uint CMD_4_17 = 1041;
        public const uint CMD_4_18 = 1042;
        public const uint CMD_4_19 = 1043;
        public const uint CMD_4_20 = 1044;
        public const uint CMD_4_21 = 1045;
        public const uint CMD_4_22 = 1046;
        public const uint CMD_4_23 = 1047;
        public const uint CMD_4_24 = 1048;
        public const uint CMD_4_25 = 1049;
        public const uint CMD_4_26 = 1050;
        public const uint CMD_4_27 = 1051;
        public const uint CMD_4_28 = 1052;
        /// <summary>
        /// CMD_4_30 = 1024 + 30 = 1054 follows CMD_4_28 = 1052; sub-id 29 would be 1053.
        /// </summary>
        public const uint CMD_4_30 = 1054;
        public const uint CMD_4_31 = 1055;
        public const uint CMD_4_32 = 1056;
        public const uint CMD_4_33 = 1057;
        public const uint CMD_4_34 = 1058;
        public const uint CMD_4_35 = 1059;
        public const uint CMD_4_36 = 1060;
        public const uint CMD_4_37 = 1061;
        public const uint CMD_4_38 = 1062;
        public const uint CMD_4_39 = 1063;
        public const uint CMD_4_40 = 1064;
        public const uint CMD_4_41 = 1065;
        public const uint CMD_4_42 = 1066;
        public const uint CMD_4_43 = 1067;
        public const uint CMD_4_44 = 1068;
        public const uint CMD_4_45 = 1069;
        public const uint CMD_4_46 = 1070;
        public const uint CMD_4_47 = 1071;
        public const uint CMD_4_48 = 1072;
        public const uint CMD_4_49 = 1073;
        /// <summary>
        /// CMD_4_50 = 1024 + 50 = 1074. From here the module-4 values rise by exactly one per line
        /// until the group ends.
        /// </summary>
        public const uint CMD_4_50 = 1074;
        public const uint CMD_4_51 = 1075;
        public const uint CMD_4_52 = 1076;
        public const uint CMD_4_53 = 1077;
        public const uint CMD_4_54 = 1078;
        public const uint CMD_4_55 = 1079;
        public const uint CMD_4_56 = 1080;
        public const uint CMD_4_57 = 1081;
        public const uint CMD_4_58 = 1082;
        public const uint CMD_4_59 = 1083;
        public const uint CMD_4_60 = 1084;
        public const uint CMD_4_61 = 1085;
        public const uint CMD_4_62 = 1086;
        public const uint CMD_4_63 = 1087;
        public const uint CMD_4_64 = 1088;
        public const uint CMD_4_65 = 1089;
        public const uint CMD_4_66 = 1090;
        public const uint CMD_4_67 = 1091;
        public const uint CMD_4_68 = 1092;
        /// <summary>
        /// CMD_4_69 = 1024 + 69 = 1093 ends module 4, well below module 5's base of 1280.
        /// </summary>
        public const uint CMD_4_69 = 1093;

        /*TeamCopyModule = 5;*/
        public const uint CMD_5_1 = 1281;
        /// <summary>
        /// Module 5's base is 5 × 256 = 1280, so CMD_5_2 = 1282. Sub-ids here run 1–28, 30–36 and
        /// 40–46.
        /// </summary>
        public const uint CMD_5_2 = 1282;
        public const uint CMD_5_3 = 1283;
        public const uint CMD_5_4 = 1284;
        public const uint CMD_5_5 = 1285;
        public const uint CMD_5_6 = 1286;
        public const uint CMD_5_7 = 1287;
        public const uint CMD_5_8 = 1288;
        public const uint CMD_5_9 = 1289;
        public const uint CMD_5_10 = 1290;
        public const uint CMD_5_11 = 1291;
        public const uint CMD_5_12 = 1292;
        public const uint CMD_5_13 = 1293;
        public const uint CMD_5_14 = 1294;
        public const uint CMD_5_15 = 1295;
        public const uint CMD_5_16 = 1296;
        public const uint CMD_5_17 = 1297;
        public const uint CMD_5_18 = 1298;
        public const uint CMD_5_19 = 1299;
        public const uint CMD_5_20 = 1300;
        public const uint CMD_5_21 = 1301;
        public const uint CMD_5_22 = 1302;
        public const uint CMD_5_23 = 1303;
        public const uint CMD_5_24 = 1304;
        public const uint CMD_5_25 = 1305;
        public const uint CMD_5_26 = 1306;
        public const uint CMD_5_27 = 1307;
        public const uint CMD_5_28 = 1308;
        /// <summary>
        /// CMD_5_30 = 1280 + 30 = 1310 follows CMD_5_28 = 1308; 1309 is unassigned.
        /// </summary>
        public const uint CMD_5_30 = 1310;
        public const uint CMD_5_31 = 1311;
        public const uint CMD_5_32 = 1312;
        public const uint CMD_5_33 = 1313;
        public const uint CMD_5_34 = 1314;
        public const uint CMD_5_35 = 1315;
        public const uint CMD_5_36 = 1316;
        /// <summary>
        /// CMD_5_40 = 1280 + 40 = 1320. Between CMD_5_36 = 1316 and this constant, the values 1317
        /// to 1319 are unassigned in this class.
        /// </summary>
        public const uint CMD_5_40 = 1320;
        public const uint CMD_5_41 = 1321;
        public const uint CMD_5_42 = 1322;
        public const uint CMD_5_43 = 1323;
        public const uint CMD_5_44 = 1324;
        public const uint CMD_5_45 = 1325;
        /// <summary>
        /// CMD_5_46 = 1280 + 46 = 1326 ends module 5.
        /// </summary>
        public const uint CMD_5_46 = 1326;

        /*MailModule = 6*/
        public const uint CMD_6_1 = 1537;
        /// <summary>
        /// Module 6's base is 6 × 256 = 1536, so CMD_6_2 = 1538. Sub-ids run 1–17 and then 20–34.
        /// </summary>
        public const uint CMD_6_2 = 1538;
        public const uint CMD_6_3 = 1539;
        public const uint CMD_6_4 = 1540;
        public const uint CMD_6_5 = 1541;
        public const uint CMD_6_6 = 1542;
        public const uint CMD_6_7 = 1543;
        public const uint CMD_6_8 = 1544;
        public const uint CMD_6_9 = 1545;
        public const uint CMD_6_10 = 1546;
        public const uint CMD_6_11 = 1547;
        public const uint CMD_6_12 = 1548;
        public const uint CMD_6_13 = 1549;
        public const uint CMD_6_14 = 1550;
        public const uint CMD_6_15 = 1551;
        public const uint CMD_6_16 = 1552;
        public const uint CMD_6_17 = 1553;
        /// <summary>
        /// CMD_6_20 = 1536 + 20 = 1556 follows CMD_6_17 = 1553, leaving 1554 and 1555 unassigned.
        /// </summary>
        public const uint CMD_6_20 = 1556;
        public const uint CMD_6_21 = 1557;
        public const uint CMD_6_22 = 1558;
        public const uint CMD_6_23 = 1559;
        public const uint CMD_6_24 = 1560;
        public const uint CMD_6_25 = 1561;
        public const uint CMD_6_26 = 1562;
        public const uint CMD_6_27 = 1563;
        public const uint CMD_6_28 = 1564;
        public const uint CMD_6_29 = 1565;
        public const uint CMD_6_30 = 1566;
        public const uint CMD_6_31 = 1567;
        public const uint CMD_6_32 = 1568;
        public const uint CMD_6_33 = 1569;
        /// <summary>
        /// CMD_6_34 = 1536 + 34 = 1570 ends module 6.
        /// </summary>
        public const uint CMD_6_34 = 1570;

        /*ActivityModule = 7*/
        public const uint CMD_7_1 = 1793;
        /// <summary>
        /// Module 7's base is 7 × 256 = 1792, so CMD_7_2 = 1794. Sub-ids run 1–14 and 16–25, so
        /// 1807 (sub-id 15) is unassigned.
        /// </summary>
        public const uint CMD_7_2 = 1794;
        public const uint CMD_7_3 = 1795;
        public const uint CMD_7_4 = 1796;
        public const uint CMD_7_5 = 1797;
        public const uint CMD_7_6 = 1798;
        public const uint CMD_7_7 = 1799;
        public const uint CMD_7_8 = 1800;
        public const uint CMD_7_9 = 1801;
        public const uint CMD_7_10 = 1802;
        public const uint CMD_7_11 = 1803;
        public const uint CMD_7_12 = 1804;
        public const uint CMD_7_13 = 1805;
        public const uint CMD_7_14 = 1806;
        /// <summary>
        /// CMD_7_16 = 1792 + 16 = 1808 follows CMD_7_14 = 1806.
        /// </summary>
        public const uint CMD_7_16 = 1808;
        public const uint CMD_7_17 = 1809;
        public const uint CMD_7_18 = 1810;
        public const uint CMD_7_19 = 1811;
        public const uint CMD_7_20 = 1812;
        public const uint CMD_7_21 = 1813;
        public const uint CMD_7_22 = 1814;
        public const uint CMD_7_23 = 1815;
        public const uint CMD_7_24 = 1816;
        /// <summary>
        /// CMD_7_25 = 1792 + 25 = 1817 ends module 7.
        /// </summary>
        public const uint CMD_7_25 = 1817;

        /*TaskModule = 8*/
        public const uint CMD_8_1 = 2049;
        /// <summary>
        /// Module 8's base is 8 × 256 = 2048, so CMD_8_2 = 2050. Sub-ids run 1–16, 19, 23–36,
        /// 40–45, 50–59, 61–66 and 68–83.
        /// </summary>
        public const uint CMD_8_2 = 2050;
        public const uint CMD_8_3 = 2051;
        public const uint CMD_8_4 = 2052;
        public const uint CMD_8_5 = 2053;
        public const uint CMD_8_6 = 2054;
        public const uint CMD_8_7 = 2055;
        public const uint CMD_8_8 = 2056;
        public const uint CMD_8_9 = 2057;
        public const uint CMD_8_10 = 2058;
        public const uint CMD_8_11 = 2059;
        public const uint CMD_8_12 = 2060;
        public const uint CMD_8_13 = 2061;
        public const uint CMD_8_14 = 2062;
        public const uint CMD_8_15 = 2063;
        public const uint CMD_8_16 = 2064;
        /// <summary>
        /// CMD_8_19 = 2048 + 19 = 2067 follows CMD_8_16 = 2064, and the next constant, CMD_8_23, is
        /// 2071.
        /// </summary>
        public const uint CMD_8_19 = 2067;
        public const uint CMD_8_23 = 2071;
        public const uint CMD_8_24 = 2072;
        public const uint CMD_8_25 = 2073;
        public const uint CMD_8_26 = 2074;
        public const uint CMD_8_27 = 2075;
        public const uint CMD_8_28 = 2076;
        public const uint CMD_8_29 = 2077;
        public const uint CMD_8_30 = 2078;
        public const uint CMD_8_31 = 2079;
        public const uint CMD_8_32 = 2080;
        public const uint CMD_8_33 = 2081;
        public const uint CMD_8_34 = 2082;
        public const uint CMD_8_35 = 2083;
        public const uint CMD_8_36 = 2084;
        /// <summary>
        /// CMD_8_40 = 2048 + 40 = 2088. The four constants after CMD_8_43 reuse the values 2088
        /// through 2091 under other names.
        /// </summary>
        public const uint CMD_8_40 = 2088;
        public const uint CMD_8_41 = 2089;
        public const uint CMD_8_42 = 2090;
        public const uint CMD_8_43 = 2091;
        /// <summary>
        /// C_INSCRIPTION_ENERGY through C_INSCRIPTION_GET_REWARD hold the same values as CMD_8_40
        /// through CMD_8_43, so comparing against either name gives the same result. Because the
        /// paired constants are equal, one C# switch cannot list both names of a pair as case
        /// labels; the compiler rejects duplicate case values. If one name of a pair is given a new
        /// value, the other must change with it, or the two names will stop matching.
        /// </summary>
        public const uint C_INSCRIPTION_ENERGY = 2088; // 8_40
        public const uint C_INSCRIPTION_RECORD_INFO = 2089; // 8_41
        public const uint C_INSCRIPTION_CHALLENGE_RESULT = 2090; // 8_42
        public const uint C_INSCRIPTION_GET_REWARD = 2091; // 8_43
        /// <summary>
        /// CMD_8_44 = 2048 + 44 = 2092 continues the numbered run after the aliases, which occupy
        /// no values of their own.
        /// </summary>
        public const uint CMD_8_44 = 2092;
        public const uint CMD_8_45 = 2093;
        /// <summary>
        /// CMD_8_50 = 2048 + 50 = 2098 follows CMD_8_45 = 2093.
        /// </summary>
        public const uint CMD_8_50 = 2098;
        public const uint CMD_8_51 = 2099;
        public const uint CMD_8_52 = 2100;
        public const uint CMD_8_53 = 2101;
        public const uint CMD_8_54 = 2102;
        public const uint CMD_8_55 = 2103;
        public const uint CMD_8_56 = 2104;
        public const uint CMD_8_57 = 2105;
        public const uint CMD_8_58 = 2106;
        public const uint CMD_8_59 = 2107;
        /// <summary>
        /// CMD_8_61 = 2048 + 61 = 2109 follows CMD_8_59 = 2107. Both 2108 (sub-id 60) and 2115
        /// (sub-id 67) are unassigned here.
        /// </summary>
        public const uint CMD_8_61 = 2109;
        public const uint CMD_8_62 = 2110;
        public const uint CMD_8_63 = 2111;
        public const uint CMD_8_64 = 2112;
        public const uint CMD_8_65 = 2113;
        public const uint CMD_8_66 = 2114;
        /// <summary>
        /// CMD_8_68 = 2048 + 68 = 2116, which starts the last unbroken run of module 8.
        /// </summary>
        public const uint CMD_8_68 = 2116;
        public const uint CMD_8_69 = 2117;
        public const uint CMD_8_70 = 2118;
        public const uint CMD_8_71 = 2119;
        public const uint CMD_8_72 = 2120;
        public const uint CMD_8_73 = 2121;
        public const uint CMD_8_74 = 2122;
        public const uint CMD_8_75 = 2123;
        public const uint CMD_8_76 = 2124;
        public const uint CMD_8_77 = 2125;
        public const uint CMD_8_78 = 2126;
        public const uint CMD_8_79 = 2127;
        public const uint CMD_8_80 = 2128;
        public const uint CMD_8_81 = 2129;
        public const uint CMD_8_82 = 2130;
        /// <summary>
        /// CMD_8_83 = 2048 + 83 = 2131 ends module 8.
        /// </summary>
        public const uint CMD_8_83 = 2131;

        /*TaskModule = 9*/
        public const uint CMD_9_1 = 2305;
        /// <summary>
        /// Module 9's base is 9 × 256 = 2304, so CMD_9_2 = 2306, and CMD_9_4 = 2308 ends this
        /// four-code group. These values differ from module 8's in the high byte, 0x09 against
        /// 0x08.
        /// </summary>
        public const uint CMD_9_2 = 2306;
        public const uint CMD_9_3 = 2307;
        public const uint CMD_9_4 = 2308;

        /*PinBallModule=10*/
        public const uint CMD_10_1 = 2561;
        /// <summary>
        /// Module 10's base is 10 × 256 = 2560, so CMD_10_2 = 2562. Sub-ids here are 1–11, 20–24,
        /// 31, 35–37, 40 and 50–56.
        /// </summary>
        public const uint CMD_10_2 = 2562;
        public const uint CMD_10_3 = 2563;
        public const uint CMD_10_4 = 2564;
        public const uint CMD_10_5 = 2565;
        public const uint CMD_10_6 = 2566;
        public const uint CMD_10_7 = 2567;
        public const uint CMD_10_8 = 2568;
        public const uint CMD_10_9 = 2569;
        public const uint CMD_10_10 = 2570;
        public const uint CMD_10_11 = 2571;
        /// <summary>
        /// CMD_10_20 = 2560 + 20 = 2580 follows CMD_10_11 = 2571.
        /// </summary>
        public const uint CMD_10_20 = 2580;
        public const uint CMD_10_21 = 2581;
        public const uint CMD_10_22 = 2582;
        public const uint CMD_10_23 = 2583;
        public const uint CMD_10_24 = 2584;
        /// <summary>
        /// CMD_10_31 = 2560 + 31 = 2591 stands alone between the runs ending at 24 and starting at
        /// 35.
        /// </summary>
        public const uint CMD_10_31 = 2591;

        /// <summary>
        /// CMD_10_35 = 2560 + 35 = 2595. The blank lines around these runs have no effect on the
        /// values.
        /// </summary>
        public const uint CMD_10_35 = 2595;
        public const uint CMD_10_36 = 2596;
        public const uint CMD_10_37 = 2597;

        /// <summary>
        /// CMD_10_40 = 2560 + 40 = 2600.
        /// </summary>
        public const uint CMD_10_40 = 2600;

        /// <summary>
        /// CMD_10_50 = 2610 through CMD_10_56 = 2616 form the last run of module 10.
        /// </summary>
        public const uint CMD_10_50 = 2610;
        public const uint CMD_10_51 = 2611;
        public const uint CMD_10_52 = 2612;
        public const uint CMD_10_53 = 2613;
        public const uint CMD_10_54 = 2614;
        public const uint CMD_10_55 = 2615;
        public const uint CMD_10_56 = 2616;
        /*RobModule = 11*/
        public const uint CMD_11_1 = 2817;
        /// <summary>
        /// Module 11's base is 11 × 256 = 2816, so CMD_11_2 = 2818; the group ends at CMD_11_7 =
        /// 2823.
        /// </summary>
        public const uint CMD_11_2 = 2818;
        public const uint CMD_11_3 = 2819;
        public const uint CMD_11_4 = 2820;
        public const uint CMD_11_5 = 2821;
        public const uint CMD_11_6 = 2822;
        public const uint CMD_11_7 = 2823;

        /*FriendModule = 12 */
        public const uint CMD_12_1 = 3073;
        /// <summary>
        /// Module 12's base is 12 × 256 = 3072, so CMD_12_2 = 3074. Sub-id 5 (3077) is unassigned
        /// between CMD_12_4 and CMD_12_6.
        /// </summary>
        public const uint CMD_12_2 = 3074;
        public const uint CMD_12_3 = 3075;
        public const uint CMD_12_4 = 3076;
        public const uint CMD_12_6 = 3078;
        public const uint CMD_12_7 = 3079;
        public const uint CMD_12_8 = 3080;

        /*ActorModule = 13*/
        public const uint CMD_13_1 = 3329;
        /// <summary>
        /// Module 13's base is 13 × 256 = 3328, so CMD_13_2 = 3330. Sub-ids run 1–6, 8–19 and
        /// 21–39, so 3335 and 3348 are unassigned.
        /// </summary>
        public const uint CMD_13_2 = 3330;
        public const uint CMD_13_3 = 3331;
        public const uint CMD_13_4 = 3332;
        public const uint CMD_13_5 = 3333;
        public const uint CMD_13_6 = 3334;
        public const uint CMD_13_8 = 3336;
        public const uint CMD_13_9 = 3337;
        public const uint CMD_13_10 = 3338;
        public const uint CMD_13_11 = 3339;
        public const uint CMD_13_12 = 3340;
        public const uint CMD_13_13 = 3341;
        public const uint CMD_13_14 = 3342;
        public const uint CMD_13_15 = 3343;
        public const uint CMD_13_16 = 3344;
        public const uint CMD_13_17 = 3345;
        public const uint CMD_13_18 = 3346;
        public const uint CMD_13_19 = 3347;
        /// <summary>
        /// CMD_13_21 = 3328 + 21 = 3349 follows CMD_13_19 = 3347.
        /// </summary>
        public const uint CMD_13_21 = 3349;
        public const uint CMD_13_22 = 3350;
        public const uint CMD_13_23 = 3351;
        public const uint CMD_13_24 = 3352;
        public const uint CMD_13_25 = 3353;
        public const uint CMD_13_26 = 3354;
        public const uint CMD_13_27 = 3355;
        public const uint CMD_13_28 = 3356;
        public const uint CMD_13_29 = 3357;
        public const uint CMD_13_30 = 3358;
        public const uint CMD_13_31 = 3359;
        public const uint CMD_13_32 = 3360;
        public const uint CMD_13_33 = 3361;
        public const uint CMD_13_34 = 3362;
        public const uint CMD_13_35 = 3363;
        public const uint CMD_13_36 = 3364;
        public const uint CMD_13_37 = 3365;
        public const uint CMD_13_38 = 3366;
        /// <summary>
        /// CMD_13_39 = 3328 + 39 = 3367 ends module 13.
        /// </summary>
        public const uint CMD_13_39 = 3367;

        /*BackpackModule = 14*/
        public const uint CMD_14_1 = 3585;
        /// <summary>
        /// Module 14's base is 14 × 256 = 3584, so CMD_14_2 = 3586. Sub-ids run 1–9, 11–25, 30–36
        /// and 40–59.
        /// </summary>
        public const uint CMD_14_2 = 3586;
        public const uint CMD_14_3 = 3587;
        public const uint CMD_14_4 = 3588;
        public const uint CMD_14_5 = 3589;
        public const uint CMD_14_6 = 3590;
        public const uint CMD_14_7 = 3591;
        public const uint CMD_14_8 = 3592;
        public const uint CMD_14_9 = 3593;

        /// <summary>
        /// CMD_14_11 = 3584 + 11 = 3595; sub-id 10 (3594) is unassigned.
        /// </summary>
        public const uint CMD_14_11 = 3595;
        public const uint CMD_14_12 = 3596;
        public const uint CMD_14_13 = 3597;
        public const uint CMD_14_14 = 3598;
        public const uint CMD_14_15 = 3599;
        public const uint CMD_14_16 = 3600;
        public const uint CMD_14_17 = 3601;
        public const uint CMD_14_18 = 3602;
        public const uint CMD_14_19 = 3603;
        public const uint CMD_14_20 = 3604;
        public const uint CMD_14_21 = 3605;
        public const uint CMD_14_22 = 3606;
        public const uint CMD_14_23 = 3607;
        public const uint CMD_14_24 = 3608;
        public const uint CMD_14_25 = 3609;

        /// <summary>
        /// CMD_14_30 = 3584 + 30 = 3614 follows CMD_14_25 = 3609.
        /// </summary>
        public const uint CMD_14_30 = 3614;
        public const uint CMD_14_31 = 3615;
        public const uint CMD_14_32 = 3616;
        public const uint CMD_14_33 = 3617;
        public const uint CMD_14_34 = 3618;
        public const uint CMD_14_35 = 3619;
        public const uint CMD_14_36 = 3620;

        /// <summary>
        /// CMD_14_40 = 3584 + 40 = 3624 follows CMD_14_36 = 3620.
        /// </summary>
        public const uint CMD_14_40 = 3624;
        public const uint CMD_14_41 = 3625;
        public const uint CMD_14_42 = 3626;
        public const uint CMD_14_43 = 3627;
        public const uint CMD_14_44 = 3628;
        public const uint CMD_14_45 = 3629;
        public const uint CMD_14_46 = 3630;
        public const uint CMD_14_47 = 3631;
        public const uint CMD_14_48 = 3632;
        public const uint CMD_14_49 = 3633;
        public const uint CMD_14_50 = 3634;
        public const uint CMD_14_51 = 3635;
        public const uint CMD_14_52 = 3636;
        public const uint CMD_14_53 = 3637;
        public const uint CMD_14_54 = 3638;
        public const uint CMD_14_55 = 3639;
        public const uint CMD_14_56 = 3640;
        public const uint CMD_14_57 = 3641;
        public const uint CMD_14_58 = 3642;
        /// <summary>
        /// CMD_14_59 = 3584 + 59 = 3643 ends module 14.
        /// </summary>
        public const uint CMD_14_59 = 3643;
        /*ArenaModule = 15*/
        public const uint CMD_15_1 = 3841;
        /// <summary>
        /// Module 15's base is 15 × 256 = 3840, so CMD_15_2 = 3842. The group holds sub-ids 1–5 and
        /// 10–12.
        /// </summary>
        public const uint CMD_15_2 = 3842;
        public const uint CMD_15_3 = 3843;
        public const uint CMD_15_4 = 3844;
        public const uint CMD_15_5 = 3845;

        /// <summary>
        /// CMD_15_10 = 3840 + 10 = 3850 follows CMD_15_5 = 3845.
        /// </summary>
        public const uint CMD_15_10 = 3850;
        public const uint CMD_15_11 = 3851;
        public const uint CMD_15_12 = 3852;


        /*HeroCopyModule = 16*/
        public const uint CMD_16_1 = 4097;
        /// <summary>
        /// Module 16's base is 16 × 256 = 4096, or 0x1000, so CMD_16_2 = 4098.
        /// </summary>
        public const uint CMD_16_2 = 4098;

        /* //TalentModule-17 */
        public const uint CMD_17_1 = 4353;
        /// <summary>
        /// Module 17's base is 17 × 256 = 4352, so CMD_17_2 = 4354.
        /// </summary>
        public const uint CMD_17_2 = 4354;

        /*DungeonModule=19*/
        public const uint CMD_19_0 = 4864;
        /// <summary>
        /// Module 19's base is 19 × 256 = 4864. CMD_19_0 equals that base, and CMD_19_1 = 4865
        /// starts an unbroken run up to CMD_19_15 = 4879.
        /// </summary>
        public const uint CMD_19_1 = 4865;
        public const uint CMD_19_2 = 4866;
        public const uint CMD_19_3 = 4867;
        public const uint CMD_19_4 = 4868;
        public const uint CMD_19_5 = 4869;
        public const uint CMD_19_6 = 4870;
        public const uint CMD_19_7 = 4871;
        public const uint CMD_19_8 = 4872;
        public const uint CMD_19_9 = 4873;
        public const uint CMD_19_10 = 4874;
        public const uint CMD_19_11 = 4875;
        public const uint CMD_19_12 = 4876;
        public const uint CMD_19_13 = 4877;
        public const uint CMD_19_14 = 4878;
        public const uint CMD_19_15 = 4879;

        /*LeagueModule = 20*/
        public const uint CMD_20_1 = 5121;
        /// <summary>
        /// Module 20's base is 20 × 256 = 5120, so CMD_20_2 = 5122 and CMD_20_3 = 5123.
        /// </summary>
        public const uint CMD_20_2 = 5122;
        public const uint CMD_20_3 = 5123;

        /* GM模块 //GMModule=21*/
        public const uint CMD_21_1 = 5377;
        /// <summary>
        /// Module 21's base is 21 × 256 = 5376, so CMD_21_2 = 5378. Sub-ids run 1–5, 7, 8 and
        /// 10–26; 5382 and 5385 are unassigned.
        /// </summary>
        public const uint CMD_21_2 = 5378;
        public const uint CMD_21_3 = 5379;
        public const uint CMD_21_4 = 5380;
        public const uint CMD_21_5 = 5381;
        public const uint CMD_21_7 = 5383;
        public const uint CMD_21_8 = 5384;

        /// <summary>
        /// CMD_21_10 = 5376 + 10 = 5386 follows CMD_21_8 = 5384.
        /// </summary>
        public const uint CMD_21_10 = 5386;
        public const uint CMD_21_11 = 5387;
        public const uint CMD_21_12 = 5388;
        public const uint CMD_21_13 = 5389;
        public const uint CMD_21_14 = 5390;
        public const uint CMD_21_15 = 5391;
        public const uint CMD_21_16 = 5392;
        public const uint CMD_21_17 = 5393;
        public const uint CMD_21_18 = 5394;
        public const uint CMD_21_19 = 5395;
        public const uint CMD_21_20 = 5396;
        public const uint CMD_21_21 = 5397;
        public const uint CMD_21_22 = 5398;
        public const uint CMD_21_23 = 5399;
        public const uint CMD_21_24 = 5400;
        public const uint CMD_21_25 = 5401;
        /// <summary>
        /// CMD_21_26 = 5376 + 26 = 5402 ends module 21.
        /// </summary>
        public const uint CMD_21_26 = 5402;

        /*FashionModule = 22*/
        public const uint CMD_22_1 = 5633;
        /// <summary>
        /// Module 22's base is 22 × 256 = 5632, so CMD_22_2 = 5634, running unbroken to CMD_22_7 =
        /// 5639.
        /// </summary>
        public const uint CMD_22_2 = 5634;
        public const uint CMD_22_3 = 5635;
        public const uint CMD_22_4 = 5636;
        public const uint CMD_22_5 = 5637;
        public const uint CMD_22_6 = 5638;
        public const uint CMD_22_7 = 5639;

        /*GuideModule = 24*/
        public const uint CMD_24_1 = 6145;
        /// <summary>
        /// Module 24's base is 24 × 256 = 6144, so CMD_24_2 = 6146.
        /// </summary>
        public const uint CMD_24_2 = 6146;

        /*RankModule = 25*/
        public const uint CMD_25_0 = 6400;
        /// <summary>
        /// Module 25's base is 25 × 256 = 6400. CMD_25_0 equals that base, and CMD_25_1 = 6401
        /// begins the run to CMD_25_4 = 6404.
        /// </summary>
        public const uint CMD_25_1 = 6401;
        public const uint CMD_25_2 = 6402;
        public const uint CMD_25_3 = 6403;
        public const uint CMD_25_4 = 6404;

        /*MarkModule = 26*/
        public const uint CMD_26_0 = 6656;
        /// <summary>
        /// Module 26's base is 26 × 256 = 6656, so CMD_26_0 = 6656 and CMD_26_1 = 6657. Sub-ids run
        /// 0–16 and 18–26.
        /// </summary>
        public const uint CMD_26_1 = 6657;
        public const uint CMD_26_2 = 6658;
        public const uint CMD_26_3 = 6659;
        public const uint CMD_26_4 = 6660;
        public const uint CMD_26_5 = 6661;
        public const uint CMD_26_6 = 6662;
        public const uint CMD_26_7 = 6663;
        public const uint CMD_26_8 = 6664;
        public const uint CMD_26_9 = 6665;
        public const uint CMD_26_10 = 6666;
        public const uint CMD_26_11 = 6667;
        public const uint CMD_26_12 = 6668;
        public const uint CMD_26_13 = 6669;
        public const uint CMD_26_14 = 6670;
        public const uint CMD_26_15 = 6671;
        public const uint CMD_26_16 = 6672;

        /// <summary>
        /// CMD_26_18 = 6656 + 18 = 6674; sub-id 17 (6673) is unassigned.
        /// </summary>
        public const uint CMD_26_18 = 6674;
        public const uint CMD_26_19 = 6675;
        public const uint CMD_26_20 = 6676;
        public const uint CMD_26_21 = 6677;
        public const uint CMD_26_22 = 6678;
        public const uint CMD_26_23 = 6679;
        public const uint CMD_26_24 = 6680;
        public const uint CMD_26_25 = 6681;
        /// <summary>
        /// CMD_26_26 = 6656 + 26 = 6682 ends module 26.
        /// </summary>
        public const uint CMD_26_26 = 6682;

        /*RedPackageModule = 27*/
        public const uint CMD_27_0 = 6912;
        /// <summary>
        /// Module 27's base is 27 × 256 = 6912, so CMD_27_1 = 6913 and CMD_27_2 = 6914. The single
        /// module-28 code after them is 28 × 256 + 1 = 7169.
        /// </summary>
        public const uint CMD_27_1 = 6913;
        public const uint CMD_27_2 = 6914;
        /*MB_SWITCH = 28*/
        public const uint CMD_28_1 = 7169;
        /*TalentSpellModule = 29*/
        public const uint CMD_29_0 = 7424;
        /// <summary>
        /// Module 29's base is 29 × 256 = 7424, so CMD_29_0 = 7424 and CMD_29_1 = 7425. Sub-ids run
        /// 0–17, 20, 30–68, 70–77, 85, 86, 90–118 and 120–142, the widest spread in the class.
        /// </summary>
        public const uint CMD_29_1 = 7425;
        public const uint CMD_29_2 = 7426;
        public const uint CMD_29_3 = 7427;
        public const uint CMD_29_4 = 7428;
        public const uint CMD_29_5 = 7429;
        public const uint CMD_29_6 = 7430;
        public const uint CMD_29_7 = 7431;
        public const uint CMD_29_8 = 7432;
        public const uint CMD_29_9 = 7433;
        public const uint CMD_29_10 = 7434;
        public const uint CMD_29_11 = 7435;
        public const uint CMD_29_12 = 7436;
        public const uint CMD_29_13 = 7437;
        public const uint CMD_29_14 = 7438;
        public const uint CMD_29_15 = 7439;
        public const uint CMD_29_16 = 7440;
        public const uint CMD_29_17 = 7441;

        /// <summary>
        /// CMD_29_20 = 7424 + 20 = 7444 stands alone, and CMD_29_30 = 7454 then begins a run to 68.
        /// </summary>
        public const uint CMD_29_20 = 7444;
        public const uint CMD_29_30 = 7454;
        public const uint CMD_29_31 = 7455;
        public const uint CMD_29_32 = 7456;
        public const uint CMD_29_33 = 7457;
        public const uint CMD_29_34 = 7458;
        public const uint CMD_29_35 = 7459;
        public const uint CMD_29_36 = 7460;
        public const uint CMD_29_37 = 7461;
        public const uint CMD_29_38 = 7462;
        public const uint CMD_29_39 = 7463;
        public const uint CMD_29_40 = 7464;
        public const uint CMD_29_41 = 7465;
        public const uint CMD_29_42 = 7466;
        public const uint CMD_29_43 = 7467;
        public const uint CMD_29_44 = 7468;
        public const uint CMD_29_45 = 7469;
        public const uint CMD_29_46 = 7470;
        public const uint CMD_29_47 = 7471;
        public const uint CMD_29_48 = 7472;
        public const uint CMD_29_49 = 7473;
        public const uint CMD_29_50 = 7474;
        public const uint CMD_29_51 = 7475;
        public const uint CMD_29_52 = 7476;
        public const uint CMD_29_53 = 7477;
        public const uint CMD_29_54 = 7478;
        public const uint CMD_29_55 = 7479;
        public const uint CMD_29_56 = 7480;
        public const uint CMD_29_57 = 7481;
        public const uint CMD_29_58 = 7482;
        public const uint CMD_29_59 = 7483;
        public const uint CMD_29_60 = 7484;
        public const uint CMD_29_61 = 7485;
        public const uint CMD_29_62 = 7486;
        public const uint CMD_29_63 = 7487;
        public const uint CMD_29_64 = 7488;
        public const uint CMD_29_65 = 7489;
        public const uint CMD_29_66 = 7490;
        public const uint CMD_29_67 = 7491;
        public const uint CMD_29_68 = 7492;

        /// <summary>
        /// CMD_29_70 = 7424 + 70 = 7494 follows CMD_29_68 = 7492; 7493 is unassigned.
        /// </summary>
        public const uint CMD_29_70 = 7494;
        public const uint CMD_29_71 = 7495;
        public const uint CMD_29_72 = 7496;
        public const uint CMD_29_73 = 7497;
        public const uint CMD_29_74 = 7498;
        public const uint CMD_29_75 = 7499;
        public const uint CMD_29_76 = 7500;
        public const uint CMD_29_77 = 7501;

        /// <summary>
        /// CMD_29_85 = 7424 + 85 = 7509 and CMD_29_86 = 7510 sit between the runs ending at 77 and
        /// starting at 90.
        /// </summary>
        public const uint CMD_29_85 = 7509;
        public const uint CMD_29_86 = 7510;

        /// <summary>
        /// CMD_29_90 = 7424 + 90 = 7514 begins a run that continues without a break to sub-id 118.
        /// </summary>
        public const uint CMD_29_90 = 7514;
        public const uint CMD_29_91 = 7515;
        public const uint CMD_29_92 = 7516;
        public const uint CMD_29_93 = 7517;
        public const uint CMD_29_94 = 7518;
        public const uint CMD_29_95 = 7519;
        public const uint CMD_29_96 = 7520;
        public const uint CMD_29_97 = 7521;
        public const uint CMD_29_98 = 7522;
        public const uint CMD_29_99 = 7523;

        /// <summary>
        /// CMD_29_100 = 7424 + 100 = 7524. A three-digit sub-id changes nothing, because 100 still
        /// fits in the low byte.
        /// </summary>
        public const uint CMD_29_100 = 7524;
        public const uint CMD_29_101 = 7525;
        public const uint CMD_29_102 = 7526;
        public const uint CMD_29_103 = 7527;
        public const uint CMD_29_104 = 7528;
        public const uint CMD_29_105 = 7529; 
        public const uint CMD_29_106 = 7530;
        public const uint CMD_29_107 = 7531;
        public const uint CMD_29_108 = 7532;
        public const uint CMD_29_109 = 7533;
        public const uint CMD_29_110 = 7534;

        public const uint CMD_29_111 = 7535;
        public const uint CMD_29_112 = 7536;
        public const uint CMD_29_113 = 7537;
        public const uint CMD_29_114 = 7538;
        public const uint CMD_29_115 = 7539;
        public const uint CMD_29_116 = 7540;
        public const uint CMD_29_117 = 7541;
        public const uint CMD_29_118 = 7542;

        /// <summary>
        /// CMD_29_120 = 7424 + 120 = 7544 follows CMD_29_118 = 7542, so 7543 (sub-id 119) is
        /// unassigned.
        /// </summary>
        public const uint CMD_29_120 = 7544;
        public const uint CMD_29_121 = 7545;
        public const uint CMD_29_122 = 7546;
        public const uint CMD_29_123 = 7547;
        public const uint CMD_29_124 = 7548;
        public const uint CMD_29_125 = 7549;
        public const uint CMD_29_126 = 7550;
        public const uint CMD_29_127 = 7551;
        public const uint CMD_29_128 = 7552;
        public const uint CMD_29_129 = 7553;
        public const uint CMD_29_130 = 7554;
        public const uint CMD_29_131 = 7555;
        public const uint CMD_29_132 = 7556;
        public const uint CMD_29_133 = 7557;
        public const uint CMD_29_134 = 7558;
        public const uint CMD_29_135 = 7559;
        public const uint CMD_29_136 = 7560;
        public const uint CMD_29_137 = 7561;
        public const uint CMD_29_138 = 7562;
        public const uint CMD_29_139 = 7563;
        public const uint CMD_29_140 = 7564;
        public const uint CMD_29_141 = 7565;
        /// <summary>
        /// CMD_29_142 = 7424 + 142 = 7566 is the largest sub-id in the class. Module 29 still has
        /// room up to sub-id 255 (7679) before reaching module 31's base of 7936.
        /// </summary>
        public const uint CMD_29_142 = 7566;

        /* GuildModule = 31*/
        public const uint CMD_31_1 = 7937;
        /// <summary>
        /// Module 31's base is 31 × 256 = 7936, so CMD_31_2 = 7938. Sub-ids run 1–15, 17, 20–22,
        /// 27–33, 36–42 and 44–84.
        /// </summary>
        public const uint CMD_31_2 = 7938;
        public const uint CMD_31_3 = 7939;
        public const uint CMD_31_4 = 7940;
        public const uint CMD_31_5 = 7941;
        public const uint CMD_31_6 = 7942;
        public const uint CMD_31_7 = 7943;
        public const uint CMD_31_8 = 7944;
        public const uint CMD_31_9 = 7945;
        public const uint CMD_31_10 = 7946;
        public const uint CMD_31_11 = 7947;
        public const uint CMD_31_12 = 7948;
        public const uint CMD_31_13 = 7949;
        public const uint CMD_31_14 = 7950;
        public const uint CMD_31_15 = 7951;
        /// <summary>
        /// CMD_31_17 = 7936 + 17 = 7953 and CMD_31_20 = 7956 leave 7952, 7954 and 7955 unassigned.
        /// </summary>
        public const uint CMD_31_17 = 7953;
        public const uint CMD_31_20 = 7956;
        public const uint CMD_31_21 = 7957;
        public const uint CMD_31_22 = 7958;
        /// <summary>
        /// CMD_31_27 = 7936 + 27 = 7963 follows CMD_31_22 = 7958.
        /// </summary>
        public const uint CMD_31_27 = 7963;
        public const uint CMD_31_28 = 7964;
        public const uint CMD_31_29 = 7965;
        public const uint CMD_31_30 = 7966;
        public const uint CMD_31_31 = 7967;
        public const uint CMD_31_32 = 7968;
        public const uint CMD_31_33 = 7969;
        /// <summary>
        /// CMD_31_36 = 7936 + 36 = 7972 follows CMD_31_33 = 7969.
        /// </summary>
        public const uint CMD_31_36 = 7972;
        public const uint CMD_31_37 = 7973;
        public const uint CMD_31_38 = 7974;
        public const uint CMD_31_39 = 7975;
        public const uint CMD_31_40 = 7976;
        public const uint CMD_31_41 = 7977;
        public const uint CMD_31_42 = 7978;
        /// <summary>
        /// CMD_31_44 = 7936 + 44 = 7980; sub-id 43 (7979) is unassigned.
        /// </summary>
        public const uint CMD_31_44 = 7980;
        public const uint CMD_31_45 = 7981;
        public const uint CMD_31_46 = 7982;
        public const uint CMD_31_47 = 7983;
        public const uint CMD_31_48 = 7984;
        public const uint CMD_31_49 = 7985;
        public const uint CMD_31_50 = 7986;
        public const uint CMD_31_51 = 7987;
        public const uint CMD_31_52 = 7988;
        public const uint CMD_31_53 = 7989;
        public const uint CMD_31_54 = 7990;
        public const uint CMD_31_55 = 7991;
        public const uint CMD_31_56 = 7992;
        public const uint CMD_31_57 = 7993;
        public const uint CMD_31_58 = 7994;
        public const uint CMD_31_59 = 7995;
        public const uint CMD_31_60 = 7996;
        public const uint CMD_31_61 = 7997;
        public const uint CMD_31_62 = 7998;
        public const uint CMD_31_63 = 7999;
        /// <summary>
        /// CMD_31_64 = 7936 + 64 = 8000.
        /// </summary>
        public const uint CMD_31_64 = 8000;
        public const uint CMD_31_65 = 8001;
        public const uint CMD_31_66 = 8002;
        public const uint CMD_31_67 = 8003;
        public const uint CMD_31_68 = 8004;
        public const uint CMD_31_69 = 8005;
        public const uint CMD_31_70 = 8006;
        public const uint CMD_31_71 = 8007;
        public const uint CMD_31_72 = 8008;
        public const uint CMD_31_73 = 8009;
        public const uint CMD_31_74 = 8010;
        public const uint CMD_31_75 = 8011;
        public const uint CMD_31_76 = 8012;
        public const uint CMD_31_77 = 8013;
        public const uint CMD_31_78 = 8014;
        public const uint CMD_31_79 = 8015;
        public const uint CMD_31_80 = 8016;
        public const uint CMD_31_81 = 8017;
        public const uint CMD_31_82 = 8018;
        public const uint CMD_31_83 = 8019;
        /// <summary>
        /// CMD_31_84 = 7936 + 84 = 8020 ends module 31.
        /// </summary>
        public const uint CMD_31_84 = 8020;
        /*ShareModule = 32*/
        public const uint CMD_32_1 = 8193;
        /// <summary>
        /// Module 32's base is 32 × 256 = 8192, or 0x2000, so CMD_32_2 = 8194.
        /// </summary>
        public const uint CMD_32_2 = 8194;

        /*CrazyMonsterModule = 33*/
        public const uint CMD_33_1 = 8449;
        /// <summary>
        /// Module 33's base is 33 × 256 = 8448, so CMD_33_2 = 8450, running unbroken to CMD_33_8 =
        /// 8456.
        /// </summary>
        public const uint CMD_33_2 = 8450;
        public const uint CMD_33_3 = 8451;
        public const uint CMD_33_4 = 8452;
        public const uint CMD_33_5 = 8453;
        public const uint CMD_33_6 = 8454;
        public const uint CMD_33_7 = 8455;
        public const uint CMD_33_8 = 8456;

        /*AnswerModule = 34*/
        public const uint CMD_34_1 = 8705;
        /// <summary>
        /// Module 34's base is 34 × 256 = 8704, so CMD_34_2 = 8706.
        /// </summary>
        public const uint CMD_34_2 = 8706;

        /*LimitTimeModule = 35*/
        public const uint CMD_35_1 = 8961;
        /// <summary>
        /// Module 35's base is 35 × 256 = 8960, so CMD_35_2 = 8962. Sub-id 3 (8963) is unassigned,
        /// and CMD_35_4 = 8964 follows.
        /// </summary>
        public const uint CMD_35_2 = 8962;
        public const uint CMD_35_4 = 8964;
        public const uint CMD_35_5 = 8965;
        public const uint CMD_35_6 = 8966;
        public const uint CMD_35_7 = 8967;

        /*SkinModule = 36*/
        public const uint CMD_36_1 = 9217;
        /// <summary>
        /// Module 36's base is 36 × 256 = 9216, so CMD_36_2 = 9218. Sub-ids 3 and 8 (9219 and 9224)
        /// are unassigned, and the run ends at CMD_36_16 = 9232.
        /// </summary>
        public const uint CMD_36_2 = 9218;
        public const uint CMD_36_4 = 9220;
        public const uint CMD_36_5 = 9221;
        public const uint CMD_36_6 = 9222;
        public const uint CMD_36_7 = 9223;
        public const uint CMD_36_9 = 9225;
        public const uint CMD_36_10 = 9226;
        public const uint CMD_36_11 = 9227;
        public const uint CMD_36_12 = 9228;
        public const uint CMD_36_13 = 9229;
        public const uint CMD_36_14 = 9230;
        public const uint CMD_36_15 = 9231;
        public const uint CMD_36_16 = 9232;

        /*ExceModule = 37*/
        public const uint CMD_37_1 = 9473;
        /// <summary>
        /// Module 37's base is 37 × 256 = 9472, so CMD_37_2 = 9474. The group holds sub-ids 1–4 and
        /// 10–13.
        /// </summary>
        public const uint CMD_37_2 = 9474;
        public const uint CMD_37_3 = 9475;
        public const uint CMD_37_4 = 9476;

        /// <summary>
        /// CMD_37_10 = 9472 + 10 = 9482 follows CMD_37_4 = 9476.
        /// </summary>
        public const uint CMD_37_10 = 9482;
        public const uint CMD_37_11 = 9483;
        public const uint CMD_37_12 = 9484;
        public const uint CMD_37_13 = 9485;

        /*BillBoardModule = 38*/
        public const uint CMD_38_1 = 9729;
        /// <summary>
        /// Module 38's base is 38 × 256 = 9728, so CMD_38_2 = 9730. Sub-ids are 1–7, 9, 18, 19, 21,
        /// 22 and 49–56.
        /// </summary>
        public const uint CMD_38_2 = 9730;
        public const uint CMD_38_3 = 9731;
        public const uint CMD_38_4 = 9732;
        public const uint CMD_38_5 = 9733;
        public const uint CMD_38_6 = 9734;
        public const uint CMD_38_7 = 9735;

        public const uint CMD_38_9 = 9737;
        /// <summary>
        /// CMD_38_18 = 9728 + 18 = 9746 follows CMD_38_9 = 9737.
        /// </summary>
        public const uint CMD_38_18 = 9746;
        public const uint CMD_38_19 = 9747;
        public const uint CMD_38_21 = 9749;
        public const uint CMD_38_22 = 9750;

        /// <summary>
        /// CMD_38_49 = 9728 + 49 = 9777 begins the run to CMD_38_56 = 9784.
        /// </summary>
        public const uint CMD_38_49 = 9777;
        public const uint CMD_38_50 = 9778;
        public const uint CMD_38_51 = 9779;
        public const uint CMD_38_52 = 9780;
        public const uint CMD_38_53 = 9781;
        public const uint CMD_38_54 = 9782;
        public const uint CMD_38_55 = 9783;
        public const uint CMD_38_56 = 9784;

        /*GuildFlagModule = 39*/
        public const uint CMD_39_1 = 9985;
        /// <summary>
        /// Module 39's base is 39 × 256 = 9984, so CMD_39_2 = 9986 and CMD_39_3 = 9987.
        /// </summary>
        public const uint CMD_39_2 = 9986;
        public const uint CMD_39_3 = 9987;

        /*EquipChangeModule=40 */
        public const uint CMD_40_1 = 10241;
        /// <summary>
        /// Module 40's base is 40 × 256 = 10240, so CMD_40_2 = 10242, running to CMD_40_7 = 10247.
        /// </summary>
        public const uint CMD_40_2 = 10242;
        public const uint CMD_40_3 = 10243;
        public const uint CMD_40_4 = 10244;
        public const uint CMD_40_5 = 10245;
        public const uint CMD_40_6 = 10246;
        public const uint CMD_40_7 = 10247;

        /*CommonRecharge = 41*/
        public const uint CMD_41_1 = 10497;
        /// <summary>
        /// Module 41's base is 41 × 256 = 10496, so CMD_41_2 = 10498.
        /// </summary>
        public const uint CMD_41_2 = 10498;
        public const uint CMD_41_3 = 10499;

        /*GradeRewardModule = 42*/
        public const uint CMD_42_1 = 10753;
        /// <summary>
        /// Module 42's base is 42 × 256 = 10752, so CMD_42_2 = 10754, up to CMD_42_4 = 10756.
        /// </summary>
        public const uint CMD_42_2 = 10754;
        public const uint CMD_42_3 = 10755;
        public const uint CMD_42_4 = 10756;

        /*GetCoinModule = 43*/
        public const uint CMD_43_1 = 11009;
        /// <summary>
        /// Module 43's base is 43 × 256 = 11008, so CMD_43_2 = 11010, up to CMD_43_4 = 11012.
        /// </summary>
        public const uint CMD_43_2 = 11010;
        public const uint CMD_43_3 = 11011;
        public const uint CMD_43_4 = 11012;

        /*CommonAsk = 44*/
        public const uint CMD_44_1 = 11265;
        /// <summary>
        /// Module 44's base is 44 × 256 = 11264, so CMD_44_2 = 11266, up to CMD_44_5 = 11269.
        /// </summary>
        public const uint CMD_44_2 = 11266;
        public const uint CMD_44_3 = 11267;
        public const uint CMD_44_4 = 11268;
        public const uint CMD_44_5 = 11269;

        /*BeadModule = 45*/
        public const uint CMD_45_1 = 11521;
        /// <summary>
        /// Module 45's base is 45 × 256 = 11520, so CMD_45_2 = 11522. The group holds sub-ids 1–7
        /// and 30–35.
        /// </summary>
        public const uint CMD_45_2 = 11522;
        public const uint CMD_45_3 = 11523;
        public const uint CMD_45_4 = 11524;
        public const uint CMD_45_5 = 11525;
        public const uint CMD_45_6 = 11526;
        public const uint CMD_45_7 = 11527;

        /// <summary>
        /// CMD_45_30 = 11520 + 30 = 11550 follows CMD_45_7 = 11527.
        /// </summary>
        public const uint CMD_45_30 = 11550;
        public const uint CMD_45_31 = 11551;
        public const uint CMD_45_32 = 11552;
        public const uint CMD_45_33 = 11553;
        public const uint CMD_45_34 = 11554;
        public const uint CMD_45_35 = 11555;

        /*PetModule = 46*/
        public const uint CMD_46_1 = 11777;
        /// <summary>
        /// Module 46's base is 46 × 256 = 11776, so CMD_46_2 = 11778. The group holds sub-ids 1–5
        /// and 10–12.
        /// </summary>
        public const uint CMD_46_2 = 11778;
        public const uint CMD_46_3 = 11779;
        public const uint CMD_46_4 = 11780;
        public const uint CMD_46_5 = 11781;

        /// <summary>
        /// CMD_46_10 = 11776 + 10 = 11786.
        /// </summary>
        public const uint CMD_46_10 = 11786;
        public const uint CMD_46_11 = 11787;
        public const uint CMD_46_12 = 11788;
        /*LadderModule = 47*/
        public const uint CMD_47_1 = 12033;
        /// <summary>
        /// Module 47's base is 47 × 256 = 12032, so CMD_47_2 = 12034, up to CMD_47_7 = 12039.
        /// </summary>
        public const uint CMD_47_2 = 12034;
        public const uint CMD_47_3 = 12035;
        public const uint CMD_47_4 = 12036;
        public const uint CMD_47_5 = 12037;
        public const uint CMD_47_6 = 12038;
        public const uint CMD_47_7 = 12039;

        /*const uintbyActorModule = 48*/
        public const uint CMD_48_1 = 12289;
        /// <summary>
        /// Module 48's base is 48 × 256 = 12288, or 0x3000, so CMD_48_2 = 12290.
        /// </summary>
        public const uint CMD_48_2 = 12290;
        public const uint CMD_48_3 = 12291;

        /*DivineModule = 49*/
        public const uint CMD_49_1 = 12545;
        /// <summary>
        /// Module 49's base is 49 × 256 = 12544, so CMD_49_2 = 12546. Sub-ids are 1–7, 11, 13–17
        /// and 19–32.
        /// </summary>
        public const uint CMD_49_2 = 12546;
        public const uint CMD_49_3 = 12547;
        public const uint CMD_49_4 = 12548;
        public const uint CMD_49_5 = 12549;
        public const uint CMD_49_6 = 12550;
        public const uint CMD_49_7 = 12551;

        /// <summary>
        /// CMD_49_11 = 12544 + 11 = 12555 stands between the unassigned 12552–12554 and 12556.
        /// </summary>
        public const uint CMD_49_11 = 12555;

        public const uint CMD_49_13 = 12557;
        public const uint CMD_49_14 = 12558;
        public const uint CMD_49_15 = 12559;
        public const uint CMD_49_16 = 12560;
        public const uint CMD_49_17 = 12561;

        /// <summary>
        /// CMD_49_19 = 12544 + 19 = 12563 begins the run to CMD_49_32 = 12576.
        /// </summary>
        public const uint CMD_49_19 = 12563;
        public const uint CMD_49_20 = 12564;
        public const uint CMD_49_21 = 12565;
        public const uint CMD_49_22 = 12566;
        public const uint CMD_49_23 = 12567;
        public const uint CMD_49_24 = 12568;
        public const uint CMD_49_25 = 12569;
        public const uint CMD_49_26 = 12570;
        public const uint CMD_49_27 = 12571;
        public const uint CMD_49_28 = 12572;
        public const uint CMD_49_29 = 12573;
        public const uint CMD_49_30 = 12574;
        public const uint CMD_49_31 = 12575;
        public const uint CMD_49_32 = 12576;

        /*DingZhiGiftModule = 50*/
        public const uint CMD_50_1 = 12801;
        /// <summary>
        /// Module 50's base is 50 × 256 = 12800, so CMD_50_2 = 12802. Sub-ids 1 to 34 are all
        /// present, ending at 12834.
        /// </summary>
        public const uint CMD_50_2 = 12802;
        public const uint CMD_50_3 = 12803;
        public const uint CMD_50_4 = 12804;
        public const uint CMD_50_5 = 12805;
        public const uint CMD_50_6 = 12806;
        public const uint CMD_50_7 = 12807;
        public const uint CMD_50_8 = 12808;
        public const uint CMD_50_9 = 12809;
        public const uint CMD_50_10 = 12810;
        public const uint CMD_50_11 = 12811;
        public const uint CMD_50_12 = 12812;
        public const uint CMD_50_13 = 12813;
        public const uint CMD_50_14 = 12814;
        public const uint CMD_50_15 = 12815;
        public const uint CMD_50_16 = 12816;
        public const uint CMD_50_17 = 12817;
        public const uint CMD_50_18 = 12818;
        public const uint CMD_50_19 = 12819;
        public const uint CMD_50_20 = 12820;
        public const uint CMD_50_21 = 12821;
        public const uint CMD_50_22 = 12822;
        public const uint CMD_50_23 = 12823;
        public const uint CMD_50_24 = 12824;
        public const uint CMD_50_25 = 12825;
        public const uint CMD_50_26 = 12826;
        public const uint CMD_50_27 = 12827;
        public const uint CMD_50_28 = 12828;
        public const uint CMD_50_29 = 12829;
        public const uint CMD_50_30 = 12830;
        public const uint CMD_50_31 = 12831;
        public const uint CMD_50_32 = 12832;
        public const uint CMD_50_33 = 12833;
        public const uint CMD_50_34 = 12834;


        /*PetHabitusModule = 51*/
        public const uint CMD_51_1 = 13057;
        /// <summary>
        /// Module 51's base is 51 × 256 = 13056, so CMD_51_2 = 13058. The group holds sub-ids 1–4
        /// and 9–14.
        /// </summary>
        public const uint CMD_51_2 = 13058;
        public const uint CMD_51_3 = 13059;
        public const uint CMD_51_4 = 13060;

        /// <summary>
        /// CMD_51_9 = 13056 + 9 = 13065 follows CMD_51_4 = 13060.
        /// </summary>
        public const uint CMD_51_9 = 13065;
        public const uint CMD_51_10 = 13066;
        public const uint CMD_51_11 = 13067;
        public const uint CMD_51_12 = 13068;
        public const uint CMD_51_13 = 13069;
        public const uint CMD_51_14 = 13070;

        /*HeroShowModule = 52*/
        public const uint CMD_52_1 = 13313;
        /// <summary>
        /// Module 52's base is 52 × 256 = 13312, so CMD_52_2 = 13314. Sub-id 12 (13324) is
        /// unassigned.
        /// </summary>
        public const uint CMD_52_2 = 13314;
        public const uint CMD_52_3 = 13315;
        public const uint CMD_52_4 = 13316;
        public const uint CMD_52_5 = 13317;
        public const uint CMD_52_6 = 13318;
        public const uint CMD_52_7 = 13319;
        public const uint CMD_52_8 = 13320;
        public const uint CMD_52_9 = 13321;
        public const uint CMD_52_10 = 13322;
        public const uint CMD_52_11 = 13323;

        /// <summary>
        /// CMD_52_13 = 13312 + 13 = 13325 follows CMD_52_11 = 13323.
        /// </summary>
        public const uint CMD_52_13 = 13325;
        public const uint CMD_52_14 = 13326;

        /*CatchBeastModule = 53*/
        public const uint CMD_53_0 = 13568;
        /// <summary>
        /// Module 53's base is 53 × 256 = 13568. CMD_53_0 equals that base, and CMD_53_1 = 13569
        /// begins the run to CMD_53_8 = 13576.
        /// </summary>
        public const uint CMD_53_1 = 13569;
        public const uint CMD_53_2 = 13570;
        public const uint CMD_53_3 = 13571;
        public const uint CMD_53_4 = 13572;
        public const uint CMD_53_5 = 13573;
        public const uint CMD_53_6 = 13574;
        public const uint CMD_53_7 = 13575;
        public const uint CMD_53_8 = 13576;

        /*GuiliTaskModule = 54*/
        public const uint CMD_54_1 = 13825;
        /// <summary>
        /// Module 54's base is 54 × 256 = 13824, so CMD_54_2 = 13826, up to CMD_54_7 = 13831.
        /// </summary>
        public const uint CMD_54_2 = 13826;
        public const uint CMD_54_3 = 13827;
        public const uint CMD_54_4 = 13828;
        public const uint CMD_54_5 = 13829;
        public const uint CMD_54_6 = 13830;
        public const uint CMD_54_7 = 13831;

        /*TaoBaoModule = 55*/
        public const uint CMD_55_1 = 14081;
        /// <summary>
        /// Module 55's base is 55 × 256 = 14080, so CMD_55_2 = 14082. The group holds sub-ids 1–5
        /// and 8–12.
        /// </summary>
        public const uint CMD_55_2 = 14082;
        public const uint CMD_55_3 = 14083;
        public const uint CMD_55_4 = 14084;
        public const uint CMD_55_5 = 14085;

        /// <summary>
        /// CMD_55_8 = 14080 + 8 = 14088 follows CMD_55_5 = 14085.
        /// </summary>
        public const uint CMD_55_8 = 14088;
        public const uint CMD_55_9 = 14089;
        public const uint CMD_55_10 = 14090;
        public const uint CMD_55_11 = 14091;
        public const uint CMD_55_12 = 14092;

        /*ServerUrlModule = 56*/
        public const uint CMD_56_1 = 14337;
        /// <summary>
        /// Module 56's base is 56 × 256 = 14336, or 0x3800, so CMD_56_2 = 14338, up to CMD_56_7 =
        /// 14343.
        /// </summary>
        public const uint CMD_56_2 = 14338;
        public const uint CMD_56_3 = 14339;
        public const uint CMD_56_4 = 14340;
        public const uint CMD_56_5 = 14341;
        public const uint CMD_56_6 = 14342;
        public const uint CMD_56_7 = 14343;


        /*OnlineGiftModule = 57*/
        public const uint CMD_57_1 = 14593;
        /// <summary>
        /// Module 57's base is 57 × 256 = 14592, so CMD_57_2 = 14594, up to CMD_57_4 = 14596.
        /// </summary>
        public const uint CMD_57_2 = 14594;
        public const uint CMD_57_3 = 14595;
        public const uint CMD_57_4 = 14596;

        /*MagicBodyModule = 58*/
        public const uint CMD_58_1 = 14849;
        /// <summary>
        /// Module 58's base is 58 × 256 = 14848, so CMD_58_2 = 14850, up to CMD_58_6 = 14854.
        /// </summary>
        public const uint CMD_58_2 = 14850;
        public const uint CMD_58_3 = 14851;
        public const uint CMD_58_4 = 14852;
        public const uint CMD_58_5 = 14853;
        public const uint CMD_58_6 = 14854;

        /*AptitudeBookModule = 59*/
        public const uint CMD_59_1 = 15105;
        /// <summary>
        /// Module 59's base is 59 × 256 = 15104, so CMD_59_2 = 15106. The group holds sub-ids 1–6
        /// and 10–12.
        /// </summary>
        public const uint CMD_59_2 = 15106;
        public const uint CMD_59_3 = 15107;
        public const uint CMD_59_4 = 15108;
        public const uint CMD_59_5 = 15109;
        public const uint CMD_59_6 = 15110;

        /// <summary>
        /// CMD_59_10 = 15104 + 10 = 15114.
        /// </summary>
        public const uint CMD_59_10 = 15114;
        public const uint CMD_59_11 = 15115;
        public const uint CMD_59_12 = 15116;

        /*ValhallaModule = 61*/
        public const uint CMD_61_1 = 15617;
        /// <summary>
        /// Module 61's base is 61 × 256 = 15616, so CMD_61_2 = 15618. The group holds sub-ids 1–21
        /// and 29–50.
        /// </summary>
        public const uint CMD_61_2 = 15618;
        public const uint CMD_61_3 = 15619;
        public const uint CMD_61_4 = 15620;
        public const uint CMD_61_5 = 15621;
        public const uint CMD_61_6 = 15622;
        public const uint CMD_61_7 = 15623;
        public const uint CMD_61_8 = 15624;
        public const uint CMD_61_9 = 15625;
        public const uint CMD_61_10 = 15626;
        public const uint CMD_61_11 = 15627;
        public const uint CMD_61_12 = 15628;
        public const uint CMD_61_13 = 15629;
        public const uint CMD_61_14 = 15630;
        public const uint CMD_61_15 = 15631;
        public const uint CMD_61_16 = 15632;
        public const uint CMD_61_17 = 15633;
        public const uint CMD_61_18 = 15634;
        public const uint CMD_61_19 = 15635;
        public const uint CMD_61_20 = 15636;
        public const uint CMD_61_21 = 15637;

        /// <summary>
        /// CMD_61_29 = 15616 + 29 = 15645 follows CMD_61_21 = 15637.
        /// </summary>
        public const uint CMD_61_29 = 15645;
        public const uint CMD_61_30 = 15646;
        public const uint CMD_61_31 = 15647;
        public const uint CMD_61_32 = 15648;
        public const uint CMD_61_33 = 15649;
        public const uint CMD_61_34 = 15650;
        public const uint CMD_61_35 = 15651;
        public const uint CMD_61_36 = 15652;
        public const uint CMD_61_37 = 15653;
        public const uint CMD_61_38 = 15654;
        public const uint CMD_61_39 = 15655;
        public const uint CMD_61_40 = 15656;
        public const uint CMD_61_41 = 15657;
        public const uint CMD_61_42 = 15658;
        public const uint CMD_61_43 = 15659;
        public const uint CMD_61_44 = 15660;
        public const uint CMD_61_45 = 15661;
        public const uint CMD_61_46 = 15662;
        public const uint CMD_61_47 = 15663;
        public const uint CMD_61_48 = 15664;
        public const uint CMD_61_49 = 15665;
        /// <summary>
        /// CMD_61_50 = 15616 + 50 = 15666 ends module 61.
        /// </summary>
        public const uint CMD_61_50 = 15666;

        /* Close = 62*/
        public const uint CMD_62_1 = 15873;
        /// <summary>
        /// Module 62's base is 62 × 256 = 15872, so CMD_62_2 = 15874.
        /// </summary>
        public const uint CMD_62_2 = 15874;
        public const uint CMD_62_3 = 15875;

        /* SignActivity = 63*/
        public const uint CMD_63_1 = 16129;
        /// <summary>
        /// Module 63's base is 63 × 256 = 16128, so CMD_63_2 = 16130, running unbroken to CMD_63_11
        /// = 16139.
        /// </summary>
        public const uint CMD_63_2 = 16130;
        public const uint CMD_63_3 = 16131;
        public const uint CMD_63_4 = 16132;
        public const uint CMD_63_5 = 16133;
        public const uint CMD_63_6 = 16134;
        public const uint CMD_63_7 = 16135;
        public const uint CMD_63_8 = 16136;
        public const uint CMD_63_9 = 16137;
        public const uint CMD_63_10 = 16138;
        public const uint CMD_63_11 = 16139;

        /* PushSettingModule = 64*/
        public const uint CMD_64_1 = 16385;
        /// <summary>
        /// Module 64's base is 64 × 256 = 16384, or 0x4000, so CMD_64_2 = 16386.
        /// </summary>
        public const uint CMD_64_2 = 16386;
        public const uint CMD_64_3 = 16387;
        public const uint CMD_64_4 = 16388;

        /*TowerMakeUp = 65*/
        public const uint CMD_65_1 = 16641;
        /// <summary>
        /// Module 65's base is 65 × 256 = 16640, so CMD_65_2 = 16642. Sub-id 8 (16648) is
        /// unassigned.
        /// </summary>
        public const uint CMD_65_2 = 16642;
        public const uint CMD_65_3 = 16643;
        public const uint CMD_65_4 = 16644;
        public const uint CMD_65_5 = 16645;
        public const uint CMD_65_6 = 16646;
        public const uint CMD_65_7 = 16647;

        /// <summary>
        /// CMD_65_9 = 16640 + 9 = 16649 begins the run to CMD_65_21 = 16661.
        /// </summary>
        public const uint CMD_65_9 = 16649;
        public const uint CMD_65_10 = 16650;
        public const uint CMD_65_11 = 16651;
        public const uint CMD_65_12 = 16652;
        public const uint CMD_65_13 = 16653;
        public const uint CMD_65_14 = 16654;
        public const uint CMD_65_15 = 16655;
        public const uint CMD_65_16 = 16656;
        public const uint CMD_65_17 = 16657;
        public const uint CMD_65_18 = 16658;
        public const uint CMD_65_19 = 16659;
        public const uint CMD_65_20 = 16660;
        public const uint CMD_65_21 = 16661;



        /*CDKTask = 67*/
        public const uint CMD_67_1 = 17153;
        /// <summary>
        /// Module 67's base is 67 × 256 = 17152, so CMD_67_2 = 17154, up to CMD_67_7 = 17159.
        /// </summary>
        public const uint CMD_67_2 = 17154;
        public const uint CMD_67_3 = 17155;
        public const uint CMD_67_4 = 17156;
        public const uint CMD_67_5 = 17157;
        public const uint CMD_67_6 = 17158;
        public const uint CMD_67_7 = 17159;
        /*SchoolGroup = 68*/
        public const uint CMD_68_1 = 17409;
        /// <summary>
        /// Module 68's base is 68 × 256 = 17408, so CMD_68_2 = 17410. The group holds sub-ids 1–6
        /// and 9–11.
        /// </summary>
        public const uint CMD_68_2 = 17410;
        public const uint CMD_68_3 = 17411;
        public const uint CMD_68_4 = 17412;
        public const uint CMD_68_5 = 17413;
        public const uint CMD_68_6 = 17414;

        /// <summary>
        /// CMD_68_9 = 17408 + 9 = 17417.
        /// </summary>
        public const uint CMD_68_9 = 17417;
        public const uint CMD_68_10 = 17418;
        public const uint CMD_68_11 = 17419;
        /*ResourceInformation = 69*/
        public const uint CMD_69_1 = 17665;
        /// <summary>
        /// Module 69's base is 69 × 256 = 17664, so CMD_69_2 = 17666, running unbroken to CMD_69_13
        /// = 17677.
        /// </summary>
        public const uint CMD_69_2 = 17666;
        public const uint CMD_69_3 = 17667;
        public const uint CMD_69_4 = 17668;
        public const uint CMD_69_5 = 17669;
        public const uint CMD_69_6 = 17670;
        public const uint CMD_69_7 = 17671;
        public const uint CMD_69_8 = 17672;
        public const uint CMD_69_9 = 17673;
        public const uint CMD_69_10 = 17674;
        public const uint CMD_69_11 = 17675;
        public const uint CMD_69_12 = 17676;
        public const uint CMD_69_13 = 17677;
        /*WeChatModel = 70*/
        public const uint CMD_70_1 = 17921;
        /// <summary>
        /// Module 70's base is 70 × 256 = 17920, so CMD_70_2 = 17922.
        /// </summary>
        public const uint CMD_70_2 = 17922;
        public const uint CMD_70_3 = 17923;
        public const uint CMD_70_4 = 17924;

        /*EquipGemModel = 71*/
        public const uint CMD_71_1 = 18177;
        /// <summary>
        /// Module 71's base is 71 × 256 = 18176, so CMD_71_2 = 18178. Sub-ids are 1–5, 8, 30–33 and
        /// 36–40.
        /// </summary>
        public const uint CMD_71_2 = 18178;
        public const uint CMD_71_3 = 18179;
        public const uint CMD_71_4 = 18180;
        public const uint CMD_71_5 = 18181;

        public const uint CMD_71_8 = 18184;

        /// <summary>
        /// CMD_71_30 = 18176 + 30 = 18206 follows CMD_71_8 = 18184.
        /// </summary>
        public const uint CMD_71_30 = 18206;
        public const uint CMD_71_31 = 18207;
        public const uint CMD_71_32 = 18208;
        public const uint CMD_71_33 = 18209;

        /// <summary>
        /// CMD_71_36 = 18176 + 36 = 18212, with 18210 and 18211 unassigned.
        /// </summary>
        public const uint CMD_71_36 = 18212;
        public const uint CMD_71_37 = 18213;
        public const uint CMD_71_38 = 18214;
        public const uint CMD_71_39 = 18215;
        public const uint CMD_71_40 = 18216;
        /*ResourceRetrieve = 72*/
        public const uint CMD_72_1 = 18433;
        /// <summary>
        /// Module 72's base is 72 × 256 = 18432, or 0x4800, so CMD_72_2 = 18434.
        /// </summary>
        public const uint CMD_72_2 = 18434;
        public const uint CMD_72_3 = 18435;
        public const uint CMD_72_4 = 18436;
        /* 称号模块 Title = 73*/
        public const uint CMD_73_1 = 18689;
        /// <summary>
        /// Module 73's base is 73 × 256 = 18688, so CMD_73_2 = 18690, up to CMD_73_6 = 18694.
        /// </summary>
        public const uint CMD_73_2 = 18690;
        public const uint CMD_73_3 = 18691;
        public const uint CMD_73_4 = 18692;
        public const uint CMD_73_5 = 18693;
        public const uint CMD_73_6 = 18694;
        /* 圣殿地宫副本Dungeon = 74*/
        public const uint CMD_74_1 = 18945;
        /// <summary>
        /// Module 74's base is 74 × 256 = 18944, so CMD_74_2 = 18946, up to CMD_74_11 = 18955.
        /// </summary>
        public const uint CMD_74_2 = 18946;
        public const uint CMD_74_3 = 18947;
        public const uint CMD_74_4 = 18948;
        public const uint CMD_74_5 = 18949;
        public const uint CMD_74_6 = 18950;
        public const uint CMD_74_7 = 18951;
        public const uint CMD_74_8 = 18952;
        public const uint CMD_74_9 = 18953;
        public const uint CMD_74_10 = 18954;
        public const uint CMD_74_11 = 18955;

        /* Chat = 75*/
        public const uint CMD_75_1 = 19201;
        /// <summary>
        /// Module 75's base is 75 × 256 = 19200, or 0x4B00, so CMD_75_2 = 19202.
        /// </summary>
        public const uint CMD_75_2 = 19202;
        public const uint CMD_75_3 = 19203;
        public const uint CMD_75_4 = 19204;
        public const uint CMD_75_5 = 19205;

        /* WorldBoss = 76 */
        public const uint CMD_76_1 = 19457;
        /// <summary>
        /// Module 76's base is 76 × 256 = 19456, or 0x4C00, so CMD_76_2 = 19458. The group holds
        /// sub-ids 1–16 and 20–37.
        /// </summary>
        public const uint CMD_76_2 = 19458;
        public const uint CMD_76_3 = 19459;
        public const uint CMD_76_4 = 19460;
        public const uint CMD_76_5 = 19461;
        public const uint CMD_76_6 = 19462;
        public const uint CMD_76_7 = 19463;
        public const uint CMD_76_8 = 19464;
        public const uint CMD_76_9 = 19465;
        public const uint CMD_76_10 = 19466;
        public const uint CMD_76_11 = 19467;
        public const uint CMD_76_12 = 19468;
        public const uint CMD_76_13 = 19469;
        public const uint CMD_76_14 = 19470;
        public const uint CMD_76_15 = 19471;
        public const uint CMD_76_16 = 19472;

        /// <summary>
        /// CMD_76_20 = 19456 + 20 = 19476 follows CMD_76_16 = 19472.
        /// </summary>
        public const uint CMD_76_20 = 19476;
        public const uint CMD_76_21 = 19477;
        public const uint CMD_76_22 = 19478;
        public const uint CMD_76_23 = 19479;
        public const uint CMD_76_24 = 19480;
        public const uint CMD_76_25 = 19481;
        public const uint CMD_76_26 = 19482;
        public const uint CMD_76_27 = 19483;
        public const uint CMD_76_28 = 19484;
        public const uint CMD_76_29 = 19485;
        public const uint CMD_76_30 = 19486;
        public const uint CMD_76_31 = 19487;
        public const uint CMD_76_32 = 19488;
        public const uint CMD_76_33 = 19489;
        public const uint CMD_76_34 = 19490;
        public const uint CMD_76_35 = 19491;
        public const uint CMD_76_36 = 19492;
        public const uint CMD_76_37 = 19493;

        /* OnlineMall = 77*/
        public const uint CMD_77_1 = 19713;
        /// <summary>
        /// Module 77's base is 77 × 256 = 19712, so CMD_77_2 = 19714. The group holds sub-ids 1–27
        /// and 30–39.
        /// </summary>
        public const uint CMD_77_2 = 19714;
        public const uint CMD_77_3 = 19715;
        public const uint CMD_77_4 = 19716;
        public const uint CMD_77_5 = 19717;
        public const uint CMD_77_6 = 19718;
        public const uint CMD_77_7 = 19719;
        public const uint CMD_77_8 = 19720;
        public const uint CMD_77_9 = 19721;
        public const uint CMD_77_10 = 19722;
        public const uint CMD_77_11 = 19723;
        public const uint CMD_77_12 = 19724;
        public const uint CMD_77_13 = 19725;
        public const uint CMD_77_14 = 19726;
        public const uint CMD_77_15 = 19727;
        public const uint CMD_77_16 = 19728;
        public const uint CMD_77_17 = 19729;
        public const uint CMD_77_18 = 19730;
        public const uint CMD_77_19 = 19731;
        public const uint CMD_77_20 = 19732;
        public const uint CMD_77_21 = 19733;
        public const uint CMD_77_22 = 19734;
        public const uint CMD_77_23 = 19735;
        public const uint CMD_77_24 = 19736;
        public const uint CMD_77_25 = 19737;
        public const uint CMD_77_26 = 19738;
        public const uint CMD_77_27 = 19739;

        /// <summary>
        /// CMD_77_30 = 19712 + 30 = 19742 follows CMD_77_27 = 19739.
        /// </summary>
        public const uint CMD_77_30 = 19742;
        public const uint CMD_77_31 = 19743;
        public const uint CMD_77_32 = 19744;
        public const uint CMD_77_33 = 19745;
        public const uint CMD_77_34 = 19746;
        public const uint CMD_77_35 = 19747;
        public const uint CMD_77_36 = 19748;
        public const uint CMD_77_37 = 19749;
        public const uint CMD_77_38 = 19750;
        public const uint CMD_77_39 = 19751;

        /* Talk = 78 */
        public const uint CMD_78_1 = 19969;
        /// <summary>
        /// Module 78's base is 78 × 256 = 19968, so CMD_78_2 = 19970.
        /// </summary>
        public const uint CMD_78_2 = 19970;
        public const uint CMD_78_3 = 19971;
        public const uint CMD_78_4 = 19972;

        /* GrowFund = 79 */
        public const uint CMD_79_1 = 20225;
        /// <summary>
        /// Module 79's base is 79 × 256 = 20224, so CMD_79_2 = 20226.
        /// </summary>
        public const uint CMD_79_2 = 20226;
        public const uint CMD_79_3 = 20227;
        public const uint CMD_79_4 = 20228;

        /*FairyTale = 80*/
        public const uint CMD_80_1 = 20481;
        /// <summary>
        /// Module 80's base is 80 × 256 = 20480, or 0x5000, so CMD_80_2 = 20482. The group holds
        /// sub-ids 1–7 and 10–12.
        /// </summary>
        public const uint CMD_80_2 = 20482;
        public const uint CMD_80_3 = 20483;
        public const uint CMD_80_4 = 20484;
        public const uint CMD_80_5 = 20485;
        public const uint CMD_80_6 = 20486;
        public const uint CMD_80_7 = 20487;
        /// <summary>
        /// CMD_80_10 = 20480 + 10 = 20490 follows CMD_80_7 = 20487.
        /// </summary>
        public const uint CMD_80_10 = 20490;
        public const uint CMD_80_11 = 20491;
        public const uint CMD_80_12 = 20492;
        /*BuddhaCat - 81 */
        public const uint CMD_81_1 = 20737;
        /// <summary>
        /// Module 81's base is 81 × 256 = 20736, so CMD_81_2 = 20738, running unbroken to CMD_81_16
        /// = 20752.
        /// </summary>
        public const uint CMD_81_2 = 20738;
        public const uint CMD_81_3 = 20739;
        public const uint CMD_81_4 = 20740;
        public const uint CMD_81_5 = 20741;
        public const uint CMD_81_6 = 20742;
        public const uint CMD_81_7 = 20743;
        public const uint CMD_81_8 = 20744;
        public const uint CMD_81_9 = 20745;
        public const uint CMD_81_10 = 20746;
        public const uint CMD_81_11 = 20747;
        public const uint CMD_81_12 = 20748;
        public const uint CMD_81_13 = 20749;
        public const uint CMD_81_14 = 20750;
        public const uint CMD_81_15 = 20751;
        public const uint CMD_81_16 = 20752;
        /*IdentificationTask - 82*/
        public const uint CMD_82_1 = 20993;
        /// <summary>
        /// Module 82's base is 82 × 256 = 20992, so CMD_82_2 = 20994. The group holds sub-ids 1–12
        /// and 20.
        /// </summary>
        public const uint CMD_82_2 = 20994;
        public const uint CMD_82_3 = 20995;
        public const uint CMD_82_4 = 20996;
        public const uint CMD_82_5 = 20997;
        public const uint CMD_82_6 = 20998;
        public const uint CMD_82_7 = 20999;
        public const uint CMD_82_8 = 21000;
        public const uint CMD_82_9 = 21001;
        public const uint CMD_82_10 = 21002;
        public const uint CMD_82_11 = 21003;
        public const uint CMD_82_12 = 21004;

        /// <summary>
        /// CMD_82_20 = 20992 + 20 = 21012 follows CMD_82_12 = 21004.
        /// </summary>
        public const uint CMD_82_20 = 21012;
        /*SilkSelectionRecharge - 83*/
        public const uint CMD_83_1 = 21249;
        /// <summary>
        /// Module 83's base is 83 × 256 = 21248, so CMD_83_2 = 21250.
        /// </summary>
        public const uint CMD_83_2 = 21250;
        public const uint CMD_83_3 = 21251;
        public const uint CMD_83_4 = 21252;
        public const uint CMD_83_5 = 21253;
        /*AlchemyModul - 84*/
        public const uint CMD_84_1 = 21505;
        /// <summary>
        /// Module 84's base is 84 × 256 = 21504, or 0x5400, so CMD_84_2 = 21506.
        /// </summary>
        public const uint CMD_84_2 = 21506;
        public const uint CMD_84_3 = 21507;
        /*TimesConquestet - 85*/
        public const uint CMD_85_1 = 21761;
        /// <summary>
        /// Module 85's base is 85 × 256 = 21760, so CMD_85_2 = 21762. Sub-id 7 (21767) is
        /// unassigned.
        /// </summary>
        public const uint CMD_85_2 = 21762;
        public const uint CMD_85_3 = 21763;
        public const uint CMD_85_4 = 21764;
        public const uint CMD_85_5 = 21765;
        public const uint CMD_85_6 = 21766;

        /// <summary>
        /// CMD_85_8 = 21760 + 8 = 21768 begins the run to CMD_85_13 = 21773.
        /// </summary>
        public const uint CMD_85_8 = 21768;
        public const uint CMD_85_9 = 21769;
        public const uint CMD_85_10 = 21770;
        public const uint CMD_85_11 = 21771;
        public const uint CMD_85_12 = 21772;
        public const uint CMD_85_13 = 21773;
        /*EliteActivity - 86*/
        public const uint CMD_86_1 = 22017;
        /// <summary>
        /// Module 86's base is 86 × 256 = 22016, so CMD_86_2 = 22018.
        /// </summary>
        public const uint CMD_86_2 = 22018;

        /*Fishing- 87*/
        public const uint CMD_87_1 = 22273;
        /// <summary>
        /// Module 87's base is 87 × 256 = 22272, so CMD_87_2 = 22274.
        /// </summary>
        public const uint CMD_87_2 = 22274;

        /*LoginGift- 88*/
        public const uint CMD_88_1 = 22529;
        /// <summary>
        /// Module 88's base is 88 × 256 = 22528, or 0x5800, so CMD_88_2 = 22530, up to CMD_88_7 =
        /// 22535.
        /// </summary>
        public const uint CMD_88_2 = 22530;
        public const uint CMD_88_3 = 22531;
        public const uint CMD_88_4 = 22532;
        public const uint CMD_88_5 = 22533;
        public const uint CMD_88_6 = 22534;
        public const uint CMD_88_7 = 22535;
        /*FinanceManage- 89*/
        public const uint CMD_89_1 = 22785;
        /// <summary>
        /// Module 89's base is 89 × 256 = 22784, so CMD_89_2 = 22786.
        /// </summary>
        public const uint CMD_89_2 = 22786;
        public const uint CMD_89_3 = 22787;
        public const uint CMD_89_4 = 22788;
        /*Invest- 90*/
        public const uint CMD_90_1 = 23041;
        /// <summary>
        /// Module 90's base is 90 × 256 = 23040, or 0x5A00, so CMD_90_2 = 23042, up to CMD_90_9 =
        /// 23049.
        /// </summary>
        public const uint CMD_90_2 = 23042;
        public const uint CMD_90_3 = 23043;
        public const uint CMD_90_4 = 23044;
        public const uint CMD_90_5 = 23045;
        public const uint CMD_90_6 = 23046;
        public const uint CMD_90_7 = 23047;
        public const uint CMD_90_8 = 23048;
        public const uint CMD_90_9 = 23049;//跨服
        /*RoleExtra- 91*/
        public const uint CMD_91_1 = 23297;
        /// <summary>
        /// Module 91's base is 91 × 256 = 23296, so CMD_91_2 = 23298, running unbroken to CMD_91_18
        /// = 23314.
        /// </summary>
        public const uint CMD_91_2 = 23298;
        public const uint CMD_91_3 = 23299;
        public const uint CMD_91_4 = 23300;
        public const uint CMD_91_5 = 23301;
        public const uint CMD_91_6 = 23302;
        public const uint CMD_91_7 = 23303;
        public const uint CMD_91_8 = 23304;
        public const uint CMD_91_9 = 23305;//跨服
        public const uint CMD_91_10 = 23306;
        public const uint CMD_91_11 = 23307;
        public const uint CMD_91_12 = 23308;
        public const uint CMD_91_13 = 23309;
        public const uint CMD_91_14 = 23310;
        public const uint CMD_91_15 = 23311;
        public const uint CMD_91_16 = 23312;
        public const uint CMD_91_17 = 23313;
        public const uint CMD_91_18 = 23314;
        /*TowerSweep- 92*/
        public const uint CMD_92_1 = 23553;
        /// <summary>
        /// Module 92's base is 92 × 256 = 23552, or 0x5C00, so CMD_92_2 = 23554.
        /// </summary>
        public const uint CMD_92_2 = 23554;
        /*HorrorMaze- 93*/
        public const uint CMD_93_1 = 23809;
        /// <summary>
        /// Module 93's base is 93 × 256 = 23808, so CMD_93_2 = 23810. Sub-ids 4 and 5 (23812 and
        /// 23813) are unassigned.
        /// </summary>
        public const uint CMD_93_2 = 23810;
        public const uint CMD_93_3 = 23811;
        public const uint CMD_93_6 = 23814;
        public const uint CMD_93_7 = 23815;
        public const uint CMD_93_8 = 23816;
        public const uint CMD_93_9 = 23817;
        /*CrossSearch- 94*/
        public const uint CMD_94_1 = 24065;
        /// <summary>
        /// Module 94's base is 94 × 256 = 24064, or 0x5E00, so CMD_94_2 = 24066.
        /// </summary>
        public const uint CMD_94_2 = 24066;
        public const uint CMD_94_3 = 24067;
        public const uint CMD_94_4 = 24068;
        public const uint CMD_94_5 = 24069;
        public const uint CMD_94_6 = 24070;

        /*EqReinjectionModule = 107*/
        public const uint CMD_107_1 = 27393;
        /// <summary>
        /// Module 107's base is 107 × 256 = 27392, or 0x6B00, so CMD_107_2 = 27394. Module numbers
        /// here jump from 94 to 107; only the product with 256 matters.
        /// </summary>
        public const uint CMD_107_2 = 27394;
        public const uint CMD_107_3 = 27395;
        public const uint CMD_107_4 = 27396;
        public const uint CMD_107_5 = 27397;
        public const uint CMD_107_6 = 27398;
        public const uint CMD_107_7 = 27399;
        public const uint CMD_107_8 = 27400;

        /*DaFuHaoModule = 108 */
        public const uint CMD_108_1 = 27649;
        /// <summary>
        /// Module 108's base is 108 × 256 = 27648, or 0x6C00, so CMD_108_2 = 27650.
        /// </summary>
        public const uint CMD_108_2 = 27650;
        public const uint CMD_108_3 = 27651;
        public const uint CMD_108_4 = 27652;
        public const uint CMD_108_5 = 27653;
        public const uint CMD_108_6 = 27654;
        public const uint CMD_108_7 = 27655;

        /*SecretShopModule = 110*/
        public const uint CMD_110_1 = 28161;
        /// <summary>
        /// Module 110's base is 110 × 256 = 28160, or 0x6E00, so CMD_110_2 = 28162. The group holds
        /// sub-ids 1–23 and 30–40.
        /// </summary>
        public const uint CMD_110_2 = 28162;
        public const uint CMD_110_3 = 28163;
        public const uint CMD_110_4 = 28164;
        public const uint CMD_110_5 = 28165;
        public const uint CMD_110_6 = 28166;
        public const uint CMD_110_7 = 28167;
        public const uint CMD_110_8 = 28168;
        public const uint CMD_110_9 = 28169;
        public const uint CMD_110_10 = 28170;
        public const uint CMD_110_11 = 28171;
        public const uint CMD_110_12 = 28172;
        public const uint CMD_110_13 = 28173;
        public const uint CMD_110_14 = 28174;
        public const uint CMD_110_15 = 28175;
        public const uint CMD_110_16 = 28176;
        public const uint CMD_110_17 = 28177;
        public const uint CMD_110_18 = 28178;
        public const uint CMD_110_19 = 28179;
        public const uint CMD_110_20 = 28180;
        public const uint CMD_110_21 = 28181;
        public const uint CMD_110_22 = 28182;
        public const uint CMD_110_23 = 28183;
        /// <summary>
        /// CMD_110_30 = 28160 + 30 = 28190 follows CMD_110_23 = 28183.
        /// </summary>
        public const uint CMD_110_30 = 28190;
        public const uint CMD_110_31 = 28191;
        public const uint CMD_110_32 = 28192;
        public const uint CMD_110_33 = 28193;
        public const uint CMD_110_34 = 28194;
        public const uint CMD_110_35 = 28195;
        public const uint CMD_110_36 = 28196;
        public const uint CMD_110_37 = 28197;
        public const uint CMD_110_38 = 28198;
        public const uint CMD_110_39 = 28199;
        public const uint CMD_110_40 = 28200;
        /*HeroBook=111*/
        public const uint CMD_111_1 = 28417;
        /// <summary>
        /// Module 111's base is 111 × 256 = 28416, or 0x6F00, so CMD_111_2 = 28418.
        /// </summary>
        public const uint CMD_111_2 = 28418;
        public const uint CMD_111_3 = 28419;
        public const uint CMD_111_4 = 28420;
        public const uint CMD_111_5 = 28421;
        public const uint CMD_111_6 = 28422;
        public const uint CMD_111_7 = 28423;
        public const uint CMD_111_8 = 28424;
        public const uint CMD_111_9 = 28425;
        public const uint CMD_111_10 = 28426;
        public const uint CMD_111_11 = 28427;
        public const uint CMD_111_12 = 28428;

        /*DrawCard=112*/
        public const uint CMD_112_1 = 28673;
        /// <summary>
        /// Module 112's base is 112 × 256 = 28672, or 0x7000, so CMD_112_2 = 28674.
        /// </summary>
        public const uint CMD_112_2 = 28674;
        public const uint CMD_112_3 = 28675;
        public const uint CMD_112_4 = 28676;
        public const uint CMD_112_5 = 28677;
        public const uint CMD_112_6 = 28678;

        /*OpenService=113*/
        public const uint CMD_113_1 = 28929;
        /// <summary>
        /// Module 113's base is 113 × 256 = 28928, so CMD_113_2 = 28930, up to CMD_113_9 = 28937.
        /// </summary>
        public const uint CMD_113_2 = 28930;
        public const uint CMD_113_3 = 28931;
        public const uint CMD_113_4 = 28932;
        public const uint CMD_113_5 = 28933;
        public const uint CMD_113_6 = 28934;
        public const uint CMD_113_7 = 28935;
        public const uint CMD_113_8 = 28936;
        public const uint CMD_113_9 = 28937;

        /*GuildCheckIn=114*/
        public const uint CMD_114_1 = 29185;

        /*SwitchNew=115*/
        public const uint CMD_115_1 = 29441;
        /// <summary>
        /// Module 115's base is 115 × 256 = 29440, so CMD_115_2 = 29442. The single module-114 code
        /// just above is 114 × 256 + 1 = 29185.
        /// </summary>
        public const uint CMD_115_2 = 29442;
        public const uint CMD_115_3 = 29443;
        public const uint CMD_115_4 = 29444;
        public const uint CMD_115_5 = 29445;
        public const uint CMD_115_6 = 29446;
        public const uint CMD_115_7 = 29447;
        public const uint CMD_115_8 = 29448;
        public const uint CMD_115_9 = 29449;
        /// <summary>
        /// CMD_115_20 = 29440 + 20 = 29460 follows CMD_115_9 = 29449.
        /// </summary>
        public const uint CMD_115_20 = 29460;
        public const uint CMD_115_21 = 29461;
        public const uint CMD_115_22 = 29462;
        /// <summary>
        /// CMD_115_30 = 29440 + 30 = 29470. The missing space before the equals sign does not
        /// affect the value.
        /// </summary>
        public const uint CMD_115_30= 29470;
        /*HeroBattle = 116*/
        public const uint CMD_116_1 = 29697;
        /// <summary>
        /// Module 116's base is 116 × 256 = 29696, or 0x7400, so CMD_116_2 = 29698.
        /// </summary>
        public const uint CMD_116_2 = 29698;
        public const uint CMD_116_3 = 29699;
        public const uint CMD_116_4 = 29700;
        public const uint CMD_116_5 = 29701;
        public const uint CMD_116_6 = 29702;
        public const uint CMD_116_7 = 29703;
        public const uint CMD_116_8 = 29704;
        public const uint CMD_116_9 = 29705;

        /*CarbonRefresh=117*/
        public const uint CMD_117_0 = 29952;
        /// <summary>
        /// Module 117's base is 117 × 256 = 29952, or 0x7500. CMD_117_0 equals that base, and
        /// sub-ids run 0–21 and 23–26.
        /// </summary>
        public const uint CMD_117_1 = 29953;
        public const uint CMD_117_2 = 29954;
        public const uint CMD_117_3 = 29955;
        public const uint CMD_117_4 = 29956;
        public const uint CMD_117_5 = 29957;
        public const uint CMD_117_6 = 29958;
        public const uint CMD_117_7 = 29959;
        public const uint CMD_117_8 = 29960;
        public const uint CMD_117_9 = 29961;
        public const uint CMD_117_10 = 29962;
        public const uint CMD_117_11 = 29963;
        public const uint CMD_117_12 = 29964;
        public const uint CMD_117_13 = 29965;
        public const uint CMD_117_14 = 29966;
        public const uint CMD_117_15 = 29967;
        public const uint CMD_117_16 = 29968;
        public const uint CMD_117_17 = 29969;
        public const uint CMD_117_18 = 29970;
        public const uint CMD_117_19= 29971;
        public const uint CMD_117_20 = 29972;
        public const uint CMD_117_21 = 29973;
        /// <summary>
        /// CMD_117_23 = 29952 + 23 = 29975 follows CMD_117_21 = 29973; 29974 is unassigned.
        /// </summary>
        public const uint CMD_117_23 = 29975;
        public const uint CMD_117_24 = 29976;
        public const uint CMD_117_25 = 29977;
        public const uint CMD_117_26 = 29978;

        /*Zodiac=118 占星台*/
        public const uint CMD_118_1 = 30209;
        /// <summary>
        /// Module 118's base is 118 × 256 = 30208, or 0x7600, so CMD_118_2 = 30210.
        /// </summary>
        public const uint CMD_118_2 = 30210;
        public const uint CMD_118_3 = 30211;
        public const uint CMD_118_4 = 30212;
        public const uint CMD_118_5 = 30213;

        /*DivineJourn=119 卡牌福利*/
        public const uint CMD_119_1 = 30465;
        /// <summary>
        /// Module 119's base is 119 × 256 = 30464, so CMD_119_2 = 30466.
        /// </summary>
        public const uint CMD_119_2 = 30466;
        public const uint CMD_119_3 = 30467;
        public const uint CMD_119_4 = 30468;
        public const uint CMD_119_5 = 30469;

        /*DarkAttack=120 黑暗律动*/
        public const uint CMD_120_1 = 30721;
        /// <summary>
        /// Module 120's base is 120 × 256 = 30720, or 0x7800, so CMD_120_2 = 30722.
        /// </summary>
        public const uint CMD_120_2 = 30722;
        public const uint CMD_120_3 = 30723;
        public const uint CMD_120_4 = 30724;
        public const uint CMD_120_5 = 30725;
        public const uint CMD_120_6 = 30726;
        public const uint CMD_120_7 = 30727;

        /*LightSquad=121 光耀战队*/
        public const uint CMD_121_1 = 30977;
        /// <summary>
        /// Module 121's base is 121 × 256 = 30976, so CMD_121_2 = 30978.
        /// </summary>
        public const uint CMD_121_2 = 30978;
        public const uint CMD_121_3 = 30979;
        public const uint CMD_121_4 = 30980;
        public const uint CMD_121_5 = 30981;
        public const uint CMD_121_6 = 30982;

        /*DarkAttack=122 圣兽神殿*/
        public const uint CMD_122_1 = 31233;
        /// <summary>
        /// Module 122's base is 122 × 256 = 31232, or 0x7A00, so CMD_122_2 = 31234. These codes
        /// differ from module 120's in the high byte.
        /// </summary>
        public const uint CMD_122_2 = 31234;
        public const uint CMD_122_3 = 31235;
        public const uint CMD_122_4 = 31236;

        /*HuntMystery=123 探秘寻宝*/
        public const uint CMD_123_1 = 31489;
        /// <summary>
        /// Module 123's base is 123 × 256 = 31488, so CMD_123_2 = 31490.
        /// </summary>
        public const uint CMD_123_2 = 31490;
        public const uint CMD_123_3 = 31491;
        public const uint CMD_123_4 = 31492;
        public const uint CMD_123_5 = 31493;
        public const uint CMD_123_6 = 31494;
        public const uint CMD_123_7 = 31495;
        public const uint CMD_123_8 = 31496;

        /*GodSimulator=124 神兽模拟器*/
        public const uint CMD_124_1 = 31745;
        /// <summary>
        /// Module 124's base is 124 × 256 = 31744, or 0x7C00, so CMD_124_2 = 31746, up to
        /// CMD_124_13 = 31757.
        /// </summary>
        public const uint CMD_124_2 = 31746;
        public const uint CMD_124_3 = 31747;
        public const uint CMD_124_4 = 31748;
        public const uint CMD_124_5 = 31749;
        public const uint CMD_124_6 = 31750;
        public const uint CMD_124_7 = 31751;
        public const uint CMD_124_8 = 31752;
        public const uint CMD_124_9= 31753;
        public const uint CMD_124_10 = 31754;
        public const uint CMD_124_11 = 31755;
        public const uint CMD_124_12 = 31756;
        public const uint CMD_124_13 = 31757;

        /*Culture=125 秘典*/
        public const uint CMD_125_1 = 32001;
        /// <summary>
        /// Module 125's base is 125 × 256 = 32000, so CMD_125_2 = 32002.
        /// </summary>
        public const uint CMD_125_2 = 32002;
        public const uint CMD_125_3 = 32003;
        public const uint CMD_125_4 = 32004;
        public const uint CMD_125_5 = 32005;
        public const uint CMD_125_6 = 32006;
        public const uint CMD_125_7 = 32007;
        public const uint CMD_125_8 = 32008;
        public const uint CMD_125_9 = 32009;
        public const uint CMD_125_10 = 32010;
        public const uint CMD_125_11 = 32011;
        public const uint CMD_125_12 = 32012;

        /*FlowerRanking=126 鲜花榜*/
        public const uint CMD_126_1 = 32257;
        /// <summary>
        /// Module 126's base is 126 × 256 = 32256, or 0x7E00, so CMD_126_2 = 32258.
        /// </summary>
        public const uint CMD_126_2 = 32258;
        public const uint CMD_126_3 = 32259;

        /*AllianPlugIn=127 联盟插件*/
        public const uint CMD_127_1 = 32513;
        /// <summary>
        /// Module 127's base is 127 × 256 = 32512, or 0x7F00. CMD_127_13 = 32525 is the last code
        /// in the class at or below 32767, the largest signed 16-bit value.
        /// </summary>
        public const uint CMD_127_2 = 32514;
        public const uint CMD_127_3 = 32515;
        public const uint CMD_127_4 = 32516;
        public const uint CMD_127_5 = 32517;
        public const uint CMD_127_6 = 32518;
        public const uint CMD_127_7 = 32519;
        public const uint CMD_127_8 = 32520;
        public const uint CMD_127_9 = 32521;
        public const uint CMD_127_10 = 32522;
        public const uint CMD_127_11 = 32523;
        public const uint CMD_127_12 = 32524;
        public const uint CMD_127_13 = 32525;
        /*NewFate=128 新命运*/
        public const uint CMD_128_1 = 32769;
        /// <summary>
        /// Module 128's base is 128 × 256 = 32768, or 0x8000, so CMD_128_2 = 32770. Every code from
        /// this module on is above 32767.
        /// </summary>
        public const uint CMD_128_2 = 32770;
        public const uint CMD_128_3 = 32771;
        public const uint CMD_128_4 = 32772;

        /*PrayCulture=129 祈星秘典*/
        public const uint CMD_129_1 = 33025;
        /// <summary>
        /// Module 129's base is 129 × 256 = 33024, so CMD_129_2 = 33026.
        /// </summary>
        public const uint CMD_129_2 = 33026;
        public const uint CMD_129_3 = 33027;
        public const uint CMD_129_4 = 33028;

        /*JJC=130*/
        public const uint CMD_130_1 = 33281;
        /// <summary>
        /// Module 130's base is 130 × 256 = 33280, so CMD_130_2 = 33282. Sub-id 5 (33285) is
        /// unassigned.
        /// </summary>
        public const uint CMD_130_2 = 33282;
        public const uint CMD_130_3 = 33283;
        public const uint CMD_130_4 = 33284;
        
        /// <summary>
        /// CMD_130_6 = 33280 + 6 = 33286.
        /// </summary>
        public const uint CMD_130_6 = 33286;

        /*Union=131 玩法汇总*/
        public const uint CMD_131_1 = 33537;
        /// <summary>
        /// Module 131's base is 131 × 256 = 33536, so CMD_131_2 = 33538.
        /// </summary>
        public const uint CMD_131_2 = 33538;
        public const uint CMD_131_3 = 33539;
        public const uint CMD_131_4 = 33540;
        public const uint CMD_131_5 = 33541;
        public const uint CMD_131_6 = 33542;
        /*CatchingSacred = 132 圣兽争夺战*/
        public const uint CMD_132_1 = 33793;
        /// <summary>
        /// Module 132's base is 132 × 256 = 33792, so CMD_132_2 = 33794. The group holds sub-ids
        /// 1–3, 10 and 11.
        /// </summary>
        public const uint CMD_132_2 = 33794;
        public const uint CMD_132_3 = 33795;

        /// <summary>
        /// CMD_132_10 = 33792 + 10 = 33802.
        /// </summary>
        public const uint CMD_132_10 = 33802;
        public const uint CMD_132_11 = 33803;

        /*TenSoulGenerals = 133 十魂将*/
        public const uint CMD_133_1 = 34049;
        
        /// <summary>
        /// Module 133's base is 133 × 256 = 34048, so CMD_133_3 = 34051; sub-id 2 (34050) is
        /// unassigned.
        /// </summary>
        public const uint CMD_133_3 = 34051;
        public const uint CMD_133_4 = 34052;
        public const uint CMD_133_5 = 34053;
        public const uint CMD_133_6 = 34054;

        /* TeleportToken=134 传送令牌 */
        public const uint CMD_134_1 = 34305;
        /// <summary>
        /// Module 134's base is 134 × 256 = 34304, so CMD_134_2 = 34306.
        /// </summary>
        public const uint CMD_134_2 = 34306;
        public const uint CMD_134_3 = 34307;

        /*Holyspirit=135 秘境圣灵*/
        public const uint CMD_135_1 = 34561;
        /// <summary>
        /// Module 135's base is 135 × 256 = 34560, so CMD_135_3 = 34563; sub-id 2 (34562) is
        /// unassigned.
        /// </summary>
        public const uint CMD_135_3 = 34563;
        public const uint CMD_135_4 = 34564;
        public const uint CMD_135_5 = 34565;
        public const uint CMD_135_6 = 34566;
        public const uint CMD_135_7 = 34567;
        public const uint CMD_135_8 = 34568;
        public const uint CMD_135_9 = 34569;
        public const uint CMD_135_10 = 34570;

        /*RapidMelody=136 快e搜查找人*/
        public const uint CMD_136_1 = 34817;
        /// <summary>
        /// Module 136's base is 136 × 256 = 34816, or 0x8800, so CMD_136_2 = 34818.
        /// </summary>
        public const uint CMD_136_2 = 34818;
        public const uint CMD_136_3 = 34819;
        public const uint CMD_136_4 = 34820;
        public const uint CMD_136_5 = 34821;
        public const uint CMD_136_6 = 34822;

        /*CrossActivity=137 跨服活动*/
        public const uint CMD_137_1 = 35073;
        /// <summary>
        /// Module 137's base is 137 × 256 = 35072, so CMD_137_2 = 35074, running unbroken to
        /// CMD_137_15 = 35087.
        /// </summary>
        public const uint CMD_137_2 = 35074;
        public const uint CMD_137_3 = 35075;
        public const uint CMD_137_4 = 35076;
        public const uint CMD_137_5 = 35077;
        public const uint CMD_137_6 = 35078;
        public const uint CMD_137_7 = 35079;
        public const uint CMD_137_8 = 35080;
        public const uint CMD_137_9 = 35081;
        public const uint CMD_137_10 = 35082;
        public const uint CMD_137_11 = 35083;
        public const uint CMD_137_12 = 35084;
        public const uint CMD_137_13 = 35085;
        public const uint CMD_137_14 = 35086;
        public const uint CMD_137_15 = 35087;
        /*TreasureMap=138 寻宝活动*/
        public const uint CMD_138_1 = 35329;
        /// <summary>
        /// Module 138's base is 138 × 256 = 35328, so CMD_138_2 = 35330.
        /// </summary>
        public const uint CMD_138_2 = 35330;
        public const uint CMD_138_3 = 35331;
        public const uint CMD_138_4 = 35332;

        /* WisdomShows=139 智慧秀 活动*/
        public const uint CMD_139_1 = 35585;
        /// <summary>
        /// Module 139's base is 139 × 256 = 35584, so CMD_139_2 = 35586.
        /// </summary>
        public const uint CMD_139_2 = 35586;
        public const uint CMD_139_3 = 35587;
        public const uint CMD_139_4 = 35588;

        /* Fusion=140 融合系统*/
        public const uint CMD_140_1 = 35841;
        /// <summary>
        /// Module 140's base is 140 × 256 = 35840, or 0x8C00, so CMD_140_2 = 35842.
        /// </summary>
        public const uint CMD_140_2 = 35842;
        public const uint CMD_140_3 = 35843;
        public const uint CMD_140_4 = 35844;

        /*DailyTimes=141 日常玩法次数*/
        public const uint CMD_141_1 = 36097;
        /// <summary>
        /// Module 141's base is 141 × 256 = 36096, so CMD_141_2 = 36098.
        /// </summary>
        public const uint CMD_141_2 = 36098;
        public const uint CMD_141_3 = 36099;
        public const uint CMD_141_4 = 36100;
        public const uint CMD_141_5 = 36101;

        /*EqCombat=142 装备合成*/
        public const uint CMD_142_1 = 36353;
        /// <summary>
        /// Module 142's base is 142 × 256 = 36352, so CMD_142_2 = 36354, up to CMD_142_10 = 36362.
        /// </summary>
        public const uint CMD_142_2 = 36354;
        public const uint CMD_142_3 = 36355;
        public const uint CMD_142_4 = 36356;
        public const uint CMD_142_5 = 36357;
        public const uint CMD_142_6 = 36358;
        public const uint CMD_142_7 = 36359;
        public const uint CMD_142_8 = 36360;
        public const uint CMD_142_9 = 36361;
        public const uint CMD_142_10 = 36362;

        /* SoulRouting=143 元神璀璨*/
        public const uint CMD_143_1 = 36609;
        /// <summary>
        /// Module 143's base is 143 × 256 = 36608, so CMD_143_2 = 36610.
        /// </summary>
        public const uint CMD_143_2 = 36610;
        /// <summary>
        /// FISHGOANGLING and FISHHOOK hold the same values as CMD_143_1 and CMD_143_2. As with the
        /// module-8 aliases, one switch cannot list both names of a pair as case labels, and a pair
        /// must be changed together to stay equal.
        /// </summary>
        public const uint FISHGOANGLING = 36609; // 143_1
        public const uint FISHHOOK = 36610; // 143_2

        /*CrossRecharge=144 跨服充值*/
        public const uint CMD_144_1 = 36865;
        /// <summary>
        /// Module 144's base is 144 × 256 = 36864, or 0x9000, so CMD_144_2 = 36866.
        /// </summary>
        public const uint CMD_144_2 = 36866;

        /*SlaughterLord=145 屠魔勇士*/
        public const uint CMD_145_1 = 37121;
        /// <summary>
        /// Module 145's base is 145 × 256 = 37120, so CMD_145_2 = 37122, up to CMD_145_7 = 37127.
        /// </summary>
        public const uint CMD_145_2 = 37122;
        public const uint CMD_145_3 = 37123;
        public const uint CMD_145_4 = 37124;
        public const uint CMD_145_5 = 37125;
        public const uint CMD_145_6 = 37126;
        public const uint CMD_145_7 = 37127;

        /*PitBoss=146 屠魔少主*/
        public const uint CMD_146_1 = 37377;
        /// <summary>
        /// Module 146's base is 146 × 256 = 37376, so CMD_146_2 = 37378.
        /// </summary>
        public const uint CMD_146_2 = 37378;
        public const uint CMD_146_3 = 37379;
        public const uint CMD_146_4 = 37380;

        /*GodPrayer=147 神降祈愿*/
        public const uint CMD_147_1 = 37633;
        /// <summary>
        /// Module 147's base is 147 × 256 = 37632, so CMD_147_2 = 37634.
        /// </summary>
        public const uint CMD_147_2 = 37634;
        public const uint CMD_147_3 = 37635;

        /* Chief= 148 酋长*/
        public const uint CMD_148_1 = 37889;
        /// <summary>
        /// Module 148's base is 148 × 256 = 37888, or 0x9400, so CMD_148_2 = 37890.
        /// </summary>
        public const uint CMD_148_2 = 37890;
        public const uint CMD_148_3 = 37891;
        public const uint CMD_148_4 = 37892;
        public const uint CMD_148_5 = 37893;
        public const uint CMD_148_6 = 37894;
        public const uint CMD_148_7 = 37895;

        /* 149 副本准备 */
        public const uint CMD_149_1 = 38145;
        /// <summary>
        /// Module 149's base is 149 × 256 = 38144, so CMD_149_2 = 38146.
        /// </summary>
        public const uint CMD_149_2 = 38146;
        public const uint CMD_149_3 = 38147;

        /* 150 QueenTaskModule */
        public const uint CMD_150_1 = 38401;
        /// <summary>
        /// Module 150's base is 150 × 256 = 38400, or 0x9600, so CMD_150_2 = 38402, up to CMD_150_9
        /// = 38409.
        /// </summary>
        public const uint CMD_150_2 = 38402;
        public const uint CMD_150_3 = 38403;
        public const uint CMD_150_4 = 38404;
        public const uint CMD_150_5 = 38405;
        public const uint CMD_150_6 = 38406;
        public const uint CMD_150_7 = 38407;
        public const uint CMD_150_8 = 38408;
        public const uint CMD_150_9 = 38409;

        /* 步骤触发模块 151StepTriggerModule */
        public const uint CMD_151_1 = 38657;
        /// <summary>
        /// Module 151's base is 151 × 256 = 38656, so CMD_151_2 = 38658.
        /// </summary>
        public const uint CMD_151_2 = 38658;
        public const uint CMD_151_3 = 38659;
        public const uint CMD_151_4 = 38660;
        public const uint CMD_151_5 = 38661;
        public const uint CMD_151_6 = 38662;
        public const uint CMD_151_7 = 38663;
        public const uint CMD_151_8 = 38664;

        /* 授权号 */
        public const uint CMD_152_1 = 38913;
        /// <summary>
        /// Module 152's base is 152 × 256 = 38912, or 0x9800, so CMD_152_2 = 38914. Sub-ids 1 to 40
        /// are all present, ending at CMD_152_40 = 38952.
        /// </summary>
        public const uint CMD_152_2 = 38914;
        public const uint CMD_152_3 = 38915;
        public const uint CMD_152_4 = 38916;
        public const uint CMD_152_5 = 38917;
        public const uint CMD_152_6 = 38918;
        public const uint CMD_152_7 = 38919;
        public const uint CMD_152_8 = 38920;
        public const uint CMD_152_9 = 38921;
        public const uint CMD_152_10 = 38922;
        public const uint CMD_152_11 = 38923;
        public const uint CMD_152_12 = 38924;
        public const uint CMD_152_13 = 38925;
        public const uint CMD_152_14 = 38926;
        public const uint CMD_152_15 = 38927;
        public const uint CMD_152_16 = 38928;
        public const uint CMD_152_17 = 38929;
        public const uint CMD_152_18 = 38930;
        public const uint CMD_152_19 = 38931;
        public const uint CMD_152_20 = 38932;
        public const uint CMD_152_21 = 38933;
        public const uint CMD_152_22 = 38934;
        public const uint CMD_152_23 = 38935;
        public const uint CMD_152_24 = 38936;
        public const uint CMD_152_25 = 38937;
        public const uint CMD_152_26 = 38938;
        public const uint CMD_152_27 = 38939;
        public const uint CMD_152_28 = 38940;
        public const uint CMD_152_29 = 38941;
        public const uint CMD_152_30 = 38942;
        public const uint CMD_152_31 = 38943;
        public const uint CMD_152_32 = 38944;
        public const uint CMD_152_33 = 38945;
        public const uint CMD_152_34 = 38946;
        public const uint CMD_152_35 = 38947;
        public const uint CMD_152_36 = 38948;
        public const uint CMD_152_37 = 38949;
        public const uint CMD_152_38 = 38950;
        public const uint CMD_152_39 = 38951;
        public const uint CMD_152_40 = 38952;

        /*宝石迭代*/
        public const uint CMD_153_1 = 39169;
        /// <summary>
        /// Module 153's base is 153 × 256 = 39168, or 0x9900, so CMD_153_2 = 39170.
        /// </summary>
        public const uint CMD_153_2 = 39170;

        /*SearchBack召回*/
        public const uint CMD_154_1 = 39425;
        /// <summary>
        /// Module 154's base is 154 × 256 = 39424, so CMD_154_2 = 39426.
        /// </summary>
        public const uint CMD_154_2 = 39426;
        public const uint CMD_154_3 = 39427;
        public const uint CMD_154_4 = 39428;

        /*ThreePeaks巅峰之梦*/
        public const uint CMD_156_1 = 39937;
        /// <summary>
        /// Module 156's base is 156 × 256 = 39936, or 0x9C00, so CMD_156_2 = 39938. It is declared
        /// before module 155, but declaration order has no effect on const values.
        /// </summary>
        public const uint CMD_156_2 = 39938;
        public const uint CMD_156_3 = 39939;
        public const uint CMD_156_4 = 39940;
        public const uint CMD_156_5 = 39941;
        /* 跨服*/
        public const uint CMD_155_1 = 39681;
        /// <summary>
        /// Module 155's base is 155 × 256 = 39680, or 0x9B00, so CMD_155_2 = 39682. These values
        /// are all below module 156's, even though they are declared after it.
        /// </summary>
        public const uint CMD_155_2 = 39682;
        public const uint CMD_155_3 = 39683;
        public const uint CMD_155_4 = 39684;
        public const uint CMD_155_5 = 39685;
        public const uint CMD_155_6 = 39686;
        public const uint CMD_155_7 = 39687;
        public const uint CMD_155_8 = 39688;
        public const uint CMD_155_9 = 39689;
        public const uint CMD_155_10 = 39690;
        public const uint CMD_155_11 = 39691;
        public const uint CMD_155_12 = 39692;

        /// <summary>
        /// CMD_155_13 = 39680 + 13 = 39693 continues the run without a gap. The blank line above it
        /// does not affect the value.
        /// </summary>
        public const uint CMD_155_13 = 39693;
        public const uint CMD_155_14 = 39694;
        public const uint CMD_155_15 = 39695;
        public const uint CMD_155_16 = 39696;

        /*RestoreBless恢复祝福值*/
        public const uint CMD_157_1 = 40193;
        /// <summary>
        /// Module 157's base is 157 × 256 = 40192, so CMD_157_2 = 40194, running unbroken to
        /// CMD_157_15 = 40207.
        /// </summary>
        public const uint CMD_157_2 = 40194;
        public const uint CMD_157_3 = 40195;
        public const uint CMD_157_4 = 40196;
        public const uint CMD_157_5 = 40197;
        public const uint CMD_157_6 = 40198;
        public const uint CMD_157_7 = 40199;
        public const uint CMD_157_8 = 40200;

        /// <summary>
        /// CMD_157_9 = 40192 + 9 = 40201. The missing space before the equals sign is only
        /// formatting.
        /// </summary>
        public const uint CMD_157_9= 40201;
        public const uint CMD_157_10 = 40202;
        public const uint CMD_157_11 = 40203;
        public const uint CMD_157_12= 40204;
        public const uint CMD_157_13 = 40205;
        public const uint CMD_157_14 = 40206;
        public const uint CMD_157_15 = 40207;

        /*HideWings隐藏翅膀*/
        public const uint CMD_158_1 = 40449;
        /*团队挑战回忆录*/
        public const uint CMD_159_1 = 40705;
        /// <summary>
        /// Module 159's base is 159 × 256 = 40704, or 0x9F00, so CMD_159_2 = 40706. The single
        /// module-158 code above is 158 × 256 + 1 = 40449.
        /// </summary>
        public const uint CMD_159_2 = 40706;
        public const uint CMD_159_3 = 40707;
        public const uint CMD_159_4 = 40708;
        /*玩法汇总*/
        public const uint CMD_160_1 = 40961;
        /// <summary>
        /// Module 160's base is 160 × 256 = 40960, or 0xA000, so CMD_160_2 = 40962, running
        /// unbroken to CMD_160_18 = 40978.
        /// </summary>
        public const uint CMD_160_2 = 40962;
        public const uint CMD_160_3 = 40963;
        public const uint CMD_160_4 = 40964;
        public const uint CMD_160_5 = 40965;
        public const uint CMD_160_6 = 40966;
        public const uint CMD_160_7 = 40967;
        public const uint CMD_160_8 = 40968;
        public const uint CMD_160_9 = 40969;
        public const uint CMD_160_10 = 40970;
        public const uint CMD_160_11 = 40971;
        public const uint CMD_160_12 = 40972;
        public const uint CMD_160_13 = 40973;
        public const uint CMD_160_14 = 40974;
        public const uint CMD_160_15 = 40975;
        public const uint CMD_160_16 = 40976;
        public const uint CMD_160_17 = 40977;
        public const uint CMD_160_18 = 40978;

        /*秘境夺宝 大乱斗*/
        public const uint CMD_161_1 = 41217;
        /// <summary>
        /// Module 161's base is 161 × 256 = 41216, so CMD_161_2 = 41218.
        /// </summary>
        public const uint CMD_161_2 = 41218;
        public const uint CMD_161_3 = 41219;
        public const uint CMD_161_4 = 41220;
        public const uint CMD_161_5 = 41221;

        /* 至尊天赋*/
        public const uint CMD_162_1 = 41473;
        /// <summary>
        /// Module 162's base is 162 × 256 = 41472, so CMD_162_2 = 41474.
        /// </summary>
        public const uint CMD_162_2 = 41474;
        public const uint CMD_162_3 = 41475;

        /***预留兑换****/
        public const uint CMD_163_1 = 41729;
        /// <summary>
        /// Module 163's base is 163 × 256 = 41728, or 0xA300, so CMD_163_3 = 41731. The value 41730
        /// (sub-id 2) is unassigned.
        /// </summary>
        public const uint CMD_163_3 = 41731;
        /***每日必做**/
        public const uint CMD_164_1 = 41985;
        /// <summary>
        /// Module 164's base is 164 × 256 = 41984, or 0xA400, so CMD_164_2 = 41986.
        /// </summary>
        public const uint CMD_164_2 = 41986;
        /**聊天炫耀****/
        public const uint CMD_165_1 = 42241;
        /// <summary>
        /// Module 165's base is 165 × 256 = 42240, so CMD_165_2 = 42242, up to CMD_165_5 = 42245.
        /// </summary>
        public const uint CMD_165_2 = 42242;
        public const uint CMD_165_3 = 42243;
        public const uint CMD_165_4 = 42244;
        public const uint CMD_165_5 = 42245;

        /*贵宾入口**/
        public const uint CMD_166_1 = 42497;
        /// <summary>
        /// Module 166's base is 166 × 256 = 42496, or 0xA600, so CMD_166_2 = 42498.
        /// </summary>
        public const uint CMD_166_2 = 42498;
        public const uint CMD_166_3 = 42499;
        /***送神旨意***/
        public const uint CMD_167_1 = 42753;
        /// <summary>
        /// Module 167's base is 167 × 256 = 42752, so CMD_167_2 = 42754.
        /// </summary>
        public const uint CMD_167_2 = 42754;
        public const uint CMD_167_3 = 42755;
        /***成就系统***/
        public const uint CMD_169_1 = 43265;
        /// <summary>
        /// Module 169's base is 169 × 256 = 43264, or 0xA900, so CMD_169_2 = 43266.
        /// </summary>
        public const uint CMD_169_2 = 43266;
        public const uint CMD_169_3 = 43267;
        public const uint CMD_169_4 = 43268;
        public const uint CMD_169_5 = 43269;
        /** //烟雾排行  **/
        public const uint CMD_170_1 = 43521;
        /// <summary>
        /// Module 170's base is 170 × 256 = 43520, or 0xAA00, so CMD_170_2 = 43522.
        /// </summary>
        public const uint CMD_170_2 = 43522;
        public const uint CMD_170_3 = 43523;
        /** ///寻访系统  **/
        public const uint CMD_171_1 = 43777;
        /// <summary>
        /// Module 171's base is 171 × 256 = 43776, or 0xAB00, so CMD_171_2 = 43778. CMD_171_8 =
        /// 43784 is the largest value in the class, still under 65536.
        /// </summary>
        public const uint CMD_171_2 = 43778;
        public const uint CMD_171_3 = 43779;
        public const uint CMD_171_4 = 43780;
        public const uint CMD_171_5 = 43781;
        public const uint CMD_171_6 = 43782;
        public const uint CMD_171_7 = 43783;
        public const uint CMD_171_8 = 43784;
    }
}
