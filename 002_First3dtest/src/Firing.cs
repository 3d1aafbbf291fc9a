/*
 * Spawns projectiles from the shared pool Game1.missiles for players and enemies. Each Fire method
 * scans the pool for missiles with alive false, configures one or more of them, and marks them
 * alive. If no free missile exists, nothing is fired. The owner id passed as delagate picks the
 * model (0, 9 or any other value) and is stored in bulletTeam and flag. Velocity and spawn
 * position both come from the turret's yaw (rotation.Y) and pitch (rotation.X) through
 * GetMissileMuzzleVelocity, so the turret must be rotated before firing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace First3d_test
{
    public class Firing : gameComponent
    {
        public Missile[] missiles;
        /// <summary>
        /// Distance from turret.position to the spawn point, measured along the firing direction.
        /// </summary>
        public float MLMuzzleOffset = 25f;
        /// <summary>
        /// Speed of every missile: the length of each velocity returned below.
        /// </summary>
        public float missilePower = 5f;
        /// <summary>
        /// Angle in degrees between the centre shot and each side shot of FireTrishot.
        /// </summary>
        public float MLMuzzleSpread = 10f;

        public Firing(Game game)
            : base(game)
        {
        }

        /// <summary>
        /// Fires one standard round (bulletType 1, counter 0) from the first free missile in the
        /// pool.
        /// </summary>
        public void FireBullet(gameComponent turret, int delagate)
        {
            int stop = 0;

            foreach (Missile missile in ((Game1)Game).missiles)
            {
                // The break after the first match means only one missile is used. The stop check
                // is redundant with it.
                if (stop == 0 && missile.alive == false)
                {
                    missile.counter = 0;
                    missile.colSphere.Radius = 1f;
                    missile.bulletTeam = delagate;

                    // Owner 0 gets StdBullet and owner 9 gets StdBulletB. Any other id, including
                    // enemy ids, gets StdBulletE.
                    if (missile.bulletTeam == 0)
                    {
                        missile.model = ((Game1)Game).modelDump.StdBullet;
                    }
                    else
                    {
                        if (missile.bulletTeam == 9)
                        {
                            missile.model = ((Game1)Game).modelDump.StdBulletB;
                        }
                        else
                        {
                            missile.model = ((Game1)Game).modelDump.StdBulletE;
                        }
                    }

                    missile.bulletType = missile.bulletType = 1;
                    // Heads along the turret's facing at missilePower and spawns 25 units out from
                    // the turret.
                    missile.velocity = GetMissileMuzzleVelocity(0, turret);
                    missile.position = GetMissileMuzzlePosition(turret);
                    missile.rotation = turret.rotation;
                    missile.alive = true;
                    missile.flag = delagate;
                    stop++;
                    break;
                }
            } 
        }

        /// <summary>
        /// Like FireBullet, but with counter 4, bulletType 7, and StdBulletP for owners other than
        /// 0 and 9. Shock enemies fire through this.
        /// </summary>
        public void FireShock(gameComponent turret, int delagate)
        {
            int stop = 0;

            foreach (Missile missile in ((Game1)Game).missiles)
            {
                if (stop == 0 && missile.alive == false)
                {
                    missile.counter = 4;
                    missile.colSphere.Radius = 1f;
                    missile.bulletTeam = delagate;

                    if (missile.bulletTeam == 0)
                    {
                        missile.model = ((Game1)Game).modelDump.StdBullet;
                    }
                    else
                    {
                        if (missile.bulletTeam == 9)
                        {
                            missile.model = ((Game1)Game).modelDump.StdBulletB;
                        }
                        else
                        {
                            missile.model = ((Game1)Game).modelDump.StdBulletP;
                        }
                    }

                    missile.bulletType = missile.bulletType = 7;
                    missile.velocity = GetMissileMuzzleVelocity(0, turret);
                    missile.position = GetMissileMuzzlePosition(turret);
                    missile.rotation = turret.rotation;
                    missile.alive = true;
                    missile.flag = delagate;
                    stop++;
                    break;
                }
            }
        }

        /// <summary>
        /// Fills up to three free missiles in one pass. Each block sets alive true before the next
        /// check, so one missile never satisfies two blocks. If fewer than three missiles are free,
        /// fewer are fired.
        /// </summary>
        public void FireTriParrellel(gameComponent turret, int delagate)
        {
            int stop = 0;

            foreach (Missile missile in ((Game1)Game).missiles)
            {
                if (stop == 0 && missile.alive == false)
                {
                    missile.counter = 0;
                    missile.colSphere.Radius = 1f;
                    missile.bulletTeam = delagate;

                    if (missile.bulletTeam == 0)
                    {
                        missile.model = ((Game1)Game).modelDump.StdBullet;
                    }
                    else
                    {
                        if (missile.bulletTeam == 9)
                        {
                            missile.model = ((Game1)Game).modelDump.StdBulletB;
                        }
                        else
                        {
                            missile.model = ((Game1)Game).modelDump.StdBulletE;
                        }
                    }

                    missile.bulletType = missile.bulletType = 1;
                    missile.velocity = GetMissileMuzzleVelocity(0, turret);
                    // The offset is used as an angle. Spawn points lie 25 units out at -40, 0 and
                    // +40 degrees, which puts the side shots about 16.1 units to each side and
                    // 19.2 forward, while all three share the centre velocity and fly parallel.
                    missile.position = GetMissileMuzzlePositionOffset(-40, turret);
                    missile.rotation = turret.rotation;
                    missile.alive = true;
                    missile.flag = delagate;
                    stop++;

                }
                if (stop == 1 && missile.alive == false)
                {
                    missile.counter = 0;
                    missile.colSphere.Radius = 1f;
                    missile.bulletTeam = delagate;

                    if (missile.bulletTeam == 0)
                    {
                        missile.model = ((Game1)Game).modelDump.StdBullet;
                    }
                    else
                    {
                        if (missile.bulletTeam == 9)
                        {
                            missile.model = ((Game1)Game).modelDump.StdBulletB;
                        }
                        else
                        {
                            missile.model = ((Game1)Game).modelDump.StdBulletE;
                        }
                    }

                    missile.bulletType = missile.bulletType = 1;
                    missile.velocity = GetMissileMuzzleVelocity(0, turret);
                    missile.position = GetMissileMuzzlePositionOffset(0, turret);
                    missile.rotation = turret.rotation;
                    missile.alive = true;
                    missile.flag = delagate;
                    stop++;
                }
                if (stop == 2 && missile.alive == false)
                {
                    missile.counter = 0;
                    missile.colSphere.Radius = 1f;
                    missile.bulletTeam = delagate;

                    if (missile.bulletTeam == 0)
                    {
                        missile.model = ((Game1)Game).modelDump.StdBullet;
                    }
                    else
                    {
                        if (missile.bulletTeam == 9)
                        {
                            missile.model = ((Game1)Game).modelDump.StdBulletB;
                        }
                        else
                        {
                            missile.model = ((Game1)Game).modelDump.StdBulletE;
                        }
                    }

                    missile.bulletType = missile.bulletType = 1;
                    missile.velocity = GetMissileMuzzleVelocity(0, turret);
                    missile.position = GetMissileMuzzlePositionOffset(40, turret);
                    missile.rotation = turret.rotation;
                    missile.alive = true;
                    missile.flag = delagate;
                    stop++;
                    // The break comes after the third missile. The first two blocks do not stop
                    // the scan.
                    break;
                }
            }
        }

        /// <summary>
        /// Three missiles from the same muzzle point, with yaws of -10, 0 and +10 degrees.
        /// </summary>
        public void FireTrishot(gameComponent turret, int delagate)
        {
            int stop = 0;

            foreach (Missile missile in ((Game1)Game).missiles)
            {
                if (stop == 0 && missile.alive == false)
                {
                    missile.counter = 0;
                    missile.colSphere.Radius = 1f;
                    missile.bulletTeam = delagate;

                    if (missile.bulletTeam == 0)
                    {
                        missile.model = ((Game1)Game).modelDump.StdBullet;
                    }
                    else
                    {
                        if (missile.bulletTeam == 9)
                        {
                            missile.model = ((Game1)Game).modelDump.StdBulletB;
                        }
                        else
                        {
                            missile.model = ((Game1)Game).modelDump.StdBulletE;
                        }
                    }

                    missile.bulletType = missile.bulletType = 1;
                    missile.velocity = GetMissileMuzzleVelocity(-MLMuzzleSpread, turret);
                    missile.position = GetMissileMuzzlePosition(turret);
                    // The model's yaw is turned by the same spread as its velocity, so it faces
                    // the way it flies.
                    missile.rotation = new Vector3(turret.rotation.X, turret.rotation.Y - MathHelper.ToRadians(MLMuzzleSpread), turret.rotation.Z);
                    missile.alive = true;
                    missile.flag = delagate;
                    stop++;

                }
                if (stop == 1 && missile.alive == false)
                {
                    missile.counter = 0;
                    missile.colSphere.Radius = 1f;
                    missile.bulletTeam = delagate;

                    if (missile.bulletTeam == 0)
                    {
                        missile.model = ((Game1)Game).modelDump.StdBullet;
                    }
                    else
                    {
                        if (missile.bulletTeam == 9)
                        {
                            missile.model = ((Game1)Game).modelDump.StdBulletB;
                        }
                        else
                        {
                            missile.model = ((Game1)Game).modelDump.StdBulletE;
                        }
                    }

                    missile.bulletType = missile.bulletType = 1;
                    missile.velocity = GetMissileMuzzleVelocity(0, turret);
                    missile.position = GetMissileMuzzlePosition(turret);
                    missile.rotation = turret.rotation;
                    missile.alive = true;
                    missile.flag = delagate;
                    stop++;
                }
                if (stop == 2 && missile.alive == false)
                {
                    missile.counter = 0;
                    missile.colSphere.Radius = 1f;
                    missile.bulletTeam = delagate;

                    if (missile.bulletTeam == 0)
                    {
                        missile.model = ((Game1)Game).modelDump.StdBullet;
                    }
                    else
                    {
                        if (missile.bulletTeam == 9)
                        {
                            missile.model = ((Game1)Game).modelDump.StdBulletB;
                        }
                        else
                        {
                            missile.model = ((Game1)Game).modelDump.StdBulletE;
                        }
                    }

                    missile.bulletType = missile.bulletType = 1;
                    missile.velocity = GetMissileMuzzleVelocity(MLMuzzleSpread, turret);
                    missile.position = GetMissileMuzzlePosition(turret);
                    missile.rotation = new Vector3(turret.rotation.X, turret.rotation.Y + MathHelper.ToRadians(MLMuzzleSpread), turret.rotation.Z);
                    missile.alive = true;
                    missile.flag = delagate;
                    stop++;
                    break;
                }
            }
        }

        /// <summary>
        /// A heavier round: counter -4 and a collision radius of 10 instead of 1. Owner 0 gets
        /// FtCnBullet, owner 9 gets FtCnBulletB, and any other owner gets StdBulletE.
        /// </summary>
        public void FireFatCannon(gameComponent turret, int delagate)
        {
            int stop = 0;

            foreach (Missile missile in ((Game1)Game).missiles)
            {
                if (stop == 0 && missile.alive == false)
                {
                    missile.counter = -4;
                    missile.colSphere.Radius = 10f;
                    missile.bulletTeam = delagate;

                    if (missile.bulletTeam == 0)
                    {
                        missile.model = ((Game1)Game).modelDump.FtCnBullet;
                    }
                    else
                    {
                        if (missile.bulletTeam == 9)
                        {
                            missile.model = ((Game1)Game).modelDump.FtCnBulletB;
                        }
                        else
                        {
                            missile.model = ((Game1)Game).modelDump.StdBulletE;
                        }
                    }

                    missile.bulletType = missile.bulletType = 4;
                    missile.velocity = GetMissileMuzzleVelocity(0, turret);
                    missile.position = GetMissileMuzzlePosition(turret);
                    missile.rotation = turret.rotation;
                    missile.alive = true;
                    missile.flag = delagate;
                    stop++;
                    break;
                }
            }
        }

        /// <summary>
        /// bulletType 5 with counter 4. Owners 0 and 9 get the Xpl models and any other owner gets
        /// StdBulletE.
        /// </summary>
        public void FireExplosive(gameComponent turret, int delagate)
        {
            int stop = 0;

            foreach (Missile missile in ((Game1)Game).missiles)
            {
                if (stop == 0 && missile.alive == false)
                {
                    missile.counter = 4;
                    missile.colSphere.Radius = 1f;
                    missile.bulletTeam = delagate;

                    if (missile.bulletTeam == 0)
                    {
                        missile.model = ((Game1)Game).modelDump.XplBullet;
                    }
                    else
                    {
                        if (missile.bulletTeam == 9)
                        {
                            missile.model = ((Game1)Game).modelDump.XplBulletB;
                        }
                        else
                        {
                            missile.model = ((Game1)Game).modelDump.StdBulletE;
                        }
                    }

                    missile.bulletType = missile.bulletType = 5;
                    missile.velocity = GetMissileMuzzleVelocity(0, turret);
                    missile.position = GetMissileMuzzlePosition(turret);
                    missile.rotation = turret.rotation;
                    missile.alive = true;
                    missile.flag = delagate;
                    stop++;
                    break;
                }
            }
        }

        /// <summary>
        /// bulletType 6. Owner 9 gets WllBulletB and every other owner, including 0, gets
        /// WllBullet.
        /// </summary>
        public void FireWallCannon(gameComponent turret, int delagate)
        {
            int stop = 0;

            foreach (Missile missile in ((Game1)Game).missiles)
            {
                if (stop == 0 && missile.alive == false)
                {
                    missile.counter = 0;
                    missile.colSphere.Radius = 1f;
                    missile.bulletTeam = delagate;

                    if (missile.bulletTeam == 0)
                    {
                        missile.model = ((Game1)Game).modelDump.WllBullet;
                    }
                    else
                    {
                        if (missile.bulletTeam == 9)
                        {
                            missile.model = ((Game1)Game).modelDump.WllBulletB;
                        }
                        else
                        {
                            missile.model = ((Game1)Game).modelDump.WllBullet;
                        }
                    }

                    missile.bulletType = missile.bulletType = 6;
                    missile.velocity = GetMissileMuzzleVelocity(0, turret);
                    missile.position = GetMissileMuzzlePosition(turret);
                    missile.rotation = turret.rotation;
                    missile.alive = true;
                    missile.flag = delagate;
                    stop++;
                    break;
                }
            }
        }

        /// <summary>
        /// Yaw is the turret yaw plus velocityAngle converted to radians; pitch is rotation.X and
        /// roll is 0. Forward (0, 0, -1) is rotated, normalized and scaled. Yaw 0 gives (0, 0, -5)
        /// and yaw 90 degrees gives (-5, 0, 0).
        /// </summary>
        private Vector3 GetMissileMuzzleVelocity(float velocityAngle, gameComponent turret)
        {
            Matrix turretMatrix = Matrix.CreateFromYawPitchRoll(turret.rotation.Y + MathHelper.ToRadians(velocityAngle), turret.rotation.X, 0f);
            return Vector3.Normalize(Vector3.Transform(Vector3.Forward, turretMatrix)) * missilePower;
        }

        public Vector3 GetMissileMuzzlePosition(gameComponent turret)
        {
            // The direction is normalized back to length 1 and scaled by 25. A turret at the
            // origin with yaw 0 spawns at (0, 0, -25).
            return turret.position + (Vector3.Normalize(GetMissileMuzzleVelocity(0, turret)) * MLMuzzleOffset);
        }

        public Vector3 GetMissileMuzzlePositionOffset(float SideOffset, gameComponent turret)
        {
            // SideOffset is an angle in degrees that turns the spawn direction; it is not a
            // sideways distance.
            return turret.position + (Vector3.Normalize(GetMissileMuzzleVelocity(SideOffset, turret)) * MLMuzzleOffset);
        }

    }
}
