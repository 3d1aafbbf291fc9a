/*
 * Builds a wave of enemies from an integer list. It creates one Enemy_Basic per non-zero entry up
 * front and registers each with the game. Update then releases the enemies one at a time from this
 * node's position whenever a frame counter passes the spawn interval. It also retires any enemy
 * whose health has dropped to zero, counting it off numELeft. The node draws itself only while
 * enemies remain.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace Bullet_Trap
{
    /// <summary>
    /// This is a class for creating a wave of enemies from the given paramenters
    /// </summary>
    public class Node_Enemy : gameComponent
    {
        public Vector3 Edirection;

        public int NumberofE;

        public Enemy_Basic[] Enemies;

        /// <summary>
        /// The time interval between each enemy in the wave
        /// </summary>
        public int TimeSpacingE = 300; // 5 seconds

        public int delegateNum = 6001; // Storage for delegate helper index 6001 is enemy bullets
        public int numELeft = 999;


        private int Etracker;

        private int[] EnemyList;

        private int Elisttracker;

        /// <summary>
        /// Node_Enemy constructor
        /// </summary>
        /// <param name="game"> The Game1 instance </param>
        /// <param name="enemylist"> An array for each encoding which enemies are in the wave </param>
        /// <param name="ESpawnT"> The time between each enemy </param>
        /// <param name="deli"> Storage for delegate helper index directory </param>
        public Node_Enemy(
            Game game,
            int[] enemylist,
            int ESpawnT,
            int deli)
            : base(game)
        {
            // The per-wave offset is added to 6001, and each enemy gets delegateNum plus its slot.
            // For example, with deli 10 and the list {1, 0, 2}, the two enemies get 6011 and 6012.
            delegateNum += deli;
            TimeSpacingE = ESpawnT;

            EnemyList = enemylist;

            counter = 0;
            alive = true;
            position = new Vector3(200, 0, -150);

            scale = 1.0f;

            model = ((Game1)Game).Content.Load<Model>("Models/Node_Enemy");

            // Zero entries are gaps and count as no enemy, so Enemies holds only the non-zero
            // entries, in list order.
            for (int i = 0; i < EnemyList.Length; i++)
            {
                if (EnemyList[i] != 0)
                {
                    NumberofE++;
                }
            }

            numELeft = NumberofE;

            Enemies = new Enemy_Basic[NumberofE];
            int temp = 0;
            for (int i = 0; i < EnemyList.Length; i++)
            {
                if (EnemyList[i] != 0)
                {
                    
                    // Each enemy is passed the list value and a fixed 3, and is added to both
                    // Game.Components and Game1.ComponentList now. Update sets it alive later.
                    Game.Components.Add(Enemies[temp] =
                        new Enemy_Basic((Game1) this.Game, delegateNum + temp, 3, EnemyList[i]));
                    ((Game1)Game).ComponentList.Add(Enemies[temp]);
                    temp++;
                }
            }
            scale = 1.0f;
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            if (alive)
            {
                // After a spawn, counter restarts at 1 and is bumped to 2 below. The next spawn
                // fires when counter passes TimeSpacingE, so with 300 that is 300 updates later.
                if (counter > TimeSpacingE)
                {
                    counter = 1;
                    if (Elisttracker < EnemyList.Length)
                    {
                        // Only one zero is skipped per tick, so two zeros in a row cost an extra
                        // interval. A zero in the last slot is never passed, and spawning stops
                        // there.
                        if (EnemyList[Elisttracker] == 0 && Elisttracker < (EnemyList.Length - 1))
                        {
                            Elisttracker++;
                        }

                        if (EnemyList[Elisttracker] != 0)
                        {
                            Enemies[Etracker].alive = true;

                            ((Game1)Game).audioComponent.PlayCue("ESpawn_01");

                            // The spawned enemy starts at the node's position, 10 units higher on
                            // Y.
                            Enemies[Etracker].position.X = position.X;
                            Enemies[Etracker].position.Y = position.Y + 10;
                            Enemies[Etracker].position.Z = position.Z;

                            Elisttracker++;
                            Etracker++;
                        }
                    }
                }
                counter++;

                foreach (Enemy_Basic Enemy in Enemies)
                {
                    // The numELeft check stops this block once the wave is cleared. Only an enemy
                    // that is still alive plays the sound and is counted, so each death decrements
                    // numELeft exactly once.
                    if (Enemy.health <= 0 && numELeft > 0)
                    {
                        if (Enemy.alive)
                        {
                            ((Game1)Game).audioComponent.PlayCue("Big_explosion");

                            Enemy.boom.position.X = Enemy.position.X;
                            Enemy.boom.position.Y = Enemy.position.Y + 40;
                            Enemy.boom.position.Z = Enemy.position.Z;
                            Enemy.boom.alive = true;
                            // Shrinking the radius to zero and moving the centre to X -2000 takes
                            // the dead enemy's collision sphere out of the play area.
                            Enemy.colSphere.Radius = 0;
                            Enemy.colSphere.Center.X = -2000;

                            numELeft--;
                        }
                        Enemy.alive = false;
                        Enemy.Ohealth = -1;
                        
                    }
                }
            }

            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            if (alive)
            {
                // The node stops drawing itself once numELeft reaches zero, but base.Draw still
                // runs while the node is alive.
                if (numELeft > 0)
                {
                    DrawOrder = 1;
                    ((Game1)Game).DrawGameComponent(this);
                }
                base.Draw(gameTime);
            }
        }
    }
}
