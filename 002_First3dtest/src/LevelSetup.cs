/*
 * Builds a whole mission or versus arena from one text row. setuptiles first removes every
 * component the previous call registered and clamps the level number into the table. It then lays
 * both players' rails of node markers, four invisible outer walls, blocks in fixed slots, pickups,
 * and enemy nodes with their constraint cages, storing each set as an array on Game1. Add
 * registers every piece in both game.Components and game.ComponentList, and the removal at the
 * start of the next call relies on that list.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace First3d_test
{
    public class LevelSetup
    {
        // One row a level: rail (0 line, 1 U, 2 loop), frames between spawns, blocks by slot ('.' none,
        // 1 still, 2 sideways, 3 up and down, 4 roaming), pickups ('.' none), then one word an enemy node:
        // its slot letter (a capital cages it) and its enemy types (1 basic .. 6 master, 0 a gap).
        static readonly string[] Missions = {
            "0 120 . . K1",
            "0 120 . . K11",
            "0 150 . 9 j11 l11",
            "0 150 ..1..1.. 9 K11 c1 e1",
            "0 150 .1.11.1. 29 j101 l101 K3",
            "0 140 1..11..1 9 K31 i11 m11",
            "0 140 .1.11.1. 39 c131 e131 K2",
            "0 140 11.11.11 9 j121 l121 d4",
            "0 130 1.1..1.1 49 b131 f131 k4 r2",
            "1 130 .1.11.1. 29 K4 c11 e11 i2 m2",
            "1 130 2..11..2 39 b141 f141 k3 q1",
            "1 120 1.2..2.1 59 c242 e242 r11",
            "1 120 11.22.11 9 a13 g13 k41 q4",
            "1 120 .2.11.2. 49 j15 l15 d3 r3",
            "0 120 1.1..1.1.1.1..1.1 29 K5 b41 f41 p2 t2",
            "0 110 .11..11....1..1.. 69 j145 l145 d2",
            "1 110 3..11..3 39 c35 e35 k44 r1",
            "1 110 .3.22.3..1....1. 49 a24 g24 j5 l5",
            "2 110 1.1..1.1 29 K55 c14 e14 q3",
            "2 100 2..33..2 59 b145 f145 k33 r22",
            "2 100 .2.11.2..2.11.2. 69 i45 m45 d41 r41",
            "1 100 1.3..3.1 19 K6 a11 g11 o1 u1",
            "1 100 22.11.22 59 c52 e52 k34 q6",
            "2 100 .1.44.1. 49 j36 l36 d5 r5",
            "0 90 111..111 29 K6 b54 f54 p43 t43",
            "2 90 3.3..3.3 69 a25 g25 k56 q21",
            "1 90 .22..22. 39 i145 m145 d36 r36",
            "2 90 1.4..4.1.1.4..4.1 59 c64 e64 j5 l5",
            "0 90 22.33.22 19 b56 f56 k62 q4 d3",
            "2 80 .3.44.3..3.44.3. 69 K66 a45 g45 o35 u35",
            "1 80 1.1.1.1.1.1.1.1.1111 29 i564 m564 d2 r2",
            "2 80 4..33..4 49 c145 e145 k66 q52",
            "0 80 2.2..2.2.2.2..2.2 69 a54 g54 j36 l36 r6",
            "1 80 .4.11.4. 39 b565 f565 k4 p3 t3",
            "2 75 3.1.1.3.3.1.1.3 19 K56 c66 e66 q45",
            "0 75 11.44.11 59 h45 n45 d56 r56",
            "2 75 .2.33.2..2.33.2.4444 29 a64 g64 k55 o2 u2",
            "1 75 4.1..1.4 69 c565 e565 j4 l4 r6",
            "2 70 2.4.4.2.2.4.4.2 39 b66 f66 k56 q456",
            "0 70 .3.44.3. 49 K666 i54 m54 d5 r5",
            "1 70 1.2.2.1.1.2.2.1.44 19 a565 g565 j66 l66",
            "2 70 44.11.44 59 c456 e456 k6 p5 t5",
            "0 65 .2.33.2..2.33.2. 69 h66 n66 d56 r56 k4",
            "1 65 3.4..4.3 29 b656 f656 j5 l5 q6",
            "2 65 2.2.2.2.2.2.2.2.4444 39 K66 a56 g56 o56 u56",
            "0 60 4.4..4.4 49 c666 e666 i55 m55",
            "2 60 .1.44.1..1.44.1. 69 a565 g565 k656 q66",
            "1 60 33.22.33 19 b666 f666 j56 l56 r5",
            "2 60 4.3.3.4.4.3.3.4.4444 59 h656 n656 d66 r66 k5",
            "2 50 44.44.44.44.44.44 29 K666 a666 g666 o666 u666 d5 r5" };

        /// <summary>
        /// Arena rows have spawn 0 and no enemy words, so they get no enemy nodes and no central
        /// cage.
        /// </summary>
        static readonly string[] Arenas = {
            "0 0 ..1..1....1..1. 9",
            "0 0 .11..11..11..11. 29",
            "1 0 1..11..11..11..1 39",
            "0 0 1.1..1.11.1..1.11111 49",
            "1 0 .1.33.1..1.33.1.1111 59",
            "0 0 11.22.1111.22.11 69",
            "1 0 3.1..1.33.1..1.3 249",
            "0 0 .4.11.4..4.11.4. 369",
            "1 0 2.3.3.2.2.3.3.2.4444 459",
            "0 0 44.11.4444.11.444444 569" };

        // Rail corners; a rail has a node every 80 units between them. Player 2's rail is player 1's
        // mirrored, except the loop, which both share.
        static readonly int[][] Rails = {
            new int[] { -320, 200, 320, 200 },
            new int[] { -320, 40, -320, 200, 320, 200, 320, 40 },
            new int[] { -320, 200, 320, 200, 320, -200, -320, -200, -320, 120 } };

        public void setuptiles(Game1 game, bool multiplayer)
        {
            // Everything Add registered on the last call is taken out of the game first, so the
            // old level stops updating and drawing.
            foreach (DrawableGameComponent old in game.ComponentList)
            {
                game.Components.Remove(old);
            }
            game.ComponentList.Clear();

            // The level is clamped to 1 .. min(levelMaxSP or levelMaxMP, table size). Example:
            // level 60 with levelMaxSP 60 gives min(60, 50) = 50, so row index 49; level 0 gives
            // row index 0.
            string[] row = multiplayer
                ? Arenas[Math.Max(1, Math.Min(Math.Min(game.levelMP, game.levelMaxMP), Arenas.Length)) - 1].Split(' ')
                : Missions[Math.Max(1, Math.Min(Math.Min(game.level, game.levelMaxSP), Missions.Length)) - 1].Split(' ');

            int rail = row[0][0] - '0';
            // Only the loop rail sets NodeLoop, and both players share it; the other rails give
            // player 2 a copy mirrored in Z.
            game.NodeLoop = rail == 2 ? 1 : 0;
            game.NodesA = Rail(game, Rails[rail], 1);
            game.NodesB = rail == 2 ? game.NodesA : Rail(game, Rails[rail], -1);
            game.numNodesA = game.NodesA.Length;
            game.numNodesB = game.NodesB.Length;

            game.TopWall = Wall(game, new Vector3(0, 0, -255), 420, 15, 1996);
            game.BottomWall = Wall(game, new Vector3(0, 0, 255), 420, 15, 1997);
            game.LeftWall = Wall(game, new Vector3(-415, 0, 0), 15, 270, 1998);
            game.RightWall = Wall(game, new Vector3(415, 0, 0), 15, 270, 1999);

            // Block slots: cover in front of each line rail between its nodes, then four in the middle.
            List<Block_Basic> blocks = new List<Block_Basic>();
            for (int i = 0; i < row[2].Length; i++)
            {
                if (row[2][i] >= '1' && row[2][i] <= '4')
                {
                    // Slots 0-7 lie at x -280..280 in steps of 80 with z 165, slots 8-15 the same
                    // at z -165, and slots 16-19 at (-200,40), (200,40), (-200,-40), (200,-40).
                    // Example: slot 10 is x 2*80-280 = -120, z -165. Characters other than 1 to 4
                    // leave a slot empty.
                    Vector3 p = i < 16 ? new Vector3(i % 8 * 80 - 280, 0, i < 8 ? 165 : -165)
                        : new Vector3(i % 2 * 400 - 200, 0, i < 18 ? 40 : -40);
                    // Block ids are 1000 plus the slot, apart from the walls (1996-1999) and
                    // constraints (3000 upward).
                    Block_Basic block = Add(game, new Block_Basic(game, row[2][i] - '0', 1000 + i));
                    block.position = p;
                    block.ColBox = Box(p, 19.7f, 20, 19.7f);
                    blocks.Add(block);
                }
            }
            game.Bdef = blocks.ToArray();

            List<Pickup> pickups = new List<Pickup>();
            foreach (char c in row[3])
            {
                // Each digit adds that pickup, and '.' adds none, so "29" gives pickups 2 and 9.
                if (char.IsDigit(c))
                {
                    pickups.Add(Add(game, new Pickup(game, c - '0')));
                }
            }
            game.Pickups = pickups.ToArray();

            // Enemy nodes on a 7 x 3 grid (slots a to u), inside a box of constraints off the rails.
            List<Block_Constraint> constraints = new List<Block_Constraint>();
            List<Node_Enemy> nodes = new List<Node_Enemy>();
            // Any row with an enemy word gets a cage with half sizes 290 by 150 round the centre,
            // lying inside the rails at x ±320 and z ±200.
            if (row.Length > 4)
            {
                Cage(game, constraints, Vector3.Zero, 290, 150);
            }
            for (int i = 4; i < row.Length; i++)
            {
                string word = row[i];
                int slot = char.ToLower(word[0]) - 'a';
                // Slots a to u fill a 7 by 3 grid. Example: 'K' lowers to slot 10, giving x
                // 3*80-240 = 0 and z 1*80-80 = 0; 'j' is slot 9, x -80, z 0.
                Vector3 p = new Vector3(slot % 7 * 80 - 240, 0, slot / 7 * 80 - 80);
                int[] list = new int[word.Length - 1];
                for (int j = 1; j < word.Length; j++)
                {
                    list[j - 1] = word[j] - '0';
                }
                // Every node shares the row's spawn interval; the last argument rises by 100 per
                // node: 0, 100, 200 and so on.
                Node_Enemy node = Add(game, new Node_Enemy(game, list, int.Parse(row[1]), (i - 4) * 100));
                node.position = p;
                nodes.Add(node);
                if (char.IsUpper(word[0]))
                {
                    // A capital letter boxes the node in a cage with 30-unit half sizes.
                    Cage(game, constraints, p, 30, 30);
                }
            }
            game.Constraints = constraints.ToArray();
            game.ENodes = nodes.ToArray();
            game.numOfEnemyNodes = game.ENodes.Length;
        }

        static gameComponent[] Rail(Game1 game, int[] corners, int side)
        {
            List<Vector3> points = new List<Vector3>();
            // side -1 negates every Z, mirroring the rail.
            points.Add(new Vector3(corners[0], 0, corners[1] * side));
            for (int i = 2; i < corners.Length; i += 2)
            {
                Vector3 from = points[points.Count - 1];
                Vector3 step = new Vector3(corners[i], 0, corners[i + 1] * side) - from;
                // A segment's node count is its X plus Z length over 80, rounded down, and the
                // segment is split evenly. Example: the line rail gives 1 + 8 = 9 nodes, the U 1 +
                // 2 + 8 + 2 = 13, and the loop 1 + 8 + 5 + 8 + 4 = 26.
                int steps = (int)(Math.Abs(step.X) + Math.Abs(step.Z)) / 80;
                for (int s = 1; s <= steps; s++)
                {
                    points.Add(from + step * ((float)s / steps));
                }
            }
            gameComponent[] nodes = new gameComponent[points.Count];
            for (int i = 0; i < nodes.Length; i++)
            {
                nodes[i] = Add(game, new gameComponent(game));
                nodes[i].position = points[i];
                nodes[i].model = game.Content.Load<Model>(@"Models\Block_def");
                nodes[i].scale = 0.2f;
            }
            return nodes;
        }

        static Block_Basic Wall(Game1 game, Vector3 p, float halfX, float halfZ, int delegateNum)
        {
            Block_Basic wall = Add(game, new Block_Basic(game, 1, delegateNum));
            wall.position = p;
            // Example: the top wall at z -255 with half depth 15 spans z -270..-240 and x
            // -420..420, and 60 either way in Y.
            wall.ColBox = Box(p, halfX, 60, halfZ);
            wall.Visible = false;
            return wall;
        }

        // Four constraints 20 thick around centre c, their inner faces halfX and halfZ from it.
        static void Cage(Game1 game, List<Block_Constraint> constraints, Vector3 c, float halfX, float halfZ)
        {
            for (int k = 0; k < 4; k++)
            {
                // k 0 and 1 put the side walls at x -(halfX+10) and +(halfX+10); k 2 and 3 put the
                // end walls at the same offsets in Z. Lengths of halfZ+20 and halfX+20 make the
                // four boxes meet at the corners. Example: halfX 290 puts the side walls at x
                // ±300, spanning 290..310.
                Vector3 p = c + (k < 2 ? new Vector3((k * 2 - 1) * (halfX + 10), 0, 0) : new Vector3(0, 0, (k * 2 - 5) * (halfZ + 10)));
                Block_Constraint constraint = Add(game, new Block_Constraint(game, 3000 + constraints.Count));
                constraint.position = p;
                constraint.ColBox = k < 2 ? Box(p, 10, 60, halfZ + 20) : Box(p, halfX + 20, 60, 10);
                constraints.Add(constraint);
            }
        }

        static BoundingBox Box(Vector3 p, float halfX, float halfY, float halfZ)
        {
            Vector3 half = new Vector3(halfX, halfY, halfZ);
            return new BoundingBox(p - half, p + half);
        }

        static T Add<T>(Game1 game, T component) where T : DrawableGameComponent
        {
            // Components makes XNA update and draw the piece; ComponentList lets the next
            // setuptiles call remove it.
            game.Components.Add(component);
            game.ComponentList.Add(component);
            return component;
        }
    }
}
