/*
 * Holds fixed tables of rectangles that split a 640 by 480 coordinate space into 2 to 64 tiles,
 * one table per arrangement. Each table is an array of immutable LayoutPos values, each giving an
 * X, Y origin plus a Width and Height in that space; nothing in this code scales them to another
 * size. In every table whose name starts with A, index 0 holds the largest rectangle or one tied
 * for largest. After it, the other entries run in order of y, then x. The arrays are built once by
 * the static initializer and shared by every reader.
 */
namespace weltedex.ui.services.conference
{
    /// <summary>
    /// The tables are public static fields, not readonly, so every reader gets the same array
    /// instance. Replacing a field or one of its slots changes that arrangement for all users. The
    /// LayoutPos elements themselves cannot be changed. For A-prefixed tables the length is the
    /// name's number plus one (A4_B has 5 entries). For S-prefixed tables it equals the number (S25
    /// has 25).
    /// </summary>
    internal static class ConfComm
    {

        /// <summary>
        /// Two equal 320 by 480 halves at x 0 and x 320. Together they cover the full 640 width
        /// with no overlap.
        /// </summary>
        public static LayoutPos[] Layout_A1_A = new LayoutPos[2]
        {
            new LayoutPos(0,   0 , 320 	, 480 ),
            new LayoutPos(320, 0, 320 	, 480 ),
        };
        

        /// <summary>
        /// Unlike most tables here, this one does not cover the whole space. The 320 by 240 tile is
        /// inset at (32, 98), so it spans x 32 to 352 and y 98 to 338. The two 160 by 120 tiles sit
        /// in a column at x 416, at y 74 and y 242, with a 48-unit gap between them.
        /// </summary>
        public static LayoutPos[] Layout_A2_A = new LayoutPos[3]
        {
            new LayoutPos(32 , 98, 320 	, 240 ),
            new LayoutPos(416, 74, 160 	, 120 ),
            new LayoutPos(416, 242, 160 , 120 ),
        };
        
        /// <summary>
        /// One 320 by 480 tile fills the half at x 0. The other half is split into two 320 by 240
        /// tiles stacked at y 0 and y 240, so the three tiles cover 640 by 480 exactly.
        /// </summary>
        public static LayoutPos[] Layout_A2_B = new LayoutPos[3]
        {
            new LayoutPos(0,   0, 320 , 480 ),
            new LayoutPos(320, 0, 320 , 240 ),
            new LayoutPos(320, 240, 320 , 240 ),
        };

        /// <summary>
        /// A full-width 640 by 240 band at y 0, with two 320 by 240 tiles side by side beneath it
        /// at y 240.
        /// </summary>
        public static LayoutPos[] Layout_A2_C = new LayoutPos[3]
        {
            new LayoutPos(0, 0, 640 	, 240 ),
            new LayoutPos(0, 240, 320	, 240 ),
            new LayoutPos(320, 240, 320 , 240 ),
        };

        /// <summary>
        /// A 2 by 2 grid of 320 by 240 cells listed in order of y, then x. Index 1 is (320, 0) and
        /// index 2 is (0, 240).
        /// </summary>
        public static LayoutPos[] Layout_S4 = new LayoutPos[4]
        {
            new LayoutPos(0,   0, 320 	, 240 ),
            new LayoutPos(320, 0, 320 	, 240 ),
            new LayoutPos(0,   240, 320 , 240 ),
            new LayoutPos(320, 240, 320 , 240 ),
        };

        /// <summary>
        /// Inset like Layout_A2_A. The 320 by 240 tile sits at (32, 98), and three 160 by 120 tiles
        /// are stacked at x 416 with their y at 30, 180 and 330, leaving 30-unit gaps. The last one
        /// ends at y 450, short of 480.
        /// </summary>
        public static LayoutPos[] Layout_A3_A = new LayoutPos[4]
        {
            new LayoutPos(32,  98,  320 , 240 ),
            new LayoutPos(416, 30, 160, 120 ),
            new LayoutPos(416, 180, 160 , 120 ),
            new LayoutPos(416, 330, 160 , 120 ),
        };
        /// <summary>
        /// A 426 by 480 tile at x 0, with three 213 by 160 tiles stacked in the column starting at
        /// x 426. The widths come from 640 split into thirds rounded down: 2 × 213 = 426, and the
        /// column spans x 426 to 639.
        /// </summary>
        public static LayoutPos[] Layout_A3_B = new LayoutPos[4]
        {
            new LayoutPos(0,   0, 426 , 480 ),
            new LayoutPos(426, 0, 213 , 160 ),
            new LayoutPos(426, 160, 213 , 160 ),
            new LayoutPos(426, 320, 213 , 160 ),
        };
        /// <summary>
        /// A full-width 640 by 320 tile at y 0, with three 213 by 160 tiles in a row at y 320,
        /// starting at x 0, 213 and 426.
        /// </summary>
        public static LayoutPos[] Layout_A3_C = new LayoutPos[4]
        {
            new LayoutPos(0,   0, 640 , 320 ),
            new LayoutPos(0, 320, 213 , 160 ),
            new LayoutPos(213, 320, 213 , 160 ),
            new LayoutPos(426, 320, 213 , 160 ),
        };

