using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Bullet_Trap
{
    /// <summary>
    /// Sets up the mission levels and versus arenas, one row of data each:
    /// rail, frames between enemies, enemy nodes (x,z=types in hex, 0 a gap, A the boss),
    /// block lines (type:x1,z1,x2,z2), fences for enemies (x1,z1,x2,z2), pickup ids; "-" for none.
    /// Positions are in cells of 40 units, X -9..9 and Z -5..5 (Z -5 is the top of the screen).
    /// </summary>
    public class LevelSetup
    {
        const float Cell = 40;
        //Rail corners, walked two cells a node; * the rail loops. Bottom, Middle, Vertical, U, Corner, Loop round centre, Ring round edge
        const string RailNames = "BMVUCLR";
        static readonly string[] Rails = { "-8,5 8,5", "-8,0 8,0", "-8,-5 -8,5", "-8,-1 -8,5 8,5 8,-1", "-8,-3 -8,5 0,5", "*-4,2 4,2 4,-2 -4,-2", "*-8,5 8,5 8,-5 -8,-5" };

        static readonly string[] Levels = {
            "B 60 0,-2=111 - -1,-5,-1,1/1,-5,1,1/0,1,0,1 -",//Fish in a barrel
            "B 240 -4,-3=44/4,-3=44 - - 9",//They shoot back
            "L 200 -7,-4=41/7,-4=14/-7,4=41/7,4=14 - - 9",//Surrounded
            "B 200 -5,-3=313/5,-3=131 - - 09",//They cheat
            "B 180 -6,-3=444/0,-4=44/6,-3=444 - - 09",//A lot like me
            "B 180 -4,-2=343/4,-2=434 1:-6,-1,-2,-1/1:2,-1,6,-1 - 9",//Only hurting yourself
            "B 45 -6,-3=1111111/0,-3=1111111/6,-3=1111111 - - 3",//Swarm
            "M 150 -5,-4=414/5,-4=141/-5,4=141/5,4=414 - - 9",//He's behind you
            "B 150 -4,-4=4242/4,-4=2424 1:-8,0,8,0 - 9",//You'll have to go through me
            "B 200 -5,-3=55/0,-4=515/5,-3=55 - - 09",//Danger
            "B 200 -5,-3=717/5,-3=171 1:-2,-1,2,-1 - 29",//Blast radius
            "U 150 -3,-3=4545/3,-3=5454/0,-5=222 - - 039",//More bullets
            "B 150 -6,-4=44/6,-4=44/0,-4=55 1:-8,-2,-3,-2/1:3,-2,8,-2/2:-4,0,-4,0/2:4,0,4,0 - 49",//Out of reach
            "B 150 -5,-3=55/5,-3=55 1:-7,-5,-7,-1/1:-3,-5,-3,-1/1:-6,-1,-4,-1/1:3,-5,3,-1/1:7,-5,7,-1/1:4,-1,6,-1 - 9",//The Cage
            "B 200 0,-3=6/-6,-3=44/6,-3=44 - - 09",//The master
            "B 150 -5,-4=535/5,-4=353 5:-8,-1,8,-1/6:-8,0,8,0 - 9",//Shield failure
            "B 150 -6,-4=454/0,-4=66/6,-4=545 1:-8,-1,-3,-1/5:-2,-1,2,-1/1:3,-1,8,-1 - 39",//Open sesami
            "M 120 -7,-4=4545/0,-4=5454/7,-4=4545/-7,4=5454/0,4=4545/7,4=5454 - - 19",//Gauntlet
            "B 90 -6,-4=22222/0,-4=55555/6,-4=22222 4:-4,-1,-4,-1/4:4,-1,4,-1 - 9",//Just Dodge
            "U 150 -3,-4=565/3,-4=656/0,-1=55 - - 039",//They just get meaner
            "C 150 2,-4=545/6,-2=656/6,3=454 1:3,1,5,1 - 49",//Cornered
            "B 150 -5,-3=777/5,-3=777/0,-5=88 - - 59",//Rocket science
            "B 120 -7,-4=123/-2,-4=456/2,-4=654/7,-4=321 1:-8,-1,-6,-1/1:6,-1,8,-1 - 09",//Tribute
            "R 150 -3,-1=444/3,1=555/0,0=66 - - 39",//Run Em Down
            "B 200 0,-4=9/-6,-3=77/6,-3=77 - - 49",//Rocket master
            "L 120 -7,-4=454/7,-4=545/-7,4=545/7,4=454 4:0,-4,0,-4/4:0,4,0,4 - 9",//Panic room
            "B 150 -5,-3=383/5,-3=838/0,-5=33 - - 9",//Self harm
            "B 120 -6,-4=545/6,-4=454/0,-5=66 2:-6,-1,-6,-1/2:0,-1,0,-1/2:6,-1,6,-1/2:-3,1,-3,1/2:3,1,3,1 - 49",//Sideswipe
            "B 120 -6,-4=5656/0,-4=4747/6,-4=5656 1:-7,2,-5,2/1:-1,2,1,2/1:5,2,7,2 - 09",//Duck and cover
            "B 150 -5,-3=66/5,-3=66/0,-5=66 4:-3,0,-3,0/4:3,0,3,0/4:0,-2,0,-2 - 39",//Pinball masters
            "U 120 -3,-4=3838/3,-4=8383/0,-1=6 - - 49",//Damned if you do
            "B 90 -6,-3=33/-4,-3=33/-2,-3=33/0,-3=66/2,-3=33/4,-3=33/6,-3=33 - -7,-5,-7,-2/-5,-5,-5,-2/-3,-5,-3,-2/-1,-5,-1,-2/1,-5,1,-2/3,-5,3,-2/5,-5,5,-2/7,-5,7,-2/-7,-1,7,-1 49",//Wall of shields
            "V 150 0,-4=454/4,0=565/0,4=454/7,-3=66 1:-3,-2,-3,2 - 39",//Perpendicular
            "L 100 -7,-4=5656/7,-4=6565/-7,4=6565/7,4=5656/0,-5=99/0,5=99 - - 49",//Belly of the beast
            "B 120 -8,-1=6969/8,-1=9696/0,-4=555 - - 49",//Flank master
            "B 100 -8,-4=12/-6,-4=34/-4,-4=56/-2,-4=78/0,-4=9/2,-4=87/4,-4=65/6,-4=43/8,-4=21 - - 039",//Parade
            "B 90 -6,2=5555/0,2=6666/6,2=5555 - - 49",//Close combat
            "B 120 0,-3=969/-6,-3=585/6,-3=585 5:-2,-5,-2,-1/5:2,-5,2,-1/6:-1,-1,1,-1 - 249",//Fleeting fortress
            "B 100 -5,-4=6969/5,-4=7878/0,-2=5959 1:-1,0,1,0 - 249",//Pink or brown
            "U 60 -3,-4=1111111111/3,-4=1111111111/0,-2=666 - - 39",//The minions
            "B 100 -6,-4=7979/0,-4=9797/6,-4=7979 4:-4,0,-4,0/4:4,0,4,0 - 49",//Don't stand there
            "R 100 0,0=6969/-4,-2=5858/4,2=5858 1:-2,-2,2,-2/1:-2,2,2,2/1:-2,-1,-2,1/1:2,-1,2,1 - 49",//Rotton Core
            "B 100 0,-4=969/-2,-2=3838/2,-2=8383/-6,-3=55/6,-3=55 - - 49",//Bodyguards
            "B 90 -6,-4=5959/0,-4=6868/6,-4=5959 2:-7,-2,-7,-2/2:-2,-2,-2,-2/2:3,-2,3,-2/2:-5,0,-5,0/2:0,0,0,0/2:5,0,5,0 - 249",//Shooting gallery
            "M 90 -6,-4=6868/6,-4=8686/-6,4=9595/6,4=5959 - - 349",//Tag team
            "B 60 -6,-4=2525252/0,-4=9898/6,-4=2525252 4:-3,-1,-3,-1/4:3,-1,3,-1/4:0,0,0,0 - 49",//Dodge more
            "U 90 -3,-4=38383/3,-4=83838/0,-2=969 - - 49",//You are Rubber I am glue
            "B 90 -6,-4=6969/0,-4=9696/6,-4=6969 1:-3,-5,-3,-1/1:3,-5,3,-1/5:-8,1,-4,1/5:4,1,8,1 - 49",//Corridors of power
            "C 60 2,-4=5959/6,-2=6868/6,3=9898/-4,-4=5959 1:-2,-1,0,-1 - 249",//Home stretch
            "B 300 0,-3=A/-6,-4=5959/6,-4=9595 - - 249",//Boss Fight
        };

        static readonly string[] Arenas = {
            "B 0 - 1:-8,-2,-2,-2/1:2,-2,8,-2/1:-8,2,-2,2/1:2,2,8,2 - 09",//Roundabout
            "V 0 - 1:-5,-4,-5,4/1:5,-4,5,4/1:-1,-1,1,-1/1:-1,1,1,1 - 09",//Standoff
            "B 0 - 4:-6,-2,-6,-2/4:0,-2,0,-2/4:6,-2,6,-2/4:-3,0,-3,0/4:3,0,3,0/4:-6,2,-6,2/4:0,2,0,2/4:6,2,6,2/1:-8,0,-6,0/1:6,0,8,0 - 0239",//Chaos
            "B 0 - 1:-9,3,-6,3/1:-6,4,-6,4/1:6,-3,9,-3/1:6,-4,6,-4 - 09",//Boxed in
            "V 0 - 1:-6,0,6,0/1:0,-5,0,-1/1:0,1,0,5 - 09",//Obstruction
            "V 0 - 1:-6,-2,-1,-2/1:1,2,6,2/1:-2,0,2,0/1:-4,-5,-4,-3/1:4,3,4,5 - 039",//Interweave
            "B 0 - 1:-6,-2,-2,2/1:-6,2,-5,1/1:-3,-1,-2,-2/1:2,-2,6,2/1:2,2,3,1/1:5,-1,6,-2 - 09",//Distraction
            "B 0 - 1:-8,3,8,3/1:-8,-3,8,-3 - 09",//Claustraphobia
            "V 0 - 1:-4,-2,-4,2/3:0,0,0,0/1:4,-2,4,2 - 09",//Pongish
            "B 0 - 1:-7,-1,7,-1/1:-7,1,7,1 - 039",//Angry Neighbours
            "B 0 - 1:-7,-2,7,-2/1:-7,0,7,0/1:-7,2,7,2 - 039",//Trench fight
            "B 0 - 1:-7,-3,-1,-3/1:-7,3,-1,3/1:-7,-2,-7,2/1:-1,-2,-1,2/1:-6,-2,-2,2/1:-6,2,-5,1/1:-3,-1,-2,-2/1:1,-3,7,-3/1:1,3,7,3/1:1,-2,1,2/1:7,-2,7,2/1:2,-2,6,2/1:2,2,3,1/1:5,-1,6,-2 - 09",//Frustration
        };

        /// <summary>
        /// Replaces everything the last level left with game.level (or game.levelMP in versus)
        /// </summary>
        public void setuptiles(Game1 game, bool multiplayer)
        {
            string[] row = (multiplayer ? Arenas[game.levelMP - 1] : Levels[game.level - 1]).Split(' ');
            string rail = Rails[RailNames.IndexOf(row[0][0])];
            game.NodeLoop = rail[0] == '*' ? 1 : 0;
            string[] corners = rail.TrimStart('*').Split(' ');
            List<Vector3> nodes = new List<Vector3>();
            List<Block_Constraint> fences = new List<Block_Constraint>();
            for (int c = 0; c < corners.Length; c++)
            {
                int[] a = Nums(corners[c]);
                int[] b = Nums(corners[(c + 1) % corners.Length]);
                if (c == corners.Length - 1 && game.NodeLoop == 0)
                {
                    nodes.Add(new Vector3(a[0], 0, a[1]) * Cell);
                    break;
                }
                for (int x = a[0], z = a[1]; x != b[0] || z != b[1]; x += 2 * Math.Sign(b[0] - x), z += 2 * Math.Sign(b[1] - z))
                {
                    nodes.Add(new Vector3(x, 0, z) * Cell);
                }
                if (!multiplayer)
                {
                    //Keeps enemies a cell clear of the rail
                    fences.Add(Fence(game, fences.Count, Math.Min(a[0], b[0]) - 1, Math.Min(a[1], b[1]) - 1, Math.Max(a[0], b[0]) + 1, Math.Max(a[1], b[1]) + 1));
                }
            }
            game.NodesA = Nodes(game, nodes);
            if (multiplayer)
            {
                //Player 2 gets the rail turned half round, starting opposite player 1
                nodes.Reverse();
                game.NodesB = Nodes(game, nodes.ConvertAll(n => -n));
            }
            else
            {
                game.NodesB = game.NodesA;
            }
            game.numNodesA = game.NodesA.Length;
            game.numNodesB = game.NodesB.Length;

            game.TopWall = Wall(game, 1996, -420, -280, 420, -240);
            game.BottomWall = Wall(game, 1997, -420, 240, 420, 280);
            game.LeftWall = Wall(game, 1998, -420, -280, -380, 280);
            game.RightWall = Wall(game, 1999, 380, -280, 420, 280);

            int spawn = int.Parse(row[1]);
            List<Node_Enemy> enemyNodes = new List<Node_Enemy>();
            int deli = 0;
            foreach (string n in List(row[2]))
            {
                string[] p = n.Split('=');
                int[] enemies = new int[p[1].Length];
                for (int i = 0; i < enemies.Length; i++)
                {
                    enemies[i] = Convert.ToInt32(p[1].Substring(i, 1), 16);
                }
                Node_Enemy node = Add(game, new Node_Enemy(game, enemies, spawn, deli));
                int[] at = Nums(p[0]);
                node.position = new Vector3(at[0], 0, at[1]) * Cell;
                deli += enemies.Length;
                enemyNodes.Add(node);
            }
            game.ENodes = enemyNodes.ToArray();
            game.numOfEnemyNodes = game.ENodes.Length;

            List<Block_Basic> blocks = new List<Block_Basic>();
            foreach (string b in List(row[3]))
            {
                int[] p = Nums(b.Substring(2));
                int length = Math.Max(Math.Abs(p[2] - p[0]), Math.Abs(p[3] - p[1]));
                for (int i = 0; i <= length; i++)
                {
                    Block_Basic block = Add(game, new Block_Basic(game, b[0] - '0', 2000 + blocks.Count));
                    block.position = new Vector3(p[0] + i * Math.Sign(p[2] - p[0]), 0, p[1] + i * Math.Sign(p[3] - p[1])) * Cell;
                    block.Oldposition = block.position;
                    //A block blinked out keeps its box off the arena until it appears
                    block.ColBox = block.alive ? Box(block.position.X - 19.9f, block.position.Z - 19.9f, block.position.X + 19.9f, block.position.Z + 19.9f) : Box(-2010, -2010, -2000, -2000);
                    blocks.Add(block);
                }
            }
            game.Bdef = blocks.ToArray();

            foreach (string f in List(row[4]))
            {
                int[] p = Nums(f);
                fences.Add(Fence(game, fences.Count, p[0], p[1], p[2], p[3]));
            }
            game.Constraints = fences.ToArray();

            List<Pickup> pickups = new List<Pickup>();
            foreach (char id in row[5].Trim('-'))
            {
                pickups.Add(Add(game, new Pickup(game, id - '0', 1)));
            }
            game.Pickups = pickups.ToArray();
        }

        static T Add<T>(Game1 game, T c) where T : DrawableGameComponent
        {
            game.Components.Add(c);
            game.ComponentList.Add(c);
            return c;
        }

        static int[] Nums(string s)
        {
            return Array.ConvertAll(s.Split(','), int.Parse);
        }

        static string[] List(string s)
        {
            return s == "-" ? new string[0] : s.Split('/');
        }

        static BoundingBox Box(float x1, float z1, float x2, float z2)
        {
            return new BoundingBox(new Vector3(x1, -20, z1), new Vector3(x2, 20, z2));
        }

        static gameComponent[] Nodes(Game1 game, List<Vector3> at)
        {
            gameComponent[] nodes = new gameComponent[at.Count];
            for (int i = 0; i < nodes.Length; i++)
            {
                nodes[i] = Add(game, new gameComponent(game));
                nodes[i].model = game.modelDump.Tile_Junk;
                nodes[i].position = at[i];
            }
            return nodes;
        }

        static Block_Basic Wall(Game1 game, int id, float x1, float z1, float x2, float z2)
        {
            Block_Basic wall = Add(game, new Block_Basic(game, 1, id));
            wall.Visible = false;
            wall.position = new Vector3((x1 + x2) / 2, 0, (z1 + z2) / 2);
            wall.ColBox = Box(x1, z1, x2, z2);
            return wall;
        }

        //A fence over the cells x1,z1 to x2,z2
        static Block_Constraint Fence(Game1 game, int n, int x1, int z1, int x2, int z2)
        {
            Block_Constraint fence = Add(game, new Block_Constraint(game, 4000 + n));
            fence.position = new Vector3(x1 + x2, 0, z1 + z2) * (Cell / 2);
            fence.ColBox = Box(Math.Min(x1, x2) * Cell - 20, Math.Min(z1, z2) * Cell - 20, Math.Max(x1, x2) * Cell + 20, Math.Max(z1, z2) * Cell + 20);
            return fence;
        }
    }
}
