/*
 * Enemy spawner: the constructor creates one Enemy_Basic for each nonzero entry in the enemy list
 * and registers it with the game. Update then switches the enemies alive one at a time at the
 * node's position, one spawn attempt every TimeSpacingE updates. It also watches every enemy for
 * health reaching zero, plays an explosion, moves the enemy's collision sphere out of play and
 * counts it off numELeft. The node itself is drawn until that count reaches zero.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace First3d_test
{
    #region Enemy_node

    public class Node_Enemy : gameComponent
    {

        public Vector3 Edirection;
        /// <summary>
        /// Number of updates between spawn attempts; the constructor replaces this default with
        /// ESpawnT.
        /// </summary>
        public int TimeSpacingE = 5*60;
        public int NumberofE = 0;

        public Enemy_Basic[] Enemies;

        int Etracker = 0;

        int [] EnemyList;
        int Elisttracker = 0;

        /// <summary>
        /// Base id: adding deli gives this node its own range, and enemy j gets delegateNum + j.
        /// </summary>
        public int delegateNum = 6001;
        public int numELeft = 999;
        public Node_Enemy(Game game, int[] enemylist, int ESpawnT, int deli)
            : base(game)
        {
            delegateNum += deli;
            TimeSpacingE = ESpawnT;
            EnemyList = enemylist;
            counter = 0;
            alive = true;
            position = new Vector3(200, 0, -150);
            scale = 1;
            model = ((Game1)Game).Content.Load<Model>(@"Models\Node_Enemy");

            // Zero entries are gaps in the schedule; only nonzero entries get an enemy, so Enemies
            // holds NumberofE slots in list order.
            for (int i = 0; i < EnemyList.Length; i++)
            {
                if (EnemyList[i] != 0)
                {
                    NumberofE++;
                }
            }
            numELeft = NumberofE;
            Enemies = new Enemy_Basic[NumberofE];
            int j = 0;
            for (int i = 0; i < EnemyList.Length; i++)
            {
                if (EnemyList[i] != 0)
                {
                    Game.Components.Add(Enemies[j] = new Enemy_Basic((Game1)Game, delegateNum + j, 3, EnemyList[i]));
                    ((Game1)Game).ComponentList.Add(Enemies[j]);
                    j++;
                }
            }
            scale = 1;
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            if (alive != false)
            {
                // Example: with ESpawnT 300, a spawn is attempted once counter reaches 301, and
                // then counter restarts at 1.
                if (counter > TimeSpacingE)
                {
                    
                    counter = 1;
                    if (Elisttracker < EnemyList.Length)
                    {
                        // Only one zero entry is skipped per attempt. With the list {1, 0, 0, 2},
                        // the second attempt skips to index 2, finds another zero and spawns
                        // nothing; the third moves to index 3 and spawns the second enemy.
                        // Etracker counts only spawns, so it stays in step with Enemies.
                        if (EnemyList[Elisttracker] == 0 && Elisttracker < EnemyList.Length - 1)
                        {
                            Elisttracker = (Elisttracker + 1);
                        }
                        if (EnemyList[Elisttracker] != 0)
                        {
                            Enemies[Etracker].alive = true;
                            ((Game1)Game).audioComponent.PlayCue("ESpawn_01");
                            Enemies[Etracker].position.X = position.X;
                            Enemies[Etracker].position.Y = position.Y + 10;
                            Enemies[Etracker].position.Z = position.Z;
                            Elisttracker = (Elisttracker + 1);
                            Etracker = (Etracker + 1);
                        }
                    }
                }
                counter++;
                foreach (Enemy_Basic item in Enemies)
                {
                    // Setting Ohealth to -1 marks an enemy as already handled, so each death is
                    // counted and exploded once.
                    if (item.Ohealth >= 0 && item.health <= 0)
                    {
                        if (numELeft > 0)
                        {
                            ((Game1)Game).audioComponent.PlayCue("Big_explosion");
                            item.boom.alive = true;
                            // A zero radius centred far outside the arena keeps the dead enemy out
                            // of collision tests.
                            item.colSphere.Radius = 0;
                            item.colSphere.Center.X = -2000;
                            item.alive = false;
                            numELeft--;
                            item.Ohealth = -1;
                        }
                    }
                }
            }
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            if (alive != false)
            {
                if (numELeft > 0)
                {
                    this.DrawOrder = 1;
                    ((Game1)Game).DrawGameComponent(this);
                }
                base.Draw(gameTime);
            }
        }
    }
    #endregion
}