        /// <summary>
        /// A 480 by 480 square at x 0. Four 160 by 120 tiles are stacked in the remaining 160-wide
        /// column at x 480; 4 × 120 = 480 fills its height.
        /// </summary>
        public static LayoutPos[] Layout_A4_A = new LayoutPos[5]
        {
            new LayoutPos(0, 0, 480 , 480 ),
            new LayoutPos(480, 0, 160 , 120 ),
            new LayoutPos(480, 120, 160 , 120 ),
            new LayoutPos(480, 240, 160 , 120 ),
            new LayoutPos(480, 360, 160 , 120 ),
        };


        /// <summary>
        /// A full-width 640 by 360 tile at y 0, with four 160 by 120 tiles in one row at y 360; 4 ×
        /// 160 = 640 fills the width.
        /// </summary>
        public static LayoutPos[] Layout_A4_B = new LayoutPos[5]
        {
            new LayoutPos(0, 0, 640 , 360 ),
            new LayoutPos(0,     360, 160 , 120 ),
            new LayoutPos(160,   360, 160 , 120 ),
            new LayoutPos(320,   360, 160 , 120 ),
            new LayoutPos(480,   360, 160 , 120 ),
        };

        /// <summary>
        /// Built on a 3 by 3 grid of 213 by 160 cells. Index 0 covers the 2 by 2 block at the
        /// origin (426 by 320), which leaves five cells. Two of them are in the column at x 426 (y
        /// 0 and 160), and the other three form the row at y 320.
        /// </summary>
        public static LayoutPos[] Layout_A5_A = new LayoutPos[6]
        {
            new LayoutPos( 0  ,  0, 426 , 320 ),
            new LayoutPos( 426,  0, 213 , 160 ),
            new LayoutPos( 426, 160, 213 , 160 ),
            new LayoutPos( 0,320, 213 , 160 ),
            new LayoutPos(213,320, 213 , 160 ),
            new LayoutPos(426,320, 213 , 160 ),
        };

        /// <summary>
        /// Index 0 is the 320 by 240 tile at x 320, and index 1 is the equal tile at x 0. The large
        /// tile at index 0 is therefore not the one at the origin. Four 160 by 120 tiles follow in
        /// a row at y 240, leaving y 360 to 480 uncovered.
        /// </summary>
        public static LayoutPos[] Layout_A5_B = new LayoutPos[6]
        {
            new LayoutPos(320,   0, 320 , 240 ),
            new LayoutPos(0, 0, 320 , 240 ),
            new LayoutPos(0,240, 160 , 120 ),
            new LayoutPos(160,240, 160 , 120 ),
            new LayoutPos(320,240, 160 , 120 ),
            new LayoutPos(480,240, 160 , 120 ),
        };

        /// <summary>
        /// Index 0 is a 640 by 160 band across the middle row of a 3 by 3 grid of 213-wide cells,
        /// at y 160. The six remaining 213 by 160 tiles fill the rows at y 0 and y 320, three each.
        /// </summary>
        public static LayoutPos[] Layout_A6_A = new LayoutPos[7]
        {
            new LayoutPos(0, 160 , 640 , 160 ),
            new LayoutPos(0,  0, 213 , 160 ),
            new LayoutPos(213, 0, 213 , 160 ),
            new LayoutPos(426, 0, 213 , 160 ),
            new LayoutPos(0,320, 213 , 160 ),
            new LayoutPos(213, 320, 213 , 160 ),
            new LayoutPos(426, 320, 213 , 160 ),
        };

        /// <summary>
        /// Index 0 is a tall 213 by 480 tile in the middle column at x 213. The six remaining 213
        /// by 160 tiles fill the columns at x 0 and x 426. They are listed in order of y,
        /// alternating between left and right: (0,0), (426,0), (0,160) and so on.
        /// </summary>
        public static LayoutPos[] Layout_A6_B = new LayoutPos[7]
        {
            new LayoutPos(213, 0, 213 , 480 ),
            new LayoutPos(0,  0, 213 , 160 ),
            new LayoutPos(426, 0, 213 , 160 ),
            new LayoutPos(  0,  160, 213 , 160 ),
            new LayoutPos(426, 160, 213 , 160 ),
            new LayoutPos(0,320, 213 , 160 ),
            new LayoutPos(426, 320, 213 , 160 ),
        };

