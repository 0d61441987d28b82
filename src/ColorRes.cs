/*
 * Fixed colour tables, written as 0–255 RGB values divided by 255 to fit Unity's 0–1 range. Three
 * 6 by 4 tables give the default melee, gun and armour colours, indexed [row, column], and an
 * eight-entry panel is indexed by the COLOR_ constants. Every entry has alpha 1, so all of them
 * are fully opaque. All fields are static and shared, so writing an element changes it for every
 * reader.
 */
using UnityEngine;

/// <summary>
/// Has only static members, so it is used through the class name and no instance is needed.
/// </summary>
public class ColorRes
{
    /// <summary>
    /// The f suffix makes each division floating point; 143/255 in integers would be 0. For example
    /// 143f/255f ≈ 0.561, 154f/255f ≈ 0.604 and 160f/255f ≈ 0.627. A bare 1 or 0 stands for the 255
    /// or 0 end of the range. Valid indices are rows 0–5 and columns 0–3; anything outside throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static Color[,] myDefaultMeleeColor = {
                            {   new Color(143f/255f,154f/255f,160f/255f,1),     //rgb(143,154,160)
                                new Color(186f/255f,221f/255f,1,1),     //rgb(186,221,255)
                                new Color(93f/255f,160f/255f,160f/255f,1),      //rgb(93,160,160)
                                new Color(255f/255f,134f/255f,0,1)} ,    //rgb(255,134,0)

                            {   new Color(169f/255f,184f/255f,202f/255f,1),       //rgb(169,184,202)
                                new Color(148f/255f,0,0,1),     //rgb(148,0,0)
                                new Color(202f/255f,138f/255f,96f/255f,1),      //rgb(202,138,96)
                                    new Color(6f/255f,63f/255f,0f,1)} ,     //rgb(6,63,0)

                            {   new Color(204f/255f,225f/255f,1,1),      //rgb(204,225,255)
                                new Color(54f/255f,108f/255f,85f/255f,1),     //rgb(54,108,85)
                                new Color(251f/255f,32f/255f,175f/255f,1),      //rgb(251,32,175)
                                new Color(71f/255f,102f/255f,154f/255f,1)} ,    //rgb(71,102,154)

                            {   new Color(151f/255f,159f/255f,177f/255f,1),     //rgb(151,159,177)
                                new Color(173f/255f,156f/255f,1,1),    //rgb(173,156,255)
                                new Color(77f/255f,83f/255f,88f/255f,1),     //rgb(77,83,88)
                                new Color(240f/255f,76f/255f,57f/255f,1 ) } ,    //rgb(240,76,57)

                            {   new Color(134f/255f,138f/255f,156f/255f,1),     //rgb(134,138,156)
                                new Color(255f/255f,0,0,1),     //rgb(255,0,0 
                                new Color(70f/255f,100f/255f,112f/255f,1 ),     //rgb(70,100,112)
                                new Color(176f/255f,181f/255f,198f/255f,1) } ,    //rgb(176,181,198)