        /// <summary>
        /// Built on a 4 by 4 grid of 160 by 120 cells. Index 0 covers the 3 by 3 block at the
        /// origin (480 by 360), which leaves 16 − 9 = 7 cells. Three are in the column at x 480 (y
        /// 0, 120, 240), and four form the row at y 360.
        /// </summary>
        public static LayoutPos[] Layout_A7_A = new LayoutPos[8]
        {
            new LayoutPos( 0,    0 , 480 , 360 ),
            new LayoutPos( 480,  0 , 160 , 120 ),
            new LayoutPos( 480, 120, 160 , 120 ),
            new LayoutPos( 480, 240, 160 , 120 ),
            new LayoutPos( 0,  360 , 160 , 120 ),
            new LayoutPos(160, 360 , 160 , 120 ),
            new LayoutPos(320, 360 , 160 , 120 ),
            new LayoutPos(480, 360 , 160 , 120 ),
        };

        /// <summary>
        /// A 3 by 3 grid of 213 by 160 cells in order of y, then x. The columns start at x 0, 213
        /// and 426, so the last column ends at x 639.
        /// </summary>
        public static LayoutPos[] Layout_S9 = new LayoutPos[9]
        {
            new LayoutPos(0, 0, 213 , 160 ),
            new LayoutPos(213, 0, 213 , 160 ),
            new LayoutPos(426, 0, 213 , 160 ),
            new LayoutPos(0, 160, 213 , 160 ),
            new LayoutPos(213, 160, 213 , 160 ),
            new LayoutPos(426, 160, 213 , 160 ),
            new LayoutPos(0, 320, 213 , 160 ),
            new LayoutPos(213, 320, 213 , 160 ),
            new LayoutPos(426, 320, 213 , 160 ),
        };

        /// <summary>
        /// Index 0 is a 640 by 240 band through the middle at y 120. Four 160 by 120 tiles form the
        /// row at y 0 and four more the row at y 360, giving 1 + 4 + 4 = 9 entries.
        /// </summary>
        public static LayoutPos[] Layout_A8_A = new LayoutPos[9]
        {
            new LayoutPos( 0,   120, 640 , 240 ),
            new LayoutPos( 0,     0, 160 , 120 ),
            new LayoutPos(160,    0, 160 , 120 ),
            new LayoutPos(320,    0, 160 , 120 ),
            new LayoutPos(480,    0, 160 , 120 ),
            new LayoutPos(0,    360, 160 , 120 ),
            new LayoutPos(160,  360, 160 , 120 ),
            new LayoutPos(320,  360, 160 , 120 ),
            new LayoutPos(480,  360, 160 , 120 ),
        };


        /// <summary>
        /// Index 0 is a 640 by 240 band at y 0. Eight 160 by 120 tiles follow in two rows of four,
        /// at y 240 and y 360.
        /// </summary>
        public static LayoutPos[] Layout_A8_B = new LayoutPos[9]
        {
            new LayoutPos( 0,   0, 640 , 240 ),
            new LayoutPos( 0,  240, 160 , 120 ),
            new LayoutPos( 160,240, 160 , 120 ),
            new LayoutPos( 320,240, 160 , 120 ),
            new LayoutPos( 480,240, 160 , 120 ),
            new LayoutPos( 0,  360, 160 , 120 ),
            new LayoutPos( 160,360, 160 , 120 ),
            new LayoutPos( 320,360, 160 , 120 ),
            new LayoutPos( 480,360, 160 , 120 ),
        };

        /// <summary>
        /// Built on a 5 by 5 grid of 128 by 96 cells. Index 0 covers the 4 by 4 block at the origin
        /// (512 by 384), which leaves 25 − 16 = 9 cells. Four are in the column at x 512 (y 0 to
        /// 288), and five form the row at y 384, including the corner cell at (512, 384).
        /// </summary>
        public static LayoutPos[] Layout_A9_A = new LayoutPos[10]
        {
            new LayoutPos( 0,      0, 512 , 384 ),
            new LayoutPos(512,     0, 128 , 96 ),
            new LayoutPos(512,     96, 128 , 96 ),
            new LayoutPos(512,     192, 128 , 96 ),
            new LayoutPos(512,     288, 128 , 96 ),
            new LayoutPos( 0,      384, 128 , 96 ),
            new LayoutPos( 128,    384, 128 , 96 ),
            new LayoutPos( 256,    384, 128 , 96 ),
            new LayoutPos( 384,    384, 128 , 96 ),
            new LayoutPos( 512,    384, 128 , 96 ),
        };

        /// <summary>
        /// Same top half as Layout_A5_B: index 0 is the 320 by 240 tile at x 320 and index 1 is the
        /// one at x 0. Below them, eight 160 by 120 tiles fill two rows of four, at y 240 and y
        /// 360, so the full 640 by 480 is covered.
        /// </summary>
        public static LayoutPos[] Layout_A9_B = new LayoutPos[10]
        {
            new LayoutPos(320,   0, 320 , 240 ),
            new LayoutPos(0, 0, 320 , 240 ),
            new LayoutPos(0,240, 160 , 120 ),
            new LayoutPos(160,240, 160 , 120 ),
            new LayoutPos(320,240, 160 , 120 ),
            new LayoutPos(480,240, 160 , 120 ),
            new LayoutPos(0,360, 160 , 120 ),
            new LayoutPos(160,360, 160 , 120 ),
            new LayoutPos(320,360, 160 , 120 ),
            new LayoutPos(480,360, 160 , 120 ),
        };

        /// <summary>
        /// Two 320 by 288 tiles fill y 0 to 288, with index 0 at x 320 and index 1 at x 0. Ten 128
        /// by 96 tiles follow in two rows of five, at y 288 and y 384; 288 + 2 × 96 = 480.
        /// </summary>
        public static LayoutPos[] Layout_A11_A = new LayoutPos[12]
        {
            new LayoutPos(320,   0, 320 , 288 ),
            new LayoutPos(0, 0, 320 , 288 ),
            new LayoutPos(0,288, 128, 96 ),
            new LayoutPos(128,288, 128 , 96 ),
            new LayoutPos(256,288, 128 , 96 ),
            new LayoutPos(384,288, 128 , 96 ),
            new LayoutPos(512,288, 128 , 96 ),
            new LayoutPos(0,    384, 128 , 96 ),
            new LayoutPos(128,  384, 128 , 96 ),
            new LayoutPos(256,  384, 128 , 96 ),
            new LayoutPos(384,  384, 128 , 96 ),
            new LayoutPos(512,  384, 128 , 96 ),
        };
        /// <summary>
        /// Built on a 4 by 4 grid of 160 by 120 cells. Index 0 is the 320 by 240 block of the four
        /// centre cells at (160, 120). The twelve ring cells follow in order of y, then x: four at
        /// y 0, the left and right cells at y 120 and y 240, then four at y 360.
        /// </summary>
        public static LayoutPos[] Layout_A12_A = new LayoutPos[13]
        {
            new LayoutPos( 160,   120, 320 , 240 ),
            new LayoutPos( 0,      0, 160 , 120 ),
            new LayoutPos( 160,    0, 160 , 120 ),
            new LayoutPos( 320,    0, 160 , 120 ),
            new LayoutPos( 480,    0, 160 , 120 ),
            new LayoutPos( 0,    120, 160 , 120 ),
            new LayoutPos( 480,  120, 160 , 120 ),
            new LayoutPos( 0,    240, 160 , 120 ),
            new LayoutPos( 480,  240, 160 , 120 ),
            new LayoutPos( 0,    360, 160 , 120 ),
            new LayoutPos(160,   360, 160 , 120 ),
            new LayoutPos(320,   360, 160 , 120 ),
            new LayoutPos(480,   360, 160 , 120 ),
        };

        /// <summary>
        /// A 4 by 4 grid of 160 by 120 cells, listed in order of y, then x, that covers 640 by 480
        /// exactly.
        /// </summary>
        public static LayoutPos[] Layout_S16 = new LayoutPos[16]
        {
            new LayoutPos(0,   0, 160 , 120 ),
            new LayoutPos(160, 0, 160 , 120 ),
            new LayoutPos(320, 0, 160 , 120 ),
            new LayoutPos(480, 0, 160 , 120 ),
            new LayoutPos(0, 120, 160 , 120 ),
            new LayoutPos(160,120, 160 , 120 ),
            new LayoutPos(320,120, 160 , 120 ),
            new LayoutPos(480,120, 160 , 120 ),
            new LayoutPos(0, 240, 160 , 120 ),
            new LayoutPos(160,240, 160 , 120 ),
            new LayoutPos(320,240, 160 , 120 ),
            new LayoutPos(480,240, 160 , 120 ),
            new LayoutPos(0, 360, 160 , 120 ),
            new LayoutPos(160,360, 160 , 120 ),
            new LayoutPos(320,360, 160 , 120 ),
            new LayoutPos(480,360, 160 , 120 ),
        };