                            {   new Color(240f/255f,247f/255f,1,1 ),     //rgb(240,247,255)
                                new Color(1,123f/255f,0,1),     //rgb(255,123,0)
                                new Color(119f/255f,28f/255f,154f/255f,1),      //rgb(119,28,154) 
                                    new Color (68f/255f,89f/255f,49f/255f,1) }  //rgb(68,89,49)

 
                                        };

    /// <summary>
    /// Same 6 by 4 shape as the melee table, so any [row, column] pair valid there is valid here:
    /// GetLength(0) is 6 and GetLength(1) is 4. A rectangular initializer with uneven rows does not
    /// compile, so every row must keep exactly four colours.
    /// </summary>
    public static Color[,] myDefaultGunColor = {
                            {   new Color(135f/255f,145f/255f,147f/255f,1),     //rgb(135,145,147)
                                new Color(91f/255f,94f/255f,97f/255f,1),        //rgb(91,94,97)
                                new Color(164f/255f,78f/255f,78f/255f,1),       //rgb(164,78,78)
                                new Color(1,248f/255f,185f/255f,1) } ,     //rgb(255,248,185)

                            {   new Color(85f/255f,98f/255f,107f/255f,1),       //rgb(85,98,107)
                                new Color(89f/255f,75f/255f,53f/255f,1),        //rgb(89,75,53)
                                new Color(60f/255f,79f/255f,103f/255f,1),       //rgb(60,79,103)
                                new Color(1f,166f/255f,0,1 ) } ,       //rgb(255,166,0)

                            {   new Color(173f/255f,207f/255f,1,1),     //rgb(173,207,255)
                                new Color(64f/255f,68f/255f,76f/255f,1),        //rgb(64,68,76)
                                new Color(1f,1f,1f,1),      //rgb(255,255,255)
                                new Color(160f/255f,1,133f/255f,1)},     //rgb(160,255,133)

                            {   new Color(118f/255f,122f/255f,128f/255f,1),     //rgb(118,122,128)
                                new Color(191f/255f,232f/255f,182f/255f,1),     //rgb(191,232,182) 
                                new Color(61f/255f,75f/255f,99f/255f,1),        //rgb(61,75,99)
                                new Color(101f/255f,86f/255f,78f/255f,1 ) },    //rgb(101,86,78)

                            {   new Color(107f/255f,117f/255f,143f/255f,1),     //rgb(107,117,143)
                                new Color(1,166f/255f,0,1),     //rgb(255,166,0)
                                new Color(65f/255f,85f/255f,108f/255f,1 ),      //rgb(65,85,108)
                                new Color(215f/255f,40f/255f,40f/255f,1) } ,    //rgb(215,40,40)

                            {   new Color(209f/255f,119f/255f,20f/255f,1 ),     //rgb(209,119,20)
                                new Color(1,0,0,1),                             //rgb(255,0,0)
                                new Color(57f/255f,57f/255f,57f/255f,1),              //rgb(57,57,57)
                                new Color(66f/255f,100f/255f,156f/255f,1) } //rgb(66,100,156)

                        };

    /// <summary>
    /// The trailing comma after the last colour of the second row is legal C# and adds no element,
    /// so that row still has four entries. Some trailing comments drop the rgb( prefix but list the
    /// same 0–255 triple that the constructor divides.
    /// </summary>
    public static Color[,] myDefaultArmorColor = {  
                                {   new Color(56f/255f,71f/255f,80f/255f,1),     //rgb(56,71,80)
                                    new Color(186f/255f,181f/255f,240f/255f,1),     //rgb(186,181,240)
                                    new Color(57f/255f,51f/255f,51f/255f,1),    //rgb(57,51,51)
                                    new Color(1,228f/255f,207f/255f,1) },     //rgb(255,228,207)

                                {   new Color(238f/255f,245f/255f,1,1),     //rgb(238,245,255)
                                    new Color(70f/255f,96f/255f,103f/255f,1),     //rgb(70,96,103)
                                    new Color(84f/255f,115f/255f,150f/255f,1),     //rgb(84,115,150)
                                    new Color(77f/255f,150f/255f,175f/255f,1),},    //rgb(77,150,175)

                                {   new Color(209f/255f,17f/255f,17f/255f,1),     //rgb(209,17,17)
                                    new Color(63f/255f,73f/255f,82f/255f,1),     //63,73,82
                                    new Color(81f/255f,67f/255f,86f/255f,1),    //rgb(81,67,86)
                                    new Color(188f/255f,179f/255f,135f/255f,1) },   //rgb(188,179,135)

                                {   new Color(213f/255f,241f/255f,1,1),     //rgb(213,241,255)
                                    new Color(44f/255f,47f/255f,59f/255f,1),     //44,47,59
                                    new Color(79f/255f,94f/255f,114f/255f,1),    //rgb(79,94,114)
                                    new Color(198f/255f,194f/255f,157f/255f,1) },   //rgb(198,194,157)

                                {   new Color(200f/255f,189f/255f,152f/255f,1),     //rgb(200,189,152)
                                    new Color(75f/255f,78f/255f,82f/255f,1),     //rgb(75,78,82)
                                    new Color(186f/255f,211f/255f,170f/255f,1),    //rgb(186,211,170)
                                    new Color(204f/255f,215f/255f,219f/255f,1) },   //rgb(204,215,219)

                                {   new Color(183f/255f,213f/255f,204f/255f,1),     //rgb(183,213,204)
                                    new Color(152f/255f,152f/255f,152f/255f,1),     //152,152,152
                                    new Color(72f/255f,65f/255f,65f/255f,1),    //rgb(72,65,65)
                                    new Color(52f/255f,62f/255f,84f/255f,1 )}   //rgb(52,62,84)
                           };

    /// <summary>
    /// Indices into myColorPanel, 0 through 7 in panel order; for example myColorPanel[COLOR_WHITE]
    /// is element 7, Color(1,1,1,1). These are static int fields, not const, so they cannot serve
    /// as switch case labels.
    /// </summary>
    public static int COLOR_RED = 0;
    public static int COLOR_ORANGE = 1;
    public static int COLOR_YELLOW = 2;
    public static int COLOR_GREEN = 3;
    public static int COLOR_LBLUE = 4;
    public static int COLOR_BLUE = 5;
    public static int COLOR_VIOLET = 6;
    /// <summary>
    /// As the highest index, 7, one less than the panel length of 8, this lets a loop from 0 to
    /// COLOR_WHITE inclusive visit every panel colour.
    /// </summary>
    public static int COLOR_WHITE = 7;

    /// <summary>
    /// Eight entries to match COLOR_RED through COLOR_WHITE. Reordering them, or inserting one
    /// before the end, shifts what each constant selects. Index 8 or above throws
    /// IndexOutOfRangeException. For example, entry 1 is (1, 128/255 ≈ 0.502, 0, 1).
    /// </summary>
    public static Color[] myColorPanel = {
                                        new Color(1,24f/255f,24f/255f,1),
			                          	new Color(1,128f/255f,0,1),
			                          	new Color(244f/255f,179f/255f,0,1),
			                          	new Color(36f/255f,240f/255f,86f/255f,1),
			                          	new Color(0,1,1,1),
			                          	new Color(60f/255f,97f/255f,211f/255f,1),
			                          	new Color(240f/255f,21f/255f,209f/255f,1),
                                        new Color(1,1,1,1)};


}