        /// <summary>
        /// Built on a 5 by 5 grid of 128 by 96 cells. Index 0 is the centre 3 by 3 block (384 by
        /// 288) at (128, 96), which leaves a ring of 25 − 9 = 16 cells. The ring runs five at y 0,
        /// the cells at x 0 and x 512 for y 96, 192 and 288, then five at y 384.
        /// </summary>
        public static LayoutPos[] Layout_A16_A = new LayoutPos[17]
        {
            new LayoutPos(128 , 96, 384, 288 ),
            new LayoutPos(0   ,  0, 128, 96 ),
            new LayoutPos(128 ,  0, 128, 96 ),
            new LayoutPos(256 ,  0, 128, 96 ),
            new LayoutPos(384 ,  0, 128, 96 ),
            new LayoutPos(512 ,  0, 128, 96 ),
            new LayoutPos(0   , 96, 128, 96 ),
            new LayoutPos(512, 96, 128, 96 ),
            new LayoutPos(0   , 192, 128, 96 ),
            new LayoutPos(512, 192, 128, 96 ),
            new LayoutPos(0   ,  288, 128, 96 ),
            new LayoutPos(512 , 288, 128, 96 ),
            new LayoutPos(0   , 384, 128, 96 ),
            new LayoutPos(128 , 384, 128, 96 ),
            new LayoutPos(256 , 384, 128, 96 ),
            new LayoutPos(384 , 384, 128, 96 ),
            new LayoutPos(512 , 384, 128, 96 ),
        };

        /// <summary>
        /// Built on a 6 by 6 grid of 106 by 80 cells. Index 0 is the centre 4 by 4 block (424 by
        /// 320) at (106, 80), which leaves 36 − 16 = 20 ring cells. The ring runs six at y 0, the
        /// cells at x 0 and x 530 for y 80 to 320, then six at y 400. Since 6 × 106 = 636, the grid
        /// stops at x 636.
        /// </summary>
        public static LayoutPos[] Layout_A20_A = new LayoutPos[21]
        {
            new LayoutPos(106, 80, 424, 320 ),
            new LayoutPos(0   , 0   , 106, 80 ),
            new LayoutPos(106  , 0  , 106, 80 ),
            new LayoutPos(212   , 0  , 106, 80 ),
            new LayoutPos(318   , 0  , 106, 80 ),
            new LayoutPos(424    , 0  , 106, 80 ),
            new LayoutPos(530    , 0  , 106, 80 ),
            new LayoutPos(0    , 80 , 106, 80 ),
            new LayoutPos(530   , 80 , 106, 80 ),
            new LayoutPos(0   , 160, 106, 80 ),
            new LayoutPos(530  , 160, 106, 80 ),
            new LayoutPos(0    , 240 , 106, 80 ),
            new LayoutPos(530   , 240, 106, 80 ),
            new LayoutPos(0    , 320 , 106, 80 ),
            new LayoutPos(530   , 320, 106, 80 ),
            new LayoutPos(0    , 400 , 106, 80 ),
            new LayoutPos(106   , 400, 106, 80 ),
            new LayoutPos(212  , 400 , 106, 80 ),
            new LayoutPos(318   ,400 , 106, 80 ),
            new LayoutPos(424  , 400 , 106, 80 ),
            new LayoutPos(530  , 400 , 106, 80 ),
        };

        /// <summary>
        /// A 5 by 5 grid of 128 by 96 cells in order of y, then x; 5 × 128 = 640 and 5 × 96 = 480
        /// cover the space exactly.
        /// </summary>
        public static LayoutPos[] Layout_S25 = new LayoutPos[25]
        {
            new LayoutPos(0, 0, 128, 96 ),
            new LayoutPos(128, 0, 128, 96 ),
            new LayoutPos(256, 0, 128, 96 ),
            new LayoutPos(384, 0, 128, 96 ),
            new LayoutPos(512, 0, 128, 96 ),
            new LayoutPos(0, 96, 128, 96 ),
            new LayoutPos(128, 96, 128, 96 ),
            new LayoutPos(256, 96, 128, 96 ),
            new LayoutPos(384, 96, 128, 96 ),
            new LayoutPos(512, 96, 128, 96 ),
            new LayoutPos(0, 192, 128, 96 ),
            new LayoutPos(128, 192, 128, 96 ),
            new LayoutPos(256, 192, 128, 96 ),
            new LayoutPos(384, 192, 128, 96 ),
            new LayoutPos(512, 192, 128, 96 ),
            new LayoutPos(0, 288, 128, 96 ),
            new LayoutPos(128, 288, 128, 96 ),
            new LayoutPos(256, 288, 128, 96 ),
            new LayoutPos(384, 288, 128, 96 ),
            new LayoutPos(512, 288, 128, 96 ),
            new LayoutPos(0, 384, 128, 96 ),
            new LayoutPos(128, 384, 128, 96 ),
            new LayoutPos(256, 384, 128, 96 ),
            new LayoutPos(384, 384, 128, 96 ),
            new LayoutPos(512, 384, 128, 96 ),
        };

        /// <summary>
        /// Built on an 8 by 8 grid of 80 by 60 cells. Index 0 is the centre 6 by 6 block (480 by
        /// 360) at (80, 60), which leaves 64 − 36 = 28 ring cells. The ring runs eight at y 0, the
        /// cells at x 0 and x 560 for y 60 to 360, then eight at y 420.
        /// </summary>
        public static LayoutPos[] Layout_A28_A = new LayoutPos[29]
        {
            new LayoutPos(80, 60, 480, 360 ),
            new LayoutPos(0,   0, 80, 60 ),
            new LayoutPos(80,  0, 80, 60 ),
            new LayoutPos(160, 0, 80, 60 ),
            new LayoutPos(240, 0, 80, 60 ),
            new LayoutPos(320, 0, 80, 60 ),
            new LayoutPos(400, 0, 80, 60 ),
            new LayoutPos(480, 0, 80, 60 ),
            new LayoutPos(560, 0, 80, 60 ),
            new LayoutPos(0,  60, 80, 60 ),
            new LayoutPos(560, 60, 80, 60 ),
            new LayoutPos(0, 120, 80, 60 ),
            new LayoutPos(560, 120, 80, 60 ),
            new LayoutPos(0, 180, 80, 60 ),
            new LayoutPos(560, 180, 80, 60 ),
            new LayoutPos(0, 240, 80, 60 ),
            new LayoutPos(560, 240, 80, 60 ),
            new LayoutPos(0, 300, 80, 60 ),
            new LayoutPos(560, 300, 80, 60 ),
            new LayoutPos(0, 360, 80 , 60 ),
            new LayoutPos(560, 360, 80 , 60 ),
            new LayoutPos(0, 420, 80 , 60 ),
            new LayoutPos(80, 420, 80 , 60 ),
            new LayoutPos(160, 420, 80 , 60 ),
            new LayoutPos(240, 420, 80 , 60 ),
            new LayoutPos(320, 420, 80 , 60 ),
            new LayoutPos(400, 420, 80 , 60 ),
            new LayoutPos(480, 420, 80 , 60 ),
            new LayoutPos(560, 420, 80 , 60 ),
        };

        /// <summary>
        /// A 6 by 6 grid of 106 by 80 cells in order of y, then x. Since 6 × 106 = 636, the last
        /// column ends at x 636 while the rows fill all 480.
        /// </summary>
        public static LayoutPos[] Layout_S36 = new LayoutPos[36]
        {
            new LayoutPos(   0,   0, 106, 80 ),
            new LayoutPos( 106,   0, 106, 80 ),
            new LayoutPos( 212,   0, 106, 80 ),
            new LayoutPos( 318,   0, 106, 80 ),
            new LayoutPos( 424,   0, 106, 80 ),
            new LayoutPos( 530,   0, 106, 80 ),
            new LayoutPos(   0,  80, 106, 80 ),
            new LayoutPos( 106,  80, 106, 80 ),
            new LayoutPos( 212,  80, 106, 80 ),
            new LayoutPos( 318,  80, 106, 80 ),
            new LayoutPos( 424,  80, 106, 80 ),
            new LayoutPos( 530,  80, 106, 80 ),
            new LayoutPos(   0, 160, 106, 80 ),
            new LayoutPos( 106, 160, 106, 80 ),
            new LayoutPos( 212, 160, 106, 80 ),
            new LayoutPos( 318, 160, 106, 80 ),
            new LayoutPos( 424, 160, 106, 80 ),
            new LayoutPos( 530, 160, 106, 80 ),
            new LayoutPos(   0, 240, 106, 80 ),
            new LayoutPos( 106, 240, 106, 80 ),
            new LayoutPos( 212, 240, 106, 80 ),
            new LayoutPos( 318, 240, 106, 80 ),
            new LayoutPos( 424, 240, 106, 80 ),
            new LayoutPos( 530, 240, 106, 80 ),
            new LayoutPos(   0, 320, 106, 80 ),
            new LayoutPos( 106, 320, 106, 80 ),
            new LayoutPos( 212, 320, 106, 80 ),
            new LayoutPos( 318, 320, 106, 80 ),
            new LayoutPos( 424, 320, 106, 80 ),
            new LayoutPos( 530, 320, 106, 80 ),
            new LayoutPos(   0, 400, 106, 80 ),
            new LayoutPos( 106, 400, 106, 80 ),
            new LayoutPos( 212, 400, 106, 80 ),
            new LayoutPos( 318, 400, 106, 80 ),
            new LayoutPos( 424, 400, 106, 80 ),
            new LayoutPos( 530, 400, 106, 80 ),
        };

        /// <summary>
        /// Built on an 8 by 8 grid of 80 by 60 cells. Index 0 is the centre 4 by 4 block (320 by
        /// 240) at (160, 120), which leaves 64 − 16 = 48 cells. The full rows at y 0, 60, 360 and
        /// 420 give 8 each. The rows at y 120 to 300 give 4 each, at x 0, 80, 480 and 560.
        /// </summary>
        public static LayoutPos[] Layout_A48_A = new LayoutPos[49]
        {
            new LayoutPos(160, 120, 320, 240 ),
            new LayoutPos(0,   0, 80, 60 ),
            new LayoutPos(80,  0, 80, 60 ),
            new LayoutPos(160, 0, 80, 60 ),
            new LayoutPos(240, 0, 80, 60 ),
            new LayoutPos(320, 0, 80, 60 ),
            new LayoutPos(400, 0, 80, 60 ),
            new LayoutPos(480, 0, 80, 60 ),
            new LayoutPos(560, 0, 80, 60 ),
            new LayoutPos(0, 60, 80, 60 ),
            new LayoutPos(80, 60, 80, 60 ),
            new LayoutPos(160, 60, 80, 60 ),
            new LayoutPos(240, 60, 80, 60 ),
            new LayoutPos(320, 60, 80, 60 ),
            new LayoutPos(400, 60, 80, 60 ),
            new LayoutPos(480, 60, 80, 60 ),
            new LayoutPos(560, 60, 80, 60 ),
            new LayoutPos(0, 120, 80, 60 ),
            new LayoutPos(80, 120, 80, 60 ),
            new LayoutPos(480, 120, 80, 60 ),
            new LayoutPos(560, 120, 80, 60 ),
            new LayoutPos(0, 180, 80, 60 ),
            new LayoutPos(80, 180, 80, 60 ),
            new LayoutPos(480, 180, 80, 60 ),
            new LayoutPos(560, 180, 80, 60 ),
            new LayoutPos(0, 240, 80, 60 ),
            new LayoutPos( 80, 240, 80, 60 ),
            new LayoutPos( 480, 240, 80, 60 ),
            new LayoutPos( 560, 240, 80, 60 ),
            new LayoutPos( 0, 300, 80, 60 ),
            new LayoutPos( 80, 300, 80, 60 ),
            new LayoutPos( 480, 300, 80, 60 ),
            new LayoutPos( 560, 300, 80, 60 ),
            new LayoutPos( 0, 360, 80 , 60 ),
            new LayoutPos( 80, 360, 80 , 60 ),
            new LayoutPos( 160, 360, 80 , 60 ),
            new LayoutPos( 240, 360, 80 , 60 ),
            new LayoutPos( 320, 360, 80 , 60 ),
            new LayoutPos( 400, 360, 80 , 60 ),
            new LayoutPos( 480, 360, 80 , 60 ),
            new LayoutPos( 560, 360, 80 , 60 ),
            new LayoutPos( 0, 420, 80 , 60 ),
            new LayoutPos( 80, 420, 80 , 60 ),
            new LayoutPos( 160, 420, 80 , 60 ),
            new LayoutPos( 240, 420, 80 , 60 ),
            new LayoutPos( 320, 420, 80 , 60 ),
            new LayoutPos( 400, 420, 80 , 60 ),
            new LayoutPos( 480, 420, 80 , 60 ),
            new LayoutPos( 560, 420, 80 , 60 ),
        };

        /// <summary>
        /// An 8 by 8 grid of 80 by 60 cells in order of y, then x; 8 × 80 = 640 and 8 × 60 = 480
        /// cover the space exactly.
        /// </summary>
        public static LayoutPos[] Layout_S64 = new LayoutPos[64]
        {
            new LayoutPos(0,   0, 80, 60 ),
            new LayoutPos(80,  0, 80, 60 ),
            new LayoutPos(160, 0, 80, 60 ),
            new LayoutPos(240, 0, 80, 60 ),
            new LayoutPos(320, 0, 80, 60 ),
            new LayoutPos(400, 0, 80, 60 ),
            new LayoutPos(480, 0, 80, 60 ),
            new LayoutPos(560, 0, 80, 60 ),
            new LayoutPos(0, 60, 80, 60 ),
            new LayoutPos(80, 60, 80, 60 ),
            new LayoutPos(160, 60, 80, 60 ),
            new LayoutPos(240, 60, 80, 60 ),
            new LayoutPos(320, 60, 80, 60 ),
            new LayoutPos(400, 60, 80, 60 ),
            new LayoutPos(480, 60, 80, 60 ),
            new LayoutPos(560, 60, 80, 60 ),
            new LayoutPos(0, 120, 80, 60 ),
            new LayoutPos(80, 120, 80, 60 ),
            new LayoutPos(160, 120, 80, 60 ),
            new LayoutPos(240, 120, 80, 60 ),
            new LayoutPos(320, 120, 80, 60 ),
            new LayoutPos(400, 120, 80, 60 ),
            new LayoutPos(480, 120, 80, 60 ),
            new LayoutPos(560, 120, 80, 60 ),
            new LayoutPos(0, 180, 80, 60 ),
            new LayoutPos(80, 180, 80, 60 ),
            new LayoutPos(160, 180, 80, 60 ),
            new LayoutPos(240, 180, 80, 60 ),
            new LayoutPos(320, 180, 80, 60 ),
            new LayoutPos(400, 180, 80, 60 ),
            new LayoutPos(480, 180, 80, 60 ),
            new LayoutPos(560, 180, 80, 60 ),
            new LayoutPos(0, 240, 80, 60 ),
            new LayoutPos( 80, 240, 80, 60 ),
            new LayoutPos( 160, 240, 80, 60 ),
            new LayoutPos( 240, 240, 80, 60 ),
            new LayoutPos( 320, 240, 80, 60 ),
            new LayoutPos( 400, 240, 80, 60 ),
            new LayoutPos( 480, 240, 80, 60 ),
            new LayoutPos( 560, 240, 80, 60 ),
            new LayoutPos( 0, 300, 80, 60 ),
            new LayoutPos( 80, 300, 80, 60 ),
            new LayoutPos( 160, 300, 80, 60 ),
            new LayoutPos( 240, 300, 80, 60 ),
            new LayoutPos( 320, 300, 80, 60 ),
            new LayoutPos( 400, 300, 80, 60 ),
            new LayoutPos( 480, 300, 80, 60 ),
            new LayoutPos( 560, 300, 80, 60 ),
            new LayoutPos( 0, 360, 80 , 60 ),
            new LayoutPos( 80, 360, 80 , 60 ),
            new LayoutPos( 160, 360, 80 , 60 ),
            new LayoutPos( 240, 360, 80 , 60 ),
            new LayoutPos( 320, 360, 80 , 60 ),
            new LayoutPos( 400, 360, 80 , 60 ),
            new LayoutPos( 480, 360, 80 , 60 ),
            new LayoutPos( 560, 360, 80 , 60 ),
            new LayoutPos( 0, 420, 80 , 60 ),
            new LayoutPos( 80, 420, 80 , 60 ),
            new LayoutPos( 160, 420, 80 , 60 ),
            new LayoutPos( 240, 420, 80 , 60 ),
            new LayoutPos( 320, 420, 80 , 60 ),
            new LayoutPos( 400, 420, 80 , 60 ),
            new LayoutPos( 480, 420, 80 , 60 ),
            new LayoutPos( 560, 420, 80 , 60 ),
        };
        

    }

    /// <summary>
    /// An immutable rectangle: its values are set once by the constructor and exposed only through
    /// getters. Because of this, the shared instances in the ConfComm tables can be handed out
    /// without copying.
    /// </summary>
    internal class LayoutPos
    {
        private int m_nX;
        private int m_nY;
        private int m_nWidth;
        private int m_nHeight;

        /// <summary>
        /// Stores the arguments exactly as given, with no checks, so zero or negative sizes and
        /// positions outside 640 by 480 are kept as they are.
        /// </summary>
        public LayoutPos(int x, int y, int width, int height)
        {
            m_nX = x;
            m_nY = y;
            m_nWidth = width;
            m_nHeight = height;
        }

        /// <summary>
        /// X and Y are the origin given to the constructor. In the tables here, X runs from 0 to
        /// 640 and Y from 0 to 480.
        /// </summary>
        public int X { get { return m_nX; } }
        public int Y { get { return m_nY; } }

        /// <summary>
        /// Width is the horizontal extent, so the right edge is X + Width; for example, 426 + 213 =
        /// 639 in Layout_A3_B.
        /// </summary>
        public int Width { get { return m_nWidth; } }

        /// <summary>
        /// Height is the vertical extent, so the far edge is Y + Height; for example, 360 + 120 =
        /// 480 for the row tiles in Layout_A4_B.
        /// </summary>
        public int Height { get { return m_nHeight; } }
 
    }
}
